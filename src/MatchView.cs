/*
 * Unity component that shows one match row: team icons, names, result icons, scores, masks and
 * highlight backgrounds. Initialize fills icons, names and result icons from a Match, and Reset
 * restores the blank state. Scores, masks and the played or unplayed layout are set separately
 * through their own public methods. Icons and highlight settings come from the
 * ApplicationController and OldUIController singletons, which must exist when these methods run.
 */
using System;
using Assets.Content.Scripts.System;
using UnityEngine;
using UnityEngine.UI;
using Color = UnityEngine.Color;

public class MatchView : MonoBehaviour, IHighlightable
{
    [SerializeField] private Image _homeTeamIconHolder;
    [SerializeField] private Image _guestTeamIconHolder;

    [SerializeField] private Text _homeTeamNameHolder;
    [SerializeField] private Text _guestTeamNameHolder;

    [SerializeField] private Image _homeTeamScoreHolder;
    [SerializeField] private Image _guestTeamScoreHolder;

    [SerializeField] private Text _unplayedMatchLabelHolder;
    [SerializeField] private Text[] _completedMatchElements; 
    [SerializeField] private Text _homeScoreHolder;
    [SerializeField] private Text _guestScoreHolder;
    
    [SerializeField] private GameObject _homeMatchResultMask;
    [SerializeField] private GameObject _guestMatchResultMask;

    [SerializeField] private GameObject _homeTeamHighlightedBackground;
    [SerializeField] private GameObject _guestTeamHighlightedBackground;

    /// <summary>
    /// isNextMatch only chooses which icon set the content provider returns; names, upper-casing
    /// and result icons are handled the same way either way. Scores and masks are not touched here.
    /// </summary>
    public void Initialize(Match<Team> match, bool useShortNames, bool toUpper = true, bool isNextMatch = false)
    {
        var homeTeamName = useShortNames ? match.HomeTeam.ShortName : match.HomeTeam.Name;
        var guestTeamName = useShortNames ? match.GuestTeam.ShortName : match.GuestTeam.Name;
        if (isNextMatch)
        {
            SetHomeTeamIcon(ApplicationController.Instance.ContentProvider.GetNextMatchTeamIcon(match.HomeTeam.TeamId));
            SetGuestTeamIcon(ApplicationController.Instance.ContentProvider.GetNextMatchTeamIcon(match.GuestTeam.TeamId));
        }
        else
        {
            SetHomeTeamIcon(ApplicationController.Instance.ContentProvider.GetTeamIcon(match.HomeTeam.TeamId));
            SetGuestTeamIcon(ApplicationController.Instance.ContentProvider.GetTeamIcon(match.GuestTeam.TeamId));
        }
        SetHomeTeamName(homeTeamName, toUpper);
        SetGuestTeamName(guestTeamName, toUpper);
        SetMatchResult(match.Result);
    }

    /// <summary>
    /// Returns the row to the blank state: default icons, empty names, neutral result icons, both
    /// masks and both highlight backgrounds off.
    /// </summary>
    public void Reset()
    {
        SetHomeTeamIcon(OldUIController.Instance.DefaultMatchResultIcon);
        SetGuestTeamIcon(OldUIController.Instance.DefaultMatchResultIcon);
        SetMatchResult(MatchResult.None);
        SetHomeTeamName(string.Empty);
        SetGuestTeamName(string.Empty);
        SetMask(MatchResult.None);
        UnHighlight(0);
        UnHighlight(1);
        ResetBackgroundState();
    }

    public void SetActive(bool state)
    {
        this.gameObject.SetActive(state);
    }

    public void SetHomeTeamIcon(Sprite icon)
    {
        _homeTeamIconHolder.sprite = icon;
    }

    public void SetGuestTeamIcon(Sprite icon)
    {
        _guestTeamIconHolder.sprite = icon;
    }

    /// <summary>
    /// With toUpper the name must not be null, since ToUpper is called on it; the conversion uses
    /// the current culture.
    /// </summary>
    public void SetHomeTeamName(string name, bool toUpper = true)
    {
        if (toUpper)
        {
            _homeTeamNameHolder.text = name.ToUpper();
        }
        else
        {
            _homeTeamNameHolder.text = name;
        }
    }

    public void SetGuestTeamName(string name, bool toUpper = true)
    {
        if (toUpper)
        {
            _guestTeamNameHolder.text = name.ToUpper();
        }
        else
        {
            _guestTeamNameHolder.text = name;
        }
    }

    public void SetHomeScore(int value)
    {
        _homeScoreHolder.text = value.ToString();
    }

    public void SetGuestScore(int value)
    {
        _guestScoreHolder.text = value.ToString();
    }

    /// <summary>
    /// None shows only the unplayed label; any other result hides it and shows every
    /// completed-match element.
    /// </summary>
    public void SetMatchViewDependingOnResult(MatchResult matchResult)
    {
        var noMatchesPlayed = matchResult == MatchResult.None;
        _unplayedMatchLabelHolder.gameObject.SetActive(noMatchesPlayed);
        for (int i = 0; i < _completedMatchElements.Length; i++)
        {
            _completedMatchElements[i].gameObject.SetActive(!noMatchesPlayed);
        }
    }

    #region IHighlightable implementation

    /// <summary>
    /// Passes both name fields through the reset step first, then colours the chosen one; index 0
    /// means home and any other value means guest.
    /// </summary>
    public void Highlight(int index)
    {
        if (index == 0)
        {
            ResetFieldsHighlightState();
            HighlightField(_homeTeamNameHolder);
        }
        else
        {
            ResetFieldsHighlightState();
            HighlightField(_guestTeamNameHolder);
        }
    }

    /// <summary>
    /// Clears both backgrounds first, so at most one is active afterward; the chosen one is turned
    /// on only if its reference is assigned.
    /// </summary>
    public void HighlightBackground(int index)
    {
        ResetBackgroundState();
        if (index == 0)
        {
            if (_homeTeamHighlightedBackground)
            { 
                _homeTeamHighlightedBackground.SetActive(true);
            }
        }
        else
        {
            if (_guestTeamHighlightedBackground)
            {
                _guestTeamHighlightedBackground.SetActive(true);
            }
        }
    }

    public void UnHighlight(int index)
    {
        if (index == 0)
        {
            UnHighlightField(_homeTeamNameHolder);
        }
        else
        {
            UnHighlightField(_guestTeamNameHolder);
        }
    }

    private void ResetFieldsHighlightState()
    {
        ProcessFieldState(_homeTeamNameHolder);
        ProcessFieldState(_guestTeamNameHolder);
    }

    private void ResetBackgroundState()
    {
        ProccessBackground();
    }

    private void ProcessFieldState(Text field)
    {
        if (IsHighlighted(field))
        {
            UnHighlightField(field);
        }
    }

    /// <summary>
    /// Unlike HighlightBackground, this reads activeSelf without checking for null, so both
    /// background references must be assigned.
    /// </summary>
    private void ProccessBackground()
    {
        if (_homeTeamHighlightedBackground.activeSelf)
        {
            _homeTeamHighlightedBackground.SetActive(false);
        }
        if (_guestTeamHighlightedBackground.activeSelf)
        {
            _guestTeamHighlightedBackground.SetActive(false);
        }
    }

    /// <summary>
    /// Compares the colour exactly against the configured highlight colour, so a field counts as
    /// highlighted only if it holds that colour.
    /// </summary>
    private bool IsHighlighted(Graphic field)
    {
        return field.color == OldUIController.Instance.HighlightColor;
    }

    private void HighlightField(Text field)
    {
        field.color = OldUIController.Instance.HighlightColor;
    }

    private void UnHighlightField(Text field)
    {
    }

    /// <summary>
    /// Multiplies x and y by the factor and sets z to 0, because the two-argument Vector3
    /// constructor does that; repeated calls compound, so a factor of 1.1 applied twice gives 1.21.
    /// </summary>
    private void HighlightIcon(Image icon)
    {
        var oldScale = icon.rectTransform.localScale;
        var factor = OldUIController.Instance.HighlightIconScaleFactor;
        icon.rectTransform.localScale = new Vector3(oldScale.x*factor, oldScale.y*factor);
    }


    #endregion

    /// <summary>
    /// Icons are per side: Won gives home the victory icon and guest the defeat icon, Draw gives
    /// both the draw icon, and every other non-None value falls to the else branch with the icons
    /// swapped. Nothing happens if either holder is missing.
    /// </summary>
    public void SetMatchResult(MatchResult matchResult)
    {
        if(!_homeTeamScoreHolder || !_guestTeamScoreHolder)
        {
            return;
        }
        if (matchResult == MatchResult.None)
        {
            _homeTeamScoreHolder.sprite = GetScoreIcon(MatchResult.None);
            _guestTeamScoreHolder.sprite = GetScoreIcon(MatchResult.None);
            return;
        }
        if (matchResult == MatchResult.Won)
        {
            _homeTeamScoreHolder.sprite = GetScoreIcon(MatchResult.Won);
            _guestTeamScoreHolder.sprite = GetScoreIcon(MatchResult.Lose);
        }
        else if(matchResult == MatchResult.Draw)
        {
            _homeTeamScoreHolder.sprite = GetScoreIcon(MatchResult.Draw);
            _guestTeamScoreHolder.sprite = GetScoreIcon(MatchResult.Draw);
        }
        else
        {
            _homeTeamScoreHolder.sprite = GetScoreIcon(MatchResult.Lose);
            _guestTeamScoreHolder.sprite = GetScoreIcon(MatchResult.Won);
        }
    }

    /// <summary>
    /// Masks the losing side: Won turns on the guest mask and Lose turns on the home mask. Neither
    /// turns the other mask off, and Draw changes nothing, so call with None to clear both before
    /// showing a new result.
    /// </summary>
    public void SetMask(MatchResult matchResult)
    {
        if (!_homeMatchResultMask || !_guestMatchResultMask)
        {
            return;
        }
        if (matchResult == MatchResult.Won)
        {
            _guestMatchResultMask.SetActive(true);
        }
        if (matchResult == MatchResult.Lose)
        {
            _homeMatchResultMask.SetActive(true);
        }
        if (matchResult == MatchResult.None)
        {
            _guestMatchResultMask.SetActive(false);
            _homeMatchResultMask.SetActive(false);
        }
    }

    /// <summary>
    /// Maps each result to its OldUIController sprite; values outside the enum throw.
    /// </summary>
    private Sprite GetScoreIcon(MatchResult matchResult)
    {
        switch (matchResult)
        {
            case MatchResult.Won:
            {
                return OldUIController.Instance.VictoryMatchResultIcon;
            }
            case MatchResult.Draw:
            {
                return OldUIController.Instance.DrawMatchResultIcon;
            }
            case MatchResult.Lose:
            {
                return OldUIController.Instance.DefeatMatchResultIcon;
            }
            case MatchResult.None:
            {
                return OldUIController.Instance.DefaultMatchResultIcon;
            }
            default:
                throw new ArgumentOutOfRangeException("matchResult", matchResult, null);
        }
    }
}

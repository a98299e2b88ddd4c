/*
 * Drives a match-result screen. Initialize caches the Cup singleton, turns on one of the win, lose
 * or draw titles, routes to the group-stage or play-off conclusion step, then shows the screen.
 * Most other parts are exposed as read-only properties for callers to fill. SetMatchGroupTitle
 * reads the cached cup, so it works only after Initialize. Highlighting recolours and resizes a
 * team name using OldUIController settings, and SetElements swaps two sets of objects between win
 * and non-win states.
 */
using System;
using Assets.Content.Scripts.Core.UI;
using Assets.Content.Scripts.Core.UI.Common;
using Assets.Scripts.Application;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class InMatchResultView : IHighlightable
{
    [Header("ResultScreen")]
    [SerializeField]
    private GameObject _resultScreen;

    [Header("Result Title")]
    [SerializeField]
    private Text _loseTitle;

    [SerializeField]
    private Text _drawTitle;

    [SerializeField]
    private Text _resultTitle;

    [SerializeField]
    private Text _groupTitleHolder;

    [SerializeField]
    private Text _matchTitleHolder;

    [SerializeField]
    private Text _playOffStageTitle;

    #region Score

    [Header("Result conclusion")]
    [SerializeField]
    private string _groupStageWinConclusion = "+3 POINTS";

    [SerializeField]
    private string _groupStageLoseConclusion = "0 POINTS";

    [SerializeField]
    private string _groupStageDrawConclusion = "1 POINT";

    [SerializeField]
    private string _playOffStageWinConclusion = "key80";

    [SerializeField]
    private string _playOffStageLoseConclusion = "key81";

    #endregion

    [Header("Teams Stats")]
    [SerializeField]
    private Image _userTeamIcon;

    [SerializeField]
    private Image _aiTeamIcon;

    [SerializeField]
    private Text _userTeamName;

    [SerializeField]
    private Text _aiTeamName;

    [SerializeField]
    private Text _userTeamScore;

    [SerializeField]
    private Text _aiTeamScore;

    [Header("Match Statistics")]
    [SerializeField]
    private Text _homeShotsHolder;

    [SerializeField]
    private Text _guestShotsHolder;

    [SerializeField]
    private Text _homeMissesHolder;

    [SerializeField]
    private Text _guestMissesHolder;

    [SerializeField]
    private Text _homeAccuracyHolder;

    [SerializeField]
    private Text _guestAccuracyHolder;

    [Header("Reward")]
    [SerializeField]
    private Text _rewardValueHolder;

    [SerializeField]
    private RatingBarView _ratingBarView;

    [Header("ScreenStateElements")]
    [SerializeField]
    private GameObject[] _elementsWin;

    [SerializeField]
    private GameObject[] _elementsNoteWin;

    [Header("Localisation")]
    [SerializeField]
    private LocalisationController[] _localisationTexts;

    /// <summary>
    /// Set only by Initialize; SetMatchGroupTitle dereferences it, so calling that first throws.
    /// </summary>
    private Cup _cup;

    public Image UserTeamIcon
    {
        get { return _userTeamIcon; }
    }

    public Image AITeamIcon
    {
        get { return _aiTeamIcon; }
    }

    public Text UserTeamName
    {
        get { return _userTeamName; }
    }

    public Text AITeamName
    {
        get { return _aiTeamName; }
    }

    public Text UserGoalsCount
    {
        get { return _userTeamScore; }
    }

    public Text AIGoalsCount
    {
        get { return _aiTeamScore; }
    }

    public Text HomeShotsHolder
    {
        get { return _homeShotsHolder; }
    }

    public Text GuestShotsHolder
    {
        get { return _guestShotsHolder; }
    }

    public Text HomeMissesHolder
    {
        get { return _homeMissesHolder; }
    }

    public Text GuestMissesHolder
    {
        get { return _guestMissesHolder; }
    }

    public Text HomeAccuracyHolder
    {
        get { return _homeAccuracyHolder; }
    }

    public Text GuestAccuracyHolder
    {
        get { return _guestAccuracyHolder; }
    }

    public Text RewardValueHolder
    {
        get { return _rewardValueHolder; }
    }

    public RatingBarView RatingBarView
    {
        get { return _ratingBarView; }
    }

    /// <summary>
    /// Order matters: the cup is cached before anything else, and the screen is activated last,
    /// after its titles are set.
    /// </summary>
    public void Initialize(MatchResult matchResult, bool inPlayOff)
    {
        _cup = Cup.Instance;
        SetResultTitle(matchResult);
        SetResultConclusion(matchResult, inPlayOff);
        Activate();
    }

    private void Activate()
    {
        _resultScreen.SetActive(true);
    }

    public void Deactivate()
    {
        _resultScreen.SetActive(false);
    }

    /// <summary>
    /// Exactly one title is shown for Won, Lose or Draw; None leaves all three as they were, and
    /// values outside the enum throw.
    /// </summary>
    private void SetResultTitle(MatchResult matchResult)
    {
        switch (matchResult)
        {
            case MatchResult.Won:
            {
                _resultTitle.gameObject.SetActive(true);
                _loseTitle.gameObject.SetActive(false);
                _drawTitle.gameObject.SetActive(false);
                break;
            }
            case MatchResult.Lose:
            {
                _resultTitle.gameObject.SetActive(false);
                _loseTitle.gameObject.SetActive(true);
                _drawTitle.gameObject.SetActive(false);
                break;
            }
            case MatchResult.Draw:
            {
                _resultTitle.gameObject.SetActive(false);
                _loseTitle.gameObject.SetActive(false);
                _drawTitle.gameObject.SetActive(true);
                break;
            }
            case MatchResult.None:
                break;
            default:
                throw new ArgumentOutOfRangeException("matchResult", matchResult, null);
        }
    }

    /// <summary>
    /// inPlayOff alone chooses the branch; the result is passed through unchanged.
    /// </summary>
    private void SetResultConclusion(MatchResult matchResult, bool inPlayOff)
    {
        if (!inPlayOff)
        {
            SetGroupStageConclusion(matchResult);
        }
        else
        {
            SetPlayOffConclusion(matchResult);
        }
    }

    private void SetGroupStageConclusion(MatchResult matchResult)
    {
    }

    private void SetPlayOffConclusion(MatchResult matchResult)
    {
    }

    /// <summary>
    /// Adds the font-size delta rather than setting a size, so each call must be paired with one
    /// UnHighlightField; two highlights in a row enlarge the text twice.
    /// </summary>
    private void HighlightField(Text field)
    {
        field.color = OldUIController.Instance.HighlightColor;
        field.fontSize += OldUIController.Instance.HighlightFontSizeDelta;
    }

    /// <summary>
    /// Resets colour to white, not to any earlier colour, and subtracts the same delta that
    /// HighlightField added.
    /// </summary>
    private void UnHighlightField(Text field)
    {
        field.color = Color.white;
        field.fontSize -= OldUIController.Instance.HighlightFontSizeDelta;
    }

    /// <summary>
    /// Index 0 acts on the user team name, any other on the AI team name.
    /// </summary>
    public void Highlight(int index)
    {
        if (index == 0)
        {
            HighlightField(_userTeamName);
        }
        else
        {
            HighlightField(_aiTeamName);
        }
    }

    /// <summary>
    /// Same index rule as Highlight: 0 for the user team name, any other value for the AI team
    /// name.
    /// </summary>
    public void UnHighlight(int index)
    {
        if (index == 0)
        {
            UnHighlightField(_userTeamName);
        }
        else
        {
            UnHighlightField(_aiTeamName);
        }
    }

    /// <summary>
    /// true shows every win element and hides every non-win element, false the reverse; nothing
    /// happens unless both arrays are non-null.
    /// </summary>
    public void SetElements(bool state)
    {
        if ((_elementsWin != null) && (_elementsNoteWin != null))
        {
            for (int i = 0; i < _elementsWin.Length; ++i)
            {
                _elementsWin[i].SetActive(state);
            }
            for (int i = 0; i < _elementsNoteWin.Length; ++i)
            {
                _elementsNoteWin[i].SetActive(!state);
            }
        }
    }

    public void SetMatchGroupTitle()
    {
        if (!_cup.InPlayOff)
        {
            _groupTitleHolder.text = string.Format("GROUP {0} / ", _cup.UserTeamGroup.GroupChar);
            // CurrentGroupMatchNumber is shown plus one, so a stored 0 displays as MATCH 1.
            _matchTitleHolder.text = string.Format("MATCH {0}", _cup.CurrentGroupMatchNumber + 1);
        }
        else
        {
            // The group and match titles are hidden here; the group branch above only writes their
            // text and does not turn them back on.
            _playOffStageTitle.gameObject.SetActive(true);
            _groupTitleHolder.gameObject.SetActive(false);
            _matchTitleHolder.gameObject.SetActive(false);
            // Shows 1/2^(3 - stage): stage 0 gives 1/8, stage 1 gives 1/4, stage 2 gives 1/2 and
            // stage 3 gives 1/1.
            _playOffStageTitle.text = string.Format("PLAY OFF 1/{0}", Mathf.Pow(2, 3 - _cup.CurrentPlayOffStage));
        }
    }

    private void SetLocalisationText()
    {
        // A missing array is treated as nothing to initialise.
        if (_localisationTexts == null)
        {
            return;
        }

        for (int i = 0; i < _localisationTexts.Length; i++)
        {
            _localisationTexts[i].Initialize();
        }
    }
}

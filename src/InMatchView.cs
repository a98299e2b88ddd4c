/*
 * Controls the in-match HUD: canvases, team icons and names, goal counts and one row of shot
 * markers per team. Each marker is an Image whose sprite shows a goal, a miss or an empty slot.
 * ResetMatchStatistics clears both rows, then SetUserStatistics and SetAIStatistics paint one
 * marker per turn from a per-turn goal flag array. InMatchVisuals forwards team ids to the stadium
 * flag singleton.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class InMatchView
{
    [SerializeField]
    private GameObject _controlCanvas;

    [SerializeField]
    private GameObject _menuCanvas;

    [SerializeField]
    private Image _userTeamIcon;

    [SerializeField]
    private Image _aiTeamIcon;

    [SerializeField]
    private Text _userTeamName;

    [SerializeField]
    private Text _aiTeamName;

    [SerializeField]
    private Image[] _userTeamShots;

    [SerializeField]
    private Image[] _aiTeamShots;

    [SerializeField]
    private Text _userGoalsCount;

    [SerializeField]
    private Text _aiGoalsCount;

    [SerializeField]
    private Sprite _shotInGoal;

    [SerializeField]
    private Sprite _shotMissed;

    [SerializeField]
    private Sprite _shotAbsend;

    public GameObject ControlCanvas
    {
        get { return _controlCanvas; }
    }

    public GameObject MenuCanvas
    {
        get { return _menuCanvas; }
    }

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
        get { return _userGoalsCount; }
    }

    public Text AIGoalsCount
    {
        get { return _aiGoalsCount; }
    }

    public void ResetMatchStatistics()
    {
        ResetShots(_userTeamShots);
        ResetShots(_aiTeamShots);
    }

    public void SetUserStatistics(bool[] shotInfos, int turn)
    {
        SetShot(_userTeamShots, shotInfos, turn);
    }

    public void SetAIStatistics(bool[] shotInfos, int turn)
    {
        SetShot(_aiTeamShots, shotInfos, turn);
    }

    /// <summary>
    /// Turns past the first TurnsPerMatch wrap around: the index is turn modulo TurnsPerMatch, so
    /// with 5 turns per match turn 7 uses slot 2. The same wrapped index reads shotInfos, so that
    /// list must hold at least TurnsPerMatch entries.
    /// </summary>
    private void SetShot(IList<Image> shotViews, IList<bool> shotInfos, int turn)
    {
        if (turn > MatchLogic.TurnsPerMatch - 1)
        {
            shotViews[turn - MatchLogic.TurnsPerMatch*(turn/MatchLogic.TurnsPerMatch)].sprite =
                shotInfos[turn - MatchLogic.TurnsPerMatch*(turn/MatchLogic.TurnsPerMatch)] ? _shotInGoal : _shotMissed;
        }
        else
        {
            shotViews[turn].sprite = shotInfos[turn] ? _shotInGoal : _shotMissed;
        }
    }

    /// <summary>
    /// Sets every marker back to the empty-slot sprite, leaving the markers active.
    /// </summary>
    private void ResetShots(IList<Image> shotViews)
    {
        for (int i = 0; i < shotViews.Count; i++)
        {
            shotViews[i].sprite = _shotAbsend;
        }
    } 
    /// <summary>
    /// Hides every marker instead of changing its sprite.
    /// </summary>
    private void ResetCompletedShots(IList<Image> shotViews)
    {
        for (int i = 0; i < shotViews.Count; i++)
        {
            shotViews[i].gameObject.SetActive(false);
        }
    }
}

public static class InMatchVisuals
{
    /// <summary>
    /// Passes the two team ids straight to StadiumFlags.Instance, which must exist when this is
    /// called.
    /// </summary>
    public static void SetTeamFlagsTextures(int homeTeam, int guestTeam)
    {
        StadiumFlags.Instance.SetTeamFlags(homeTeam, guestTeam);
    }
}

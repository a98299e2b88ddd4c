using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The play-off bracket: the match rows of each stage and the current stage label. The first stage
/// is used only by cups larger than Small.
/// </summary>
public class PlayOffView : MonoBehaviour
{
    [SerializeField] private Text _currentStageInfo;
    [SerializeField] private MatchView[] _firstPlayOffStageMatchViews;
    [SerializeField] private MatchView[] _secondPlayOffStageMatchViews;
    [SerializeField] private MatchView[] _quaterFinalMatchViews;
    [SerializeField] private MatchView[] _finalMatchView;

    public MatchView[] FirstPlayOffStageMatchViews { get { return _firstPlayOffStageMatchViews; } }

    public MatchView[] SecondPlayOffStageMatchViews { get { return _secondPlayOffStageMatchViews; } }

    public MatchView[] QuaterFinalMatchViews { get { return _quaterFinalMatchViews; } }

    public MatchView[] FinalMatchView { get { return _finalMatchView; } }

    public void SetCurrentStageInfo(string info)
    {
        _currentStageInfo.text = info;
    }
}

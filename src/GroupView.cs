/*
 * Unity component holding a group's label text, its current match number text and an array of
 * per-team rows, all exposed read-only for other code to fill.
 */
using Assets.Content.Scripts.System;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class GroupView : MonoBehaviour
{
    [SerializeField] private Text _groupLabel;
    [SerializeField] private Text _currentGroupMatchNumber;
    /// <summary>
    /// Starts with CupParameters.TeamsInGroup empty slots; the array serialized in the inspector
    /// replaces it.
    /// </summary>
    [SerializeField] private TeamInGroupView[] _teamsInGroup = new TeamInGroupView[CupParameters.TeamsInGroup];

    public TeamInGroupView[] TeamsInGroup
    {
        get { return _teamsInGroup; }
    }

    public Text CurrentGroupMatchNumber
    {
        get { return _currentGroupMatchNumber; }
    }

    public Text GroupLabel
    {
        get { return _groupLabel; }
    }
}

/*
 * Holds four serialized Unity UI text references for cup statistics (matches, shots, misses and
 * goals) and exposes each through a read-only getter; nothing here writes to them.
 */
using System;
using UnityEngine;

[Serializable]
public class CupStatisticsView
{
    /// <summary>
    /// Assigned in the Unity inspector; the getter returns whatever reference was set there.
    /// </summary>
    [SerializeField] private UnityEngine.UI.Text _matchesValue;

    [SerializeField] private UnityEngine.UI.Text _shotsValue;
    [SerializeField] private UnityEngine.UI.Text _missesValue;
    [SerializeField] private UnityEngine.UI.Text _goalsValue;

    public UnityEngine.UI.Text MatchesValue
    {
        get { return _matchesValue; }
    }

    public UnityEngine.UI.Text ShotsValue
    {
        get { return _shotsValue; }
    }

    public UnityEngine.UI.Text MissesValue
    {
        get { return _missesValue; }
    }

    public UnityEngine.UI.Text GoalsValue
    {
        get { return _goalsValue; }
    }
}

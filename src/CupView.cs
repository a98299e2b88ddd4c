/*
 * Bundles the serialized parts of the cup screen: a title text plus the current-match, group and
 * play-off views, which other code reaches through read-only properties to fill them.
 */
using System;
using Assets.Content.Scripts.System;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

[Serializable]
public class CupView
{
    [SerializeField] private Text _titleHolder;
    [SerializeField] private MatchView _currentMatchView;
    [SerializeField] private GroupView _groupView;
    [SerializeField] private PlayOffView _playOffView;


    public MatchView Match
    {
        get { return _currentMatchView; }
    }

    public GroupView Group
    {
        get { return _groupView; }
    }

    public PlayOffView PlayOff
    {
        get { return _playOffView; }
    }

    /// <summary>
    /// Replaces the whole title text; no other state changes.
    /// </summary>
    public void SetCupTitle(string title)
    {
        _titleHolder.text = title;
    }
}

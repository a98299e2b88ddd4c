/*
 * Holds inspector-set looks shared by the cup views: a highlight colour, a font-size step, an icon
 * scale, and sprites for won, drawn, lost and default match results. As a singleton it is read
 * through Instance, as the group table row does for its highlight colour, and every value is
 * exposed read-only.
 */
using Assets.Content.Scripts.System;
using UnityEngine;

/// <summary>
/// Shared look of the cup views: the highlight style and the match result icons.
/// </summary>
public class OldUIController : Singleton<OldUIController>
{
    [Header("Highlight")]
    [SerializeField] private Color _highlightColor = new Color(1f, 0.8f, 0f);
    [SerializeField] private int _highlightFontSizeDelta = 2;
    [SerializeField] private float _highlightIconScaleFactor = 1.2f;

    [Header("Match Result Icons")]
    [SerializeField] private Sprite _victoryMatchResultIcon;
    [SerializeField] private Sprite _drawMatchResultIcon;
    [SerializeField] private Sprite _defeatMatchResultIcon;
    [SerializeField] private Sprite _defaultMatchResultIcon;

    public Color HighlightColor { get { return _highlightColor; } }

    public int HighlightFontSizeDelta { get { return _highlightFontSizeDelta; } }

    public float HighlightIconScaleFactor { get { return _highlightIconScaleFactor; } }

    public Sprite VictoryMatchResultIcon { get { return _victoryMatchResultIcon; } }

    public Sprite DrawMatchResultIcon { get { return _drawMatchResultIcon; } }

    public Sprite DefeatMatchResultIcon { get { return _defeatMatchResultIcon; } }

    public Sprite DefaultMatchResultIcon { get { return _defaultMatchResultIcon; } }
}

/*
 * Shows one team's standing as a group table row: the setters write the position, icon, name and
 * numeric results into their UI fields. Highlight and UnHighlight recolour all seven texts. The
 * colour the name text had before highlighting is remembered and restored on unhighlight.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One row of the group table; a highlight colours its texts.
/// </summary>
public class TeamInGroupView : MonoBehaviour, IHighlightable
{
    [SerializeField] private Text _positionHolder;
    [SerializeField] private Image _iconHolder;
    [SerializeField] private Text _nameHolder;
    [SerializeField] private Text _matchesHolder;
    [SerializeField] private Text _winsHolder;
    [SerializeField] private Text _drawsHolder;
    [SerializeField] private Text _losesHolder;
    [SerializeField] private Text _pointsHolder;

    /// <summary>
    /// UnHighlight restores this colour; it stays white until a first Highlight copies the name
    /// text's colour.
    /// </summary>
    private Color _defaultColor = Color.white;

    public bool IsHighlighted { get; private set; }

    public void SetPosition(int value) { _positionHolder.text = value.ToString(); }

    public void SetIcon(Sprite icon) { _iconHolder.sprite = icon; }

    public void SetName(string value) { _nameHolder.text = value; }

    public void SetMatches(int value) { _matchesHolder.text = value.ToString(); }

    public void SetWins(int value) { _winsHolder.text = value.ToString(); }

    public void SetDraws(int value) { _drawsHolder.text = value.ToString(); }

    public void SetLoses(int value) { _losesHolder.text = value.ToString(); }

    public void SetPoints(int value) { _pointsHolder.text = value.ToString(); }

    public void Highlight(int index)
    {
        // Only a Highlight on an unhighlighted row saves the colour; a repeated call would
        // otherwise save the highlight colour and make it permanent.
        if (!IsHighlighted)
            _defaultColor = _nameHolder.color;
        SetTextsColor(OldUIController.Instance.HighlightColor);
        IsHighlighted = true;
    }

    public void UnHighlight(int index)
    {
        // Without an earlier Highlight this sets the texts to white, whatever colour they had.
        SetTextsColor(_defaultColor);
        IsHighlighted = false;
    }

    private void SetTextsColor(Color color)
    {
        // The icon is not in this list, so a highlight leaves it unchanged.
        foreach (var text in new[] { _positionHolder, _nameHolder, _matchesHolder, _winsHolder, _drawsHolder, _losesHolder, _pointsHolder })
            text.color = color;
    }
}

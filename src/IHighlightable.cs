/// <summary>
/// Highlights or unhighlights a view; each call is given an index.
/// </summary>
public interface IHighlightable
{
    void Highlight(int index);

    void UnHighlight(int index);
}

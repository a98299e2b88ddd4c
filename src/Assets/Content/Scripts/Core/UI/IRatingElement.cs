namespace Assets.Content.Scripts.Core.UI
{
    /// <summary>
    /// A row of a rating list.
    /// </summary>
    public interface IRatingElement
    {
    }
}

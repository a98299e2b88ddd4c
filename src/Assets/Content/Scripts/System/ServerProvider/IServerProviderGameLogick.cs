namespace Assets.Content.Scripts.System.ServerProvider
{
    /// <summary>
    /// The server requests made during play; the scripts call none of them.
    /// </summary>
    public interface IServerProviderGameLogick
    {
    }
}

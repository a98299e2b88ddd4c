namespace Assets.Content.Scripts.System.ServerProvider
{
    public interface IServerProviderSystemLogick
    {
        /// <summary>
        /// Downloads the game's data from the server.
        /// </summary>
        void Initialize();
    }
}

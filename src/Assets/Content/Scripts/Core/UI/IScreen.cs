namespace Assets.Content.Scripts.Core.UI
{
    public interface IScreen
    {
        /// <summary>
        /// Fills the screen; the UIController calls it each time the screen is shown.
        /// </summary>
        void Initialize();
    }
}

/*
 * Plain data object carrying the avatar sprite, display name and point count that one ticker
 * content view shows.
 */
namespace Assets.Content.Scripts.Core.UI.Screens.Start.Ticker
{
    /// <summary>
    /// Contains ticker content info
    /// </summary>
    public class TickerContent
    {
        #region Properties

        public UnityEngine.Sprite Avatar { get; set; }

        public string Name { get; set; }

        public int Points { get; set; }

        #endregion // Properties
    }
}

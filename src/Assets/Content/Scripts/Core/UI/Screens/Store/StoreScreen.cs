using UnityEngine;

namespace Assets.Content.Scripts.Core.UI.Screens.Store
{
    /// <summary>
    /// The class of the shop screen
    /// </summary>
    public class StoreScreen : MonoBehaviour, IScreen
    {
        #region Fields

        /// <summary>
        /// Closing goes through the shared UIController rather than disabling this object directly.
        /// </summary>
        [SerializeField] private UIController _uiController;

        #endregion // Fields

        #region Methods

        /// <summary>
        /// Initializes the store screen
        /// </summary>
        public void Initialize()
        {
        }

        /// <summary>
        /// Closes this instance.
        /// </summary>
        public void Close()
        {
            _uiController.CloseScreen();
        }

        #endregion // Methods
    }
}

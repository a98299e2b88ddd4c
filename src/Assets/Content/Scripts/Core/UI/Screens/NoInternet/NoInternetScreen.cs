/*
 * Offers a retry when there is no connection. The refresh button restarts the server provider
 * logic through the ApplicationController singleton, then closes this screen through the UI
 * controller.
 */
using UnityEngine;
using Singleton = Assets.Content.Scripts.System.Singleton<Assets.Content.Scripts.System.ApplicationController>;

namespace Assets.Content.Scripts.Core.UI.Screens.NoInternet
{
    public class NoInternetScreen : MonoBehaviour , IScreen
    {
        [SerializeField]
        private UIController _uiController;

        [SerializeField] private LocalisationController[] _localisationTexts;

        public void Initialize()
        {
        }

        public void Close()
        {
            _uiController.CloseScreen();
        }

        public void OnRefreshButtonClicked()
        {
            // Initialization starts before closing, so the retry is already under way when this
            // screen goes away.
            Singleton.Instance.ServerProviderSystemLogick.Initialize();
            Close();
        }
        
        private void SetLocalisationText()
        {
            if (_localisationTexts == null)
            {
                return;
            }

            for (int i = 0; i < _localisationTexts.Length; i++)
            {
                _localisationTexts[i].Initialize();
            }
        }
    }
}

/*
 * Shows the current player's name, country flag and country name, read from the database holder's
 * PlayerInformation when Initialize runs. The flag and country name come from the content provider
 * by the player's country id. Closing returns to the start screen, and the change-country button
 * opens the country selection screen.
 */
using UnityEngine;
using Assets.Content.Scripts.Core.UI.Common;
using Assets.Content.Scripts.System;
using Assets.Content.Scripts.System.ServerProvider;
using Singleton = Assets.Content.Scripts.System.Singleton<Assets.Content.Scripts.System.ApplicationController>;

namespace Assets.Content.Scripts.Core.UI.Screens.Login
{
    public class LoginScreen : MonoBehaviour, IScreen
    {
        [SerializeField]
        private UIController _uiController;

        [Space]
        [SerializeField]
        private UserInfoView _userInfoView;

        [SerializeField] private LocalisationController[] _localisationTexts;

        private PlayerInformation _playerInformation;

        public void Initialize()
        {
            _playerInformation = Singleton.Instance.DataBaseHolder.PlayerInformation;

            UpdateUserInfo();
        }

        public void Close()
        {
            _uiController.CloseScreen();
            _uiController.ShowScreen(ScreenType.Start);
        }

        public void OnChangeCountryButtonClicked()
        {
            _uiController.ShowScreen(ScreenType.CountrySelectionScreen);
        }

        private void UpdateUserInfo()
        {
            // A missing PlayerInformation is logged, and the view keeps its previous contents.
            if (_playerInformation == null)
            {
                Debug.LogError($"[{GetType().Name}][CheckErrors]ERROR: PlayerInformation is null");
                return;
            }

            SetUserName(GetUserName());
            SetCountryFlag(Singleton.Instance.ContentProvider.GetCountryFlag(_playerInformation.CountryId));
            SetCountryName(Singleton.Instance.ContentProvider.GetCountryName(_playerInformation.CountryId));
        }

        private void SetUserAvatar(Sprite avatarSprite)
        {
            _userInfoView.AvatarHolder.sprite = avatarSprite;
        }

        private void SetUserName(string userName)
        {
            _userInfoView.NameHolder.text = userName;
        }

        /// <summary>
        /// Names that parse as an integer get a "player" prefix. Example: "1234" shows as
        /// "player1234" and "-5" as "player-5", while "abc" stays "abc".
        /// </summary>
        private string GetUserName()
        {
            var result = 0;
            var isCorrect = int.TryParse(_playerInformation.Name, out result);
            if (isCorrect)
            {
                return $"player{_playerInformation.Name}";
            }

            return _playerInformation.Name;
        }

        private void SetCountryFlag(Sprite flagSprite)
        {
            _userInfoView.CountryFlagHolder.sprite = flagSprite;
        }

        private void SetCountryName(string countryName)
        {
            _userInfoView.CountryNameHolder.text = countryName;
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

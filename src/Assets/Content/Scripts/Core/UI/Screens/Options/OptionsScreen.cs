/*
 * Sets up the options screen and routes its buttons to other screens through the shared
 * UIController. Initialize prepares the sound, no-ad, restore and start-new-game buttons every
 * time. It then fills the user info panel and rating bar from the player record held by
 * ApplicationController, but only when offline mode is off. The click handlers only ask the
 * UIController to open another screen by ScreenType.
 */
using Assets.Content.Scripts.Core.UI.Common;
using Assets.Content.Scripts.System;
using Assets.Content.Scripts.System.EditorTools.Localisation;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Content.Scripts.Core.UI.Screens.Options
{
    public class OptionsScreen : MonoBehaviour, IScreen
    {
        [SerializeField]
        private UIController _uiController;

        [Header("Buttons")]
        [SerializeField]
        private SoundButton _soundButton;
        [SerializeField]
        private RestoreButton _restoreButton;
        [SerializeField]
        private Button _startNewGameButton;
        [SerializeField]
        private NoAdButton _noAdButton;

        [Header("User Info")]
        [SerializeField]
        private UserInfoView _userInfoView;

        [Space]
        [SerializeField]
        private RatingBarView _ratingBarView;

        [SerializeField]
        private LocalisationController[] _localisationTexts;

        /// <summary>
        /// The buttons are set up before the offline check. In offline mode the method returns
        /// early, so the user info panel and rating bar keep whatever they showed before.
        /// </summary>
        public void Initialize()
        {
            SetSoundButton();
            SetNoAdButton();
            SetRestoreButton();
            SetStartNewGameButtonState();

            if (ApplicationController.Instance.UseOfflineMode)
                return;

            UpdateUserInfoPanel();
            UpdateRatingBarView();
        }

        public void Close()
        {
            _uiController.CloseScreen();
        }

        private void SetSoundButton()
        {
            _soundButton.Initialize();
        }

        private void SetRestoreButton()
        {
            _restoreButton.SetListeners();
        }

        private void SetStartNewGameButtonState()
        {
            // The button is enabled only while GameManager reports existing cup game saves. With
            // no saves, starting a new game cannot be clicked.
            _startNewGameButton.interactable = GameManager.Instance.CupGameSavesExist;
        }

        private void SetNoAdButton()
        {
            _noAdButton.SetListeners();
        }

        /// <summary>
        /// Each handler below shows one target screen by its ScreenType.
        /// </summary>
        public void OnStartNewGameButtonClicked()
        {
            _uiController.ShowScreen(ScreenType.NewGameWarningScreen);
        }

        public void OnChangeCountryButtonClicked()
        {
            _uiController.ShowScreen(ScreenType.CountrySelectionScreen);
        }

        public void OnRatingButtonClicked()
        {
            _uiController.ShowScreen(ScreenType.RatingScreen);
        }

        public void OnHallOfFameButtonClicked()
        {
            _uiController.ShowScreen(ScreenType.HallOfFameScreen);
        }

        private void UpdateRatingBarView()
        {
            _ratingBarView.SetRatingValue(ApplicationController.Instance.DataBaseHolder.PlayerInformation.Ranking);
        }

        private void UpdateUserInfoPanel()
        {
            // The flag and the country name are both looked up by the same CountryId from the
            // player record.
            _userInfoView.CountryFlagHolder.sprite = ApplicationController.Instance.ContentProvider.GetCountryFlag(GetUserCountryId());
            _userInfoView.CountryNameHolder.text = ApplicationController.Instance.ContentProvider.GetCountryName(GetUserCountryId());

            _userInfoView.NameHolder.text = GetUserName();
        }

        /// <summary>
        /// A name that parses as an int gets a "player" prefix, so "12345" shows as "player12345"
        /// and "-5" as "player-5". Digit strings beyond int range fail the parse and are returned
        /// unchanged. So are non-numeric names such as "Striker". A null name also fails TryParse
        /// and is returned as null.
        /// </summary>
        private string GetUserName()
        {
            int result = 0;
            bool isNumber = int.TryParse(ApplicationController.Instance.DataBaseHolder.PlayerInformation.Name, out result);
            if (isNumber)
            {
                return string.Format("player{0}", ApplicationController.Instance.DataBaseHolder.PlayerInformation.Name);
            }
            else
                return ApplicationController.Instance.DataBaseHolder.PlayerInformation.Name;
        }

        private int GetUserCountryId()
        {
            return ApplicationController.Instance.DataBaseHolder.PlayerInformation.CountryId;
        }

        private void SetLocalisationText()
        {
            if (_localisationTexts == null)
                return;

            for (int i = 0; i < _localisationTexts.Length; i++)
            {
                _localisationTexts[i].Initialize();
            }
        }
    }
}

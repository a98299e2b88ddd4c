using Assets.Content.Scripts.Core.UI.Common;
using Assets.Content.Scripts.System;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Content.Scripts.Core.UI.Screens.Warning
{
    public class NewLeageWarningScreen : MonoBehaviour, IScreen
    {
        [SerializeField] private UIController _uiController;

        [SerializeField] private Text _currentStageInfo;
        [SerializeField] private MatchView _currentMatchView;

        [Space]
        [SerializeField] private RatingBarView _ratingBarView;

        [SerializeField] LocalisationController[] _localisationTexts;

        private global::Cup _cup;

        public void Initialize()
        {
            // Reads the Cup singleton, whose CurrentUserMatch must be set; here the match teams
            // supply ShortName rather than Name.
            _cup = global::Cup.Instance;

            UpdateCurrentStageInfo();
            UpdateCurrentMatchView();
            UpdateRatingBar();
        }

        /// <summary>
        /// Updates the view of the current match
        /// </summary>
        private void UpdateCurrentMatchView()
        {
            _currentMatchView.SetHomeTeamName(_cup.CurrentUserMatch.HomeTeam.ShortName, true);
            _currentMatchView.SetGuestTeamName(_cup.CurrentUserMatch.GuestTeam.ShortName, true);

            _currentMatchView.SetHomeTeamIcon(ApplicationController.Instance.ContentProvider.GetTeamIcon(_cup.CurrentUserMatch.HomeTeam.TeamId));
            _currentMatchView.SetGuestTeamIcon(ApplicationController.Instance.ContentProvider.GetTeamIcon(_cup.CurrentUserMatch.GuestTeam.TeamId));
        }

        /// <summary>
        /// Updates the current stage info
        /// </summary>
        private void UpdateCurrentStageInfo()
        {
            _currentStageInfo.text = _cup.CurrentStageInfo;
        }

        /// <summary>
        /// Action if you tap the button of the start a new League Cup
        /// </summary>
        public void OnStartNewLeageButtonClicked()
        {
            // Unlike the result screens, this closes without showing the Start screen afterwards.
            GameManager.Instance.CurrentCompetition.DeleteCompetition();
            Close();
        }

        /// <summary>
        /// Updates the status of the rating bar
        /// </summary>
        private void UpdateRatingBar()
        {
            _ratingBarView.SetRatingValue(ApplicationController.Instance.DataBaseHolder.PlayerInformation.Ranking);
        }

        /// <summary>
        /// Closes this instance.
        /// </summary>
        public void Close()
        {
            _uiController.CloseScreen();
        }

        /// <summary>
        /// Sets the text for the localizer
        /// </summary>
        private void SetLocalisationText()
        {
            if(_localisationTexts == null)
                return;

            for(int i = 0; i < _localisationTexts.Length; i++)
            {
                _localisationTexts[i].Initialize();
            }
        }
    }
}

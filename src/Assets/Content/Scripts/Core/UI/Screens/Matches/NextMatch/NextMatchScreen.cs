/*
 * Presents the user's upcoming cup match. Initialize reads the global Cup instance, fills the
 * match view with the user's current match and shows the tap prompt. It then sets the title: the
 * final title when the next match is the final, otherwise a group or play-off title built from the
 * cup's stage. Tapping the screen hides the prompt until the next Initialize.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.Content.Scripts.Core.UI.Common;

namespace Assets.Content.Scripts.Core.UI.Screens.Matches.NextMatch
{
    public class NextMatchScreen : MonoBehaviour, IScreen
    {
        [SerializeField]
        private UIController _uiController;
        [Space]
        [SerializeField]
        private MatchView _currentMatchView;
        [Header("Changable Objects")]

        [SerializeField]
        private Text _screenTitleHolder;
        [SerializeField]
        private RatingBarView _ratingBarView;
        [SerializeField]
        private LocalisationController[] _localisationTexts;
        [SerializeField]
        private Text _textButtonTap;

        private global::Cup _cup;

        [SerializeField]
        private string _commonMatchTitle = "NEXT MATCH";
        /// <summary>
        /// The serialized value set in the inspector replaces this default.
        /// </summary>
        [SerializeField]
        private string _finalMatchTitle = "FINAL";

        public void Initialize()
        {
            // Must be set first, because every view and title update below reads _cup.
            _cup = global::Cup.Instance;

            UpdateCurrentUserMatchView();
            _textButtonTap.gameObject.SetActive(true);
            if (_cup.NextMatchIsFinal)
            {
                UpdateFinalMatchObjects();
            }
            else
            {
                UpdateCommonMatchObjects();
            }
        }

        public void Close()
        {
            _uiController.CloseScreen();
        }

        private void UpdateCurrentUserMatchView()
        {
            UpdateCurrentUserMatchView(_cup.CurrentUserMatch);
        }

        private void UpdateCurrentUserMatchView(Match<Team> match)
        {
            _currentMatchView.Initialize(match, false, false,true);
        }

        private void UpdateCommonMatchObjects()
        {
            SetCommonMatchTitle();
            ChangeFinalMatchIconActiveState(false);
        }

        private void UpdateFinalMatchObjects()
        {
            SetFinalMatchTitle();
            ChangeFinalMatchIconActiveState(true);
        }

        private void ChangeFinalMatchIconActiveState(bool state)
        {
        }

        private void SetCommonMatchTitle()
        {
            if (!_cup.InPlayOff)
            {
                // Match numbers are counted from zero, so a CurrentGroupMatchNumber of 0 shows as
                // MATCH 1.
                _screenTitleHolder.text = $"GROUP {_cup.UserTeamGroup.GroupChar} / MATCH {_cup.CurrentGroupMatchNumber + 1}";
            }
            else
            {
                // The fraction is 1 over 2 to the power of 3 minus the stage. Stage 0 shows 1/8,
                // stage 1 shows 1/4 and stage 2 shows 1/2.
                _screenTitleHolder.text = $"PLAY OFF 1/{Mathf.Pow(2,3-_cup.CurrentPlayOffStage)}";
            }
        }

        public void OnTapScreen()
        {
            _textButtonTap.gameObject.SetActive(false);
        }
        
        private void SetFinalMatchTitle()
        {
            _screenTitleHolder.text = _finalMatchTitle;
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

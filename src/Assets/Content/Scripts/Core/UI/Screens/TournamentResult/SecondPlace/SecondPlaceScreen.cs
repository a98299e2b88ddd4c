using Assets.Content.Scripts.System;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Content.Scripts.Core.UI.Screens.TournamentResult.SecondPlace
{
    /// <summary>
    /// The class of the second place screen
    /// </summary>
    public class SecondPlaceScreen : MonoBehaviour, IScreen
    {
        #region Fields

        [SerializeField] private UIController _uiController;

        [Space]
        [SerializeField] private Image _teamIconHolder;
        [SerializeField] private Text _teamPlaceNameHolder;

        private GameManager _gameManager;

        #endregion // Fields

        #region Methods

        /// <summary>
        /// Initializes the second place screen
        /// </summary>
        public void Initialize()
        {
            // CurrentCompetition and its UserTeam must be set before this screen is shown.
            _gameManager = GameManager.Instance;

            SetSecondPlaceTeamInfo(_gameManager.CurrentCompetition.UserTeam);
        }

        /// <summary>
        /// Closes this instance.
        /// </summary>
        public void Close()
        {
            _uiController.CloseScreen();
        }

        /// <summary>
        /// Sets the second place team info
        /// </summary>
        /// <param name="teamModel">Team model</param>
        private void SetSecondPlaceTeamInfo(Team teamModel)
        {
           // Shows the user's own team as the second-place team.
           _teamIconHolder.sprite = ApplicationController.Instance.ContentProvider.GetTeamIcon(teamModel.TeamId);
            _teamPlaceNameHolder.text = teamModel.Name.ToUpper();
        }

        #endregion // Methods
    }
}

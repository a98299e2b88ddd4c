/*
 * Fills the defeat screen from the GameManager's current competition: match statistics, the user
 * team's name and icon, that team's ranking from the database teams list, the player's ranking
 * bar, and a sad pose and team texture on the player model. Initialize first caches
 * GameManager.Instance, and the helpers that follow read that cached field, so they depend on
 * running after it. The new league button deletes the competition, closes this screen and opens
 * the start screen.
 */
using Assets.Content.Scripts.Core.Pawn;
using Assets.Content.Scripts.Core.UI.Common;
using Assets.Content.Scripts.System;
using Assets.Content.Scripts.System.ServerProvider.SQLite;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Content.Scripts.Core.UI.Screens.TournamentResult.Defeat
{
    /// <summary>
    /// The class of the defeat screen
    /// </summary>
    public class DefeatScreen : MonoBehaviour, IScreen
    {
        #region Fields

        [SerializeField] private UIController _uiController;

        [Space]
        [SerializeField] private CupStatisticsView _cupStatisticsView;
        [SerializeField] private Image _userTeamIconHolder;
        [SerializeField] private Text _userTeamNameHolder;
        [SerializeField] private Text _teamRatingPointsHolder;
        [SerializeField] private RatingBarView _ratingBarView;
        [SerializeField] private Renderer _playerModelRenderer;
        [SerializeField] private PawnAnimatorControllerManager _pawnAnimatorControllerManager;

        [SerializeField] private LocalisationController[] _localisationTexts;

        /// <summary>
        /// Set by Initialize; SetTeamRatingPoints and UpdatePlayerModelTexture read it and throw a
        /// null reference exception if they run before it is set.
        /// </summary>
        private GameManager _gameManager;

        #endregion // Fields

        #region Methods


        /// <summary>
        /// Initializes the defeat screen
        /// </summary>
        public void Initialize()
        {
            _gameManager = GameManager.Instance;
         
            SetCupStatisticsView(_gameManager.CurrentCompetition.Statistics);
            SetTeamInfo(_gameManager.CurrentCompetition.UserTeam);
            // The team's points come from the database teams list, not from the competition's team
            // object.
            SetTeamRatingPoints();

            SetRatingBar();

            InitializePlayerModelAnimation();
            UpdatePlayerModelTexture();
        }

        /// <summary>
        /// Closes this instance.
        /// </summary>
        public void Close()
        {
            _uiController.CloseScreen();
        }

        public void OnStartNewLeageButtonClicked()
        {
            // Reads GameManager.Instance directly instead of the cached field, so this handler
            // does not depend on Initialize having run; the competition is deleted before the
            // screen closes and the start screen is shown.
            GameManager.Instance.CurrentCompetition.DeleteCompetition();
            Close();
            _uiController.ShowScreen(ScreenType.Start);
        }

        /// <summary>
        /// Sets the view of the cup statistics.
        /// </summary>
        /// <param name="competitionStatistics">Cup statistics</param>
        private void SetCupStatisticsView(CompetitionStatistics competitionStatistics)
        {
            _cupStatisticsView.GoalsValue.text = competitionStatistics.Goals.ToString();
            _cupStatisticsView.MissesValue.text = competitionStatistics.Missed.ToString();
            _cupStatisticsView.ShotsValue.text = competitionStatistics.Shots.ToString();
            _cupStatisticsView.MatchesValue.text = competitionStatistics.Matches.ToString();
        }

        /// <summary>
        /// Sets the team information
        /// </summary>
        /// <param name="team">Team</param>
        private void SetTeamInfo(Team team)
        {
            // ToUpper uses the current culture's casing rules.
            _userTeamNameHolder.text = team.Name.ToUpper();
            _userTeamIconHolder.sprite = ApplicationController.Instance.ContentProvider.GetTeamIcon(team.TeamId);
        }

        /// <summary>
        /// Sets the team rating points
        /// </summary>
        private void SetTeamRatingPoints()
        {
            // List.Find returns the first entry whose id matches the user team, so if several
            // entries share that id, only the first one is shown.
            _teamRatingPointsHolder.text = ApplicationController.Instance.DataBaseHolder.TeamsList.Find(v => v.TeamId == _gameManager.CurrentCompetition.UserTeam.TeamId).Ranking.ToString();
        }

        /// <summary>
        /// Sets the value of the rating bar
        /// </summary>
        private void SetRatingBar()
        {
            // Shows the player's own ranking, separate from the team ranking text.
            _ratingBarView.SetRatingValue(ApplicationController.Instance.DataBaseHolder.PlayerInformation.Ranking);
        }

        /// <summary>
        /// Initializes the model animation of the player
        /// </summary>
        private void InitializePlayerModelAnimation()
        {
            // The manager is initialized before the pose is set, and this happens again each time
            // the screen opens.
            _pawnAnimatorControllerManager.Initialize();
            _pawnAnimatorControllerManager.SetPosingAction(PawnPosingType.Sad);
        }

        /// <summary>
        /// Updates the texture of the player model
        /// </summary>
        private void UpdatePlayerModelTexture()
        {
            // Renderer.materials returns per-renderer material instances, so only this renderer's
            // first material receives the user team's texture.
            _playerModelRenderer.materials[0].mainTexture = ApplicationController.Instance.ContentProvider.GetPlayerModelTexture(_gameManager.CurrentCompetition.UserTeam.TeamId);
        }

        /// <summary>
        /// Sets the text for the localizer
        /// </summary>
        private void SetLocalisationText()
        {
            // A null array is skipped; otherwise each controller is initialized in array order.
            if(_localisationTexts == null)
                return;

            for(int i = 0; i < _localisationTexts.Length; i++)
            {
                _localisationTexts[i].Initialize();
            }
        }

        #endregion // Methods
    }
}

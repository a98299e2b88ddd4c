using Assets.Content.Scripts.Core.UI.Common;
using Assets.Content.Scripts.System;
using Assets.Content.Scripts.System.ServerProvider.SQLite;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Content.Scripts.Core.UI.Screens.TournamentResult.Victory
{
    /// <summary>
    /// The class of the victory screen
    /// </summary>
    public class VictoryScreen : MonoBehaviour, IScreen
    {
        #region Fields

        [SerializeField] private UIController _uiController;

        [Header("CupIcons")]
        [SerializeField] private Sprite[] _cupInResultScreenIcons;
        [SerializeField] private Sprite[] _leageInResultScreenIcons;

        [Header("TeamInfo")]
        [SerializeField] private Image _teamIconHolder;
        [SerializeField] private Text _teamNameHolder;

        [Space]
        [SerializeField, HideInInspector] private Text _rewardValueHolder;
        [SerializeField, HideInInspector] private Image _cupIconHolder;
        [SerializeField] private Text _teamRatingPointsHolder;
        [SerializeField] private RatingBarView _ratingBarView;

        [SerializeField] LocalisationController[] _localisationTexts;

        [Space]
        [SerializeField] private CupStatisticsView _cupStatisticsView;

        private GameManager _gameManager;

        #endregion // Fields

        #region Methods

        /// <summary>
        /// Initializes the victory screen
        /// </summary>
        public void Initialize()
        {
            _gameManager = GameManager.Instance;

            // The reward and cup icon are hidden in the inspector and not set from Initialize.
            SetWonTeamInfo(_gameManager.CurrentCompetition.UserTeam);
            SetCupStatisticsView(_gameManager.CurrentCompetition.Statistics);
            SetTeamRatingPoints();
            SetRatingBar();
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
            // Same order as on the defeat screen: delete the competition, close this screen, then
            // show Start.
            GameManager.Instance.CurrentCompetition.DeleteCompetition();
            Close();
            _uiController.ShowScreen(ScreenType.Start);
        }

        /// <summary>
        /// Sets the icon in the competition results window
        /// </summary>
        /// <param name="tournament">Competition</param>
        private void SetIconInResultScreen(TournamentType tournament)
        {
        }

        /// <summary>
        /// Sets the information of the team that won
        /// </summary>
        /// <param name="teamModel">The team model</param>
        private void SetWonTeamInfo(Team teamModel)
        {
            _teamIconHolder.sprite = ApplicationController.Instance.ContentProvider.GetTeamIcon(teamModel.TeamId);
            _teamNameHolder.text = teamModel.Name.ToUpper();
        }

        /// <summary>
        /// Sets the reward information
        /// </summary>
        /// <param name="competitionFeatures">Competition features</param>
        private void SetRweardInfo(CompetitionFeatures competitionFeatures)
        {
            _rewardValueHolder.text = competitionFeatures.Reward.ToString();
        }

        /// <summary>
        /// Sets the cup statistics view
        /// </summary>
        /// <param name="competitionStatistics">Cup statistics.</param>
        private void SetCupStatisticsView(CompetitionStatistics competitionStatistics)
        {
            _cupStatisticsView.GoalsValue.text = competitionStatistics.Goals.ToString();
            _cupStatisticsView.MissesValue.text = competitionStatistics.Missed.ToString();
            _cupStatisticsView.ShotsValue.text = competitionStatistics.Shots.ToString();
            _cupStatisticsView.MatchesValue.text = competitionStatistics.Matches.ToString();
        }

        /// <summary>
        /// Sets the team rating points
        /// </summary>
        private void SetTeamRatingPoints()
        {
            _teamRatingPointsHolder.text = ApplicationController.Instance.DataBaseHolder.TeamsList.Find(v => v.TeamId == _gameManager.CurrentCompetition.UserTeam.TeamId).Ranking.ToString();
        }

        /// <summary>
        /// Sets the value of the rating bar
        /// </summary>
        private void SetRatingBar()
        {
            _ratingBarView.SetRatingValue(ApplicationController.Instance.DataBaseHolder.PlayerInformation.Ranking);
        }

        /// <summary>
        /// Gets the icon for the cup by the type of the cup
        /// </summary>
        /// <param name="tournament">Type of cup</param>
        private Sprite GetCupIconByTournamentType(TournamentType tournament)
        {
            // The enum value is used as the array index, so the icon arrays must follow the
            // Tournament enum order and have one entry per value.
            return _cupInResultScreenIcons[(int)tournament];
        }

        /// <summary>
        /// Gets the icon for the league by the type of the league
        /// </summary>
        /// <param name="tournament">Type of the league</param>
        private Sprite GetLeageIconByTournamentType(TournamentType tournament)
        {
            return _leageInResultScreenIcons[(int)tournament];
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

        #endregion // Methods
    }
}

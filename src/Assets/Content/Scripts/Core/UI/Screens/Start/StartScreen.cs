using System.Collections.Generic;
using System.Linq;
using Assets.Content.Scripts.Core.UI.Screens.Start.Ticker;
using Assets.Content.Scripts.System;
using Assets.Content.Scripts.System.ServerProvider.SQLite;
using UnityEngine;

namespace Assets.Content.Scripts.Core.UI.Screens.Start
{
    /// <summary>
    /// The start screen: the saved team, the teams' rating and the ticker of teams.
    /// </summary>
    public class StartScreen : MonoBehaviour, IScreen
    {
        #region Fields

        [SerializeField] private UIController _uiController;

        [Space]
        [SerializeField] private TeamInStartScreenView _teamInStartScreenView;
        [SerializeField] private TeamInRatingView[] _teamInRatingViews;
        [SerializeField] private Ticker.Ticker _ticker;

        [Space]
        [Header("Highlight Colors")]
        [SerializeField] private Color[] _ratingHighlightColors;
        [SerializeField] private Color _ratingTextColor = new Color(0.2f, 0.2f, 0.2f);

        /// <summary>
        /// PlayerPrefs key under which the team selection saves the chosen team's TeamId.
        /// </summary>
        private const string CurrentTeamNumberSaveKey = "CURRENT_TEAM";

        /// <summary>
        /// The teams, best ranking first.
        /// </summary>
        private TeamsRankings[] _ratingTeams;
        private int _nextTickerTeamIndex;
        private bool _isInitialized;

        #endregion // Fields

        #region Public Methods

        /// <summary>
        /// Initializes the start screen
        /// </summary>
        public void Initialize()
        {
            // Subscribes once, so reopening the screen does not hand on two teams per request.
            if(!_isInitialized)
                _ticker.OnUpdateTickerContentView += OnUpdateTickerContentView;

            _isInitialized = true;

            var teams = ApplicationController.Instance.DataBaseHolder.TeamsList;
            var currentTeamId = PlayerPrefs.GetInt(CurrentTeamNumberSaveKey, teams[0].TeamId);
            _ratingTeams = teams.OrderByDescending(v => v.Ranking).ToArray();

            UpdateCurrentTeamView(teams, currentTeamId);
            UpdateRatingViews(currentTeamId);
            UpdateTicker();
        }

        /// <summary>
        /// Closes this instance.
        /// </summary>
        public void Close()
        {
            _ticker.Deactivate();

            _uiController.CloseScreen();
        }

        #endregion // Public Methods

        #region Private Methods

        /// <summary>
        /// Shows the saved team, its number in the teams list and the number of teams
        /// </summary>
        private void UpdateCurrentTeamView(List<TeamsRankings> teams, int currentTeamId)
        {
            var teamIndex = teams.FindIndex(v => v.TeamId == currentTeamId);

            _teamInStartScreenView.TeamIconHolder.sprite = ApplicationController.Instance.ContentProvider.GetTeamIcon(currentTeamId);
            _teamInStartScreenView.TeamNameHolder.text = teams[teamIndex].Name;
            _teamInStartScreenView.CurrentTeamNumberHolder.text = (teamIndex + 1).ToString();
            _teamInStartScreenView.TotalTeamsNumberHolder.text = teams.Count.ToString();
        }

        /// <summary>
        /// Fills the rating rows with the best teams; the first rows are coloured and the saved
        /// team's row is highlighted.
        /// </summary>
        private void UpdateRatingViews(int currentTeamId)
        {
            for(int i = 0; i < _teamInRatingViews.Length && i < _ratingTeams.Length; i++)
            {
                var ratingView = _teamInRatingViews[i];

                ratingView.PositionHolder.text = (i + 1).ToString();
                ratingView.IconHolder.sprite = ApplicationController.Instance.ContentProvider.GetTeamIcon(_ratingTeams[i].TeamId);
                ratingView.NameHolder.text = _ratingTeams[i].Name.ToUpper();
                ratingView.PointsHolder.text = _ratingTeams[i].Ranking.ToString();

                // Unhighlighting leaves the texts white, so their colour is set again first.
                ratingView.SetHighlightedBackgroundState(false);
                ratingView.SetTextColor(i < _ratingHighlightColors.Length ? _ratingHighlightColors[i] : _ratingTextColor);

                if(i < _ratingHighlightColors.Length)
                    ratingView.SetPositionFrame(_ratingHighlightColors[i]);

                if(_ratingTeams[i].TeamId == currentTeamId)
                    ratingView.SetHighlightedBackgroundState(true);
            }
        }

        /// <summary>
        /// Fills the ticker's views with the first teams and starts it
        /// </summary>
        private void UpdateTicker()
        {
            var tickerContents = _ratingTeams.Take(_ticker.TickerDataCount).Select(CreateTickerContent).ToArray();
            _nextTickerTeamIndex = tickerContents.Length;

            _ticker.UpdateContentInfo(tickerContents);
            // The screen is initialized again when it is shown while open; one checker runs.
            _ticker.Deactivate();
            _ticker.Initialize();
        }

        /// <summary>
        /// Hands the ticker the next team, from the first again after the last
        /// </summary>
        private void OnUpdateTickerContentView()
        {
            _nextTickerTeamIndex %= _ratingTeams.Length;

            _ticker.UpdateContentInfoWithStep(CreateTickerContent(_ratingTeams[_nextTickerTeamIndex]));

            _nextTickerTeamIndex++;
        }

        private TickerContent CreateTickerContent(TeamsRankings team)
        {
            return new TickerContent
            {
                Avatar = ApplicationController.Instance.ContentProvider.GetTeamIcon(team.TeamId),
                Name = team.Name,
                Points = team.Ranking
            };
        }

        #endregion // Private Methods
    }
}

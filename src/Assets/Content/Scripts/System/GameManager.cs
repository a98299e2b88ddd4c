using Assets.Content.Scripts.Core.Match;
using Assets.Content.Scripts.Core.UI;
using Assets.Content.Scripts.Core.UI.Screens.Cup;
using UnityEngine;

namespace Assets.Content.Scripts.System
{
    /// <summary>
    /// Runs the cup: starts the chosen one, takes the user's finished matches and shows the screen
    /// each result leads to.
    /// </summary>
    public class GameManager : Singleton<GameManager>
    {
        /// <summary>
        /// The key under which the team selection saves the chosen team's id.
        /// </summary>
        private const string CurrentTeamNumberSaveKey = "CURRENT_TEAM";

        [SerializeField] private UIController _uiController;

        public ICompetition CurrentCompetition { get { return Cup.Instance; } }

        public bool CupGameSavesExist { get { return Cup.Instance != null; } }

        /// <summary>
        /// What a play button of the cup selection calls, with the cup's index in the storage. The
        /// user plays the team saved by the team selection, or the first team when none is saved.
        /// </summary>
        public void StartCup(int cupIndex)
        {
            var cupFeatures = TournamentsStorage.CupFeaturesList[cupIndex];
            if (!cupFeatures.IsUnlocked)
            {
                Debug.LogWarning($"[{GetType().Name}] The {cupFeatures.TournamentType} cup is locked.");
                return;
            }

            var teams = ApplicationController.Instance.DataBaseHolder.TeamsList;
            new Cup(cupFeatures, teams, PlayerPrefs.GetInt(CurrentTeamNumberSaveKey, teams[0].TeamId));
            // The cup selection hands on to the cup's first match.
            _uiController.CloseScreen();
            GoToNextCupMatch();
        }

        public void GoToNextCupMatch()
        {
            _uiController.ShowScreen(ScreenType.NextMatchScreen);
        }

        /// <summary>
        /// Ends the group stage: a user's team among its group's two best goes on to the play-off.
        /// </summary>
        public void StartNewPlayOff()
        {
            var cup = Cup.Instance;
            if (!cup.UserIsQualified)
            {
                FinishCup(ScreenType.DefeatScreen, TournamentResult.None);
                return;
            }

            cup.StartPlayOff();
            // The group stage hands on to the play-off.
            _uiController.CloseScreen();
            _uiController.ShowScreen(ScreenType.PlayOffScreen);
        }

        /// <summary>
        /// Takes the user's match, played while the next match screen is open, and shows what
        /// follows: the group, the next play-off stage, or the end of the cup.
        /// </summary>
        public void OnUserMatchFinished(MatchStatistics matchStatistics)
        {
            var cup = Cup.Instance;
            cup.CompleteUserMatch(matchStatistics);
            _uiController.CloseScreen();

            if (!cup.InPlayOff)
            {
                _uiController.ShowScreen(ScreenType.GroupStageScreen);
            }
            else if (cup.NextMatchIsFinal)
            {
                if (cup.UserWonCurrentStage)
                    FinishCup(ScreenType.VictoryScreen, TournamentResult.Gold);
                else
                    FinishCup(ScreenType.SecondPlaceScreen, TournamentResult.Silver);
            }
            else if (!cup.UserWonCurrentStage)
            {
                FinishCup(ScreenType.DefeatScreen, TournamentResult.None);
            }
            else
            {
                cup.StartNextPlayOffStage();
                _uiController.ShowScreen(ScreenType.PlayOffScreen);
            }
        }

        private void FinishCup(ScreenType resultScreen, TournamentResult tournamentResult)
        {
            Cup.Instance.CupFeatures.LasTournamentResult = tournamentResult;
            // The stage the cup ends in, the group or the play-off, hands on to the result.
            _uiController.CloseScreen();
            _uiController.ShowScreen(resultScreen);
        }
    }
}

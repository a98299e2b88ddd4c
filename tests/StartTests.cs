/*
 * Checks the menu scene's start-up flow with xunit tests built on SceneTest. Each test calls
 * StartGame to get a scene, then drives its UIController and screens. It then checks which screen
 * GameObjects are active, what team list was loaded and what was written to the captured Logs.
 * Private view fields are read through the Field and Text helpers, and the PlayerPrefs key
 * "CURRENT_TEAM" picks the team the start screen shows.
 */
using System;
using System.IO;
using System.Linq;
using Assets.Content.Scripts.Core.UI;
using Assets.Content.Scripts.Core.UI.Screens.Login;
using Assets.Content.Scripts.Core.UI.Screens.Start;
using Assets.Content.Scripts.Core.UI.Screens.Start.Ticker;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class StartTests : SceneTest
    {
        /// <summary>
        /// A screen counts as open when its GameObject in scene.Screens is active in itself,
        /// whatever its parents' state.
        /// </summary>
        private static bool IsOpen(Example.MenuScene scene, ScreenType type)
        {
            return scene.Screens[type].activeSelf;
        }

        [Fact]
        public void OfflineStartFillsTheTeamsAndReachesLogin()
        {
            var scene = StartGame();

            var teams = scene.ApplicationController.DataBaseHolder.TeamsList;
            Assert.Equal(32, teams.Count);
            // The list is expected in file order, so the first team is Brazil with id 0 and
            // ranking 1480.
            Assert.Equal(("Brazil", 0, "BRA", 1480), (teams[0].Name, teams[0].TeamId, teams[0].ShortName, teams[0].Ranking));
            Assert.False(IsOpen(scene, ScreenType.LoadingScreen));
            Assert.True(IsOpen(scene, ScreenType.LoginScreen));
            Assert.Contains(Logs, v => v.Contains("PlayerInformation is null"));
        }

        [Fact]
        public void LoginHandsOnToTheStartScreenFilledFromTheSavedTeam()
        {
            var scene = StartGame();
            // The saved index must be set before Close, because closing the login screen opens the
            // start screen, which reads it. Index 4 shows as team "5" of "32" and highlights
            // rows[4].
            PlayerPrefs.SetInt("CURRENT_TEAM", 4);
            scene.Screens[ScreenType.LoginScreen].GetComponent<LoginScreen>().Close();

            Assert.True(IsOpen(scene, ScreenType.Start));
            var screen = scene.Screens[ScreenType.Start].GetComponent<StartScreen>();
            var team = Field<TeamInStartScreenView>(screen, "_teamInStartScreenView");
            Assert.Equal(("Spain", "5", "32"), (team.TeamNameHolder.text, team.CurrentTeamNumberHolder.text, team.TotalTeamsNumberHolder.text));
            var rows = Field<TeamInRatingView[]>(screen, "_teamInRatingViews");
            // This is a lambda so each call reads the rows' highlight state afresh, after the
            // screen is shown again further down.
            Func<int[]> highlighted = () => Enumerable.Range(0, rows.Length).Where(i => Field<GameObject>(rows[i], "_highlightedBackground").activeSelf).ToArray();
            Assert.Equal(new[] { "1 BRAZIL 1480", "5 SPAIN 1300" }, new[] { rows[0], rows[4] }.Select(v => $"{v.PositionHolder.text} {v.NameHolder.text} {v.PointsHolder.text}"));
            Assert.Equal(new[] { 4 }, highlighted());

            var ticker = Field<Ticker>(screen, "_ticker");
            var views = Field<TickerContentView[]>(ticker, "_tickerContentViews");
            Assert.Equal(new[] { "Brazil", "Germany", "Argentina" }, views.Select(v => Text(v, "_nameHolder")));
            // Moving the first ticker item to x = -1500 and stepping 7 frames should make it show
            // France, while the second item still shows Germany.
            views[0].TickerContentViewTransform.anchoredPosition = new Vector2(-1500f, 0f);
            Step(7);
            Assert.Equal(("France", "Germany"), (Text(views[0], "_nameHolder"), Text(views[1], "_nameHolder")));

            PlayerPrefs.SetInt("CURRENT_TEAM", 0);
            // Showing the start screen again with saved team 0 should move the highlight to row 0
            // and leave row 4's name in a colour other than white.
            scene.UIController.ShowScreen(ScreenType.Start);
            Assert.Equal(new[] { 0 }, highlighted());
            Assert.NotEqual(Color.white, rows[4].NameHolder.color);
        }

        [Fact]
        public void UnreadableTeamsDataLeavesTheListEmpty()
        {
            // The teams resource sits under the test output directory. Its contents are kept so
            // the finally block can restore them for later tests.
            var file = Path.Combine(AppContext.BaseDirectory, "Resources", "TeamsData", "Teams.txt");
            var data = File.ReadAllText(file);
            File.WriteAllText(file, "unreadable");
            try
            {
                var scene = StartGame();
                Assert.Empty(scene.ApplicationController.DataBaseHolder.TeamsList);
                Assert.Contains("Can't read teams data!", Logs);
            }
            finally
            {
                File.WriteAllText(file, data);
            }
        }

        [Fact]
        public void ScreensOpenOnTopAndCloseFromTheTop()
        {
            var scene = StartGame();
            var ui = scene.UIController;

            // After one CloseScreen, StoreScreen is expected to stay open and NeedUpdateScreen to
            // be closed. Two more closes leave neither StoreScreen nor LoginScreen open.
            ui.ShowScreen(ScreenType.StoreScreen);
            ui.ShowScreen(ScreenType.NeedUpdateScreen);
            ui.ShowScreen(ScreenType.StoreScreen);
            ui.CloseScreen();
            Assert.True(IsOpen(scene, ScreenType.StoreScreen));
            Assert.False(IsOpen(scene, ScreenType.NeedUpdateScreen));
            ui.CloseScreen();
            ui.CloseScreen();
            Assert.False(IsOpen(scene, ScreenType.StoreScreen) || IsOpen(scene, ScreenType.LoginScreen));

            // The scene has no screen for RatingScreen, so showing it should only log a message.
            ui.ShowScreen(ScreenType.RatingScreen);
            Assert.Contains(Logs, v => v.Contains("No screen for RatingScreen"));
        }

        [Fact]
        public void PlainScreensOpenAndClose()
        {
            var scene = StartGame();
            // Each screen must open on ShowScreen and close after a single CloseScreen before the
            // next type is tried.
            foreach (var type in new[] { ScreenType.NeedUpdateScreen, ScreenType.StoreScreen, ScreenType.LeageTableScreen,
                         ScreenType.QuitScreen, ScreenType.TutorialScreen, ScreenType.MatchBallScreen })
            {
                scene.UIController.ShowScreen(type);
                Assert.True(IsOpen(scene, type));
                scene.UIController.CloseScreen();
                Assert.False(IsOpen(scene, type));
            }
        }
    }
}

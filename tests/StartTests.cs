using System;
using System.IO;
using Assets.Content.Scripts.Core.UI;
using Xunit;

namespace Tests
{
    public class StartTests : SceneTest
    {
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
            Assert.Equal(("Brazil", 0, "BRA", 1480), (teams[0].Name, teams[0].TeamId, teams[0].ShortName, teams[0].Ranking));
            Assert.False(IsOpen(scene, ScreenType.LoadingScreen));
            Assert.True(IsOpen(scene, ScreenType.LoginScreen));
            Assert.Contains(Logs, v => v.Contains("PlayerInformation is null"));
        }

        [Fact]
        public void UnreadableTeamsDataLeavesTheListEmpty()
        {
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

            ui.ShowScreen(ScreenType.StoreScreen);
            ui.ShowScreen(ScreenType.NeedUpdateScreen);
            ui.ShowScreen(ScreenType.StoreScreen);
            ui.CloseScreen();
            Assert.True(IsOpen(scene, ScreenType.StoreScreen));
            Assert.False(IsOpen(scene, ScreenType.NeedUpdateScreen));
            ui.CloseScreen();
            ui.CloseScreen();
            Assert.False(IsOpen(scene, ScreenType.StoreScreen) || IsOpen(scene, ScreenType.LoginScreen));

            ui.ShowScreen(ScreenType.RatingScreen);
            Assert.Contains(Logs, v => v.Contains("No screen for RatingScreen"));
        }

        [Fact]
        public void PlainScreensOpenAndClose()
        {
            var scene = StartGame();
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

/*
 * Runs the start-up flow against an external game server process: the constructor reserves a free
 * loopback port, StartServer launches the server on it and waits for its ready line, and each test
 * builds the menu scene online, aimed at that port. StepUntil advances frames in real time while
 * the HTTP requests complete. Every test kills the process in a finally block, so a failing
 * assertion does not leave it running. The hall-of-fame test then works on the downloaded data
 * after the server is gone.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Assets.Content.Scripts.Core.UI;
using Assets.Content.Scripts.Core.UI.Common;
using Assets.Content.Scripts.Core.UI.Common.Toggles;
using Assets.Content.Scripts.Core.UI.Screens.HallOfFame;
using Assets.Content.Scripts.Core.UI.Screens.Loading;
using Assets.Content.Scripts.Core.UI.Screens.Login;
using Assets.Content.Scripts.Core.UI.Screens.NoInternet;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The start-up against the game server stand-in, started on a free port.
    /// </summary>
    public class ServerTests : SceneTest
    {
        private readonly int _port;
        private Process _server;

        public ServerTests()
        {
            // Binding to port 0 lets the operating system pick a free port; the listener stops at
            // once so the server process can bind it.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            _port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
        }

        private string Address { get { return $"http://127.0.0.1:{_port}/"; } }

        private void StartServer()
        {
            _server = Process.Start(new ProcessStartInfo("dotnet", $"GameServer.dll {_port}")
            {
                WorkingDirectory = AppContext.BaseDirectory, RedirectStandardOutput = true
            });
            // ReadLine blocks until the server prints its first line, so no request is sent before
            // it listens.
            Assert.Contains("listening", _server.StandardOutput.ReadLine());
        }

        [Fact]
        public void StartUpDownloadsTheDataAndShowsTheLogin()
        {
            StartServer();
            try
            {
                var scene = StartGame(false, Address);
                var loading = scene.Screens[ScreenType.LoadingScreen].GetComponent<LoadingScreen>();
                var progress = new HashSet<string>();
                // Records every progress text seen during loading, since each one is visible only
                // for some frames.
                StepUntil(() =>
                {
                    progress.Add(Text(loading, "_progressLineHolder"));
                    return scene.Screens[ScreenType.LoginScreen].activeSelf;
                });

                // Superset: the "2/2" and "1/1" stages must both have appeared, and others may
                // appear too.
                Assert.Superset(new HashSet<string> { "2/2", "1/1" }, progress);
                Assert.Equal(1f, Field<Image>(loading, "_progressBarHolder").fillAmount);
                Assert.False(scene.Screens[ScreenType.LoadingScreen].activeSelf);
                Assert.False(scene.Screens[ScreenType.QuickLoadingScreen].activeSelf);
                var userInfo = Field<UserInfoView>(scene.Screens[ScreenType.LoginScreen].GetComponent<LoginScreen>(), "_userInfoView");
                Assert.Equal("player1234", userInfo.NameHolder.text);
                Assert.Equal("France flag", userInfo.CountryFlagHolder.sprite.name);
                Assert.Equal("France", userInfo.CountryNameHolder.text);
                // The user info comes from the server's player data, and 32 teams must have been
                // downloaded.
                Assert.Equal(32, scene.ApplicationController.DataBaseHolder.TeamsList.Count);
            }
            finally
            {
                _server.Kill();
            }
        }

        [Fact]
        public void WithoutServerNoInternetOpensAndRefreshRetries()
        {
            // No server is running yet, so start-up must end on the NoInternet screen.
            var scene = StartGame(false, Address);
            StepUntil(() => scene.Screens[ScreenType.NoInternetScreen].activeSelf);
            Assert.False(scene.Screens[ScreenType.LoginScreen].activeSelf);

            StartServer();
            try
            {
                // Refresh must hide that screen at once and retry, this time reaching the login.
                scene.Screens[ScreenType.NoInternetScreen].GetComponent<NoInternetScreen>().OnRefreshButtonClicked();
                Assert.False(scene.Screens[ScreenType.NoInternetScreen].activeSelf);
                StepUntil(() => scene.Screens[ScreenType.LoginScreen].activeSelf);
                Assert.False(scene.Screens[ScreenType.LoadingScreen].activeSelf);
                Assert.False(scene.Screens[ScreenType.QuickLoadingScreen].activeSelf);
            }
            finally
            {
                _server.Kill();
            }
        }

        [Theory]
        [InlineData(3, 3)]
        [InlineData(4, 2)]
        public void HallOfFameShowsTheSeasonsAndTheirFinalists(int viewsInPanel, int panels)
        {
            StartServer();
            MenuScene scene;
            try
            {
                scene = StartGame(false, Address);
                StepUntil(() => scene.Screens[ScreenType.LoginScreen].activeSelf);
            }
            finally
            {
                // The server is needed only for the download; everything after this runs on the
                // data held in DataBaseHolder.
                _server.Kill();
            }

            var screen = scene.Screens[ScreenType.HallOfFameScreen].GetComponent<HallOfFameScreen>();
            // Eight seasons in panels of 3 fill ceil(8 / 3) = 3 panels, and in panels of 4 exactly
            // 2.
            MenuScene.SetField(screen, "_seasonInfoViewsInPanelCount", viewsInPanel);
            scene.UIController.ShowScreen(ScreenType.HallOfFameScreen);
            var views = scene.Find<SeasonInfoView>().Where(v => v.gameObject.activeInHierarchy).ToArray();
            Assert.Equal(8, views.Length);
            Assert.Equal(panels, scene.Find<SeasonInfoPanel>().Count(v => v.gameObject.activeInHierarchy));
            Assert.Equal(("SEASON 8", "12-01"), (views[0].NameHolder.text, views[0].StartDateHolder.text));
            // Days left is counted from today to a fixed end date, so the expected text is
            // computed when the test runs.
            var days = (new DateTime(2027, 6, 30) - DateTime.Today).Days.ToString();
            Assert.Equal((false, days), (views[0].IsCompleted, views[0].DaysLeftHolder.text));

            var teamRows = views[1].ElementInRatingViews;
            Assert.Equal(new[] { "1", "2", "3" }, teamRows.Select(v => v.PositionHolder.text));
            Assert.EndsWith("icon", teamRows[0].IconHolder.sprite.name);
            Assert.NotEqual(Color.white, teamRows[0].NameHolder.color);

            // Turning on the second tab switches the rows to player finalists; the test pairs
            // views[1] with list index 7.
            Field<Toggle[]>(Field<TabTogglesGroup>(screen, "_tabTogglesGroup"), "_toggles")[1].isOn = true;
            var players = scene.ApplicationController.DataBaseHolder.SeasonPlayersFinalists[7];
            Assert.Equal(players.Single(v => v.position == 1).playerName.ToUpper(), views[1].ElementInRatingViews[0].NameHolder.text);
            Assert.EndsWith("flag", views[1].ElementInRatingViews[0].IconHolder.sprite.name);

            // Dropping one team finalist makes the data invalid, so reopening the screen must log
            // the error.
            scene.ApplicationController.DataBaseHolder.SeasonTeamsFinalists[7].RemoveAt(0);
            screen.Close();
            scene.UIController.ShowScreen(ScreenType.HallOfFameScreen);
            Assert.Contains(Logs, v => v.Contains("Teams finalists data is not valid!"));
        }
    }
}

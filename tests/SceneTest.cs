/*
 * Base for the scene tests: the constructor returns the engine and the shared static state to a
 * known start, seeds Random with 1 and subscribes to the log, and Dispose unsubscribes. Derived
 * tests build the menu with StartGame, drive frames with Step or StepUntil, and read private
 * fields by name through Field, Text and SpriteName. Tests run one at a time because the engine
 * and these statics are shared.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using Assets.Content.Scripts.Core.UI.Screens.Cup;
using Assets.Content.Scripts.System.ServerProvider;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Each test starts from an empty engine, as a new scene does, and records the log.
    /// </summary>
    public abstract class SceneTest : IDisposable
    {
        protected readonly List<string> Logs = new List<string>();

        protected SceneTest()
        {
            // Runs first, so the new scene starts from an empty engine.
            EngineHost.UnloadAll();
            PlayerPrefs.DeleteAll();
            // A fixed seed makes every test's random choices repeat.
            UnityEngine.Random.InitState(1);
            // Cup and tournament results are static and outlive a scene, so they are cleared here.
            Cup.Instance?.DeleteCompetition();
            TournamentsStorage.CupFeaturesList.ForEach(v => v.LasTournamentResult = TournamentResult.None);
            Application.logMessageReceived += OnLog;
        }

        public void Dispose()
        {
            // Without this the handler would keep the finished test alive and add later tests'
            // logs to its list.
            Application.logMessageReceived -= OnLog;
        }

        protected static MenuScene StartGame(bool offline = true, string server = null)
        {
            var scene = MenuScene.Build(offline, server);
            // One frame lets the scene's start-up code run before the caller inspects it.
            Step(1);
            return scene;
        }

        /// <summary>Offline, with the player information that the server would have given.</summary>
        protected static MenuScene StartGameWithPlayer()
        {
            var scene = StartGame();
            scene.ApplicationController.DataBaseHolder.PlayerInformation =
                new PlayerInformation { Name = "1234", CountryId = 3, Ranking = 1500 };
            return scene;
        }

        protected static void Step(int frames, float deltaTime = 0.05f)
        {
            for (var i = 0; i < frames; i++)
                EngineHost.Step(deltaTime);
        }

        /// <summary>Runs frames in real time until the condition holds, for web requests.</summary>
        protected static void StepUntil(Func<bool> condition)
        {
            var watch = Stopwatch.StartNew();
            // Steps 0.05 s frames with a 10 ms real sleep so network replies can arrive; it gives
            // up after 10 s of wall time and fails with "timed out".
            while (!condition() && watch.ElapsedMilliseconds < 10000)
            {
                EngineHost.Step(0.05f);
                Thread.Sleep(10);
            }
            Assert.True(condition(), "timed out");
        }

        protected static T Field<T>(object target, string name)
        {
            // Throws InvalidCastException if the field holds another type.
            return (T)MenuScene.GetField(target, name);
        }

        protected static string Text(object target, string name)
        {
            return Field<Text>(target, name).text;
        }

        protected static string SpriteName(object target, string name)
        {
            // Null when the image has no sprite.
            return Field<Image>(target, name).sprite?.name;
        }

        private void OnLog(string condition, string stackTrace, LogType type)
        {
            Logs.Add(condition);
        }
    }
}

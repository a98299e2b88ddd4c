/*
 * Fetches five JSON documents in a fixed order (player, teams, seasons, team finalists, player
 * finalists) in one coroutine, each parsed by JsonUtility into the shared DataBaseHolder before
 * the next request starts. Download and the coroutine share _downloadedText: Download sets it to
 * null and only a successful request fills it, so a null after a yield stops the chain with no
 * further events. Before each stage UpdateServerDataEvent names it, ServerDownloadStatusEvent
 * reports its steps, and ServerProviderInitializeCompliteEvent fires only after all five parse.
 * SetUp must run before Initialize, since screens and request URLs use what it stores.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using Assets.Content.Scripts.Core.UI;
using Assets.Content.Scripts.System.ServerProvider.ServerRequest;
using Assets.Content.Scripts.System.ServerProvider.SQLite;
using UnityEngine;
using UnityEngine.Networking;

namespace Assets.Content.Scripts.System.ServerProvider
{
    /// <summary>
    /// Downloads the game's data stage by stage into the DataBaseHolder, reporting each stage's
    /// steps through the EventsHolder. The QuickLoading screen is shown while it runs, and the
    /// NoInternet screen when the server cannot be reached.
    /// </summary>
    public class ServerProvider : MonoBehaviour, IServerProviderGameLogick, IServerProviderSystemLogick
    {
        /// <summary>
        /// JsonUtility cannot read a bare JSON array, so each list is read through a wrapper whose
        /// field name must match the JSON key.
        /// </summary>
        [Serializable]
        private class TeamsResponse
        {
            public TeamsRankings[] teams;
        }

        [Serializable]
        private class SeasonsResponse
        {
            public AllSeasonsInfo[] seasons;
        }

        /// <summary>
        /// One season's entry in a finalists download, shared by team and player finalists through
        /// the type parameter.
        /// </summary>
        [Serializable]
        private class SeasonFinalists<T>
        {
            public int seasonId;
            public T[] finalists;
        }

        [Serializable]
        private class FinalistsResponse<T>
        {
            public SeasonFinalists<T>[] seasons;
        }

        private UIController _uiController;
        private string _serverAddress;
        /// <summary>
        /// Written by Download and read right after each yield; null marks a failed request.
        /// </summary>
        private string _downloadedText;

        private static EventsHolder Events { get { return Singleton<EventsHolder>.Instance; } }

        private static DataBaseHolder DataBase { get { return Singleton<ApplicationController>.Instance.DataBaseHolder; } }

        /// <summary>
        /// The address is joined to each path with nothing added between them, so any separator the
        /// server needs must end the address.
        /// </summary>
        public void SetUp(UIController uiController, string serverAddress)
        {
            _uiController = uiController;
            _serverAddress = serverAddress;
        }

        public void Initialize()
        {
            _uiController.ShowScreen(ScreenType.QuickLoadingScreen);
            StartCoroutine(InitializeCoroutine());
        }

        private IEnumerator InitializeCoroutine()
        {
            Events.UpdateServerDataEvent?.Invoke(ServerDataUpdateStatus.Player);
            yield return Download("player");
            // A failed download has already shown the NoInternet screen; returning here means no
            // later stage and no completion event.
            if (_downloadedText == null)
                yield break;
            ReportStep(DownloadStatusIndicator.Player, 1);
            DataBase.PlayerInformation = JsonUtility.FromJson<PlayerInformation>(_downloadedText);
            ReportStep(DownloadStatusIndicator.Player, 2);

            Events.UpdateServerDataEvent?.Invoke(ServerDataUpdateStatus.Teams);
            yield return Download("teams");
            if (_downloadedText == null)
                yield break;
            // Replaces the whole list, which StartScreen, GameManager and ContentProvider read
            // from here on.
            DataBase.TeamsList = JsonUtility.FromJson<TeamsResponse>(_downloadedText).teams.ToList();
            ReportStep(DownloadStatusIndicator.Teams, 1);

            Events.UpdateServerDataEvent?.Invoke(ServerDataUpdateStatus.Seasons);
            yield return Download("seasons");
            if (_downloadedText == null)
                yield break;
            DataBase.AllSeasonsInfo = JsonUtility.FromJson<SeasonsResponse>(_downloadedText).seasons.ToList();
            ReportStep(DownloadStatusIndicator.Seasons, 1);
            // The running season is the last one.
            var seasonEnd = DateTime.ParseExact(DataBase.AllSeasonsInfo.Last().End, "yyyy-MM-dd", CultureInfo.InvariantCulture);
            // DateTime.Today has no time of day, so an End ten days ahead gives exactly 10 days; a
            // past End gives a negative span.
            DataBase.SeasonEndTime = seasonEnd - DateTime.Today;
            ReportStep(DownloadStatusIndicator.Seasons, 2);

            Events.UpdateServerDataEvent?.Invoke(ServerDataUpdateStatus.TeamsFinalists);
            yield return Download("teams-finalists");
            if (_downloadedText == null)
                yield break;
            ReportStep(DownloadStatusIndicator.TeamsFinalists, 1);
            // Keyed by seasonId; two entries with the same season id make ToDictionary throw.
            DataBase.SeasonTeamsFinalists = JsonUtility.FromJson<FinalistsResponse<SeasonTeamsFinalistsData>>(_downloadedText)
                .seasons.ToDictionary(v => v.seasonId, v => v.finalists.ToList());
            ReportStep(DownloadStatusIndicator.TeamsFinalists, 2);

            Events.UpdateServerDataEvent?.Invoke(ServerDataUpdateStatus.PlayersFinalists);
            yield return Download("players-finalists");
            if (_downloadedText == null)
                yield break;
            ReportStep(DownloadStatusIndicator.PlayersFinalists, 1);
            // Finalists stay arrays here, unlike the team finalists, to match the DataBaseHolder
            // property type.
            DataBase.SeasonPlayersFinalists = JsonUtility.FromJson<FinalistsResponse<SeasonPlayersFinalistsData>>(_downloadedText)
                .seasons.ToDictionary(v => v.seasonId, v => v.finalists);
            ReportStep(DownloadStatusIndicator.PlayersFinalists, 2);

            Events.UpdateServerDataEvent?.Invoke(ServerDataUpdateStatus.End);
            Events.ServerProviderInitializeCompliteEvent?.Invoke();
        }

        /// <summary>
        /// Leaves the text in _downloadedText, or null after showing the NoInternet screen.
        /// </summary>
        private IEnumerator Download(string path)
        {
            _downloadedText = null;
            // The using block disposes the request on both exits, including the early yield break.
            using (var request = UnityWebRequest.Get(_serverAddress + path))
            {
                yield return request.SendWebRequest();

                // Any result other than Success, whether a connection, protocol or data-processing
                // error, is treated as no internet.
                if (request.result != UnityWebRequest.Result.Success)
                {
                    Debug.LogError($"[{GetType().Name}] {path}: {request.error}");
                    _uiController.ShowScreen(ScreenType.NoInternetScreen);
                    yield break;
                }

                _downloadedText = request.downloadHandler.text;
            }
        }

        private static void ReportStep(DownloadStatusIndicator indicator, int index)
        {
            Events.ServerDownloadStatusEvent?.Invoke(new DownloadStatus(indicator, index));
        }
    }
}

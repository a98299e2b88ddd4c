/*
 * Builds and fills the hall-of-fame season list. Initialize takes the number of seasons that have
 * player finalists, adds one, and uses that as the number of seasons to show. On the first call
 * only, it clones panel and view prefabs, with a fixed number of views per panel. On every call it
 * writes season names, dates and completed state into the views. The tab toggle group receives two
 * actions that fill the rating rows of completed views with team or player finalists, sorted by
 * position and highlighted with the configured colours. Close deactivates the scroll indicator and
 * toggles, then hands closing back to the UI controller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Assets.Content.Scripts.Core.UI.Common;
using Assets.Content.Scripts.Core.UI.Screens.Rating;
using Assets.Content.Scripts.Core.UI.Common.ScrollBarIndicator;
using Assets.Content.Scripts.Core.UI.Common.Toggles;
using Assets.Content.Scripts.System;
using Assets.Content.Scripts.System.ServerProvider.ServerRequest;
using Assets.Content.Scripts.System.ServerProvider.SQLite;
using Singleton = Assets.Content.Scripts.System.Singleton<Assets.Content.Scripts.System.ApplicationController>;

namespace Assets.Content.Scripts.Core.UI.Screens.HallOfFame
{
    public class HallOfFameScreen : MonoBehaviour, IScreen
    {
        [SerializeField]
        private UIController _uiController;
        [Space]
        [SerializeField]
        private int _seasonInfoViewsInPanelCount;
        [Space]
        [SerializeField]
        private SeasonInfoPanel _seasonInfoPanelPrefab;
        [SerializeField]
        private SeasonInfoView _seasonInfoViewPrefab;
        [Space]
        [SerializeField]
        private Transform _panelsParentTransform;
        [Space]
        [SerializeField]
        private ScrollBarIndicator _scrollBarIndicator;
        [Space]
        [SerializeField]
        private TabTogglesGroup _tabTogglesGroup;
        [Space]
        [Header("Highlight Colors")]
        [SerializeField]
        private Color[] _ratingHighlightColors;

        [SerializeField] private LocalisationController[] _localisationTexts;

        private SeasonInfoPanel[] _seasonInfoPanels;
        private SeasonInfoView[] _seasonInfoViews;
        /// <summary>
        /// Guards the one-time prefab cloning, so repeated Initialize calls reuse the same panels
        /// and views.
        /// </summary>
        private bool _seasonInfoViewsAreInitialized;

        /// <summary>
        /// Number of seasons shown: the count of seasons with player finalists plus one. Example: 3
        /// seasons with finalists give 4 views.
        /// </summary>
        private int _activeSeasonsDelta;

        private Action[] _tabTogglesActions;

        /// <summary>
        /// Season list cut to _activeSeasonsDelta entries and reversed, so index i here matches
        /// _seasonInfoViews[i].
        /// </summary>
        private List<AllSeasonsInfo> _allSeasonsInfos;
        private int _panelsCount;

        public void Initialize()
        {
            // Must be set before UpdateSeasonInfoViews, which sizes the season list and both
            // arrays from it.
            _activeSeasonsDelta = Singleton.Instance.DataBaseHolder.SeasonPlayersFinalists.Count + 1;

            UpdateSeasonInfoViews();
            InitializeTabTogglesGroup();

            // Runs after UpdateSeasonInfoViews because _panelsCount is only set there.
            _scrollBarIndicator.Initialize(_panelsCount);
        }

        public void Close()
        {
            _scrollBarIndicator.Deactivate();
            _tabTogglesGroup.Deactivate();

            _uiController.CloseScreen();
        }

        public void OnRatingButtonClicked()
        {
            _uiController.ShowScreen(ScreenType.RatingScreen);
        }

        private void UpdateSeasonInfoViews()
        {
            if (!_seasonInfoViewsAreInitialized)
            {
                _allSeasonsInfos = Singleton.Instance.DataBaseHolder.AllSeasonsInfo.ToArray().ToList();
                // Keeps the first _activeSeasonsDelta seasons in the holder's order, then the
                // Reverse below puts the last of them first. Example: seasons A,B,C,D,E with a
                // delta of 3 become C,B,A.
                _allSeasonsInfos = _allSeasonsInfos.Take(_activeSeasonsDelta).ToList();
                _allSeasonsInfos.Reverse();
                // Example: 4 seasons with 3 views per panel give 3 / 3 + 1 = 2 panels; exactly 3
                // seasons give 1, and 6 give 2.
                _panelsCount = _activeSeasonsDelta <= _seasonInfoViewsInPanelCount
                    ? 1
                    : ((_activeSeasonsDelta - 1) / _seasonInfoViewsInPanelCount) + 1;

                // Panels are created before views because each view is parented to a panel's
                // transform.
                InitializeSeasonInfoPanelsArray(_panelsCount);
                InitializeSeasonInfoViewsArray(_activeSeasonsDelta);
                InstantiateSeasonInfoPanels(_panelsCount);
                InstantiateSeasonInfoViews(_activeSeasonsDelta);
                _seasonInfoViewsAreInitialized = true;
            }

            // Runs on every call and refreshes the texts and completed state of the existing
            // views.
            InitializeSeasonsInfo(_allSeasonsInfos);
        }

        private void InitializeTabTogglesGroup()
        {
            // The order here is the order the toggle group receives: team finalists first, player
            // finalists second.
            _tabTogglesActions = new Action[]
            {
                UpdateTeamSeasonsInfo,
                UpdatePlayerSeasonsInfo
            };
            _tabTogglesGroup.Initialize(_tabTogglesActions);
        }

        /// <summary>
        /// Writes one season into each view by the same index, so seasonsInfos needs at least as
        /// many entries as there are views.
        /// </summary>
        private void InitializeSeasonsInfo(List<AllSeasonsInfo> seasonsInfos)
        {
            for (var i = 0; i < _seasonInfoViews.Length; i++)
            {
                _seasonInfoViews[i].NameHolder.text = seasonsInfos[i].Name.ToUpper();
                _seasonInfoViews[i].StartDateHolder.text = ConvertDate(seasonsInfos[i].Start);
                _seasonInfoViews[i].EndDateHolder.text = ConvertDate(seasonsInfos[i].End);
                // A season counts as completed when the player-finalists dictionary has its id.
                // The team and player fillers read this flag, so it must be set before they run.
                _seasonInfoViews[i].SetCompletedState(
                    Singleton.Instance.DataBaseHolder.SeasonPlayersFinalists.ContainsKey(
                        seasonsInfos[i].SeasonId));
                // Only open seasons show the remaining days, taken from SeasonEndTime. Completed
                // views keep whatever text the holder already had.
                if (!_seasonInfoViews[i].IsCompleted)
                {
                    _seasonInfoViews[i].DaysLeftHolder.text =
                        Singleton.Instance.DataBaseHolder.SeasonEndTime.Days.ToString();
                }
            }
        }

        /// <summary>
        /// Drops the first five characters of the stored string. A string shorter than five
        /// characters makes Substring throw.
        /// </summary>
        private string ConvertDate(string date)
        {
            return date.Substring(5);
        }

        private void UpdateTeamSeasonsInfo()
        {
            var teamsFinalistsDatas = Singleton.Instance.DataBaseHolder.SeasonTeamsFinalists;

            // With no team finalists the method returns early and the views keep their current
            // rating rows.
            if (teamsFinalistsDatas.Count == 0)
            {
                return;
            }

            InitializeSeasonInfoViewsWithTeamsData(teamsFinalistsDatas);
        }

        private void UpdatePlayerSeasonsInfo()
        {
            var playersFinalistsDatas = Singleton.Instance.DataBaseHolder.SeasonPlayersFinalists;

            if (playersFinalistsDatas.Count == 0)
            {
                return;
            }

            InitializeSeasonInfoViewsWithPlayersData(playersFinalistsDatas);
        }

        private void InitializeSeasonInfoViewsWithTeamsData(
            IDictionary<int, List<SeasonTeamsFinalistsData>> teamsFinalists)
        {
            // Starts at 1, so the view at index 0, which is the last of the selected seasons after
            // the reversal, never gets rating rows. Every completed season must have an entry in
            // teamsFinalists, or the indexer throws KeyNotFoundException.
            for (var i = 1; i < _allSeasonsInfos.Count; i++)
            {
                if (!_seasonInfoViews[i].IsCompleted)
                {
                    continue;
                }

                InitializeSeasonInfoViewRatingElementsWithTeams(
                    _seasonInfoViews[i],
                    teamsFinalists[_allSeasonsInfos[i].SeasonId]);
            }
        }

        private void InitializeSeasonInfoViewsWithPlayersData(
            IDictionary<int, SeasonPlayersFinalistsData[]> playersFinalists)
        {
            // Same walk as the team version. Completed state was decided from the same
            // SeasonPlayersFinalists property that supplies this dictionary.
            for (var i = 1; i < _allSeasonsInfos.Count; i++)
            {
                if (!_seasonInfoViews[i].IsCompleted)
                {
                    continue;
                }

                InitializeSeasonInfoViewRatingElementsWithPlayers(
                    _seasonInfoViews[i],
                    playersFinalists[_allSeasonsInfos[i].SeasonId]);
            }
        }

        private void InitializeSeasonInfoViewRatingElementsWithTeams(
            SeasonInfoView seasonInfoView,
            List<SeasonTeamsFinalistsData> seasonFinalists)
        {
            // Colours are applied before validation, so a row-count mismatch still leaves the rows
            // highlighted.
            HighlightRatingElements(seasonInfoView.ElementInRatingViews);

            // Sorts the passed list in place by ascending position. This list is the one stored in
            // the dictionary, so its order changes there too. Example: positions 3,1,2 become
            // 1,2,3, and row 0 shows position 1.
            seasonFinalists.Sort((c1, c2) => c1.position - c2.position);

            // Each row needs exactly one finalist. On a mismatch the error is logged and the rows
            // keep their old texts.
            if (seasonFinalists.Count != seasonInfoView.ElementInRatingViews.Length)
            {
                Debug.LogError($"[{GetType().Name}][Teams finalists data is not valid!");
                return;
            }

            for (var i = 0; i < seasonInfoView.ElementInRatingViews.Length; i++)
            {
                seasonInfoView.ElementInRatingViews[i].IconHolder.sprite =
                    Singleton.Instance.ContentProvider.GetTeamIcon(seasonFinalists[i].teamId);
                seasonInfoView.ElementInRatingViews[i].NameHolder.text =
                    Singleton.Instance.ContentProvider.GetTeamName(seasonFinalists[i].teamId).ToUpper();
                seasonInfoView.ElementInRatingViews[i].PointsHolder.text = seasonFinalists[i].ranking.ToString();
                seasonInfoView.ElementInRatingViews[i].PositionHolder.text = seasonFinalists[i].position.ToString();
            }
        }

        private void InitializeSeasonInfoViewRatingElementsWithPlayers(
            SeasonInfoView seasonInfoView,
            IList<SeasonPlayersFinalistsData> seasonFinalists)
        {
            HighlightRatingElements(seasonInfoView.ElementInRatingViews);

            // ToList copies the array, so the sort below leaves the dictionary's array in its
            // original order.
            var seasonFinalistsDatas = seasonFinalists.ToList();
            {
                seasonFinalistsDatas.Sort((c1, c2) => c1.position - c2.position);

                if (seasonFinalistsDatas.Count != seasonInfoView.ElementInRatingViews.Length)
                {
                    Debug.LogError($"[{GetType().Name}][Players finalists data is not valid!");
                    return;
                }

                for (var i = 0; i < seasonInfoView.ElementInRatingViews.Length; i++)
                {
                    seasonInfoView.ElementInRatingViews[i].IconHolder.sprite =
                        Singleton.Instance.ContentProvider.GetCountryFlag(seasonFinalistsDatas[i].countryId);
                    seasonInfoView.ElementInRatingViews[i].NameHolder.text =
                        seasonFinalistsDatas[i].playerName.ToUpper();
                    seasonInfoView.ElementInRatingViews[i].PointsHolder.text =
                        seasonFinalistsDatas[i].ranking.ToString();
                    seasonInfoView.ElementInRatingViews[i].PositionHolder.text =
                        seasonFinalistsDatas[i].position.ToString();
                }
            }
        }

        private void InstantiateSeasonInfoViews(int viewsCount)
        {
            for (var i = 0; i < viewsCount; i++)
            {
                // Places _seasonInfoViewsInPanelCount views per panel. Example: with 3 per panel,
                // views 0,1,2 go to panel 0 and views 3,4,5 go to panel 1.
                var panelIndex = i / _seasonInfoViewsInPanelCount;

                _seasonInfoViews[i] = ObjectCreator<SeasonInfoView>
                    .CreateObjectWithComponent(_seasonInfoViewPrefab, _seasonInfoPanels[panelIndex].ParentTransform);
            }
        }

        /// <summary>
        /// Each panel becomes a child of _panelsParentTransform, in creation order.
        /// </summary>
        private void InstantiateSeasonInfoPanels(int panelsCount)
        {
            for (var i = 0; i < panelsCount; i++)
            {
                _seasonInfoPanels[i] = ObjectCreator<SeasonInfoPanel>
                    .CreateObjectWithComponent(_seasonInfoPanelPrefab, _panelsParentTransform);
            }
        }

        private void InitializeSeasonInfoPanelsArray(int length)
        {
            _seasonInfoPanels = new SeasonInfoPanel[length];
        }

        private void InitializeSeasonInfoViewsArray(int length)
        {
            _seasonInfoViews = new SeasonInfoView[length];
        }

        /// <summary>
        /// Colours the first rows, one colour each in order, but only when there are at least as
        /// many rows as colours; otherwise nothing is coloured. Example: 3 colours and 5 rows
        /// colour rows 0 to 2, while 3 colours and 2 rows colour none.
        /// </summary>
        private void HighlightRatingElements(IList<PlayerInRatingView> ratingElements)
        {
            if (ratingElements.Count < _ratingHighlightColors.Length)
            {
                return;
            }

            for (var i = 0; i < _ratingHighlightColors.Length; i++)
            {
                ratingElements[i].SetTextColor(_ratingHighlightColors[i]);
                ratingElements[i].SetPositionFrame(_ratingHighlightColors[i]);
            }
        }
        
        private void SetLocalisationText()
        {
            if (_localisationTexts == null)
            {
                return;
            }

            for (int i = 0; i < _localisationTexts.Length; i++)
            {
                _localisationTexts[i].Initialize();
            }
        }
    }
}

/*
 * Shows the user's cup group: the standings table, the current match, the list of group matches
 * and the player's rating, all read from the Cup singleton captured in Initialize. Initialize must
 * run before the update methods, since each of them reads _cup. When the cup reports the group
 * stage complete, a mask covers the table and the main button starts the playoff. Otherwise the
 * mask is hidden and the button moves on to the next cup match. Match rows are cloned from a
 * template on the first Initialize and only refilled on later ones.
 */
using Assets.Content.Scripts.Core.UI.Common;
using Assets.Content.Scripts.System;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Content.Scripts.Core.UI.Screens.Cup.GroupStage
{
    public class GroupStageScreen : MonoBehaviour, IScreen
    {
        [SerializeField]
        private UIController _uiController;

        [Space]
        [SerializeField]
        private RatingBarView _ratingBarView;
        
        [Header("Group")]
        [SerializeField]
        private GroupView _groupView;
        
        [SerializeField]
        private GameObject _groupStageMask;

        [Header("Essential Buttons")]
        [SerializeField]
        private Button _startPlayOffButton;
        
        [Header("Matches")]
        [SerializeField]
        private Transform _matchesContentHolder;

        [SerializeField]
        private MatchView _matchViewTemplate;

        [SerializeField]
        private MatchView _currentMatchView;

        /// <summary>
        /// Created on the first match table update and sized to that call's match count; later
        /// calls reuse it without resizing.
        /// </summary>
        private MatchView[] _matchViews;

        [SerializeField]
        private LocalisationController[] _localisationTexts;
        
        /// <summary>
        /// Stops a second set of match rows from being instantiated when the screen is initialized
        /// again.
        /// </summary>
        private bool _matchesViewsAreInitialized;

        private global::Cup _cup;

        public void Initialize()
        {
            _cup = global::Cup.Instance;
            UpdateGroupTable();
            UpdateCurrentMatch();
            UpdateMatches();
            UpdateRatingBarView();
        }

        public void Close()
        {
            _uiController.CloseScreen();
        }

        private void UpdateGroupTable()
        {
            UpdateGroupView();

            if (_cup.GroupStageIsCompleted)
            {
                ConcludeGroupStage();
            }
            else
            {
                ResetGroupStageMode();
            }
        }

        private void UpdateMatches()
        {
            UpdateMatchesTable(_cup.UserGroupMatches);
        }

        private void UpdateCurrentMatch()
        {
            SetCurrentMatchView(_cup.CurrentUserMatch);
        }

        private void UpdateRatingBarView()
        {
            _ratingBarView.SetRatingValue(
                Singleton<ApplicationController>.Instance.DataBaseHolder.PlayerInformation.Ranking);
        }

        #region GroupTableMethods

        /// <summary>
        /// Walks the first TeamsInGroupCount rows of both the table view and the team list, so both
        /// must hold at least that many. Row i shows position i + 1, which makes the order of
        /// UserTeamGroup.Teams the displayed ranking.
        /// </summary>
        private void UpdateGroupView()
        {
            for (int i = 0; i < _cup.CupFeatures.TeamsInGroupCount; i++)
            {
                TeamInGroupView teamView = _groupView.TeamsInGroup[i];
                Team teamModel = _cup.UserTeamGroup.Teams[i];

                // Matching is by TeamId. A row left highlighted from an earlier call is cleared
                // when it now holds another team, because the user's team can move to a different
                // position as the standings change.
                if (teamModel.TeamId == _cup.UserTeam.TeamId)
                {
                    UIUtil.HighlightTarget(teamView, 0);
                }
                else if (teamView.IsHighlighted)
                {
                    UIUtil.UnHighlightTarget(teamView, 0);
                }

                UpdateTeamInGroupView(teamView, teamModel, (i + 1));
            }

            _groupView.GroupLabel.text = _cup.UserTeamGroup.GroupChar.ToString().ToUpper();

            // The stored match number is zero-based and is shown one-based, so 0 displays as "1".
            _groupView.CurrentGroupMatchNumber.text = (_cup.CurrentGroupMatchNumber + 1).ToString();
        }

        private static void UpdateTeamInGroupView(TeamInGroupView teamView, Team teamModel, int position)
        {
            teamView.SetDraws(teamModel.Draw);
            teamView.SetIcon(Singleton<ApplicationController>.Instance.ContentProvider.GetTeamIcon(teamModel.TeamId));
            teamView.SetLoses(teamModel.Lose);
            teamView.SetMatches(teamModel.Matches);
            teamView.SetName(teamModel.Name.ToUpper());
            teamView.SetPoints(teamModel.Points);
            teamView.SetPosition(position);
            teamView.SetWins(teamModel.Won);
        }

        private void ActivateGroupStageMask()
        {
            _groupStageMask.SetActive(true);
        }

        private void DeactivateGroupStageMask()
        {
            _groupStageMask.SetActive(false);
        }

        private void ConcludeGroupStage()
        {
            ActivateGroupStageMask();
            // Listeners are removed first so that repeated Initialize calls do not stack handlers.
            // Stacked handlers would fire both the playoff start and the next-match action on one
            // click.
            _startPlayOffButton.onClick.RemoveAllListeners();
            _startPlayOffButton.onClick.AddListener(GameManager.Instance.StartNewPlayOff);
        }

        private void ResetGroupStageMode()
        {
            DeactivateGroupStageMask();
            _startPlayOffButton.onClick.RemoveAllListeners();
            _startPlayOffButton.onClick.AddListener(GameManager.Instance.GoToNextCupMatch);
        }

        #endregion

        #region GroupMatchesMethods

        /// <summary>
        /// The row count is fixed by the first call. Later calls fill exactly that many rows, so
        /// matchModels must then hold at least that many entries.
        /// </summary>
        private void UpdateMatchesTable(Match<Team>[] matchModels)
        {
            if (!_matchesViewsAreInitialized)
            {
                InitializeMatchesTable(matchModels.Length);
            }
            
            InitializeMatchViews(matchModels);
        }

        private void InitializeMatchesTable(int numberOfMatches)
        {
            InitializeMatchViewsArray(numberOfMatches);
            InstantiateMatchViews(numberOfMatches);
            _matchesViewsAreInitialized = true;
        }

        /// <summary>
        /// For each row, icons are looked up by TeamId from the content provider, and scores and
        /// the result styling are copied from the model at the same index.
        /// </summary>
        private void InitializeMatchViews(Match<Team>[] matchModels)
        {
            for (int i = 0; i < _matchViews.Length; i++)
            {
                _matchViews[i].SetHomeTeamIcon(Singleton<ApplicationController>.Instance.ContentProvider.GetTeamIcon(matchModels[i].HomeTeam.TeamId));
                _matchViews[i].SetGuestTeamIcon(Singleton<ApplicationController>.Instance.ContentProvider.GetTeamIcon(matchModels[i].GuestTeam.TeamId));
                _matchViews[i].SetHomeScore(matchModels[i].HomeScore);
                _matchViews[i].SetGuestScore(matchModels[i].GuestScore);
                _matchViews[i].SetMatchViewDependingOnResult(matchModels[i].Result);
            }
        }

        private void InstantiateMatchViews(int numberOfViews)
        {
            for (int i = 0; i < numberOfViews; i++)
            {
                // Each row is a clone of the template, parented under the content holder.
                _matchViews[i] = ObjectCreator<MatchView>.CreateObjectWithComponent(_matchViewTemplate, _matchesContentHolder);
            }
        }

        private void InitializeMatchViewsArray(int length)
        {
            _matchViews = new MatchView[length];
        }

        /// <summary>
        /// Only the two team names are written to the current match view; scores and icons are left
        /// as they were.
        /// </summary>
        private void SetCurrentMatchView(Match<Team> match)
        {
            _currentMatchView.SetHomeTeamName(match.HomeTeam.Name, true);
            _currentMatchView.SetGuestTeamName(match.GuestTeam.Name, true);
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
        #endregion
    }
}

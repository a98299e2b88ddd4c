/*
 * Draws the playoff bracket for the Cup singleton. It collects the bracket's per-stage groups of
 * match views into a list and activates them. It then resets the views and fills every stage up to
 * the current one from the cup's PlayOffStages, then sets the stage caption, the stage indicators
 * or final cup, and the player's rating. A group's list index is used as the stage index into
 * PlayOffStages, so the two must line up. The Initialize order matters: the list is recreated
 * before groups are added, and groups must exist before they are reset or updated.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Content.Scripts.Core.UI.Common;
using Assets.Content.Scripts.System;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Content.Scripts.Core.UI.Screens.Cup.PlayOff
{
    public class PlayOffScreen : MonoBehaviour, IScreen
    {
        [SerializeField]
        private UIController _uiController;

        [Space]
        [SerializeField]
        private RatingBarView _ratingBarView;

        [Space]
        [SerializeField]
        private PlayOffView _playOffView;

        [Space]
        [SerializeField]
        private GameObject[] _stageIndicators;

        [SerializeField]
        private string _kayForTopPanelPlayOff;

        [SerializeField]
        private string _kayForTopPanelFinal;

        [SerializeField]
        private LocalisationController[] _localisationTexts;

        [SerializeField]
        private Image _finalCupHolder;
        
        /// <summary>
        /// This list is replaced by FillPlayOffMatchesList on every Initialize, so groups from an
        /// earlier opening are dropped rather than appended a second time.
        /// </summary>
        private List<MatchView[]> _playOffStageMatchViews = new List<MatchView[]>(CupParameters.PlayOffStages);
        
        private global::Cup _cup;

        public void Initialize()
        {
            _cup = global::Cup.Instance;
            FillPlayOffMatchesList();
            SetPlayOffStageViews();
            ResetPlayOffStageViews();
            UpdateCurrentStage();
            UpdatePlayOffView();
            UpdateStageIndicators();
            UpdateRatingBar();
        }

        public void Close()
        {
            _uiController.CloseScreen();
        }
        
        public void OnBackButtonClicked()
        {
            Close();
            _uiController.ShowScreen(ScreenType.Start);
        }

        private void UpdateRatingBar()
        {
            _ratingBarView.SetRatingValue(
                Singleton<ApplicationController>.Instance.DataBaseHolder.PlayerInformation.Ranking);
        }

        private void UpdateCurrentStage()
        {
            if (_cup.NextMatchIsFinal)
            {
                _playOffView.SetCurrentStageInfo("FINAL");
                return;
            }
            
            // The caption fraction is 2 raised to (3 - stage): stage 0 gives "1 / 8", stage 1 "1 /
            // 4" and stage 2 "1 / 2". The float from Mathf.Pow is formatted with default
            // formatting.
            _playOffView.SetCurrentStageInfo(string.Format("PLAY OFF 1 / {0}", Mathf.Pow(2, 3 - _cup.CurrentPlayOffStage)));
        }

        private void ResetPlayOffStageViews()
        {
            // The loop bound excludes the last group, which holds the final view, so the final
            // view is never reset here.
            for (int i = 0; i < _playOffStageMatchViews.Count - 1; i++)
            {
                for (int j = 0; j < _playOffStageMatchViews[i].Length; j++)
                {
                    _playOffStageMatchViews[i][j].Reset();
                }
            }
        }

        private void UpdatePlayOffView()
        {
            // The bound is inclusive, so the current stage is filled as well. Later stages keep
            // their reset state.
            for (int i = 0; i <= _cup.CurrentPlayOffStage; i++)
            {
                UpdatePlayOffStageView(_playOffStageMatchViews[i], _cup.PlayOffStages[i].Matches, i);
            }
        }

        private void UpdatePlayOffStageView(IList<MatchView> matchViews, IList<Match<Team>> matchModels, int currentStage)
        {
            for (int i = 0; i < matchViews.Count; i++)
            {
                // A stage whose model list has exactly one match is treated as the final.
                UpdateMatchInPlayOffView(matchViews[i], matchModels[i], currentStage, matchModels.Count == 1);
            }
        }

        private void UpdateMatchInPlayOffView(MatchView matchView, Match<Team> matchModel, int currentStage, bool isFinal)
        {
            if (isFinal)
            {
                matchView.Initialize(matchModel, true, true, false);
            }
            else
            {
                matchView.Initialize(matchModel, true, true, false);

                // Scores are set explicitly only for stages before the current one.
                if (currentStage != _cup.CurrentPlayOffStage)
                {
                    matchView.SetHomeScore(matchModel.HomeScore);
                    matchView.SetGuestScore(matchModel.GuestScore);
                }

                HighlightUserTeamInMatch(matchView, matchModel);
            }

            matchView.SetHomeTeamIcon(Singleton<ApplicationController>.Instance.ContentProvider.GetTeamIcon(matchModel.HomeTeam.TeamId));
            matchView.SetGuestTeamIcon(Singleton<ApplicationController>.Instance.ContentProvider.GetTeamIcon(matchModel.GuestTeam.TeamId));
            matchView.SetMatchResult(matchModel.Result);
            matchView.SetMask(matchModel.Result);
        }

        private void HighlightUserTeamInMatch(MatchView matchView, Match<Team> match)
        {
            // The two checks are independent. Slot 0 is the home side and slot 1 is the guest
            // side, and the same slot index goes to both the target highlight and the background
            // highlight.
            if (match.HomeTeam.TeamId == _cup.UserTeam.TeamId)
            {
                UIUtil.HighlightTarget(matchView, 0);
                matchView.HighlightBackground(0);
            }

            if (match.GuestTeam.TeamId == _cup.UserTeam.TeamId)
            {
                UIUtil.HighlightTarget(matchView, 1);
                matchView.HighlightBackground(1);
            }
        }

        private void SetPlayOffStageViews()
        {
            // The first-stage group is added only for tournament types above Small. For a Small
            // cup, the second-stage views therefore sit at list index 0 and are filled from
            // PlayOffStages[0].
            if (_cup.CupFeatures.TournamentType > TournamentType.Small)
            {
                _playOffStageMatchViews.Add(_playOffView.FirstPlayOffStageMatchViews);
            }

            _playOffStageMatchViews.Add(_playOffView.SecondPlayOffStageMatchViews);
            _playOffStageMatchViews.Add(_playOffView.QuaterFinalMatchViews);
            _playOffStageMatchViews.Add(_playOffView.FinalMatchView);
            
            ActivatePlayOffMatchViews();
        }

        private void ActivatePlayOffMatchViews()
        {
            _playOffStageMatchViews.ForEach(v => v.ToList().ForEach(k => k.SetActive(true)));
        }

        private void FillPlayOffMatchesList()
        {
            _playOffStageMatchViews = new List<MatchView[]>( _cup.CupFeatures.PlayOffStagesCount );
        }

        private void UpdateStageIndicators()
        {
            ResetStageIndicators();
            int index = _cup.CurrentPlayOffStage;

            // A stage index past the indicator array leaves every indicator off and the final cup
            // unchanged.
            if (index > _stageIndicators.Length - 1)
            {
                return;
            }

            if (_cup.NextMatchIsFinal)
            {
                // Only alpha is changed, to fully opaque; the holder's colour is kept.
                _finalCupHolder.color = new Color(_finalCupHolder.color.r, _finalCupHolder.color.g, _finalCupHolder.color.b, 1.0f);
            }
            else
            {
                // Lights the indicator at the stage index and its mirror counted from the other
                // end. For example, with 6 indicators, stage 1 lights indices 1 and 4.
                _stageIndicators[index].SetActive(true);
                _stageIndicators[_stageIndicators.Length - index - 1].SetActive(true);
            }
        }

        private void ResetStageIndicators()
        {
            for (int i = 0; i < _stageIndicators.Length; i++)
            {
                _stageIndicators[i].SetActive(false);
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

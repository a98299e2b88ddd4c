/*
 * Runs the in-match HUD: both teams' icons and short names, one row of shot markers per side, and
 * a match-ball indicator. Initialize finds which side of the current competition match belongs to
 * the user by reference comparison with the competition's user team, then fills in names and
 * icons. Shot markers are reset to the absent sprite and then set turn by turn to scored or missed
 * from the bool arrays passed in. InitializeMatchBall and DeactivateMatchBall also show and hide
 * the whole HUD object.
 */
using System.Collections.Generic;
using Assets.Content.Scripts.System;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Content.Scripts.Core.UI.Screens.HUDScreen
{
    public class HUDScreen : MonoBehaviour, IScreen
    {
        [SerializeField]
        private UIController _uiController;

        [SerializeField]
        private Image[] _userTeamShots;

        [SerializeField]
        private Image[] _aiTeamShots;

        [SerializeField]
        private Sprite _shotInGoal;

        [SerializeField]
        private Sprite _shotMissed;

        [SerializeField]
        private Sprite _shotAbsend;

        [SerializeField]
        private Image _userTeamIcon;

        [SerializeField]
        private Image _aiTeamIcon;

        [SerializeField]
        private Image _matchBallIconHome;

        [SerializeField]
        private Image _matchBallIconGuest;

        [SerializeField] 
        private Text _userTeamName;

        [SerializeField] 
        private Text _aiTeamName;

        [SerializeField]
        GameObject _matchBallHome;

        [SerializeField]
        GameObject _matchBallGuest;

        [SerializeField]
        private Animator _animator;

        /// <summary>
        /// Set by SetTeamModels. The user team is whichever side of the current match matched the
        /// competition's user team, and the AI team is the other side.
        /// </summary>
        private Team _userTeam;
        private Team _aiTeam;

        public void Initialize()
        {
            SetTeamModels();
            InitializeTeam(_userTeam, _userTeamName, _userTeamIcon);
            InitializeTeam(_aiTeam, _aiTeamName, _aiTeamIcon);
        }

        public void ResetMatchStatistics()
        {
            ResetShots(_userTeamShots);
            ResetShots(_aiTeamShots);
        }

        public void SetUserStatistics(bool[] shotInfos, int turn)
        {
            SetShot(_userTeamShots, shotInfos, turn);
        }

        public void SetAIStatistics(bool[] shotInfos, int turn)
        {
            SetShot(_aiTeamShots, shotInfos, turn);
        }

        private void SetShot(IList<Image> shotViews, IList<bool> shotInfos, int turn)
        {
            // Past the first TurnsPerMatch turns, turn - TurnsPerMatch * (turn / TurnsPerMatch) is
            // turn modulo TurnsPerMatch, using integer division. Both the marker and the shotInfos
            // entry therefore wrap: with 5 turns per match, turn 7 uses index 2.
            if (turn > MatchLogic.TurnsPerMatch - 1)
            {
                shotViews[turn - (MatchLogic.TurnsPerMatch * (turn / MatchLogic.TurnsPerMatch))].sprite = shotInfos[turn - (MatchLogic.TurnsPerMatch * (turn / MatchLogic.TurnsPerMatch))] ? _shotInGoal : _shotMissed;
            }
            else
            {
                // Within the first round the turn indexes both lists directly, so shotInfos must
                // hold at least turn + 1 entries.
                shotViews[turn].sprite = shotInfos[turn] ? _shotInGoal : _shotMissed;
            }
        }

        private void ResetShots(IList<Image> shotViews)
        {
            for (int i = 0; i < shotViews.Count; i++)
            {
                shotViews[i].sprite = _shotAbsend;
            }
        }

        private void ResetCompletedShots(IList<Image> shotViews)
        {
            for (int i = 0; i < shotViews.Count; i++)
            {
                shotViews[i].gameObject.SetActive(false);
            }
        }

        private void InitializeTeam(Team team, Text curentTeamName, Image curentTeamIcon)
        {
            curentTeamIcon.sprite =
                Singleton<ApplicationController>.Instance.ContentProvider.GetTeamIcon(team.TeamId);

            curentTeamName.text = team.ShortName;
        }

        private void SetTeamModels()
        {
            ICompetition competition =
                Singleton<ApplicationController>.Instance.GameManager.CurrentCompetition;
            Match<Team> currentUserMatch = competition.CurrentUserMatch;
            Team userTeam = competition.UserTeam;

            // The comparison is by reference, not by TeamId. If the home team is not the same
            // object as UserTeam, the user is taken to be the guest.
            if (ReferenceEquals(currentUserMatch.HomeTeam, userTeam))
            {
                _userTeam = userTeam;
                _aiTeam = currentUserMatch.GuestTeam;
            }
            else
            {
                _userTeam = currentUserMatch.GuestTeam;
                _aiTeam = currentUserMatch.HomeTeam;
            }

            // The ball icons follow the home and guest sides, regardless of which side the user is
            // on.
            _matchBallIconHome.sprite = Singleton<ApplicationController>.Instance.ContentProvider.GetTeamIcon(currentUserMatch.HomeTeam.TeamId);
            _matchBallIconGuest.sprite = Singleton<ApplicationController>.Instance.ContentProvider.GetTeamIcon(currentUserMatch.GuestTeam.TeamId);
        }

        /// <summary>
        /// Makes the HUD visible and shows only the chosen side's ball, firing that side's animator
        /// trigger. The other ball's active state is left as it was.
        /// </summary>
        public void InitializeMatchBall(Sprite teamIcon, bool isHomeTeam)
        {
            gameObject.SetActive(true);

            if (isHomeTeam)
            {
                SetHomeMatchBall(teamIcon);
            }
            else
            {
                SetGuestMatchBall(teamIcon);
            }
        }

        /// <summary>
        /// Hides the whole HUD object along with both balls, so InitializeMatchBall must run again
        /// to show the HUD.
        /// </summary>
        public void DeactivateMatchBall()
        {
            gameObject.SetActive(false);
            _matchBallHome.SetActive(false);
            _matchBallGuest.SetActive(false);
        }
        
        private void SetHomeMatchBall(Sprite teamIcon)
        {
            _matchBallHome.SetActive(true);
            _animator.SetTrigger("homeTrigger");
        }

        private void SetGuestMatchBall(Sprite teamIcon)
        {
            _matchBallGuest.SetActive(true);
            _animator.SetTrigger("guestTrigger");
        }
    }
}

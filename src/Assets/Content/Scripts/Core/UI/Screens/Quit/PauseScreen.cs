/*
 * Fills the pause view's match panel for two teams. The user goes on the home side and the guest
 * on the guest side. Each side gets an icon looked up by TeamId from ContentProvider, a name and a
 * score.
 */
using Assets.Content.Scripts.System;
using UnityEngine;

namespace Assets.Content.Scripts.Core.UI.Screens.Quit
{
    public class PauseScreen : MonoBehaviour
    {
        [SerializeField]
        private MatchView _matchVive;

        public void Initialize(Team user, Team guest, int userScore, int guestScore)
        {
            _matchVive.SetHomeTeamIcon(GetTeamIcon(user.TeamId));
            _matchVive.SetGuestTeamIcon(GetTeamIcon(guest.TeamId));

            _matchVive.SetHomeTeamName(user.Name, false);
            _matchVive.SetGuestTeamName(guest.Name, false);

            _matchVive.SetHomeScore(userScore);
            _matchVive.SetGuestScore(guestScore);
        }

        private static Sprite GetTeamIcon(int teamId)
        {
            return ApplicationController.Instance.ContentProvider.GetTeamIcon(teamId);
        }
    }
}

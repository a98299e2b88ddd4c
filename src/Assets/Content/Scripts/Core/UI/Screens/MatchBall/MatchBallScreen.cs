/*
 * Shows a match-ball indicator for either the home or the guest team. InitializeMatchBall
 * activates the screen object, turns on the matching ball, fires the matching animator trigger and
 * sets the team icon. DeactivateMatchBall hides the screen and both balls.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Content.Scripts.Core.UI.Screens.MatchBall
{
    public class MatchBallScreen : MonoBehaviour,IScreen
    {
        [SerializeField]
        private GameObject _homeTeamMatchBall;
        [SerializeField]
        private GameObject _guestTeamMatchBall;

        [SerializeField]
        private Image _homeTeamIconHolder;
        [SerializeField]
        private Image _guestTeamIconHolder;

        [SerializeField]
        private Animator _animator;

        [SerializeField] private LocalisationController[] _localisationTexts;

        public void Initialize()
        {
        }

        /// <summary>
        /// Only turns one ball on and never turns the other off. DeactivateMatchBall has to run
        /// between calls, or both balls can end up showing.
        /// </summary>
        public void InitializeMatchBall(Sprite teamIcon,bool isHomeTeam)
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

        public void DeactivateMatchBall()
        {
            gameObject.SetActive(false);
            _homeTeamMatchBall.SetActive(false);
            _guestTeamMatchBall.SetActive(false);
        }

        private void SetHomeMatchBall(Sprite teamIcon)
        {
            _homeTeamMatchBall.SetActive(true);
            // The trigger name must match a trigger parameter in the animator controller.
            _animator.SetTrigger("homeTrigger");
            _homeTeamIconHolder.sprite = teamIcon;
        }

        private void SetGuestMatchBall(Sprite teamIcon)
        {
            _guestTeamMatchBall.SetActive(true);
            _animator.SetTrigger("guestTrigger");
            _guestTeamIconHolder.sprite = teamIcon;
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

/*
 * Fills each tournament card from the stored cup feature list, pairing the serialized views with
 * the list entries by position. Each card gets an upper-cased title, a price, a reward, a result
 * icon chosen from three sprites, and a locked, play or unlock state driven by the entry's
 * unlocked flag. Separate public methods show or hide the unlock window and enable or disable its
 * button, independent of the card setup.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Content.Scripts.Core.UI.Screens.Cup.CupSelection
{
    public class CupSelectionScreen : MonoBehaviour, IScreen
    {
        [SerializeField]
        private UIController _uiController;

        [Space]
        [SerializeField]
        private TournamentView[] _tournamentViews;

        [Header("CupResultIcons")]
        [SerializeField]
        private Sprite _goldResultIcon;

        [SerializeField]
        private Sprite _silverResultIcon;

        [SerializeField]
        private Sprite _noneResultIcon;

        [Header("UnlockWindow")]
        [SerializeField]
        private GameObject _unlockWindow;

        [SerializeField]
        private Button _unlockButton;

        public void Initialize()
        {
            InitializeTournamentViews(TournamentsStorage.CupFeaturesList);
        }
        
        public void Close()
        {
            _uiController.CloseScreen();
        }

        public void SetUnlockButtonActiveState(bool state)
        {
            _unlockButton.interactable = state;
        }
        
        public void ShowUnlockWindow()
        {
            _unlockWindow.SetActive(true);
        }

        public void CloseUnlockWindow()
        {
            _unlockWindow.SetActive(false);
        }
        
        /// <summary>
        /// Pairing is by index, so the list order must match the order of the views in the
        /// inspector. On a count mismatch it logs an error and fills no card at all; for example, 3
        /// views and 4 entries leaves every card as it was.
        /// </summary>
        private void InitializeTournamentViews(IList<CupFeatures> cupFeaturesList)
        {
            if (cupFeaturesList.Count != _tournamentViews.Length)
            {
                Debug.LogError("Invalid arrays!");
                return;
            }

            for (int i = 0; i < _tournamentViews.Length; i++)
            {
                InitializeTournamentView(_tournamentViews[i], cupFeaturesList[i]);
            }
        }

        private void InitializeTournamentView(TournamentView tournamentView, CupFeatures cupFeatures)
        {
            // The enum name is used directly as the title, so a TournamentType value named Small
            // shows as "SMALL".
            tournamentView.SetTitle(cupFeatures.TournamentType.ToString().ToUpper());
            tournamentView.SetPrice(cupFeatures.PriceToUnlock);
            tournamentView.SetReward(cupFeatures.Reward);
            tournamentView.SetResultIcon(GetResultIcon(cupFeatures.LasTournamentResult));
            // The locked panel and the unlock button show only while the entry is locked, and the
            // play button is enabled only once it is unlocked, so the three states always agree.
            tournamentView.SetLockedPanelActive(!cupFeatures.IsUnlocked);
            tournamentView.SetPlayButtonState(cupFeatures.IsUnlocked);
            tournamentView.SetUnlockButtonState(!cupFeatures.IsUnlocked);
        }

        /// <summary>
        /// Any result other than Gold, Silver or None throws. That would stop
        /// InitializeTournamentViews partway, leaving earlier cards filled and later ones stale.
        /// </summary>
        private Sprite GetResultIcon(TournamentResult tournamentResult)
        {
            switch (tournamentResult)
            {
                case TournamentResult.Gold:
                    return _goldResultIcon;
                    
                case TournamentResult.Silver:
                    return _silverResultIcon;
                    
                case TournamentResult.None:
                    return _noneResultIcon;

                default:
                    throw new ArgumentOutOfRangeException("tournamentResult", tournamentResult, null);
            }
        }
    }
}

/*
 * Each setter writes one value to its element. Numbers become text with ToString, the locked panel
 * is switched on or off, and the two buttons change only whether they can be clicked, not their
 * listeners.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Content.Scripts.Core.UI.Screens.Cup.CupSelection
{
    /// <summary>
    /// One cup on the cup selection screen.
    /// </summary>
    public class TournamentView : MonoBehaviour
    {
        [SerializeField] private Text _titleHolder;
        [SerializeField] private Text _priceHolder;
        [SerializeField] private Text _rewardHolder;
        [SerializeField] private Image _resultIconHolder;
        [SerializeField] private GameObject _lockedPanel;
        [SerializeField] private Button _playButton;
        [SerializeField] private Button _unlockButton;

        public void SetTitle(string title) { _titleHolder.text = title; }

        public void SetPrice(int price) { _priceHolder.text = price.ToString(); }

        public void SetReward(int reward) { _rewardHolder.text = reward.ToString(); }

        public void SetResultIcon(Sprite icon) { _resultIconHolder.sprite = icon; }

        public void SetLockedPanelActive(bool state) { _lockedPanel.SetActive(state); }

        public void SetPlayButtonState(bool state) { _playButton.interactable = state; }

        public void SetUnlockButtonState(bool state) { _unlockButton.interactable = state; }
    }
}

/*
 * Stores the sound on/off choice in PlayerPrefs and applies it to the global listener volume and
 * to the button's icon.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Content.Scripts.Core.UI.Common
{
    /// <summary>
    /// Turns the sound on and off and shows which; the choice is kept in PlayerPrefs.
    /// </summary>
    public class SoundButton : MonoBehaviour
    {
        private const string SoundSaveKey = "SOUND_ON";

        [SerializeField] private Button _button;
        [SerializeField] private Image _iconHolder;
        [SerializeField] private Sprite _soundOnIcon;
        [SerializeField] private Sprite _soundOffIcon;

        /// <summary>
        /// Defaults to on, because an unset key reads as 1.
        /// </summary>
        private static bool SoundIsOn { get { return PlayerPrefs.GetInt(SoundSaveKey, 1) == 1; } }

        public void Initialize()
        {
            // Removing listeners first keeps one switch per click if Initialize runs again.
            _button.onClick.RemoveAllListeners();
            _button.onClick.AddListener(OnButtonClicked);
            ApplySoundState();
        }

        private void OnButtonClicked()
        {
            // Flips the stored value and then applies it. The value is always read back from
            // PlayerPrefs rather than kept in a field.
            PlayerPrefs.SetInt(SoundSaveKey, SoundIsOn ? 0 : 1);
            ApplySoundState();
        }

        private void ApplySoundState()
        {
            AudioListener.volume = SoundIsOn ? 1f : 0f;
            _iconHolder.sprite = SoundIsOn ? _soundOnIcon : _soundOffIcon;
        }
    }
}

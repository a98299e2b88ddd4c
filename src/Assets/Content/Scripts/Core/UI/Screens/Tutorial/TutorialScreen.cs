/*
 * Holds the tutorial screen's localisation text controllers; Initialize does nothing, and
 * SetLocalisationText initializes each controller when the array is set.
 */
using UnityEngine;

namespace Assets.Content.Scripts.Core.UI.Screens.Tutorial
{
    public class TutorialScreen : MonoBehaviour
    {
        [SerializeField] LocalisationController[] _localisationTexts;

        #region Methods

        public void Initialize()
        {

        }

        /// <summary>
        /// Sets the text for the localizer
        /// </summary>
        private void SetLocalisationText()
        {
            // A null array returns early, and an empty one loops zero times.
            if(_localisationTexts == null)
                return;

            for(int i = 0; i < _localisationTexts.Length; i++)
            {
                _localisationTexts[i].Initialize();
            }
        }

        #endregion // Methods
    }
}

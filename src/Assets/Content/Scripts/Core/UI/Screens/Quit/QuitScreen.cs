/*
 * Holds an inspector-assigned array of LocalisationController components for the quit screen. The
 * helper below skips a null array and calls Initialize on each element in order.
 */
using Assets.Content.Scripts.System.EditorTools.Localisation;
using UnityEngine;

namespace Assets.Content.Scripts.Core.UI.Screens.Quit
{
    public class QuitScreen : MonoBehaviour
    {
        [SerializeField]
        private LocalisationController[] _localisationTexts;

        public void Initialize()
        {
        }

        private void SetLocalisationText()
        {
            if (_localisationTexts == null)
                return;

            for (int i = 0; i < _localisationTexts.Length; i++)
            {
                _localisationTexts[i].Initialize();
            }
        }
    }
}

/*
 * Exposes an inspector-assigned Transform that HallOfFameScreen uses as the parent for the season
 * views placed in this panel.
 */
using UnityEngine;

namespace Assets.Content.Scripts.Core.UI.Screens.HallOfFame
{
    public class SeasonInfoPanel : MonoBehaviour
    {
        [SerializeField]
        private Transform _parentTransform;

        public Transform ParentTransform
        {
            get
            {
                return _parentTransform;
            }
        }
    }
}

/*
 * Implements IScreen with an Initialize that does nothing when the screen opens.
 */
using UnityEngine;

namespace Assets.Content.Scripts.Core.UI.Screens.NeedUpdate
{
    public class NeedUpdateScreen : MonoBehaviour , IScreen
    {
        public void Initialize()
        {
        }
    }
}

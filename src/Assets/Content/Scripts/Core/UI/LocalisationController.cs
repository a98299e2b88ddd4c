using UnityEngine;

namespace Assets.Content.Scripts.Core.UI
{
    /// <summary>
    /// Marks a text to localise. The game's texts are written in English, so there is nothing to
    /// replace yet.
    /// </summary>
    public class LocalisationController : MonoBehaviour
    {
        public void Initialize()
        {
        }
    }
}

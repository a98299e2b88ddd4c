using UnityEngine;

namespace Assets.Content.Scripts.System
{
    /// <summary>
    /// A scene object of which there is one: Instance finds it in the scene on first use.
    /// </summary>
    public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T _instance;

        public static T Instance
        {
            get
            {
                if (!_instance)
                    _instance = FindObjectOfType<T>();
                return _instance;
            }
        }
    }
}

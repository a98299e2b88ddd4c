using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Content.Scripts.Core.UI
{
    /// <summary>
    /// Opens the menu screens on top of each other and closes them from the top.
    /// </summary>
    public class UIController : MonoBehaviour
    {
        [Serializable]
        public class ScreenEntry
        {
            public ScreenType Type;
            public GameObject Screen;
        }

        [SerializeField] private List<ScreenEntry> _screens = new List<ScreenEntry>();

        private readonly List<ScreenEntry> _openScreens = new List<ScreenEntry>();

        /// <summary>
        /// True while the start-up Loading screen is open.
        /// </summary>
        public bool StartLoadingIsActive
        {
            get { return _openScreens.Exists(v => v.Type == ScreenType.LoadingScreen); }
        }

        /// <summary>
        /// Opens the screen on top and initializes it; a screen that is already open is initialized
        /// again where it stands.
        /// </summary>
        public void ShowScreen(ScreenType screenType)
        {
            var entry = _screens.Find(v => v.Type == screenType);
            if (entry == null)
            {
                Debug.LogWarning($"[{GetType().Name}] No screen for {screenType}");
                return;
            }

            if (!_openScreens.Contains(entry))
                _openScreens.Add(entry);
            entry.Screen.SetActive(true);
            entry.Screen.GetComponent<IScreen>()?.Initialize();
        }

        /// <summary>
        /// Closes the screen on top.
        /// </summary>
        public void CloseScreen()
        {
            if (_openScreens.Count == 0)
                return;

            var entry = _openScreens[_openScreens.Count - 1];
            _openScreens.RemoveAt(_openScreens.Count - 1);
            entry.Screen.SetActive(false);
        }
    }
}

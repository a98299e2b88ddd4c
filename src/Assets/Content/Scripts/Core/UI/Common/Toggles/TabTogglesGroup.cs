/*
 * Gives each toggle one listener that, when the toggle turns on, turns the others off and runs the
 * action with the same index. actions needs at least as many entries as there are toggles.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Content.Scripts.Core.UI.Common.Toggles
{
    /// <summary>
    /// Tabs: turning a toggle on turns the others off and runs its action. The first tab opens.
    /// </summary>
    public class TabTogglesGroup : MonoBehaviour
    {
        [SerializeField] private Toggle[] _toggles;

        public void Initialize(Action[] actions)
        {
            Deactivate();
            for (var i = 0; i < _toggles.Length; i++)
            {
                // index is copied so each lambda keeps its own value rather than sharing the loop
                // variable.
                var index = i;
                _toggles[i].onValueChanged.AddListener(isOn => OnToggleChanged(index, isOn, actions[index]));
            }

            // Setting isOn to the value it already has raises no onValueChanged event, so when the
            // first tab is already on its action is called directly.
            if (_toggles[0].isOn)
                actions[0]();
            else
                _toggles[0].isOn = true;
        }

        public void Deactivate()
        {
            for (var i = 0; i < _toggles.Length; i++)
                _toggles[i].onValueChanged.RemoveAllListeners();
        }

        private void OnToggleChanged(int index, bool isOn, Action action)
        {
            if (!isOn)
                return;

            for (var i = 0; i < _toggles.Length; i++)
            {
                // Turning the others off calls their listeners with isOn false, and those return
                // at once.
                if (i != index)
                    _toggles[i].isOn = false;
            }

            action();
        }
    }
}

/*
 * Wires a button to the store's restore call and logs the restored product ids, or a notice when
 * there are none.
 */
using System.Collections.Generic;
using Billing;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Content.Scripts.Core.UI.Common
{
    /// <summary>
    /// Asks the store for the purchases made before.
    /// </summary>
    public class RestoreButton : MonoBehaviour
    {
        [SerializeField] private Button _button;

        public void SetListeners()
        {
            // Listeners are removed first, so calling SetListeners again still leaves one restore
            // call per click.
            _button.onClick.RemoveAllListeners();
            _button.onClick.AddListener(() => Store.Restore(OnRestoreFinished));
        }

        private static void OnRestoreFinished(IList<string> productIds)
        {
            Debug.Log(productIds.Count == 0
                ? "There are no purchases to restore."
                : $"Restored: {string.Join(", ", productIds)}");
        }
    }
}

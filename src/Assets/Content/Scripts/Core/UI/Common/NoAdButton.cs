using Billing;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Content.Scripts.Core.UI.Common
{
    /// <summary>
    /// Buys the removal of the ads from the store; the button goes off once it is paid.
    /// </summary>
    public class NoAdButton : MonoBehaviour
    {
        public const string NoAdsProductId = "no_ads";

        [SerializeField] private Button _button;

        public void SetListeners()
        {
            _button.interactable = !Store.IsPurchased(NoAdsProductId);
            _button.onClick.RemoveAllListeners();
            _button.onClick.AddListener(() => Store.Purchase(NoAdsProductId, OnPurchaseFinished));
        }

        private void OnPurchaseFinished(bool isPaid)
        {
            _button.interactable = !isPaid;
            Debug.Log(isPaid ? "The ads are removed." : "The no-ads purchase was not paid.");
        }
    }
}

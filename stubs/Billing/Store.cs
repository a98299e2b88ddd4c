// Stand-in for the app store's billing service, which is not rebuilt here. A purchase always
// answers unpaid and a restore finds nothing; only a test's own call of SetPaid changes that.
using System;
using System.Collections.Generic;

namespace Billing
{
    public static class Store
    {
        private static readonly HashSet<string> PaidProducts = new HashSet<string>();

        public static void Purchase(string productId, Action<bool> onFinished)
        {
            onFinished(PaidProducts.Contains(productId));
        }

        public static void Restore(Action<IList<string>> onFinished)
        {
            onFinished(new List<string>(PaidProducts));
        }

        public static bool IsPurchased(string productId)
        {
            return PaidProducts.Contains(productId);
        }

        /// <summary>For tests only: marks the product as paid.</summary>
        public static void SetPaid(string productId)
        {
            PaidProducts.Add(productId);
        }
    }
}

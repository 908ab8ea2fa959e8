// Stand-in for the Unity IAP billing service (UnityEngine.Purchasing); not Unity's code. No payment exists here:
// every purchase answers unpaid unless the host (a test) has marked a payment for that product.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public static class BillingService
    {
        private static readonly HashSet<string> Payments = new HashSet<string>();
        private static readonly Dictionary<string, string> Receipts = new Dictionary<string, string>();
        private static int _purchaseCount;

        /// <summary>
        /// Host/test only (not Unity's API): the user pays for the next purchase of this product.
        /// </summary>
        public static void MarkPaid(string productId)
        {
            Payments.Add(productId);
        }

        /// <summary>
        /// Host/test only (not Unity's API): forgets every payment and receipt.
        /// </summary>
        public static void Reset()
        {
            Payments.Clear();
            Receipts.Clear();
            _purchaseCount = 0;
        }

        /// <summary>
        /// Takes the payment for the product and answers its receipt, or null when it was not paid.
        /// </summary>
        public static string Purchase(string productId)
        {
            if (!Payments.Remove(productId)) return null;
            string receipt = "receipt-" + productId + "-" + ++_purchaseCount;
            Receipts[productId] = receipt;
            return receipt;
        }

        /// <summary>
        /// The receipts of every completed purchase, by product id.
        /// </summary>
        public static Dictionary<string, string> Restore()
        {
            return new Dictionary<string, string>(Receipts);
        }
    }
}

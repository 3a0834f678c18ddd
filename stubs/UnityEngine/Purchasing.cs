// Stands in for the app store's billing (it is not the billing): no store is asked and nobody
// pays. Every purchase is answered "not paid", unless a test's own call to SetPaidForTest(true) has
// made it answer "paid".
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Purchasing
    {
        /// <summary>
        /// What the store hands back for a paid purchase, for the game's server to check.
        /// </summary>
        public sealed class Receipt
        {
            public string productId;
            public string token;
            public string orderId;
        }

        private static bool paid;

        private static int orderCount;

        private static readonly List<Receipt> unfinished = new List<Receipt>();

        /// <summary>
        /// Stand-in only: whether the purchases from now on are answered paid.
        /// </summary>
        public static void SetPaidForTest(bool paid)
        {
            Purchasing.paid = paid;
        }

        /// <summary>
        /// Buys productId. Not paid: null. Paid: the receipt, which the store also keeps among the
        /// unfinished purchases until the game calls Finish.
        /// </summary>
        public static Receipt Buy(string productId)
        {
            if (!Purchasing.paid)
            {
                return null;
            }
            Purchasing.orderCount++;
            Receipt receipt = new Receipt();
            receipt.productId = productId;
            receipt.token = "token." + Purchasing.orderCount;
            receipt.orderId = "order." + Purchasing.orderCount;
            Purchasing.unfinished.Add(receipt);
            return receipt;
        }

        /// <summary>
        /// The paid purchases not finished yet, oldest first.
        /// </summary>
        public static Receipt[] GetUnfinished()
        {
            return Purchasing.unfinished.ToArray();
        }

        /// <summary>
        /// The game has delivered the purchase: the store forgets it.
        /// </summary>
        public static void Finish(Receipt receipt)
        {
            Purchasing.unfinished.Remove(receipt);
        }
    }
}

// Stand-in for the in-app billing plug-in and its app store: it knows the products' prices but
// takes no payment, so every purchase fails as unpaid unless a test's own call sets it to pay.
using System;
using System.Collections.Generic;

namespace Billing
{
    public static class BillingService
    {
        static readonly Dictionary<string, string> Prices = new Dictionary<string, string>();

        static bool Paid;

        /// <summary>
        /// Registers the products, priced in store order from $0.99 up; true once the store answers.
        /// </summary>
        public static bool Initialise(IList<string> ProductIds)
        {
            string[] prices = { "$0.99", "$2.99", "$9.99", "$29.99", "$49.99" };
            Prices.Clear();
            for (int i = 0; i < ProductIds.Count; i++)
                Prices[ProductIds[i]] = prices[Math.Min(i, prices.Length - 1)];
            return true;
        }

        public static string PriceText(string ProductId)
        {
            string price;
            return Prices.TryGetValue(ProductId, out price) ? price : string.Empty;
        }

        public static void Purchase(string ProductId, Action<string> Succeeded, Action<string, string> Failed)
        {
            if (!Prices.ContainsKey(ProductId))
            {
                Failed(ProductId, "unknown product");
                return;
            }
            Console.WriteLine("Billing: purchase " + ProductId + (Paid ? " paid" : " refused (unpaid)"));
            if (Paid)
                Succeeded(ProductId);
            else
                Failed(ProductId, "payment declined");
        }

        /// <summary>
        /// For tests only: makes the next purchases pay (true) or be refused (false, the default).
        /// </summary>
        public static void AnswerPaidForTests(bool PaysNow)
        {
            Paid = PaysNow;
        }
    }
}

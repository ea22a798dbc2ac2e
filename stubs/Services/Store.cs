// Stand-in for the platform store (billing): not rebuilt. It keeps the product ids asked for and
// answers every purchase unpaid; only a test's own call to AnswerPaid makes it answer paid.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public static class Store
    {
        static bool paid;
        static readonly List<string> products = new List<string>();

        public static void AnswerPaid(bool value) { paid = value; }

        public static void RequestProducts(string[] productIds)
        {
            products.Clear();
            products.AddRange(productIds);
        }

        /// <summary>Answers with the product id and whether it was paid for.</summary>
        public static void Purchase(string productId, Action<string, bool> answer)
        {
            answer(productId, paid && products.Contains(productId));
        }

        internal static void Reset() { paid = false; products.Clear(); }
    }
}

// Stand-in for the app store's billing: no payment can be taken here, so every purchase is
// answered unpaid. Only a test's own call may set it to pay.
namespace UnityEngine
{
    public static class Billing
    {
        static bool s_pays;

        /// <summary>
        /// For tests only: whether the next purchases are paid.
        /// </summary>
        public static void SetPaysForTest(bool pays) { s_pays = pays; }

        /// <summary>
        /// The store's receipt of the purchase, or null when it was not paid.
        /// </summary>
        public static string Purchase(string productId, float price)
        {
            return s_pays ? "receipt:" + productId : null;
        }
    }
}

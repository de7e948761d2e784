// Stand-in for the app store's billing: no payment can be taken here, so every purchase is
// answered unpaid.
namespace UnityEngine
{
    public static class Billing
    {
        /// <summary>
        /// The store's receipt of the purchase, or null when it was not paid.
        /// </summary>
        public static string Purchase(string productId, float price)
        {
            return null;
        }
    }
}

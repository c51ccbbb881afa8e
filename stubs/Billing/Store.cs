// Stand-in for the app store's billing service (in-app purchases: the gem packs and the life
// tree), which is not here. Every purchase answers unpaid; nothing here can be set to pay.
using System;

namespace Billing
{
    public static class Store
    {
        // Asks the store to sell a product; the store answers by calling paid or failed.
        public static void Buy(string product, Action paid, Action failed)
        {
            UnityEngine.Debug.Log("billing: " + product + " not paid");
            failed();
        }
    }
}

/*
 * Callback signature that receives an IAPResult and a single Purchase.
 */
namespace DraveLio.IAP
{
    using System.Collections.Generic;

    public delegate void OnPurchaseDelegate(IAPResult result, Purchase purchase);
}

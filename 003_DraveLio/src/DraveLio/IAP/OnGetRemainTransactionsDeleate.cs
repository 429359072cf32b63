/*
 * Callback signature that receives an IAPResult and a list of Purchase records.
 */
namespace DraveLio.IAP
{
    using System.Collections.Generic;

    public delegate void OnGetRemainTransactionsDeleate(IAPResult result, List<Purchase> purchases);
}

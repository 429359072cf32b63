/*
 * Callback signature that receives only an IAPResult, with no other payload.
 */
namespace DraveLio.IAP
{
    using System.Collections.Generic;

    public delegate void OnCreateIAPDelegate(IAPResult result);
}

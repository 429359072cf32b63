/*
 * Callback signature that receives only an IAPResult, with no purchase data.
 */
namespace DraveLio.IAP
{
    using System.Collections.Generic;

    public delegate void OnConsumeDelegate(IAPResult result);
}

/*
 * Callback signature that receives an IAPResult and a list of IAPSku entries.
 */
namespace DraveLio.IAP
{
    using System.Collections.Generic;

    public delegate void OnSkuDelegate(IAPResult result, List<IAPSku> skuList);
}

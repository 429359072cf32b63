/*
 * Callback signature that takes one IAPResult and returns nothing.
 */
namespace DraveLio.IAP
{
    public delegate void OnFraudDelegate(IAPResult result);
}

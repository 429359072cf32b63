/*
 * Numbers the seven IAP operations, CREATE to ANTIFRAUD, with fixed values 0 to 6.
 */
namespace DraveLio.IAP
{
    internal enum CallbackType
    {
        CREATE = 0,
        INITIALIZE = 1,
        GETREMAIN = 2,
        CONSUME = 3,
        PURCHASE = 4,
        SKULIST = 5,
        ANTIFRAUD = 6,
    }
}

/*
 * Names the thirteen store kinds createIAP accepts, with fixed numbers 0 to 12; Dummy is 0.
 */
namespace DraveLio.IAP
{
    public enum StoreType
    {
        Dummy = 0,
        GooglePlay = 1,
        NMPay = 2,
        TStore = 3,
        NStore = 4,
        Cayenne = 5,
        TDP = 6,
        FET = 7,
        MOLWallet = 8,
        OneTwoCall = 9,
        TrueMoney = 10,
        ObnenixMarket = 11,
        Amazon = 12,
    }
}

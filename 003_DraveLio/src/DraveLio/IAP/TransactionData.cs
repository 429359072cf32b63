namespace DraveLio.IAP
{
    /// <summary>
    /// A transaction handed to the anti-fraud check (IIAP.antiFraud). Nothing in this build makes
    /// one, so it carries no data.
    /// </summary>
    public class TransactionData
    {
    }
}

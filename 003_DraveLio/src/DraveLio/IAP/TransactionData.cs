namespace DraveLio.IAP
{
    /// <summary>
    /// A transaction handed to the anti-fraud check: its id and store.
    /// </summary>
    public class TransactionData
    {
        private readonly long transactionId;
        private readonly string storeType;

        public TransactionData(long transactionId, string storeType)
        {
            this.transactionId = transactionId;
            this.storeType = storeType ?? string.Empty;
        }

        public long getTransactionId() { return transactionId; }
        public string getStoreType()   { return storeType; }
    }
}

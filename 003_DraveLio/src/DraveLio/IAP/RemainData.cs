/*
 * Keeps only the purchases whose store type equals that of the first purchase, and records that
 * store type and application id. When the first purchase has either one empty, the value IAP
 * currently reports is used instead.
 */
namespace DraveLio.IAP
{
    using System.Collections.Generic;

    public class RemainData
    {

        private string storeType = string.Empty;
        private string applicationId = string.Empty;
        private List<Purchase> mPurchases;

        public RemainData(List<Purchase> purchases)
        {
            mPurchases = new List<Purchase>();
            sortByStoreType(purchases);
        }

        public string getStoreType() {
            return storeType;
        }
        public string getApplicationId() {
            return applicationId;
        }
        public List<Purchase> getRemainData()
        {
            return mPurchases;
        }

        /// <summary>
        /// Null or empty input leaves the result list and both fields empty. Store types
        /// "A","B","A" keep the first and third purchases. If the first is empty and IAP reports
        /// "A", only purchases with "A" are kept, so the first itself is dropped. The match is
        /// exact and case-sensitive.
        /// </summary>
        private void sortByStoreType(List<Purchase> purchases)
        {
            if (purchases != null)
            {
                if (purchases.Count > 0)
                {
                    this.storeType = purchases[0].getStoreType();
                    this.applicationId = purchases[0].getApplicationId();

                    if (null == storeType || storeType.Length <= 0)
                    {   storeType = IAP.getStoreType(); }
                    if (null == applicationId || applicationId.Length <= 0)
                    {   applicationId = IAP.getApplicationId(); }

                    for (int i = 0; i < purchases.Count; i++)
                    {
                        if (purchases[i].getStoreType()==storeType)
                        {
                            mPurchases.Add(purchases[i]);
                        }
                    }
                }
            }

        }

    }
}

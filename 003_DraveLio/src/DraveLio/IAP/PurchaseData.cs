/*
 * Turns a server's purchase-verification reply into a record. When the reply reports success, it
 * re-serializes selected fields with platform and account details into a new JSON object. The
 * constructor normalizes the platform code, stores the raw reply and parses it at once, so the
 * getters reflect the reply as soon as construction ends. result is the gate: toJSONString
 * produces output only when it is 0. Setters let callers add an application id, account sequence,
 * country code and access token before serializing.
 */
namespace DraveLio.IAP
{
    using System;
    using LitJson;

    public class PurchaseData
    {
        /// <summary>
        /// result is -1 before parsing and for a null or empty reply, 0 when the reply reports
        /// success, and -999 when parsing throws. Otherwise it holds whatever code the reply
        /// carries. countryCode is "KR" unless setCountryCode changes it.
        /// </summary>
        private long transactionId;
        private string applicationId = string.Empty;
        private string productId = string.Empty;
        private string applicationKey = string.Empty;
        private string accessToken = string.Empty;
        private string platformId = string.Empty;
        private string platformCode = string.Empty;
        private string accountSeq = string.Empty;
        private string countryCode = "KR";
        private string urlInfo = string.Empty;
        private string serverResponse = string.Empty;
        private int amount;
        private int result = -1;

        /// <summary>
        /// platformCode must be non-null because ToLower is called on it. Five known names are
        /// matched case-insensitively and replaced by short labels. Any other code is kept
        /// unchanged, with its original letter case, so "Xyz" stays "Xyz". platformId also serves
        /// as the account sequence until setAccountSeq replaces it.
        /// </summary>
        public PurchaseData(string platformId, string platformCode, string serverResponse)
        {
            string platform = string.Empty;
            if ( platformCode.ToLower().Equals("google") )
            {
                platform = "AOS";
            }
            else if (platformCode.ToLower().Equals("fenreto"))
            {
                platform = "NM";
            }
            else if (platformCode.ToLower().Equals("facebook"))
            {
                platform = "FB";
            }
            else if (platformCode.ToLower().Equals("line"))
            {
                platform = "LINE";
            }
            else if (platformCode.ToLower().Equals("obnenix"))
            {
                platform = "OBNENIX";
            }
            else
            {
                platform = platformCode;
            }
            this.platformId = platformId;
            this.accountSeq = platformId;
            this.platformCode = platform;
            this.serverResponse = serverResponse;
            this.parseResponse(serverResponse);
        }

        public int getResult()
        {
            return result;
        }

        public string getApplicationId()
        {
            return applicationId;
        }

        public long getTransactionId()
        {
            return transactionId;
        }

        public string getProductId()
        {
            return productId;
        }

        public string getPlatformCode()
        {
            return platformCode;
        }

        public string getPlatformId()
        {
            return platformId;
        }
        public string getAccountSeq()
        {
            return accountSeq;
        }

        public void setApplicationId(string applicationId)
        {
            this.applicationId = applicationId;
        }

        public void setAccountSeq(string accountSeq)
        {
            this.accountSeq = accountSeq;
        }

        public void setCountryCode(string countryCode)
        {
            this.countryCode = countryCode;
        }
        public void setAccessToken(string accessToken)
        {
            this.accessToken = accessToken;
        }

        public string toJSONString()
        {
            // Returns null for any result other than 0, so a failed, empty or unparseable reply
            // yields null, not an empty object; callers must check for null.
            if (this.result != 0) return null;

            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            try
            {
                JsonWriter writer = new JsonWriter(sb);

                writer.WriteObjectStart();

                writer.WritePropertyName(ItemKeys.APP_ID);
                writer.Write(applicationId);

                writer.WritePropertyName(ItemKeys.PRODUCT_ID);
                writer.Write(productId);

                writer.WritePropertyName(ItemKeys.ACCOUNT_SEQ);
                writer.Write(accountSeq);

                writer.WritePropertyName(ItemKeys.USER_ID);
                writer.Write(platformId);

                writer.WritePropertyName(ItemKeys.AMOUNT);
                // amount is written as a JSON number, unlike the text fields around it.
                writer.Write(amount);

                writer.WritePropertyName(ItemKeys.APP_KEY);
                writer.Write(applicationKey);

                writer.WritePropertyName(ItemKeys.ACCESS_TOKEN);
                writer.Write(accessToken);

                writer.WritePropertyName(ItemKeys.PLATFORM_CD);
                writer.Write(platformCode);

                writer.WritePropertyName(ItemKeys.PLATFORM_ID);
                writer.Write(platformId);

                writer.WritePropertyName(ItemKeys.SERVER_RESP);
                writer.Write(serverResponse);

                writer.WritePropertyName(ItemKeys.COUNTRY_CD);
                writer.Write(countryCode);

                writer.WritePropertyName(ItemKeys.URL_INFO);
                writer.Write(urlInfo);

                writer.WriteObjectEnd();
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }


            return sb.ToString();
        }

        /// <summary>
        /// Reads result first, and only a result of 0 leads to reading the transaction id,
        /// application id and optional fields. A reply whose result is "3" sets result to 3 and
        /// leaves every other field at its default.
        /// </summary>
        private void parseResponse(string serverResponse)
        {
            if (serverResponse == null || serverResponse.Length == 0)
            {
                result = -1;
                return;
            }

            try
            {
                JsonData itp = JsonMapper.ToObject(serverResponse);

                this.result = Convert.ToInt32(itp[Protocol.RESULT].ToString());

                if (this.result == 0)
                {
                    this.transactionId = Convert.ToInt64(itp[Protocol.TRANSACTIONID].ToString());

                    this.applicationId = itp[Protocol.APPLICATION_ID].ToString();

                    // amount and productId are optional at the top level. When the URL info block
                    // is present, its amount overwrites this one, so a reply with top-level amount
                    // 100 and URL info amount 120 ends with 120.
                    if (JSONParser.hasKey(itp, Protocol.AMOUNT))
                    {
                        this.amount = Convert.ToInt32(itp[Protocol.AMOUNT].ToString());
                    }

                    if (JSONParser.hasKey(itp, Protocol.PRODUCT))
                    {
                        this.productId = itp[Protocol.PRODUCT].ToString();
                    }
                    if (JSONParser.hasKey(itp, DraveLio.IAP.JSON.ITEM_URL_INFO.APPLICATION_KEY))
                    {
                        this.applicationKey = itp[DraveLio.IAP.JSON.ITEM_URL_INFO.APPLICATION_KEY].ToString();
                    }
                    if (JSONParser.hasKey(itp, JSON.KEY_URL_INFO))
                    {
                        JsonData uitp = (JsonData)itp[JSON.KEY_URL_INFO];
                        // The access token comes from the first of two key spellings found. If
                        // neither is present, the token stays empty.
                        if(JSONParser.hasKey(uitp, JSON.ITEM_URL_INFO.ACCESS_TOKEN))
                        {
                            this.accessToken = uitp[JSON.ITEM_URL_INFO.ACCESS_TOKEN].ToString();
                        }
                        else if(JSONParser.hasKey(uitp, JSON.ITEM_URL_INFO.ACCESSTOKEN))
                        {
                            this.accessToken = uitp[JSON.ITEM_URL_INFO.ACCESSTOKEN].ToString();
                        }
                        // This amount is read without a presence check. If reading or converting
                        // it throws, the catch sets result to -999 even though it was 0, so
                        // toJSONString then returns null.
                        this.amount = Convert.ToInt32(uitp[DraveLio.IAP.JSON.ITEM_URL_INFO.AMOUNT].ToString());
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
                // -999 marks a reply that could not be parsed, distinct from -1 for an empty
                // reply. Fields assigned before the failure keep their values.
                result = -999;
            }

        }


    }
}

/*
 * Collects the filters for a SKU list request and writes them as one JSON object using IAPSku's
 * key names. Game code and source are always written, and source starts as SKU_SOURCE_STORE. Store
 * type, platform id, nation code and language code are written only when non-empty, so an empty
 * string leaves that filter out.
 */
namespace DraveLio.IAP
{
    using System;

    using LitJson;

    public class SkuData
    {
        private string storeType = string.Empty;
        private string gameCode = string.Empty;
        private string platformId = string.Empty;
        private string nationCode = string.Empty;
        private string languageCode = string.Empty;
        private string source = IAPSku.SKU_SOURCE_STORE;
        /// <summary>
        /// Nation and language codes start empty, so they are omitted until their setters give them
        /// text. Arguments are not checked; storeType and platformId must be non-null because
        /// toJSONString reads their Length.
        /// </summary>
        public SkuData(string storeType , string gameCode ,string plaformId )
        {
            this.storeType = storeType;
            this.gameCode = gameCode;
            this.platformId = plaformId;
        }

        /// <summary>
        /// Both overloads set the same field; this one stores the text of storeType.ToString().
        /// </summary>
        public void setStoreType(StoreType storeType)
        {
            this.storeType = storeType.ToString();
        }

        public void setStoreType(string storeType)
        {
            this.storeType = storeType;
        }

        public void setPlatformId(string platformId)
        {
            this.platformId = platformId;
        }

        public void setNationCode(string nationCode)
        {
            this.nationCode = nationCode;
        }

        public void setLanguageCode(string languageCode)
        {
            this.languageCode = languageCode;
        }

        public void setSource(string source)
        {
            this.source = source;
        }

        // JSON
        public string toJSONString() {

            // A null store type, platform id, nation code or language code makes its Length check
            // throw. The exception is printed and the text written so far is returned, an
            // unfinished object. With only a game code given and the other filters empty, the
            // output has two keys: game code and source.
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            try
            {

                JsonWriter writer = new JsonWriter(sb);

                writer.WriteObjectStart();

                writer.WritePropertyName(IAPSku.PARAM_GAME_CD);
                writer.Write(gameCode);

                 writer.WritePropertyName(IAPSku.PARAM_SKU_SOURCE);
                 writer.Write(source);

                if(storeType.Length > 0)
                {
                    writer.WritePropertyName(IAPSku.PARAM_STORE_CD);
                    writer.Write(storeType);
                }

                if (platformId.Length > 0)
                {
                    writer.WritePropertyName(IAPSku.PARAM_PLATFORM_ID);
                    writer.Write(platformId);
                }
                if (nationCode.Length > 0)
                {
                    writer.WritePropertyName(IAPSku.PARAM_NATION_CD);
                    writer.Write(nationCode);
                }
                if (languageCode.Length > 0)
                {
                    writer.WritePropertyName(IAPSku.PARAM_LANG_CD);
                    writer.Write(languageCode);
                }
                writer.WriteObjectEnd();

            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }

            return sb.ToString();
        }

    }
}

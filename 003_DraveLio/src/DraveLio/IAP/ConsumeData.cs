namespace DraveLio.IAP
{
    using System;
    using System.Collections.Generic;
    using LitJson;

    /// <summary>
    /// The transactions the verification server approved for consumption, read from its answer:
    /// the result code and every transaction id found in its order list. Nothing reads whether it
    /// was a fresh purchase or a recheck of remaining transactions, so that flag is not kept.
    /// </summary>
    public class ConsumeData
    {
        private int result = -1;
        private readonly List<string> consumeList = new List<string>();

        public ConsumeData(bool isPurchase, string serverResponse)
        {
            if (string.IsNullOrEmpty(serverResponse))
                return;

            try
            {
                JsonData data = JsonMapper.ToObject(serverResponse);
                if (JSONParser.hasKey(data, Protocol.RESULT))
                    result = Convert.ToInt32(data[Protocol.RESULT].ToString());
                else
                    result = 0;
                collect(data);
            }
            catch (Exception)
            {
                result = -999;
                consumeList.Clear();
            }
        }

        /// <summary>
        /// Adds every transaction id in the answer (objects and arrays at any depth).
        /// </summary>
        private void collect(JsonData data)
        {
            if (data == null)
                return;

            if (data.IsArray)
            {
                for (int i = 0; i < data.Count; ++i)
                    collect(data[i]);
                return;
            }

            if (data.IsObject == false)
                return;

            if (JSONParser.hasKey(data, Protocol.TRANSACTIONID))
            {
                string id = data[Protocol.TRANSACTIONID].ToString();
                if (id.Length > 0 && consumeList.Contains(id) == false)
                    consumeList.Add(id);
            }
            foreach (string key in data.Keys)
            {
                JsonData child = data[key];
                if (child != null && (child.IsArray || child.IsObject))
                    collect(child);
            }
        }

        public int getResult()                 { return result; }
        public List<string> getConsumeData()   { return consumeList; }
    }
}

namespace DraveLio.IAP
{
    using LitJson;

    public static class JSONParser
    {
        /// <summary>
        /// Whether the JSON object holds the key (false for anything that is no object).
        /// </summary>
        public static bool hasKey(JsonData data, string key)
        {
            return data != null && data.IsObject && key != null && data.ContainsKey(key);
        }
    }
}

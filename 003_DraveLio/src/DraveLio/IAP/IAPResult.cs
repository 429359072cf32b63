namespace DraveLio.IAP
{
    using LitJson;

    /// <summary>
    /// Result of a billing call: its response code (ResultCode) and message, carried as JSON between
    /// the native store and the game.
    /// </summary>
    public class IAPResult
    {
        public const string KEY_RESPONSE = "response";
        public const string KEY_MESSAGE = "message";

        private int response;
        private string message;

        public IAPResult(int response, string message)
        {
            this.response = response;
            this.message = message ?? string.Empty;
        }

        /// <summary>
        /// Reads a result from JSON; text that is no result gives EXCEPTION_OCCURE.
        /// </summary>
        public IAPResult(string json)
        {
            this.response = ResultCode.EXCEPTION_OCCURE;
            this.message = json ?? string.Empty;
            if (string.IsNullOrEmpty(json))
                return;
            try
            {
                JsonData data = JsonMapper.ToObject(json);
                if (JSONParser.hasKey(data, KEY_RESPONSE))
                    this.response = System.Convert.ToInt32(data[KEY_RESPONSE].ToString());
                this.message = JSONParser.hasKey(data, KEY_MESSAGE) ? data[KEY_MESSAGE].ToString() : string.Empty;
            }
            catch (JsonException)
            {
            }
        }

        public int getResponse()     { return response; }
        public string getMessage()   { return message; }
        public bool isSuccess()      { return response == ResultCode.OK; }

        public string toJSONString()
        {
            JsonData data = new JsonData();
            data[KEY_RESPONSE] = response;
            data[KEY_MESSAGE] = message;
            return data.ToJson();
        }

        public override string ToString()
        {
            return toJSONString();
        }
    }
}

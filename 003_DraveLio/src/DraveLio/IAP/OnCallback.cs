namespace DraveLio.IAP
{
    /// <summary>
    /// Receives the store's answers: which request (CallbackType) and its JSON.
    /// </summary>
    internal interface OnCallback
    {
        void onResponse(CallbackType type, string json);
    }
}

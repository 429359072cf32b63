namespace packet
{
    /// <summary>
    /// The one shared instance of T, made on first use.
    /// </summary>
    public class singleton<T> where T : class, new()
    {
        private static T s_instance;
        private static readonly object s_lock = new object();

        public static T instance
        {
            get
            {
                lock (s_lock)
                {
                    if (s_instance == null)
                        s_instance = new T();
                    return s_instance;
                }
            }
        }
    }
}

namespace Solterix.Common {
    /// <summary>
    /// One lazily created instance per type; JsonConfigSingleton sets instance itself when it loads
    /// the file.
    /// </summary>
    public class Singleton<T> where T : class, new() {
        protected static T instance;
        protected static readonly object instanceLock = new object();

        public static T Instance {
            get {
                if (instance == null) {
                    lock (instanceLock) {
                        if (instance == null) {
                            instance = new T();
                        }
                    }
                }
                return instance;
            }
        }
    }
}

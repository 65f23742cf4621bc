/*
 * Generic base for a configuration singleton stored as indented JSON. Initialize loads T from the
 * file, or creates a default instance, and writes it back right away. Save rewrites the file.
 * Subclasses can adjust state in AfterLoad, which runs after loading or creation, and in
 * BeforeSave, which runs before every write.
 */
using System.IO; 
using Newtonsoft.Json;
 
namespace Solterix.Common { 
    public class JsonConfigSingleton<T> : Singleton<T> where T : JsonConfigSingleton<T>, new() { 
        string filename;

        /// <summary>
        /// This must be called once, before the singleton is first used. A second call throws.
        /// </summary>
        public static void Initialize(string filename) {
            if (instance != null) {
                throw new System.InvalidOperationException("Initialize must be called before first usage.");
            }

            lock (instanceLock) {
                if (File.Exists(filename)) {
                    Singleton<T>.instance = LoadFromFile(filename);
                    // An existing file is rewritten at once, so its contents match the current
                    // shape of T.
                    instance.Save();
                }
                else {
                    Singleton<T>.instance = new T();
                    instance.filename = filename;
                    instance.AfterLoad();
                    instance.Save();
                }
            }
        }

        protected virtual void AfterLoad() { }
        protected virtual void BeforeSave() { }

        public void Save() {
            SaveToFile(filename, (T)this);
        }

        static T LoadFromFile(string filename) {
            T config = JsonConvert.DeserializeObject<T>(File.ReadAllText(filename));
            // The file name is a private field, which Json.NET neither writes nor reads by
            // default, so it is restored here after deserializing.
            config.filename = filename;
            config.AfterLoad();
            return config;
        }

        static void SaveToFile(string filename, T config) {
            // The lock is reentrant, so Initialize can reach this through Save while already
            // holding it.
            lock (instanceLock) {
                config.BeforeSave();
                File.WriteAllText(filename, JsonConvert.SerializeObject(config, Formatting.Indented));
            }
        }
    }
}

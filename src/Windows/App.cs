/*
 * Process-wide application object. It holds the main form, the command-line arguments and a
 * connection flag, and it builds per-user data paths under the roaming AppData folder. The device
 * id is delegated to DeviceId, using a file in the Common folder.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;

namespace Fennedor.Windows {
    public class App {
        public const string ClientType = "FENNEDOR_WINDOWS_APP";
        private static App _instance;

        /// <summary>
        /// The single instance is created on first access.
        /// </summary>
        public static App Instance {
            get {
                if (_instance == null) {
                    _instance = new App();
                }
                return _instance;
            }
        }

        public MainForm MainForm { get; set; }
        public List<string> CommandlineArgs { get; set; }

        public string Version {
            get {
                return GetVersion().ToString();
            }
        }

        public string CommonDataPath {
            get {
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "SOLTERIX", "FENNEDOR for Windows", "Common");
            }
        }

        public string AppDataPath {
            get {
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "SOLTERIX", "FENNEDOR for Windows", "Application");
            }
        }

        public string GetDeviceId() {
            // DeviceId reuses the id stored in this file and creates a new one if the file is
            // missing or unreadable.
            return Common.DeviceId.GetId(Path.Combine(CommonDataPath, "deviceId.dat"));
        }

        public string GetDeviceName() {
            return Environment.MachineName + " (" + RuntimeInformation.OSDescription + ")";
        }

        public bool IsConnected { get; set; }

        public string GetMailStorePath(string username) {
            // Each user name gets its own mail folder. CreateDirectory does nothing if the folder
            // already exists, so callers always get a path that exists.
            string path = Path.Combine(AppDataPath, "FENNEDOR Mail", username);
            Directory.CreateDirectory(path);
            return path;
        }

        public Version GetVersion() {
            // The version comes from the entry assembly, that is, the executable that started the
            // process.
            return Assembly.GetEntryAssembly().GetName().Version;
        }
    }
}

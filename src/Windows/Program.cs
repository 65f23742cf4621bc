/*
 * Starts the Windows client. It registers the ServiceStack license, loads the JSON settings from
 * the app data folder, optionally sets up Serilog, and then enforces a single running instance. A
 * second launch forwards its command-line arguments over a named pipe to the first instance and
 * exits. The first instance keeps its own arguments on App.Instance, applies any forced language
 * and the skin setup, and runs MainForm until it closes. Settings are registered before logging
 * because the logger reads Settings.Instance.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Windows.Forms;
using Solterix.Common;
using Serilog;
using ServiceStack;
using ServiceStack.Logging;
using ServiceStack.Logging.Serilog;

namespace Fennedor.Windows
{
    static class Program
    {
        /// <summary>
        /// Until InitializeLogger replaces it, this holds whatever Serilog.Log.Logger was at class
        /// initialization, which by default discards events; when logging is disabled it is never
        /// replaced.
        /// </summary>
        private static ILogger log = Serilog.Log.Logger; //Will be overwritten by an implementation that can write to a file

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] arguments)
        {
            #region Initialize

            InitializeLicenses();
            InitializeSettings();
            InitializeLogger();

            log.Information($"Start FENNEDOR for Windows - Version: {App.Instance.GetVersion()}");

            // The first instance hosts the pipe server that later launches send to;
            // GetCommandLineArgs includes the executable path as its first element.
            if (SingleInstanceApp.IsApplicationFirstInstance())
            {
                SingleInstanceApp.NamedPipeServerCreateServer();
                App.Instance.CommandlineArgs = Environment.GetCommandLineArgs().ToList();
            }
            else
            {
                SingleInstanceApp.NamedPipeClientSendOptions(new NamedPipeXmlPayload()
                {
                    CommandLineArguments = Environment.GetCommandLineArgs().ToList()
                });

                return;
            }

            if (!string.IsNullOrEmpty(Settings.Instance.Language))
            {
                log.Information($"Force language: {Settings.Instance.Language}");
                I18n.SetLanguage(Settings.Instance.Language);
            }

            // Set before MainForm is created so that DevExpress controls pick up the default font
            // and form skins; SetCompatibleTextRenderingDefault must also run before any window
            // exists.
            DevExpress.Utils.AppearanceObject.DefaultFont = new Font("Segoe UI", 8F);
            DevExpress.Skins.SkinManager.EnableFormSkins();
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());

            // Runs after the main form closes; only the first instance gets here.
            if (SingleInstanceApp.IsApplicationFirstInstance())
            {
                SingleInstanceApp.CloseInstance();
            }

            #endregion
        }

        private static void InitializeLicenses()
        {
            Licensing.RegisterLicense("<SERVICESTACK_LICENSE_KEY>");
        }

        private static void InitializeSettings()
        {
            var applicationDataFolder = App.Instance.AppDataPath;
            Directory.CreateDirectory(applicationDataFolder);

            // Register settings file
            JsonConfigSingleton<Settings>.Initialize(Path.Combine(applicationDataFolder, "settings.json"));
        }

        private static void InitializeLogger()
        {
            // check if logging is enabled via Settings
            if (Settings.Instance.EnableLogging)
            {
                // Events at Debug level and above go to a daily rolling file, keeping at most 31
                // files of up to 1 GiB (1024 * 1024 * 1024 bytes) each.
                LoggerConfiguration loggerConfiguration = new LoggerConfiguration().MinimumLevel.Debug().Enrich.WithThreadId().WriteTo
                    .File(Path.Combine(App.Instance.AppDataPath, "fennedor-windows.log"),
                        retainedFileCountLimit: 31,
                        rollingInterval: RollingInterval.Day,
                        fileSizeLimitBytes: 1024 * 1024 * 1024);

                if (!string.IsNullOrEmpty(Settings.Instance.LoggingTargetIP))
                {
                    // Also sends events as Log4j-formatted text over IPv4 UDP to port 7071 at the
                    // configured address.
                    loggerConfiguration.WriteTo.Udp(Settings.Instance.LoggingTargetIP, 7071, AddressFamily.InterNetwork,
                        formatter: new Serilog.Sinks.Udp.TextFormatters.Log4jTextFormatter());
                }

                Serilog.Log.Logger = loggerConfiguration.CreateLogger();

                log = Serilog.Log.Logger;

                // Routes ServiceStack's own logging into the same Serilog pipeline.
                LogManager.LogFactory = new SerilogFactory();
                log.Information("FENNEDOR for Windows - Version: " + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version);
            }
        }
    }
}

/*
 * Holds the application's persisted JSON settings as a singleton and derives the service endpoints
 * from the Environment name. The load and save hooks keep the proxy password encrypted on disk.
 * AfterLoad makes sure HTTPProxy exists and decrypts the password into the unserialized Password,
 * and BeforeSave writes it back encrypted or clears the stored value.
 */
using System.Runtime.Serialization;

namespace Fennedor.Windows
{
    public class Settings : Solterix.Common.JsonConfigSingleton<Settings>
    {
        public bool EnableLogging { get; set; }
        public string LoggingTargetIP { get; set; }
        public UpdateChannel UpdateChannel { get; set; }
        public HttpProxySettings HTTPProxy { get; set; }

        public string Environment { get; set; } = "Production";

        public string Language { get; set; } = "";

        /// <summary>
        /// Computed from Environment on every read and, like ServiceDomain, excluded from
        /// serialization.
        /// </summary>
        [IgnoreDataMember]
        public string ServiceUrl
        {
            get
            {
                return GetApiUrl();                
            }
        }

        [IgnoreDataMember]
        public string ServiceDomain
        {
            get
            {
                return GetServiceDomain();
            }
        }

        public bool CheckForUpdateOnStart { get; set; } = true;

        protected override void AfterLoad()
        {
            if (HTTPProxy == null) HTTPProxy = new HttpProxySettings();

            if (!string.IsNullOrEmpty(HTTPProxy.EncryptedPassword))
            {
                HTTPProxy.Password = Common.WinEncryption.Decrypt(HTTPProxy.EncryptedPassword);
            }
        }

        protected override void BeforeSave()
        {
            // Relies on HTTPProxy being non-null, which AfterLoad ensures for loaded settings.
            if (!string.IsNullOrEmpty(HTTPProxy.Password))
            {
                HTTPProxy.EncryptedPassword = Common.WinEncryption.Encrypt(HTTPProxy.Password);
            }
            else
            {
                HTTPProxy.EncryptedPassword = null;
            }            
        }

        private string GetApiUrl()
        {
            // Matching ignores case, so "QA" selects the QA endpoint; any name not listed falls
            // through to production.
            var env = Environment.ToLower();

            switch (env)
            {
                case "qa":
                    return "https://api-qa.mailvault.example/api/fennedor";
                case "staging":
                    return "https://api-staging.mailvault.example/api/fennedor";
                case "test":
                    return "https://api-test.mailvault.example/api/fennedor";
                default:   // Production
                    return "https://api.mailvault.example/api/fennedor";
            }
        }

        private string GetServiceDomain()
        {
            // Uses the same environment names and fallback as GetApiUrl, but for the mail domain.
            var env = Environment.ToLower();

            switch (env)
            {
                case "qa": return "smtp.qa.mailvault.example";
                case "staging": return "smtp.staging.mailvault.example";
                case "test": return "smtp.test.mailvault.example";
                default: return "smtp.mailvault.example";
            }
        }

        public bool IsProduction()
        {
            // Reads the singleton Instance rather than this object, and treats a null or empty
            // Environment as production.
            return string.IsNullOrEmpty(Instance.Environment) || Instance.Environment.ToLower() == "production";
        }
    }
}

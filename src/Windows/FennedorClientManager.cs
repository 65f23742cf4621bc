/*
 * Keeps one FennedorClient per username, creating it only for usernames that have a saved account.
 * Each client's authentication-required and two-factor events are re-raised through this manager's
 * own events, with the client as sender. When a client authenticates, its password and the secret
 * key fetched from the server are stored on the matching account and the account file is saved.
 * The constructor points every ServiceStack JsonHttpClient at handlers from
 * HttpMessageHandlerFactory.
 */
namespace Fennedor.Windows
{
    using Client;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Solterix.Pgp;
    using ServiceStack;

    public class FennedorClientManager
    {
        private static FennedorClientManager _instance;

        public static FennedorClientManager Instance
        {
            get
            {
                if (_instance == null) {
                    _instance = new FennedorClientManager();
                }

                return _instance;
            }
        }

        /// <summary>
        /// Read only when a client is created, so changing it later affects new clients only.
        /// </summary>
        public static string ApiUrl = "https://api.secure-mail.example/api/secure-mail";

        public event EventHandler<AuthenticationRequiredEventArgs> AuthenticationRequired;
        void OnAuthenticationRequired(FennedorClient client, AuthenticationRequiredEventArgs ea)
        {
            AuthenticationRequired?.Invoke(client, ea);
        }

        public event EventHandler<TwoFactorAuthenticationNeededEventArgs> TwoFactorAuthenticationNeeded;
        void OnTwoFactorAuthenticationNeeded(FennedorClient client, TwoFactorAuthenticationNeededEventArgs ea)
        {
            TwoFactorAuthenticationNeeded?.Invoke(client, ea);
        }

        /// <summary>
        /// Keyed by the username exactly as passed to GetClient.
        /// </summary>
        Dictionary<string, FennedorClient> _clients = new Dictionary<string, FennedorClient>();

        private FennedorClientManager() {
            // A lambda, so the current HttpMessageHandlerFactory.Proxy is read each time a handler
            // is built rather than once here.
            JsonHttpClient.GlobalHttpMessageHandlerFactory = () => {
                return HttpMessageHandlerFactory.GetHttpClientHandler();
            };
        }
        private FennedorClient CreateClient(string username)
        {
            var client = new FennedorClient(ApiUrl, username)
            {
                ClientType = App.ClientType,
                ClientVersion = App.Instance.Version,
                DeviceId = App.Instance.GetDeviceId(),
                DeviceName = App.Instance.GetDeviceName()
            };

            client.AuthenticationRequired += (sender, ea) => {
                OnAuthenticationRequired(sender as FennedorClient, ea);
            };

            client.TwoFactorAuthenticationNeeded += (sender, ea) => {
                OnTwoFactorAuthenticationNeeded(sender as FennedorClient, ea);
            };

            // The account is found by the username in the event args; usePasswordKey is true only
            // when the server sent a PasswordKey with a non-empty EncryptedPasswordKey. KeyIds is
            // left as it was.
            client.Authenticated += (sender, ea) => {
                var account = FennedorAccountManager.Instance.GetAccountByUsername(ea.Username);
                account.Password = ea.Password;
                var keys = client.GetKeys();
                var key = PgpUtils.LoadSecretKeyFromString(keys.PgpSecretKey);
                bool usePasswordKey = keys.PasswordKey != null && !string.IsNullOrEmpty(keys.PasswordKey.EncryptedPasswordKey);
                account.SetSecretKey(key, usePasswordKey);
                FennedorAccountManager.Instance.SaveAccounts();
            };

            // Dictionary.Add throws on a duplicate key; GetClient checks the cache first.
            _clients.Add(username, client);
            return client;
        }        

        /// <summary>
        /// Returns null when the username has no saved account, otherwise the cached client or a
        /// new one.
        /// </summary>
        public FennedorClient GetClient(string username) {
            if (FennedorAccountManager.Instance.GetAccountByUsername(username) == null) {
                return null;
            }

            if (_clients.ContainsKey(username)) {
                return _clients[username];
            }            

            return CreateClient(username);
        }

        /// <summary>
        /// Prefers an authenticated client, then any client in dictionary order, and returns null
        /// when none exists.
        /// </summary>
        internal FennedorClient GetAuthenticatedClient()
        {
            var firstAuthenticatedClientOrDefault = _clients.Values.Where(x => x.IsAuthenticated).FirstOrDefault();
            if (firstAuthenticatedClientOrDefault != null)
                return firstAuthenticatedClientOrDefault;     
            
            return _clients.Values.FirstOrDefault();
        }
    }
}

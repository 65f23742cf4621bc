/*
 * Supplies PGP keys and passphrases to the rest of the app. Private keys come from the locally
 * saved account whose key ids contain the requested id. Public keys are fetched from the server
 * through the client chosen by GetAuthenticatedClient and parsed into key rings. The long
 * overloads turn the id into its string form and delegate to the string overloads.
 */
namespace Fennedor.Windows
{
    using System;
    using System.Threading.Tasks;
    using Common;
    using Org.BouncyCastle.Bcpg.OpenPgp;
    using Solterix.Pgp;
    using ServiceStack;

    /// <summary>
    /// A PassphraseNeeded handler fills in Passphrase; it stays null when no handler sets it.
    /// </summary>
    public class PassphraseNeededEventArgs : EventArgs {
        public string Passphrase { get; set; }
    }
    
    public class FennedorKeyProvider : IFennedorKeyProvider {
        private static FennedorKeyProvider _instance;
        public static FennedorKeyProvider Instance {
            get {
                if (_instance == null) {
                    _instance = new FennedorKeyProvider();
                }
                return _instance;
            }
        }

        public event EventHandler<PassphraseNeededEventArgs> PassphraseNeeded;
        void OnPassphraseNeeded(PassphraseNeededEventArgs ea) {
            PassphraseNeeded?.Invoke(this, ea);
        }

        private FennedorKeyProvider() {
        }

        public async Task<PgpPrivateKey> GetPrivateKey(long keyId) {
            var id = PgpUtils.KeyIdToString(keyId);
            return await GetPrivateKey(id);
        }
        /// <summary>
        /// Returns null when no saved account holds this key id.
        /// </summary>
        public async Task<PgpPrivateKey> GetPrivateKey(string keyId) {
            var account = FennedorAccountManager.Instance.GetAccountByKeyId(keyId);
            if (account != null) {
                return await account.GetPrivateKey(keyId);
            }
            return null;
        }


        public async Task<PgpPublicKey> GetPublicKey(long keyId) {
            var id = PgpUtils.KeyIdToString(keyId);
            return await GetPublicKey(id);
        }
        /// <summary>
        /// keyId is parsed as hexadecimal into a ulong and cast to long, which keeps the bit
        /// pattern, so "FFFFFFFFFFFFFFFF" gives -1.
        /// </summary>
        public async Task<PgpPublicKey> GetPublicKey(string keyId) {
            var publicKeyRing = await LookupByKeyIdAsync(keyId);
            // Returns the ring's key with that id (a subkey's id gives the subkey), or null when the
            // lookup found nothing.
            return publicKeyRing?.GetPublicKey((long)Convert.ToUInt64(keyId, 16));
        }

        /// <summary>
        /// Returns null when no client exists or the server returns an empty string.
        /// </summary>
        public async Task<PgpPublicKeyRing> LookupByUserIdAsync(string address)
        {

            var client = FennedorClientManager.Instance.GetAuthenticatedClient();
            if (client != null)
            {
                var key = await client.LookupPublicKeyByUserIdAsync(address);
                if (!string.IsNullOrEmpty(key))
                {
                    return PgpUtils.LoadPublicKeyFromString(key);
                }

            }
            return null;
        }

        public async Task<PgpPublicKeyRing> LookupByKeyIdAsync(string keyId) {
            var client = FennedorClientManager.Instance.GetAuthenticatedClient();
            if (client == null) {
                return null;
            }
            var result = await client.LookupPublicKeyByKeyIdAsync(keyId);
            if (!string.IsNullOrEmpty(result)) {
                return PgpUtils.LoadPublicKeyFromString(result);
            }
            return null;
        }

        /// <summary>
        /// Raises the event synchronously and reads the value back, so the result is null when
        /// nobody is subscribed.
        /// </summary>
        public string GetPassphrase() {
            var ea = new PassphraseNeededEventArgs();
            OnPassphraseNeeded(ea);
            return ea.Passphrase;
        }
    }
}

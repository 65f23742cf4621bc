/*
 * Holds the saved accounts in a lazily created singleton and persists them as indented JSON to the
 * file given to Initialize, which must run before anything saves, since saving writes to that
 * file. Loading decrypts each EncryptedPassword into Password, and saving encrypts each Password
 * back into EncryptedPassword just before the list is written. Lookups return the first match, and
 * SaveAccount adds or updates an account and then rewrites the whole file.
 */
namespace Fennedor.Windows
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.IO;
    using Common;
    using System.Security.Cryptography;
    using Org.BouncyCastle.Bcpg.OpenPgp;
    using Solterix.Pgp;
    using Newtonsoft.Json;

    public class FennedorAccountManager
    {
        private static FennedorAccountManager _instance;
        /// <summary>
        /// Created on first access and shared for the rest of the process.
        /// </summary>
        public static FennedorAccountManager Instance
        {
            get
            {
                if (_instance == null) {
                    _instance = new FennedorAccountManager();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Guards _accounts in the lookup and update methods; the C# lock statement lets the same
        /// thread enter it again.
        /// </summary>
        private readonly object instanceLock = new object();

        private string _filename;
        private List<FennedorAccount> _accounts = new List<FennedorAccount>(); 
        
        private FennedorAccountManager() {
            _accounts = new List<FennedorAccount>();           
        }

        public void Initialize(string filename) {
            _filename = filename;
            lock (instanceLock)
            {
                LoadAccounts();
            }
        }

        /// <summary>
        /// A missing file is first created from the current in-memory list, which is empty right
        /// after construction, so the read below always finds a file.
        /// </summary>
        void LoadAccounts() {
            if (!File.Exists(_filename)) {
                SaveAccounts();
            }
            _accounts = JsonConvert.DeserializeObject<List<FennedorAccount>>(File.ReadAllText(_filename));
            _accounts.ForEach(x => {
                x.Password = WinEncryption.Decrypt(x.EncryptedPassword);
            });
        }

        /// <summary>
        /// Takes no lock itself; SaveAccount and RemoveAccount call it while holding instanceLock.
        /// </summary>
        public void SaveAccounts() {
            _accounts.ForEach(x => {
                x.EncryptedPassword = WinEncryption.Encrypt(x.Password);
            });
            File.WriteAllText(_filename, JsonConvert.SerializeObject(_accounts, Newtonsoft.Json.Formatting.Indented));
        }

        /// <summary>
        /// Returns a new list, so adding or removing accounts later does not change it, although
        /// the account objects in it are shared.
        /// </summary>
        public List<FennedorAccount> GetAccounts() {
            lock (instanceLock)
            {
                return _accounts.ToList();
            }
        }

        /// <summary>
        /// Returns the first account in file order, or null when there are none.
        /// </summary>
        public FennedorAccount GetPrimaryAccount() {
            return _accounts.FirstOrDefault();
        }

        public FennedorAccount GetAccountByUsername(string username) {
            lock (instanceLock)
            {
                return _accounts.Where(x => x.Username == username).FirstOrDefault();
            }
        }

        public FennedorAccount GetAccountByKeyId(string keyId) {
            lock (instanceLock)
            {
                // Matches against ids stored in the string form made by PgpUtils.KeyIdToString in
                // SaveAccount.
                return _accounts.Where(x => x.KeyIds.Contains(keyId)).FirstOrDefault();
            }
        }

        /// <summary>
        /// Adds the account if the username is new, replaces its password and secret key, rebuilds
        /// its key ids from every secret key in the ring, then writes the file before returning the
        /// account.
        /// </summary>
        public FennedorAccount SaveAccount(string username, string password, PgpSecretKeyRing secretKey, bool usePasswordKey) {
            lock (instanceLock)
            {
                // The lock is re-entrant, so the lookup may take it again inside.
                var account = GetAccountByUsername(username);

                if (account == null)
                {
                    account = new FennedorAccount()
                    {
                        Username = username,
                        Password = ""
                    };
                    _accounts.Add(account);
                }

                account.Password = password;

                account.SetSecretKey(secretKey, usePasswordKey);

                if (account.KeyIds == null)
                {
                    account.KeyIds = new List<string>();
                }

                // Cleared first so that ids from a previously stored key ring do not stay.
                account.KeyIds.Clear();
                foreach (var pgpSecretKey in secretKey.GetSecretKeys())
                {
                    account.KeyIds.Add(PgpUtils.KeyIdToString(pgpSecretKey.KeyId));
                }

                SaveAccounts();

                return account;
            }
        }

        /// <summary>
        /// The file is rewritten even when no account has that username.
        /// </summary>
        public void RemoveAccount(string username)
        {

            var account = GetAccountByUsername(username);

            lock (instanceLock)
            {
                if (account != null)
                {
                    _accounts.Remove(account);
                }

                SaveAccounts();
            }
        }

    }
}

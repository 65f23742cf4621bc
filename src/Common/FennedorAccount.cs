using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Fennedor.Windows;
using Newtonsoft.Json;
using Org.BouncyCastle.Bcpg;
using Org.BouncyCastle.Bcpg.OpenPgp;
using Solterix.Pgp;

namespace Fennedor.Common {
    /// <summary>
    /// A FENNEDOR account as stored in the accounts file: the password only in encrypted form, the
    /// secret key ring armoured.
    /// </summary>
    public class FennedorAccount {
        public string Username { get; set; }

        [JsonIgnore]
        public string Password { get; set; }

        public string EncryptedPassword { get; set; }

        public List<string> KeyIds { get; set; } = new List<string>();

        public string SecretKey { get; set; }

        /// <summary>
        /// True when the account password protects the secret key; otherwise the user is asked for
        /// its passphrase.
        /// </summary>
        public bool UsePasswordKey { get; set; }

        public void SetSecretKey(PgpSecretKeyRing secretKey, bool usePasswordKey) {
            using (var buffer = new MemoryStream()) {
                using (var armor = new ArmoredOutputStream(buffer)) {
                    secretKey.Encode(armor);
                }
                SecretKey = System.Text.Encoding.ASCII.GetString(buffer.ToArray());
            }
            UsePasswordKey = usePasswordKey;
        }

        /// <summary>
        /// Null when the ring holds no key with this id.
        /// </summary>
        public Task<PgpPrivateKey> GetPrivateKey(string keyId) {
            var key = PgpUtils.LoadSecretKeyFromString(SecretKey).GetSecretKeys().Cast<PgpSecretKey>()
                .FirstOrDefault(k => PgpUtils.KeyIdToString(k.KeyId) == keyId);
            if (key == null) {
                return Task.FromResult<PgpPrivateKey>(null);
            }

            var passphrase = UsePasswordKey ? Password : FennedorKeyProvider.Instance.GetPassphrase();
            return Task.FromResult(key.ExtractPrivateKeyUtf8((passphrase ?? "").ToCharArray()));
        }
    }
}

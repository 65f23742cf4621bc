/*
 * Wraps Windows DPAPI with CurrentUser scope, turning strings into Base64 ciphertext and back.
 * Only the same Windows user can decrypt. Both methods return null on failure instead of throwing.
 */
using System.Security.Cryptography;
using System.Text;
using Solterix.Common;

namespace Fennedor.Common {
    public class WinEncryption {

        /// <summary>
        /// Protect and Unprotect receive these same entropy bytes. Changing them makes all
        /// previously stored ciphertext unreadable.
        /// </summary>
        static byte[] _additionalEntropy = new byte[] { 0, 0, 0, 0, 0 };

        public static string Decrypt(string encryptedString) {
            if (encryptedString == null) {
                return null;
            }

            try {
                // Invalid Base64, ciphertext from another user, or a null result from DPAPI all
                // end up returning null.
                byte[] encryptedBytes = Base64.ToByteArray(encryptedString);
                byte[] decryptedBytes = ProtectedData.Unprotect(encryptedBytes, _additionalEntropy, DataProtectionScope.CurrentUser);

                return Encoding.UTF8.GetString(decryptedBytes);
            } catch {
                return null;
            }
        }

        public static string Encrypt(string plainString) {
            try {
                // The text is encoded as UTF-8 here, matching the decode in Decrypt.
                byte[] encryptedBytes = ProtectedData.Protect(Encoding.UTF8.GetBytes(plainString), _additionalEntropy, DataProtectionScope.CurrentUser);
                return Base64.FromByteArray(encryptedBytes);
            } catch {
                return null;
            }
        }
    }
}

/*
 * Hands out a random per-device identifier that is stored in a file encrypted for the current
 * Windows user. GetId returns the stored value when the file can be read and decrypted. Otherwise
 * CreateNewId makes a fresh one and tries to write it back.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using System.IO;
using Solterix.Common;

namespace Fennedor.Common {
    public class DeviceId {

        public static string GetId(string filename) {
            // A missing file is the first-run case and goes straight to creating a new id.
            if (File.Exists(filename) == false) {
                return CreateNewId(filename);
            }

            try {
                var cipherText = File.ReadAllText(filename);

                var idString = WinEncryption.Decrypt(cipherText);
                if (idString == null) {
                    throw new Exception("Decryption of device id failed.");
                }

                return idString;
            }
            catch {
                return CreateNewId(filename);
            }
        }

        static string CreateNewId(string filename) {
            RandomNumberGenerator random = RandomNumberGenerator.Create();
            // There are 32 random bytes from a cryptographic generator, so the Base64 id is 44
            // characters.
            byte[] idBytes = new byte[32];
            random.GetBytes(idBytes);
            string id = Base64.FromByteArray(idBytes);

            try {
                string cipherText = WinEncryption.Encrypt(id);
                File.WriteAllText(filename, cipherText);
            }
            catch {
            }

            return id;
        }
    }
}

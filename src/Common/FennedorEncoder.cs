using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Org.BouncyCastle.Bcpg;
using Org.BouncyCastle.Bcpg.OpenPgp;
using Org.BouncyCastle.Security;

namespace Fennedor.Common {
    /// <summary>
    /// Writes an encrypted FENNEDOR message, as FennedorDecoder reads it: the MIME message as the
    /// literal data of an armoured OpenPGP message, encrypted to each public key ring and, when a
    /// passphrase is given, to that passphrase.
    /// </summary>
    public class FennedorEncoder {
        public const string FileExtension = ".fennedor";

        public static void Encode(Stream mimeMessage, Stream output, IEnumerable<PgpPublicKeyRing> recipientKeys, string passphrase) {
            var generator = new PgpEncryptedDataGenerator(SymmetricKeyAlgorithmTag.Aes256, true, new SecureRandom());
            foreach (var keyRing in recipientKeys) {
                generator.AddMethod(GetEncryptionKey(keyRing));
            }
            if (!string.IsNullOrEmpty(passphrase)) {
                generator.AddMethodUtf8(passphrase.ToCharArray(), HashAlgorithmTag.Sha256);
            }

            using (var armor = new ArmoredOutputStream(output))
            using (var encrypted = generator.Open(armor, new byte[1 << 16]))
            using (var literal = new PgpLiteralDataGenerator().Open(encrypted, PgpLiteralData.Binary, "message.eml", DateTime.UtcNow, new byte[1 << 16])) {
                mimeMessage.CopyTo(literal);
            }
        }

        private static PgpPublicKey GetEncryptionKey(PgpPublicKeyRing keyRing) {
            var keys = keyRing.GetPublicKeys().Cast<PgpPublicKey>().Where(k => k.IsEncryptionKey).ToList();
            return keys.FirstOrDefault(k => !k.IsMasterKey) ?? keys.First();
        }
    }
}

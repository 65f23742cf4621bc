/*
 * Decrypts a FENNEDOR message file back into its MIME message with BouncyCastle's OpenPGP classes.
 * DecodeAsync reads the encrypted-data list and picks the first public-key packet for which the
 * key provider returns a private key, otherwise the first passphrase packet. It then unwraps
 * optional compression, copies the literal data out and checks integrity. Unreadable input, a
 * missing key, a missing or wrong passphrase and a failed check are reported as
 * InvalidDataException, InvalidOperationException or OperationCanceledException with a short
 * message.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Org.BouncyCastle.Bcpg.OpenPgp;

namespace Fennedor.Common {
    /// <summary>
    /// Reads an encrypted FENNEDOR message: an OpenPGP message whose literal data is a whole MIME
    /// message, encrypted to the recipients' public keys and, for recipients without a key, to a
    /// passphrase.
    /// </summary>
    public class FennedorDecoder {
        private readonly IFennedorKeyProvider _keyProvider;

        public FennedorDecoder(IFennedorKeyProvider keyProvider) {
            _keyProvider = keyProvider;
        }

        /// <summary>
        /// Writes the MIME message to output; a seekable output is left at its start. A local
        /// private key is used when one matches, else the key provider is asked for the passphrase.
        /// </summary>
        public async Task DecodeAsync(Stream input, Stream output) {
            var encryptedDataList = ReadEncryptedDataList(input);
            var encryptedObjects = encryptedDataList.GetEncryptedDataObjects().Cast<PgpEncryptedData>().ToList();

            PgpEncryptedData encryptedData = null;
            Stream clearStream = null;
            // The provider is asked once per public-key packet, in file order, and the first
            // non-null key wins; a null answer skips that packet.
            foreach (var publicKeyData in encryptedObjects.OfType<PgpPublicKeyEncryptedData>()) {
                var privateKey = await _keyProvider.GetPrivateKey(publicKeyData.KeyId);
                if (privateKey != null) {
                    encryptedData = publicKeyData;
                    clearStream = publicKeyData.GetDataStream(privateKey);
                    break;
                }
            }

            if (clearStream == null) {
                // Only the first passphrase packet is tried, and the passphrase is requested only
                // when no private key matched.
                var passphraseData = encryptedObjects.OfType<PgpPbeEncryptedData>().FirstOrDefault();
                if (passphraseData == null) {
                    throw new InvalidOperationException("None of your keys can decrypt this message.");
                }

                var passphrase = _keyProvider.GetPassphrase();
                if (string.IsNullOrEmpty(passphrase)) {
                    throw new OperationCanceledException("No passphrase was given.");
                }

                encryptedData = passphraseData;
                try {
                    clearStream = passphraseData.GetDataStreamUtf8(passphrase.ToCharArray());
                }
                catch (PgpException) {
                    throw new InvalidOperationException("The passphrase is wrong.");
                }
            }

            // Compression is optional: one compressed layer is unwrapped when present, and
            // anything other than literal data after that is rejected.
            var message = new PgpObjectFactory(clearStream).NextPgpObject();
            if (message is PgpCompressedData compressedData) {
                message = new PgpObjectFactory(compressedData.GetDataStream()).NextPgpObject();
            }
            if (!(message is PgpLiteralData literalData)) {
                throw new InvalidDataException("The encrypted message holds no message.");
            }

            await literalData.GetInputStream().CopyToAsync(output);

            // The check comes after the copy because the modification detection code follows the
            // data; when the check fails, output already holds the copied bytes. Packets without
            // integrity protection are not checked.
            if (encryptedData.IsIntegrityProtected() && !encryptedData.Verify()) {
                throw new InvalidDataException("The message failed its integrity check.");
            }

            if (output.CanSeek) {
                output.Position = 0;
            }
        }

        /// <summary>
        /// GetDecoderStream accepts armoured or binary input. A leading marker packet is skipped;
        /// an IOException while parsing, or a first packet that is not an encrypted-data list,
        /// becomes InvalidDataException.
        /// </summary>
        private static PgpEncryptedDataList ReadEncryptedDataList(Stream input) {
            try {
                var factory = new PgpObjectFactory(PgpUtilities.GetDecoderStream(input));
                var pgpObject = factory.NextPgpObject();
                if (pgpObject is PgpMarker) {
                    pgpObject = factory.NextPgpObject();
                }
                if (pgpObject is PgpEncryptedDataList list) {
                    return list;
                }
            }
            catch (IOException) {
            }
            throw new InvalidDataException("The file is not an encrypted FENNEDOR message.");
        }
    }
}

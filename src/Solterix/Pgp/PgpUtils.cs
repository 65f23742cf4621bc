/*
 * Loads BouncyCastle key rings from text and formats key ids as fixed-width hex strings.
 */
using System.IO;
using System.Text;
using Org.BouncyCastle.Bcpg.OpenPgp;

namespace Solterix.Pgp {
    public class PgpUtils {
        public static PgpSecretKeyRing LoadSecretKeyFromString(string armoredKeyRing) {
            // GetDecoderStream accepts armored or binary data, and the text is read as ASCII
            // bytes.
            using (var stream = PgpUtilities.GetDecoderStream(new MemoryStream(Encoding.ASCII.GetBytes(armoredKeyRing)))) {
                return new PgpSecretKeyRing(stream);
            }
        }

        public static PgpPublicKeyRing LoadPublicKeyFromString(string armoredKeyRing) {
            using (var stream = PgpUtilities.GetDecoderStream(new MemoryStream(Encoding.ASCII.GetBytes(armoredKeyRing)))) {
                return new PgpPublicKeyRing(stream);
            }
        }

        /// <summary>
        /// 16 upper-case hex digits, the form key ids are stored and looked up in.
        /// </summary>
        public static string KeyIdToString(long keyId) {
            // X16 pads to 16 digits, so 0x1A gives "000000000000001A"; a negative id shows its
            // two's-complement bits, so -1 gives sixteen F's.
            return keyId.ToString("X16");
        }
    }
}

/*
 * Wraps Convert's Base64 conversions; malformed input makes ToByteArray throw Convert's
 * FormatException.
 */
using System;

namespace Solterix.Common {
    public class Base64 {
        public static string FromByteArray(byte[] bytes) {
            return Convert.ToBase64String(bytes);
        }

        public static byte[] ToByteArray(string base64) {
            return Convert.FromBase64String(base64);
        }
    }
}

/*
 * Builds a BouncyCastle key ring: an RSA primary key that certifies userId, plus one RSA subkey,
 * both generated here with the same timestamp. The secret ring protects the secret keys with
 * AES-256 under password. The public ring carries the matching public keys for encoding.
 */
using System;
using Org.BouncyCastle.Bcpg;
using Org.BouncyCastle.Bcpg.OpenPgp;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Security;

namespace Fennedor.Windows.Tests
{
    /// <summary>
    /// An OpenPGP key pair as the service makes one: a signing primary key and an encryption
    /// subkey, the secret keys protected by a password.
    /// </summary>
    public class TestKeys
    {
        public PgpSecretKeyRing SecretKeyRing { get; }
        public PgpPublicKeyRing PublicKeyRing { get; }

        public TestKeys(string userId, string password)
        {
            var random = new SecureRandom();
            var generator = new RsaKeyPairGenerator();
            // Public exponent 0x10001, 1024-bit keys and a prime certainty of 12; the same
            // generator makes both key pairs.
            generator.Init(new RsaKeyGenerationParameters(BigInteger.ValueOf(0x10001), random, 1024, 12));
            var now = DateTime.UtcNow;
            var master = new PgpKeyPair(PublicKeyAlgorithmTag.RsaGeneral, generator.GenerateKeyPair(), now);
            var subkey = new PgpKeyPair(PublicKeyAlgorithmTag.RsaGeneral, generator.GenerateKeyPair(), now);

            var rings = new PgpKeyRingGenerator(PgpSignature.PositiveCertification, master, userId,
                SymmetricKeyAlgorithmTag.Aes256, password.ToCharArray(), true, null, null, random);
            rings.AddSubKey(subkey);
            SecretKeyRing = rings.GenerateSecretKeyRing();
            PublicKeyRing = rings.GeneratePublicKeyRing();
        }
    }
}

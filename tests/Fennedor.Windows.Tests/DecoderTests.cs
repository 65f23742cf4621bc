/*
 * Exercises the decoder on messages encoded in memory. LocalKeys' secret ring is saved as a local
 * account, while OtherKeys exists only as public keys. Each message is a small MIME message
 * encoded for a chosen set of public keys and an optional passphrase. The shared key provider's
 * PassphraseNeeded handler counts every request and answers with whatever _passphrase holds, so
 * tests check both the decoded result and how often a passphrase was asked for.
 */
using System;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using Fennedor.Common;
using MimeKit;
using Org.BouncyCastle.Bcpg.OpenPgp;
using Xunit;

namespace Fennedor.Windows.Tests
{
    public class DecoderTests : IDisposable
    {
        /// <summary>
        /// Static, so the key pairs are generated once and shared by every test in the class.
        /// </summary>
        private static readonly TestKeys LocalKeys = new TestKeys("local@mailvault.example", "account-password");
        private static readonly TestKeys OtherKeys = new TestKeys("other@mailvault.example", "other-password");
        private readonly EventHandler<PassphraseNeededEventArgs> _answer;
        private string _passphrase;
        private int _asked;

        public DecoderTests()
        {
            Backend.NewAccountsFile();
            FennedorAccountManager.Instance.SaveAccount("local@mailvault.example", "account-password", LocalKeys.SecretKeyRing, true);
            _answer = (s, ea) => { _asked++; ea.Passphrase = _passphrase; };
            FennedorKeyProvider.Instance.PassphraseNeeded += _answer;
        }

        /// <summary>
        /// Removes the handler, so the shared provider does not keep answering with this instance's
        /// passphrase in later tests.
        /// </summary>
        public void Dispose()
        {
            FennedorKeyProvider.Instance.PassphraseNeeded -= _answer;
        }

        /// <summary>
        /// Encodes the MIME message for every ring in keys plus the passphrase. It returns a new
        /// stream over the encoded bytes, so decoding starts at position zero.
        /// </summary>
        private static Stream Encrypted(PgpPublicKeyRing[] keys, string passphrase)
        {
            var message = new MimeMessage { Subject = "Secret plans" };
            message.Body = new TextPart("plain") { Text = "Meet at noon." };
            var mime = new MemoryStream();
            message.WriteTo(mime);
            mime.Position = 0;

            var encrypted = new MemoryStream();
            FennedorEncoder.Encode(mime, encrypted, keys, passphrase);
            return new MemoryStream(encrypted.ToArray());
        }

        private static async Task<MimeMessage> Decode(Stream input)
        {
            var output = new MemoryStream();
            await new FennedorDecoder(FennedorKeyProvider.Instance).DecodeAsync(input, output);
            return MimeMessage.Load(output);
        }

        [Fact]
        public async Task MessageToALocalAccountKeyOpensWithoutAPrompt()
        {
            // Encoded for both keys with OtherKeys first. The local account's key must still be
            // used without calling the handler, so _asked stays at 0.
            var message = await Decode(Encrypted(new[] { OtherKeys.PublicKeyRing, LocalKeys.PublicKeyRing }, "unused"));

            Assert.Equal("Secret plans", message.Subject);
            Assert.Equal("Meet at noon.", message.TextBody.Trim());
            Assert.Equal(0, _asked);
        }

        [Fact]
        public async Task MessageToAPassphraseOpensWithItAndFailsWithAWrongOrNoPassphrase()
        {
            // Three decodes, each asking once. The right passphrase succeeds, a wrong one fails
            // with the message below even though a public key is also present, and a null answer
            // cancels. That gives the count of 3.
            _passphrase = "correct horse";
            Assert.Equal("Secret plans", (await Decode(Encrypted(new PgpPublicKeyRing[0], "correct horse"))).Subject);

            _passphrase = "wrong horse";
            var wrong = await Assert.ThrowsAsync<InvalidOperationException>(() => Decode(Encrypted(new[] { OtherKeys.PublicKeyRing }, "correct horse")));
            Assert.Equal("The passphrase is wrong.", wrong.Message);

            _passphrase = null;
            await Assert.ThrowsAsync<OperationCanceledException>(() => Decode(Encrypted(new PgpPublicKeyRing[0], "correct horse")));
            Assert.Equal(3, _asked);
        }

        [Fact]
        public async Task MessageForKeysThatAreNotLocalFails()
        {
            // Encoded only for a key that has no local secret key, and with a null passphrase.
            var error = await Assert.ThrowsAsync<InvalidOperationException>(() => Decode(Encrypted(new[] { OtherKeys.PublicKeyRing }, null)));
            Assert.Equal("None of your keys can decrypt this message.", error.Message);
        }

        [Fact]
        public async Task FileThatIsNotAnEncryptedMessageFails()
        {
            // Readable MIME text that is not in the encoded format is rejected as invalid data,
            // not as a key or passphrase failure.
            await Assert.ThrowsAsync<InvalidDataException>(() => Decode(new MemoryStream(Encoding.ASCII.GetBytes("Subject: plain\r\n\r\nnot encrypted"))));
        }
    }
}

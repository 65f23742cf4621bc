/*
 * Checks that an account saved through FennedorAccountManager comes back from its file with its
 * password, though the password's plain text never appears in the file. It also checks that the
 * account is found by the id of its last key and unlocks that key only with the right password.
 * The manager is a single shared instance, so Backend.NewAccountsFile must start it on an empty
 * file first.
 */
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Org.BouncyCastle.Bcpg.OpenPgp;
using Solterix.Pgp;
using Xunit;

namespace Fennedor.Windows.Tests
{
    public class AccountTests
    {
        [Fact]
        public async Task SavedAccountKeepsItsKeyIdsAndOnlyTheEncryptedPasswordOnDisk()
        {
            var keys = new TestKeys("kim@mailvault.example", "kims-password");
            var file = Backend.NewAccountsFile();
            var manager = FennedorAccountManager.Instance;
            manager.SaveAccount("kim@mailvault.example", "kims-password", keys.SecretKeyRing, true);

            var text = File.ReadAllText(file);
            Assert.DoesNotContain("kims-password", text);

            manager.Initialize(file);
            var account = manager.GetAccountByUsername("kim@mailvault.example");
            Assert.Equal("kims-password", account.Password);

            // The last key of the ring is used as the subkey; KeyIdToString must give the same
            // sixteen upper-case hex digits as X16, or GetAccountByKeyId would miss it.
            var subkeyId = keys.PublicKeyRing.GetPublicKeys().Cast<PgpPublicKey>().Last().KeyId;
            Assert.Equal(keys.PublicKeyRing.GetPublicKeys().Cast<PgpPublicKey>().Select(k => k.KeyId.ToString("X16")), account.KeyIds);
            Assert.Matches("^[0-9A-F]{16}$", PgpUtils.KeyIdToString(subkeyId));
            Assert.Same(account, manager.GetAccountByKeyId(PgpUtils.KeyIdToString(subkeyId)));

            var privateKey = await account.GetPrivateKey(PgpUtils.KeyIdToString(subkeyId));
            Assert.Equal(subkeyId, privateKey.KeyId);

            // GetPrivateKey reads Password at the time of the call, so changing it here is enough
            // to make unlocking the secret key fail.
            account.Password = "wrong";
            await Assert.ThrowsAsync<PgpException>(() => account.GetPrivateKey(PgpUtils.KeyIdToString(subkeyId)));
        }
    }
}

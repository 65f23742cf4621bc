using System.Threading.Tasks;
using Org.BouncyCastle.Bcpg.OpenPgp;

namespace Fennedor.Common {
    /// <summary>
    /// The keys FennedorDecoder needs: a local private key by key id, else a passphrase.
    /// </summary>
    public interface IFennedorKeyProvider {
        Task<PgpPrivateKey> GetPrivateKey(long keyId);
        string GetPassphrase();
    }
}

/*
 * Declares a mail recipient's address, display name and looked-up public key ring, with the
 * outcome and error text of its last lookup.
 */
using System.Threading.Tasks;
using Org.BouncyCastle.Bcpg.OpenPgp;

namespace Fennedor.Common {
    public enum KeyLookupStatus {
        Unknown,
        Success,
        NoKeyFound,
        Error
    }

    public interface IFennedorRecipient {
        string DisplayName { get; set; }
        string Address { get; }
        PgpPublicKeyRing PublicKey { get; }
        KeyLookupStatus KeyLookupStatus { get; }
        string LastLookupError { get; }
        Task LookupPublicKey();
    }
}

/*
 * Holds one message recipient under a normalized address and fetches its OpenPGP public key ring
 * through the shared key provider instance, recording whether the lookup found a key, found none,
 * or failed.
 */
using Org.BouncyCastle.Bcpg.OpenPgp;
using Fennedor.Common;
using System;
using System.ComponentModel;
using System.Threading.Tasks;

namespace Fennedor.Windows.Fennedor
{
    public class FennedorRecipient : IFennedorRecipient, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public string DisplayName { get; set; }
        public string Address { get; }
        public PgpPublicKeyRing PublicKey { get; private set; }
        public KeyLookupStatus KeyLookupStatus { get; private set; }
        public string LastLookupError { get; private set; }

        public FennedorRecipient(string address)
        {
            Address = address.Trim().ToLower();
        }

        public async Task LookupPublicKey()
        {
            try
            {
                PublicKey = await FennedorKeyProvider.Instance.LookupByUserIdAsync(Address);
                KeyLookupStatus = PublicKey is not null ?
                                  KeyLookupStatus.Success :
                                  KeyLookupStatus.NoKeyFound;
                LastLookupError = "";
            }
            catch (Exception ex)
            {
                // If the lookup throws, the assignment to PublicKey never runs, so it keeps its
                // previous value and only the status and message change.
                KeyLookupStatus = KeyLookupStatus.Error;
                LastLookupError = ex.Message;
            }
        }

        public override string ToString()
        {
            return Address;
        }
    }
}

/*
 * Serializable proxy configuration in which only EncryptedPassword is persisted; Password is
 * skipped by serialization and filled in by Settings after loading.
 */
using Fennedor.Common;
using System.Runtime.Serialization;

namespace Fennedor.Windows
{
    public class HttpProxySettings
    {
        public HttpProxySettingsType Type { get; set; }
        public string Host { get; set; } = "";
        public int Port { get; set; }
        public string Username { get; set; }
        public string EncryptedPassword { get; set; }
        [IgnoreDataMember] public string Password { get; set; }
    }
}

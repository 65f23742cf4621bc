/*
 * Three connection states, one for a proxy that wants credentials.
 */
namespace Fennedor.Windows
{
    public enum ConnectionStatus
    {
        Connected,
        NotConnected,
        ProxyAuthenticationRequired
    }
}

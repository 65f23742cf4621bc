/*
 * Turns stored proxy settings into the global proxy used by HttpMessageHandlerFactory and tests
 * whether the service can be reached through it. CheckConnection applies the settings first, so
 * the chosen proxy stays active whatever the test result. It then makes one short session-status
 * call and sorts failures by their innermost exception. LastErrorMessage is shared state that is
 * cleared on success and set on a general failure.
 */
using Serilog;
using System;
using System.Net;
using System.Threading.Tasks;

namespace Fennedor.Windows
{
    public class ProxyManager
    {
        private static ILogger log = Serilog.Log.ForContext<ProxyManager>();

        public static string LastErrorMessage { get; private set; }

        public static void ApplyProxySettings(HttpProxySettings settings)
        {
            switch (settings.Type)
            {
                // A WebProxy without an address sends requests directly, bypassing any system
                // proxy.
                case HttpProxySettingsType.NoProxy:
                    HttpMessageHandlerFactory.Proxy = new WebProxy();
                    break;
                case HttpProxySettingsType.CustomProxy:
                    // Returns null when the host is blank, which leaves the factory without a
                    // proxy.
                    HttpMessageHandlerFactory.Proxy = GetCustomProxy(settings.Host, settings.Port, settings.Username, settings.Password);
                    break;
                // Any other type uses the default system proxy that WebRequest selects for the
                // service URL.
                default:
                    HttpMessageHandlerFactory.Proxy = GetSystemProxy(settings.Username, settings.Password);
                    break;
            }
        }

        public static async Task<ConnectionStatus> CheckConnection(HttpProxySettings settings)
        {
            ApplyProxySettings(settings);
            try
            {
                // A RetryCount of 1 and a 10-second timeout limit how long the check can take.
                await new Client.FennedorClient(Settings.Instance.ServiceUrl, null, null)
                {        
                    RetryCount = 1,
                    Timeout = TimeSpan.FromSeconds(10),
                }.GetSessionStatusAsync();

                log.Information("The connection was successfully established.");

                var proxy = HttpMessageHandlerFactory.Proxy;

                if (proxy == null)
                {
                    log.Information($"No HTTP proxy is used.");
                }
                else
                {
                    // Logs the proxy address chosen for the service URL; for a direct WebProxy
                    // this is the service URL itself.
                    var proxyUri = proxy.GetProxy(new Uri(Settings.Instance.ServiceUrl));
                    log.Information($"HTTP Proxy is used: {proxyUri}");
                }

                LastErrorMessage = "";

                return ConnectionStatus.Connected;
            }
            catch (Exception ex)
            {
                // Unwraps to the innermost exception, for example a WebException inside an
                // aggregate, so the status check below sees the transport error.
                while (ex.InnerException != null)
                    ex = ex.InnerException;

                // A 407 response maps to ProxyAuthenticationRequired, and LastErrorMessage is left
                // unchanged on this path.
                if (ex is WebException wex && wex.Response is HttpWebResponse response && response.StatusCode == HttpStatusCode.ProxyAuthenticationRequired)
                {
                    log.Error("Proxy authentication required.");

                    return ConnectionStatus.ProxyAuthenticationRequired;
                }

                else
                {
                    log.Error("The connection could not be established. " + ex.Message);

                    LastErrorMessage = ex.Message;

                    return ConnectionStatus.NotConnected;
                }
            }
        }

        private static IWebProxy GetSystemProxy(string username = null, string password = null)
        {
            var proxy = WebRequest.Create(Settings.Instance.ServiceUrl).Proxy;
            if (
                !string.IsNullOrWhiteSpace(username) &&
                !string.IsNullOrWhiteSpace(password)
                )
            {
                // Credentials are set only when both the user name and the password are non-blank;
                // otherwise the proxy keeps whatever credentials it already had.
                proxy.Credentials = new NetworkCredential(username, password);
            }
            return proxy;
        }

        private static IWebProxy GetCustomProxy(string host, int port, string username = null, string password = null)
        {
            if (string.IsNullOrWhiteSpace(host)) return null;

            var proxy = new WebProxy(host, port);

            if (
                !string.IsNullOrWhiteSpace(username) &&
                !string.IsNullOrWhiteSpace(password)
                )
            {
                // When both values are non-blank, the given credentials replace the default ones;
                // otherwise the current Windows user's credentials are sent to the proxy.
                proxy.UseDefaultCredentials = false;
                proxy.Credentials = new NetworkCredential(username, password);
            }
            else
            {
                proxy.UseDefaultCredentials = true;
            }

            return proxy;
        }
    }
}

/*
 * Builds proxies the way ProxyManager's helpers do, but as public methods: the system proxy for
 * URL, or a custom host and port, with both going through SetCredentials.
 */
using System;
using System.Net;

namespace Fennedor.Windows
{
    public class WebProxyFactory
    {
        /// <summary>
        /// Used only as a destination when asking which system proxy applies; creating the request
        /// does not send anything to it.
        /// </summary>
        public static string URL = "https://www.goolge.com";

        public static IWebProxy GetSystemProxy(string username = null, string password = null)
        {
            var proxy = WebRequest.Create(new Uri(URL)).Proxy;
            SetCredentials(proxy, username, password);
            return proxy;
        }

        public static IWebProxy GetCustomProxy(string host, int port, string username = null, string password = null)
        {
            if (string.IsNullOrWhiteSpace(host)) return null;

            var proxy = new WebProxy(host, port);
            SetCredentials(proxy, username, password);
            return proxy;
        }

        private static void SetCredentials(IWebProxy proxy, string username, string password)
        {
            if (
                !string.IsNullOrWhiteSpace(username) &&
                !string.IsNullOrWhiteSpace(password)
                )
            {
                proxy.Credentials = new NetworkCredential(username, password);
            }
            else
            {
                // Unlike ProxyManager, a blank user name or password here clears any existing
                // credentials.
                proxy.Credentials = null;
            }
        }
    }
}

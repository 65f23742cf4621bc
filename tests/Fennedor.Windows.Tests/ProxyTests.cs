/*
 * Tests checking and applying proxy settings. Each test loads new settings and makes sure the
 * client manager exists before any proxy change. Dispose clears HttpMessageHandlerFactory.Proxy,
 * so one test's proxy does not remain for the next. CheckConnection is judged by its returned
 * status and LastErrorMessage. ApplyProxySettings is judged by the proxy it leaves on the factory.
 */
using System;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using Xunit;

namespace Fennedor.Windows.Tests
{
    /// <summary>
    /// Through the proxy stand-in (tinyproxy with BasicAuth on port 8888), as MainForm joins it: the
    /// client manager routes every service call through HttpMessageHandlerFactory.
    /// </summary>
    public class ProxyTests : IDisposable
    {
        private static readonly Uri Service = new Uri(Backend.ServiceUrl);

        public ProxyTests()
        {
            SettingsSingleton.Load(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));
            FennedorClientManager.ApiUrl = Settings.Instance.ServiceUrl;
            // Creates the client manager with the settings' service URL before any proxy is
            // touched.
            Assert.NotNull(FennedorClientManager.Instance);
        }

        public void Dispose()
        {
            HttpMessageHandlerFactory.Proxy = null;
        }

        private static HttpProxySettings Proxy(int port, string username, string password)
        {
            return new HttpProxySettings { Type = HttpProxySettingsType.CustomProxy, Host = "localhost", Port = port, Username = username, Password = password };
        }

        [Fact]
        public async Task CheckConnectionConnectsWithCredentialsDoesNotWithoutAndFailsWithTheProxyDown()
        {
            // With credentials the check connects and clears LastErrorMessage to an empty string.
            // Without credentials it must not report Connected. On the neighbouring port it
            // reports NotConnected and leaves an error message.
            Assert.Equal(ConnectionStatus.Connected, await ProxyManager.CheckConnection(Proxy(8888, "proxyuser", "proxypass")));
            Assert.Equal("", ProxyManager.LastErrorMessage);

            Assert.NotEqual(ConnectionStatus.Connected, await ProxyManager.CheckConnection(Proxy(8888, null, null)));

            Assert.Equal(ConnectionStatus.NotConnected, await ProxyManager.CheckConnection(Proxy(8887, "proxyuser", "proxypass")));
            Assert.NotEqual("", ProxyManager.LastErrorMessage);
        }

        [Fact]
        public void ApplyProxySettingsSetsTheProxyOfEachMode()
        {
            ProxyManager.ApplyProxySettings(new HttpProxySettings { Type = HttpProxySettingsType.NoProxy });
            // NoProxy still sets a proxy object, one that returns the destination itself, which
            // means a direct connection.
            Assert.Equal(Service, HttpMessageHandlerFactory.Proxy.GetProxy(Service));

            ProxyManager.ApplyProxySettings(Proxy(8888, "proxyuser", "proxypass"));
            Assert.Equal(new Uri("http://localhost:8888/"), HttpMessageHandlerFactory.Proxy.GetProxy(Service));
            Assert.Equal("proxyuser", HttpMessageHandlerFactory.Proxy.Credentials.GetCredential(Service, "Basic").UserName);

            // A custom proxy whose host is blank clears the proxy to null instead of building one.
            ProxyManager.ApplyProxySettings(new HttpProxySettings { Type = HttpProxySettingsType.CustomProxy, Host = " " });
            Assert.Null(HttpMessageHandlerFactory.Proxy);

            ProxyManager.ApplyProxySettings(new HttpProxySettings { Type = HttpProxySettingsType.SystemDefault });
            Assert.NotNull(HttpMessageHandlerFactory.Proxy);
        }
    }
}

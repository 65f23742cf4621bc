/*
 * Builds HttpClientHandlers that all use the shared, settable Proxy, with gzip and deflate
 * decompression turned on.
 */
namespace Fennedor.Windows {
    using System.Net;
    using System.Net.Http;



    
    public static class HttpMessageHandlerFactory {
        public static IWebProxy Proxy { get; set; }

        /// <summary>
        /// Each call creates a new CookieContainer, so cookies are not shared between handlers.
        /// </summary>
        public static HttpClientHandler GetHttpClientHandler()
        {
            return new HttpClientHandler
            {
                UseCookies = true,
                CookieContainer = new CookieContainer(),
                AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate,
                Proxy = Proxy
            };
        }
    }
}

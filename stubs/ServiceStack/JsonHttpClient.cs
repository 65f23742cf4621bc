// Stand-in for ServiceStack's JsonHttpClient (ServiceStack.HttpClient), which no registry here
// serves: sends JSON requests over an HttpClient whose handler comes from
// GlobalHttpMessageHandlerFactory, serializes with ServiceStack.Text, and throws
// WebServiceException for an error response.
using System;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using ServiceStack.Logging;
using ServiceStack.Text;

namespace ServiceStack
{
    public class JsonHttpClient : IDisposable
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(JsonHttpClient));

        public static Func<HttpMessageHandler> GlobalHttpMessageHandlerFactory { get; set; }

        private HttpClient httpClient;

        public JsonHttpClient(string baseUri)
        {
            BaseUri = baseUri.TrimEnd('/') + "/";
        }

        public string BaseUri { get; }

        public TimeSpan? Timeout { get; set; }

        public TResponse Get<TResponse>(string relativeOrAbsoluteUrl)
        {
            return Task.Run(() => GetAsync<TResponse>(relativeOrAbsoluteUrl)).GetAwaiter().GetResult();
        }

        public TResponse Post<TResponse>(string relativeOrAbsoluteUrl, object request)
        {
            return Task.Run(() => PostAsync<TResponse>(relativeOrAbsoluteUrl, request)).GetAwaiter().GetResult();
        }

        public Task<TResponse> GetAsync<TResponse>(string relativeOrAbsoluteUrl)
        {
            return SendAsync<TResponse>(HttpMethod.Get, relativeOrAbsoluteUrl, null);
        }

        public Task<TResponse> PostAsync<TResponse>(string relativeOrAbsoluteUrl, object request)
        {
            return SendAsync<TResponse>(HttpMethod.Post, relativeOrAbsoluteUrl, request);
        }

        private HttpClient GetHttpClient()
        {
            if (httpClient == null)
            {
                var handler = GlobalHttpMessageHandlerFactory?.Invoke() ?? new HttpClientHandler();
                httpClient = new HttpClient(handler) { BaseAddress = new Uri(BaseUri) };
                if (Timeout.HasValue)
                    httpClient.Timeout = Timeout.Value;
            }
            return httpClient;
        }

        private async Task<TResponse> SendAsync<TResponse>(HttpMethod method, string relativeOrAbsoluteUrl, object request)
        {
            var message = new HttpRequestMessage(method, relativeOrAbsoluteUrl.TrimStart('/'));
            message.Headers.Accept.ParseAdd("application/json");
            if (request != null)
                message.Content = new StringContent(JsonSerializer.SerializeToString(request), Encoding.UTF8, "application/json");

            log.Debug($"{method} {BaseUri}{relativeOrAbsoluteUrl.TrimStart('/')}");
            using (var response = await GetHttpClient().SendAsync(message).ConfigureAwait(false))
            {
                var body = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                if (!response.IsSuccessStatusCode)
                {
                    var error = new WebServiceException(response.StatusCode, response.ReasonPhrase, body);
                    log.Error($"{method} {relativeOrAbsoluteUrl}: {(int)response.StatusCode} {error.ErrorCode} {error.Message}");
                    throw error;
                }
                // Only byte[] is returned raw here; any other type, string included, goes through
                // the JSON deserializer, whereas the public client also hands back string and
                // Stream responses unparsed.
                if (typeof(TResponse) == typeof(byte[]))
                    return (TResponse)(object)await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                return string.IsNullOrEmpty(body) ? default : JsonSerializer.DeserializeFromString<TResponse>(body);
            }
        }

        public void Dispose()
        {
            httpClient?.Dispose();
        }
    }

    public class ResponseStatus
    {
        public string ErrorCode { get; set; }
        public string Message { get; set; }
    }

    public class ErrorResponse
    {
        public ResponseStatus ResponseStatus { get; set; }
    }

    /// <summary>
    /// An error response: the status code, and the error code and message of its ResponseStatus.
    /// </summary>
    public class WebServiceException : Exception
    {
        public WebServiceException(HttpStatusCode statusCode, string statusDescription, string responseBody)
            : base(ReadStatus(responseBody)?.Message ?? statusDescription)
        {
            StatusCode = (int)statusCode;
            StatusDescription = statusDescription;
            ResponseBody = responseBody;
            ErrorCode = ReadStatus(responseBody)?.ErrorCode ?? statusCode.ToString();
        }

        public int StatusCode { get; }
        public string StatusDescription { get; }
        public string ErrorCode { get; }
        public string ErrorMessage => Message;
        public string ResponseBody { get; }

        private static ResponseStatus ReadStatus(string body)
        {
            try
            {
                return JsonSerializer.DeserializeFromString<ErrorResponse>(body)?.ResponseStatus;
            }
            catch
            {
                return null;
            }
        }
    }
}

/*
 * Talks to the FENNEDOR web service over ServiceStack's JsonHttpClient and tracks the sign-in
 * state. Every public call goes through Send, which retries network failures and records failures
 * in ConnectionStatus and LastErrorMessage through Fail. Calls to the key endpoints go through
 * CallWithSession instead, which signs in again when the service reports NotAuthenticated and then
 * repeats the call once. Sign-in runs through Authenticate and SignIn, which raise the three
 * events to get credentials or a second-factor code from the host and to report success. The
 * password of the last successful sign-in is kept until Logout succeeds.
 */
namespace Fennedor.Client
{
    using System;
    using System.Net.Http;
    using System.Threading.Tasks;
    using ServiceStack;

    /// <summary>
    /// NotAuthenticated is the starting value and is set again by a 401 or 403 reply, a cancelled
    /// sign-in or Logout; Error is set only when network retries run out in Send.
    /// </summary>
    public enum FennedorConnectionStatus
    {
        NotAuthenticated,
        Authenticated,
        Error
    }

    /// <summary>
    /// A handler fills in the credentials to sign in with; an empty Password cancels the sign-in.
    /// </summary>
    public class AuthenticationRequiredEventArgs : EventArgs
    {
        public string Username { get; set; }
        public string Password { get; set; }
    }

    /// <summary>
    /// A handler fills in the code of the second factor; Cancel or an empty code ends the sign-in.
    /// </summary>
    public class TwoFactorAuthenticationNeededEventArgs : EventArgs
    {
        public string AuthCode { get; set; }
        public bool SetAsTrustedDevice { get; set; }
        public bool Cancel { get; set; }
    }

    public class AuthenticatedEventArgs : EventArgs
    {
        public string Username { get; set; }
        public string Password { get; set; }
    }

    /// <summary>
    /// Client of the FENNEDOR service. A call that needs a session and has none signs in again with
    /// the credentials of the last sign-in, or raises AuthenticationRequired when there are none or
    /// the service refuses them. Failures set ConnectionStatus and LastErrorMessage and throw.
    /// </summary>
    public class FennedorClient
    {
        /// <summary>
        /// Error codes the service returns in WebServiceException.ErrorCode; each picks a recovery
        /// path: a new sign-in in CallWithSession, new credentials in Authenticate, a second-factor
        /// round in SignIn.
        /// </summary>
        private const string NotAuthenticatedError = "NotAuthenticated";
        private const string InvalidCredentialsError = "InvalidCredentials";
        private const string TwoFactorRequiredError = "TwoFactorRequired";

        private readonly string _baseUrl;
        private JsonHttpClient _httpClient;
        /// <summary>
        /// Password of the last successful sign-in, which CallWithSession uses to sign in again
        /// without asking; Logout clears it.
        /// </summary>
        private string _password;

        public FennedorClient(string baseUrl, string username = null, string deviceId = null)
        {
            _baseUrl = baseUrl;
            Username = username;
            DeviceId = deviceId;
        }

        public event EventHandler<AuthenticationRequiredEventArgs> AuthenticationRequired;
        public event EventHandler<TwoFactorAuthenticationNeededEventArgs> TwoFactorAuthenticationNeeded;
        public event EventHandler<AuthenticatedEventArgs> Authenticated;

        public string Username { get; private set; }
        public string ClientType { get; set; }
        public string ClientVersion { get; set; }
        public string DeviceId { get; set; }
        public string DeviceName { get; set; }

        /// <summary>
        /// How often a request is tried when the service cannot be reached.
        /// </summary>
        public int RetryCount { get; set; } = 3;
        /// <summary>
        /// Read only when GetHttpClient first creates the HTTP client; changing it afterwards does
        /// not affect the client already created.
        /// </summary>
        public TimeSpan Timeout { get; set; } = TimeSpan.FromSeconds(100);

        /// <summary>
        /// Fail keeps the current value for service errors other than 401 and 403, so a failed
        /// UpdateCheck while signed in leaves it Authenticated.
        /// </summary>
        public FennedorConnectionStatus ConnectionStatus { get; private set; } = FennedorConnectionStatus.NotAuthenticated;
        /// <summary>
        /// Message of the innermost exception of the last failure; a successful sign-in sets it to
        /// an empty string.
        /// </summary>
        public string LastErrorMessage { get; private set; }
        public bool IsAuthenticated => ConnectionStatus == FennedorConnectionStatus.Authenticated;

        public Task<SessionStatusResponse> GetSessionStatusAsync()
        {
            // Uses Send directly, so a NotAuthenticated reply is thrown to the caller instead of
            // starting a new sign-in.
            return Task.Run(() => Send(http => http.Get<SessionStatusResponse>("session")));
        }

        public UpdateCheckResponse UpdateCheck(string channel, string clientType, string version)
        {
            return Send(http => http.Post<UpdateCheckResponse>("updates/check",
                new UpdateCheckRequest { Channel = channel, ClientType = clientType, Version = version }));
        }

        public Task<UpdateCheckResponse> UpdateCheckAsync(string channel, string clientType, string version)
        {
            return Task.Run(() => UpdateCheck(channel, clientType, version));
        }

        public void RegisterAccount(string username)
        {
            Send(http => http.Post<EmptyResponse>("registrations", new RegisterAccountRequest { Username = username }));
        }

        public RegistrationVerifierResponse ValidateRegistrationVerifier(string pin)
        {
            return Send(http => http.Post<RegistrationVerifierResponse>("registrations/verify", new RegistrationVerifierRequest { Pin = pin }));
        }

        public void CreateAccount(string username, string password, string pin)
        {
            Send(http => http.Post<EmptyResponse>("accounts",
                new CreateAccountRequest { Username = username, Password = password, Pin = pin }));
        }

        /// <summary>
        /// Signs in, answering a second-factor request through TwoFactorAuthenticationNeeded; a
        /// refused password asks AuthenticationRequired for other credentials when it has a handler.
        /// </summary>
        public void Authenticate(string username, string password)
        {
            // Loops until a sign-in succeeds; otherwise only an exception ends it, such as
            // RequestCredentials throwing when the handler leaves Password empty, or any failure
            // other than refused credentials. Without an AuthenticationRequired handler, refused
            // credentials go straight to the caller.
            while (true)
            {
                try
                {
                    SignIn(username, password);
                    return;
                }
                catch (WebServiceException ex) when (ex.ErrorCode == InvalidCredentialsError && AuthenticationRequired != null)
                {
                    var ea = RequestCredentials(username);
                    username = ea.Username;
                    password = ea.Password;
                }
            }
        }

        public KeysResponse GetKeys()
        {
            return CallWithSession(http => http.Get<KeysResponse>("keys"));
        }

        public Task<string> LookupPublicKeyByUserIdAsync(string address)
        {
            // Uri.EscapeDataString keeps characters such as @ from breaking the query string; @
            // becomes %40.
            return Task.Run(() => CallWithSession(http => http.Get<KeyLookupResponse>("keys/lookup?address=" + Uri.EscapeDataString(address))).PublicKey);
        }

        public Task<string> LookupPublicKeyByKeyIdAsync(string keyId)
        {
            return Task.Run(() => CallWithSession(http => http.Get<KeyLookupResponse>("keys/lookup?keyId=" + Uri.EscapeDataString(keyId))).PublicKey);
        }

        public void Logout()
        {
            // The stored password and status are cleared only after the service accepts the
            // logout; if Send throws, they keep their values apart from what Fail sets.
            Send(http => http.Post<EmptyResponse>("logout", new EmptyResponse()));
            _password = null;
            ConnectionStatus = FennedorConnectionStatus.NotAuthenticated;
        }

        private void SignIn(string username, string password)
        {
            // The same request object is posted again with the second-factor fields added, so the
            // credentials and device data of both posts match.
            var request = new AuthenticateRequest
            {
                Username = username,
                Password = password,
                DeviceId = DeviceId,
                DeviceName = DeviceName,
                ClientType = ClientType,
                ClientVersion = ClientVersion
            };

            try
            {
                Send(http => http.Post<AuthenticateResponse>("auth", request));
            }
            catch (WebServiceException ex) when (ex.ErrorCode == TwoFactorRequiredError)
            {
                // Send has already recorded the TwoFactorRequired reply through Fail before the
                // handler is asked. With no handler, AuthCode stays null and the sign-in is
                // cancelled.
                var ea = new TwoFactorAuthenticationNeededEventArgs();
                TwoFactorAuthenticationNeeded?.Invoke(this, ea);
                if (ea.Cancel || string.IsNullOrWhiteSpace(ea.AuthCode))
                {
                    throw Fail(FennedorConnectionStatus.NotAuthenticated, new InvalidOperationException("The sign-in was cancelled."));
                }

                // A failure of this second post, such as a wrong code, is thrown to the caller;
                // there is no second prompt.
                request.AuthCode = ea.AuthCode.Trim();
                request.SetAsTrustedDevice = ea.SetAsTrustedDevice;
                Send(http => http.Post<AuthenticateResponse>("auth", request));
            }

            // State is updated only after a post succeeds, so a failed sign-in leaves the previous
            // Username and stored password in place.
            Username = username;
            _password = password;
            ConnectionStatus = FennedorConnectionStatus.Authenticated;
            LastErrorMessage = "";
            Authenticated?.Invoke(this, new AuthenticatedEventArgs { Username = username, Password = password });
        }

        private AuthenticationRequiredEventArgs RequestCredentials(string username)
        {
            // The handler starts from the current username and may change it; a null or empty
            // Password cancels with NotAuthenticated, which is also the outcome when no handler is
            // attached.
            var ea = new AuthenticationRequiredEventArgs { Username = username };
            AuthenticationRequired?.Invoke(this, ea);
            if (string.IsNullOrEmpty(ea.Password))
            {
                throw Fail(FennedorConnectionStatus.NotAuthenticated, new InvalidOperationException("The sign-in was cancelled."));
            }
            return ea;
        }

        private T CallWithSession<T>(Func<JsonHttpClient, T> call)
        {
            try
            {
                return Send(call);
            }
            catch (WebServiceException ex) when (ex.ErrorCode == NotAuthenticatedError)
            {
                // Only the NotAuthenticated error code leads to a new sign-in; the call is then
                // repeated once, and a second failure goes to the caller.
                ConnectionStatus = FennedorConnectionStatus.NotAuthenticated;
                if (_password != null)
                {
                    // Authenticate may ask AuthenticationRequired for other credentials if the
                    // service now refuses the stored password.
                    Authenticate(Username, _password);
                }
                else
                {
                    // With no stored password, before any sign-in or after Logout, the host is
                    // asked for credentials first.
                    var ea = RequestCredentials(Username);
                    Authenticate(ea.Username, ea.Password);
                }
                return Send(call);
            }
        }

        private T Send<T>(Func<JsonHttpClient, T> call)
        {
            // Tries the call up to RetryCount times on HttpRequestException or
            // TaskCanceledException (HttpClient's timeout), with no pause between tries. With the
            // default of 3, the third network failure is thrown as Error; a RetryCount of 1 or
            // less throws the first failure.
            for (int attempt = 1; ; attempt++)
            {
                try
                {
                    return call(GetHttpClient());
                }
                catch (WebServiceException ex)
                {
                    // A service reply is never retried; only 401 and 403 change the status.
                    throw Fail(ex.StatusCode == 401 || ex.StatusCode == 403 ? FennedorConnectionStatus.NotAuthenticated : ConnectionStatus, ex);
                }
                catch (Exception ex) when ((ex is HttpRequestException || ex is TaskCanceledException) && attempt < RetryCount)
                {
                }
                catch (Exception ex) when (ex is HttpRequestException || ex is TaskCanceledException)
                {
                    throw Fail(FennedorConnectionStatus.Error, ex);
                }
            }
        }

        private Exception Fail(FennedorConnectionStatus status, Exception ex)
        {
            // The message comes from the innermost exception, so it names the root cause rather
            // than a wrapper. The exception is returned, and the callers throw it themselves.
            var inner = ex;
            while (inner.InnerException != null)
                inner = inner.InnerException;

            ConnectionStatus = status;
            LastErrorMessage = inner.Message;
            return ex;
        }

        private JsonHttpClient GetHttpClient()
        {
            // Created on first use and reused for every later request.
            return _httpClient ?? (_httpClient = new JsonHttpClient(_baseUrl) { Timeout = Timeout });
        }
    }
}

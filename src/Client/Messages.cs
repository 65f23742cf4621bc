/*
 * Request and response bodies that FennedorClient exchanges with the FENNEDOR service, serialized
 * as JSON by JsonHttpClient. Each request class goes to one endpoint: UpdateCheckRequest to
 * updates/check, RegisterAccountRequest to registrations, RegistrationVerifierRequest to
 * registrations/verify, CreateAccountRequest to accounts, and AuthenticateRequest to auth.
 */
namespace Fennedor.Client
{
    /// <summary>
    /// Stands for a reply with no fields; Logout also posts an instance as its request body.
    /// </summary>
    public class EmptyResponse
    {
    }

    public class SessionStatusResponse
    {
        public bool Authenticated { get; set; }
        public string Username { get; set; }
    }

    public class UpdateCheckRequest
    {
        public string Channel { get; set; }
        public string ClientType { get; set; }
        public string Version { get; set; }
    }

    public class UpdateCheckResponse
    {
        public bool UpdateAvailable { get; set; }
        public string ProdcutVersion { get; set; }
        public string DownloadUrl { get; set; }
        public string FileName { get; set; }
    }

    public class RegisterAccountRequest
    {
        public string Username { get; set; }
    }

    public class RegistrationVerifierRequest
    {
        public string Pin { get; set; }
    }

    public class RegistrationVerifierResponse
    {
        public string Address { get; set; }
    }

    public class CreateAccountRequest
    {
        public string Username { get; set; }
        public string Password { get; set; }
        public string Pin { get; set; }
    }

    public class AuthenticateRequest
    {
        public string Username { get; set; }
        public string Password { get; set; }
        public string DeviceId { get; set; }
        public string DeviceName { get; set; }
        public string ClientType { get; set; }
        public string ClientVersion { get; set; }
        /// <summary>
        /// Null on the first post to auth; SignIn fills it, together with SetAsTrustedDevice, only
        /// after the service answers TwoFactorRequired.
        /// </summary>
        public string AuthCode { get; set; }
        public bool SetAsTrustedDevice { get; set; }
    }

    public class AuthenticateResponse
    {
        public string Username { get; set; }
    }

    public class PasswordKey
    {
        public string EncryptedPasswordKey { get; set; }
    }

    public class KeysResponse
    {
        public string PgpSecretKey { get; set; }
        public string PgpPublicKey { get; set; }
        public PasswordKey PasswordKey { get; set; }
    }

    public class KeyLookupResponse
    {
        public string PublicKey { get; set; }
    }
}

// Stand-in for the FENNEDOR service, which cannot be had here. Serves the client's API below
// /api/fennedor over HTTPS: registrations with a PIN, accounts with real OpenPGP keys made with
// BouncyCastle, sign-in with session cookie, second factor and trusted devices, key look-ups, and
// update checks and downloads. State is kept in JSON files in FENNEDOR_SERVICE_STATE; it also
// writes the passwd-file the stand-in mail host authenticates against. PINs and codes are printed.
using System.Collections.Concurrent;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.Json;
using Org.BouncyCastle.Bcpg;
using Org.BouncyCastle.Bcpg.OpenPgp;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Security;

var builder = WebApplication.CreateBuilder(args);
var cfg = builder.Configuration;
var stateDir = cfg["FENNEDOR_SERVICE_STATE"] ?? "/var/lib/fennedor-service";
var certFile = cfg["FENNEDOR_TLS_CERT"] ?? "/var/lib/fennedor-stubs/tls/server.crt";
var keyFile = cfg["FENNEDOR_TLS_KEY"] ?? "/var/lib/fennedor-stubs/tls/server.key";
var installer = cfg["FENNEDOR_INSTALLER"] ?? "/var/lib/fennedor-stubs/FENNEDOR-Setup.exe";
var port = int.Parse(cfg["FENNEDOR_SERVICE_PORT"] ?? "443");
builder.Logging.ClearProviders();
builder.WebHost.ConfigureKestrel(k => k.Listen(IPAddress.Loopback, port,
    l => l.UseHttps(X509Certificate2.CreateFromPemFile(certFile, keyFile))));
builder.Services.ConfigureHttpJsonOptions(o => o.SerializerOptions.PropertyNamingPolicy = null);

var store = new Store(stateDir);
var sessions = new ConcurrentDictionary<string, string>();   // token -> address key
var codes = new ConcurrentDictionary<string, string>();      // address key -> pending second-factor code
const string Cookie = "fennedor-session";

var app = builder.Build();
app.Use(async (ctx, next) =>
{
    try { await next(); }
    catch (ApiError e) { await Api.WriteError(ctx, e.Status, e.Code, e.Message); }
    catch (Exception e) { Log(e.ToString()); await Api.WriteError(ctx, 500, "InternalError", "The service failed."); }
    Log($"{DateTime.Now:HH:mm:ss} {ctx.Request.Method} {ctx.Request.Host}{ctx.Request.Path}{ctx.Request.QueryString} -> {ctx.Response.StatusCode}");
});
app.UseStatusCodePages(sc =>
{
    var status = sc.HttpContext.Response.StatusCode;
    return Api.WriteError(sc.HttpContext, status, ((HttpStatusCode)status).ToString(), status switch
    {
        404 => "There is no such resource.",
        405 => "The method is not allowed here.",
        _ => "The request cannot be served."
    });
});
var api = app.MapGroup("/api/fennedor");

Account SignedIn(HttpContext c) =>
    c.Request.Cookies.TryGetValue(Cookie, out var t) && sessions.TryGetValue(t, out var key) ? store.Find(key) : null;
Account NeedSession(HttpContext c) =>
    SignedIn(c) ?? throw new ApiError(401, "NotAuthenticated", "You are not signed in.");
ApiError Taken() => new(409, "AddressTaken", "The address is already taken.");
ApiError BadPin() => new(400, "InvalidPin", "The PIN is invalid.");

api.MapGet("/session", (HttpContext c) =>
{
    var a = SignedIn(c);
    return new { Authenticated = a != null, Username = a?.Address };
});

api.MapPost("/registrations", async (HttpContext c) =>
{
    var r = await Api.Read<Req>(c);
    var address = Api.CheckAddress(r.Username);
    string pin;
    lock (store)
    {
        if (store.Find(address) != null) throw Taken();
        do pin = Api.Digits(); while (store.Registrations.Any(x => x.Pin == pin));
        store.Registrations.RemoveAll(x => Store.Key(x.Address) == Store.Key(address));
        store.Registrations.Add(new Registration { Address = address, Pin = pin });
        store.Save();
    }
    Log($"PIN for {address}: {pin}");
    return new { };
});

api.MapPost("/registrations/verify", async (HttpContext c) =>
{
    var r = await Api.Read<Req>(c);
    lock (store)
    {
        var reg = store.Registrations.FirstOrDefault(x => x.Pin == r.Pin?.Trim()) ?? throw BadPin();
        return new { reg.Address };
    }
});

api.MapPost("/accounts", async (HttpContext c) =>
{
    var r = await Api.Read<Req>(c);
    var address = Api.CheckAddress(r.Username);
    var password = r.Password ?? "";
    if (password.Length == 0 || password.Any(ch => ch == ':' || char.IsControl(ch)))
        throw new ApiError(400, "InvalidPassword", "The password must not be empty or hold ':' or control characters.");
    Registration Pending()
    {
        if (store.Find(address) != null) throw Taken();
        return store.Registrations.FirstOrDefault(x => Store.Key(x.Address) == Store.Key(address) && x.Pin == r.Pin?.Trim()) ?? throw BadPin();
    }
    lock (store) address = Pending().Address;
    var account = Pgp.MakeAccount(address, password);   // slow: made outside the lock
    lock (store)
    {
        Pending();
        store.Accounts.Add(account);
        store.Registrations.RemoveAll(x => Store.Key(x.Address) == Store.Key(address));
        store.Save();
    }
    Log($"Account created: {account.Address} (keys {string.Join(", ", account.KeyIds)})");
    return new { };
});

api.MapPost("/auth", async (HttpContext c) =>
{
    var r = await Api.Read<Req>(c);
    var account = store.Find(r.Username ?? "");
    if (account == null || account.Password != r.Password)
        throw new ApiError(401, "InvalidCredentials", "Invalid username or password.");
    var key = Store.Key(account.Address);
    var trusted = !string.IsNullOrEmpty(r.DeviceId) && account.TrustedDevices.Contains(r.DeviceId);
    if (store.TwoFactorOn(key) && !trusted)
    {
        if (string.IsNullOrWhiteSpace(r.AuthCode))
        {
            var code = codes[key] = Api.Digits();
            Log($"Code for {account.Address}: {code}");
            throw new ApiError(403, "TwoFactorRequired", "A second factor is needed.");
        }
        if (!codes.TryGetValue(key, out var want) || want != r.AuthCode.Trim() || !codes.TryRemove(key, out _))
            throw new ApiError(403, "InvalidAuthCode", "The code is invalid.");
        if (r.SetAsTrustedDevice && !string.IsNullOrEmpty(r.DeviceId))
            lock (store) { account.TrustedDevices.Add(r.DeviceId); store.Save(); }
    }
    var token = Convert.ToHexString(RandomNumberGenerator.GetBytes(32));
    sessions[token] = key;
    c.Response.Cookies.Append(Cookie, token, new CookieOptions { Path = "/", HttpOnly = true, Secure = true });
    Log($"Signed in: {account.Address} from device {r.DeviceId} ({r.DeviceName}, {r.ClientType} {r.ClientVersion})");
    return new { Username = account.Address };
});

api.MapGet("/keys", (HttpContext c) =>
{
    var a = NeedSession(c);
    return new { PgpSecretKey = a.SecretKey, PgpPublicKey = a.PublicKey, PasswordKey = new { EncryptedPasswordKey = a.PasswordKey } };
});

api.MapGet("/keys/lookup", (HttpContext c) =>
{
    NeedSession(c);
    string address = c.Request.Query["address"], keyId = c.Request.Query["keyId"];
    if (address != null) return new { PublicKey = store.Find(address)?.PublicKey };
    if (keyId == null) throw new ApiError(400, "InvalidRequest", "An address or a key id is needed.");
    var id = keyId.Trim().ToUpperInvariant();
    if (id.Length != 16 || !id.All(Uri.IsHexDigit)) throw new ApiError(400, "InvalidKeyId", "The key id is invalid.");
    lock (store) return new { PublicKey = store.Accounts.FirstOrDefault(a => a.KeyIds.Contains(id))?.PublicKey };
});

api.MapPost("/logout", (HttpContext c) =>
{
    if (c.Request.Cookies.TryGetValue(Cookie, out var t)) sessions.TryRemove(t, out _);
    c.Response.Cookies.Delete(Cookie, new CookieOptions { Path = "/", HttpOnly = true, Secure = true });
    return new { };
});

api.MapPost("/updates/check", async (HttpContext c) =>
{
    var r = await Api.Read<Req>(c);
    var (name, ch) = store.Channel(r.Channel);
    if (!Version.TryParse(r.Version?.Trim(), out var have))
        throw new ApiError(400, "InvalidVersion", "The version is invalid.");
    return new
    {
        UpdateAvailable = Api.Full(Version.Parse(ch.Version)) > Api.Full(have),
        ProdcutVersion = ch.Version,
        DownloadUrl = $"https://{c.Request.Host}/api/fennedor/updates/download/{name}",
        FileName = ch.FileName
    };
});

api.MapGet("/updates/download/{channel}", (string channel) =>
{
    var (_, ch) = store.Channel(channel);
    var file = string.IsNullOrEmpty(ch.File) ? installer : ch.File;
    if (!File.Exists(file)) throw new ApiError(404, "UpdateFileNotFound", "The installer file was not found.");
    return Results.File(Path.GetFullPath(file), "application/octet-stream", ch.FileName);
});

Log($"{DateTime.Now:yyyy-MM-dd HH:mm:ss} FENNEDOR service stand-in: https://127.0.0.1:{port}/api/fennedor, state in {stateDir}, {store.Accounts.Count} account(s)");
app.Run();

static void Log(string line) { Console.WriteLine(line); Console.Out.Flush(); }

class ApiError(int status, string code, string message) : Exception(message)
{
    public int Status { get; } = status;
    public string Code { get; } = code;
}

class Req
{
    public string Username { get; set; }
    public string Password { get; set; }
    public string Pin { get; set; }
    public string DeviceId { get; set; }
    public string DeviceName { get; set; }
    public string ClientType { get; set; }
    public string ClientVersion { get; set; }
    public string AuthCode { get; set; }
    public bool SetAsTrustedDevice { get; set; }
    public string Channel { get; set; }
    public string Version { get; set; }
}

static class Api
{
    public static readonly JsonSerializerOptions Json = new() { PropertyNameCaseInsensitive = true, WriteIndented = true };
    public static readonly JsonSerializerOptions Wire = new();   // PascalCase names, as the client reads them

    public static async Task<T> Read<T>(HttpContext c) where T : new()
    {
        try
        {
            using var reader = new StreamReader(c.Request.Body);
            var text = await reader.ReadToEndAsync();
            return string.IsNullOrWhiteSpace(text) ? new T() : JsonSerializer.Deserialize<T>(text, Json) ?? new T();
        }
        catch (JsonException) { throw new ApiError(400, "InvalidRequest", "The request body is not valid JSON."); }
    }

    public static Task WriteError(HttpContext c, int status, string code, string message)
    {
        c.Response.StatusCode = status;
        return c.Response.WriteAsJsonAsync(new { ResponseStatus = new { ErrorCode = code, Message = message } }, Wire);
    }

    public static string CheckAddress(string address)
    {
        address = address?.Trim() ?? "";
        var at = address.IndexOf('@');
        if (at < 1 || at != address.LastIndexOf('@') || at == address.Length - 1 || address.Any(ch => ch == ':' || ch == '/' || char.IsWhiteSpace(ch) || char.IsControl(ch)))
            throw new ApiError(400, "InvalidAddress", "The address is invalid.");
        return address;
    }

    public static string Digits() => RandomNumberGenerator.GetInt32(0, 1000000).ToString("D6");

    // Missing version parts count as 0, so that 1.0.0 equals 1.0.0.0.
    public static Version Full(Version v) => new(v.Major, v.Minor, Math.Max(v.Build, 0), Math.Max(v.Revision, 0));
}

class Account
{
    public string Address { get; set; }
    public string Password { get; set; }
    public string PublicKey { get; set; }
    public string SecretKey { get; set; }
    public string PasswordKey { get; set; }
    public List<string> KeyIds { get; set; } = new();
    public List<string> TrustedDevices { get; set; } = new();
}

class Registration
{
    public string Address { get; set; }
    public string Pin { get; set; }
}

class UpdateChannel
{
    public string Version { get; set; }
    public string File { get; set; }
    public string FileName => string.IsNullOrEmpty(File) ? $"FENNEDOR-Setup-{Version}.exe" : Path.GetFileName(File);
}

class Store
{
    private readonly string dir;
    public List<Account> Accounts { get; }
    public List<Registration> Registrations { get; }

    public Store(string dir)
    {
        this.dir = dir;
        Directory.CreateDirectory(dir);
        Accounts = Load<List<Account>>("accounts.json");
        Registrations = Load<List<Registration>>("registrations.json");
        WritePasswd();
    }

    public static string Key(string address) => address.Trim().ToLowerInvariant();

    public Account Find(string address)
    {
        lock (this) return Accounts.FirstOrDefault(a => Key(a.Address) == Key(address));
    }

    public void Save()
    {
        Write("accounts.json", JsonSerializer.Serialize(Accounts, Api.Json), UnixFileMode.UserRead | UnixFileMode.UserWrite);
        Write("registrations.json", JsonSerializer.Serialize(Registrations, Api.Json), UnixFileMode.UserRead | UnixFileMode.UserWrite);
        WritePasswd();
    }

    // The mail host's passwd-file (dovecot format); it must stay readable by dovecot's auth process.
    private void WritePasswd() => Write("passwd", string.Concat(Accounts.Select(a => $"{Key(a.Address)}:{{PLAIN}}{a.Password}::::::\n")),
        UnixFileMode.UserRead | UnixFileMode.UserWrite | UnixFileMode.GroupRead | UnixFileMode.OtherRead);

    public bool TwoFactorOn(string key)
    {
        var path = Path.Combine(dir, "two-factor.txt");
        return File.Exists(path) && File.ReadLines(path).Any(l => Key(l) == key);
    }

    public (string, UpdateChannel) Channel(string name)
    {
        name = new[] { "Stable", "Beta" }.FirstOrDefault(n => n.Equals(name?.Trim(), StringComparison.OrdinalIgnoreCase))
            ?? throw new ApiError(400, "InvalidChannel", "The update channel is invalid.");
        var path = Path.Combine(dir, "updates.json");
        if (!File.Exists(path))
            Write("updates.json", "{\"Stable\":{\"Version\":\"1.0.0\",\"File\":\"\"},\"Beta\":{\"Version\":\"1.1.0\",\"File\":\"\"}}\n", null);
        try
        {
            var all = JsonSerializer.Deserialize<Dictionary<string, UpdateChannel>>(File.ReadAllText(path), Api.Json);
            var ch = all.First(p => p.Key.Equals(name, StringComparison.OrdinalIgnoreCase)).Value;
            Version.Parse(ch.Version);
            return (name, ch);
        }
        catch (Exception e) when (e is not ApiError)
        {
            throw new ApiError(500, "InvalidUpdateConfiguration", $"The update configuration in {path} has no valid {name} channel.");
        }
    }

    private T Load<T>(string name) where T : new()
    {
        var path = Path.Combine(dir, name);
        return File.Exists(path) ? JsonSerializer.Deserialize<T>(File.ReadAllText(path), Api.Json) ?? new T() : new T();
    }

    private void Write(string name, string text, UnixFileMode? mode)
    {
        var path = Path.Combine(dir, name);
        File.WriteAllText(path + ".tmp", text);
        if (mode != null) File.SetUnixFileMode(path + ".tmp", mode.Value);
        File.Move(path + ".tmp", path, true);
    }
}

static class Pgp
{
    // A fresh key pair: RSA 2048 primary key (certify, sign) and RSA 2048 encryption subkey, user id
    // the address; the secret keys are protected by the password (AES-256, iterated SHA-256 S2K).
    public static Account MakeAccount(string address, string password)
    {
        var random = new SecureRandom();
        var rsa = new RsaKeyPairGenerator();
        rsa.Init(new RsaKeyGenerationParameters(BigInteger.ValueOf(0x10001), random, 2048, 80));
        var now = DateTime.UtcNow;
        var primary = new PgpKeyPair(PublicKeyAlgorithmTag.RsaGeneral, rsa.GenerateKeyPair(), now);
        var sub = new PgpKeyPair(PublicKeyAlgorithmTag.RsaGeneral, rsa.GenerateKeyPair(), now);

        var signed = new PgpSignatureSubpacketGenerator();
        signed.SetKeyFlags(false, PgpKeyFlags.CanCertify | PgpKeyFlags.CanSign);
        signed.SetPreferredSymmetricAlgorithms(false, new[] { (int)SymmetricKeyAlgorithmTag.Aes256, (int)SymmetricKeyAlgorithmTag.Aes128 });
        signed.SetPreferredHashAlgorithms(false, new[] { (int)HashAlgorithmTag.Sha256, (int)HashAlgorithmTag.Sha512 });
        signed.SetPreferredCompressionAlgorithms(false, new[] { (int)CompressionAlgorithmTag.Zip, (int)CompressionAlgorithmTag.Uncompressed });
        signed.SetFeature(false, Org.BouncyCastle.Bcpg.Sig.Features.FEATURE_MODIFICATION_DETECTION);
        var encrypting = new PgpSignatureSubpacketGenerator();
        encrypting.SetKeyFlags(false, PgpKeyFlags.CanEncryptCommunications | PgpKeyFlags.CanEncryptStorage);

        // BouncyCastle's own key protection always uses a SHA-1 S2K, so the ring is made unprotected
        // and its secret key packets are then encrypted here.
        var gen = new PgpKeyRingGenerator(PgpSignature.PositiveCertification, primary, address, SymmetricKeyAlgorithmTag.Null,
            HashAlgorithmTag.Sha256, true, Array.Empty<char>(), false, signed.Generate(), null, random);
        gen.AddSubKey(sub, encrypting.Generate(), null, HashAlgorithmTag.Sha256);
        var pub = gen.GeneratePublicKeyRing();
        var secret = Protect(gen.GenerateSecretKeyRing().GetEncoded(), Encoding.UTF8.GetBytes(password), random);
        foreach (var k in secret.GetSecretKeys()) k.ExtractPrivateKeyUtf8(password.ToCharArray());   // the password opens it
        return new Account
        {
            Address = address,
            Password = password,
            PublicKey = Armor(pub.Encode),
            SecretKey = Armor(secret.Encode),
            PasswordKey = Convert.ToBase64String(RandomNumberGenerator.GetBytes(32)),
            KeyIds = pub.GetPublicKeys().Select(k => k.KeyId.ToString("X16")).ToList()
        };
    }

    // Re-encodes a ring, encrypting each secret key: AES-256 CFB, iterated and salted SHA-256 S2K,
    // SHA-1 hash of the key material (RFC 4880 5.5.3, s2k usage 254).
    private static PgpSecretKeyRing Protect(byte[] ring, byte[] pass, SecureRandom random)
    {
        var input = new BcpgInputStream(new MemoryStream(ring));
        var output = new MemoryStream();
        var bcpg = new BcpgOutputStream(output);
        while (input.NextPacketTag() >= 0)
        {
            var packet = (ContainedPacket)input.ReadPacket();
            if (packet is SecretKeyPacket sk)
            {
                var data = sk.GetSecretKeyData();
                var material = data[..^2];   // without the two-byte checksum of an unprotected key
                var s2k = new S2k(HashAlgorithmTag.Sha256, SecureRandom.GetNextBytes(random, 8), 0x60);
                var key = PgpUtilities.MakeKeyFromPassPhraseRaw(SymmetricKeyAlgorithmTag.Aes256, s2k, pass);
                var iv = SecureRandom.GetNextBytes(random, 16);
                var cipher = CipherUtilities.GetCipher("AES/CFB/NoPadding");
                cipher.Init(true, new ParametersWithIV(key, iv));
                var encrypted = cipher.DoFinal(material.Concat(SHA1.HashData(material)).ToArray());
                packet = sk is SecretSubkeyPacket
                    ? new SecretSubkeyPacket(sk.PublicKeyPacket, SymmetricKeyAlgorithmTag.Aes256, SecretKeyPacket.UsageSha1, s2k, iv, encrypted)
                    : new SecretKeyPacket(sk.PublicKeyPacket, SymmetricKeyAlgorithmTag.Aes256, SecretKeyPacket.UsageSha1, s2k, iv, encrypted);
            }
            packet.Encode(bcpg);
        }
        bcpg.Flush();
        return new PgpSecretKeyRing(output.ToArray());
    }

    private static string Armor(Action<Stream> encode)
    {
        var ms = new MemoryStream();
        using (var armored = new ArmoredOutputStream(ms)) encode(armored);
        return Encoding.ASCII.GetString(ms.ToArray());
    }
}

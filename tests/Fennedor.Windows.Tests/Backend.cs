using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Fennedor.Client;
using MailKit.Net.Smtp;
using MimeKit;
using Solterix.MailClient;
using Solterix.MailClient.IMAP;
using Solterix.Pgp;

namespace Fennedor.Windows.Tests
{
    /// <summary>
    /// The stand-ins that stubs/setup-services.sh starts: the service at the production URL, which
    /// prints PINs and codes into its log, and the mail host.
    /// </summary>
    public static class Backend
    {
        public const string ServiceUrl = "https://api.mailvault.example/api/fennedor";
        public const string MailHost = "smtp.mailvault.example";
        public static readonly string StateFolder = Environment.GetEnvironmentVariable("FENNEDOR_SERVICE_STATE") ?? "/var/lib/fennedor-service";

        public static string NewAddress()
        {
            return "t" + Guid.NewGuid().ToString("N").Substring(0, 10) + "@mailvault.example";
        }

        /// <summary>
        /// Starts FennedorAccountManager on a new, empty accounts file (a missing file would be
        /// created holding the accounts already loaded).
        /// </summary>
        public static string NewAccountsFile()
        {
            var file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            File.WriteAllText(file, "[]");
            FennedorAccountManager.Instance.Initialize(file);
            return file;
        }

        public static FennedorClient NewClient(string username = null)
        {
            return new FennedorClient(ServiceUrl, username, Guid.NewGuid().ToString("N")) { RetryCount = 1 };
        }

        /// <summary>
        /// The last value the service printed as "&lt;label&gt; for &lt;address&gt;: &lt;value&gt;".
        /// </summary>
        public static string ReadFromLog(string label, string address)
        {
            var pattern = new Regex("^" + Regex.Escape(label + " for " + address + ": ") + "(\\S+)");
            for (int i = 0; i < 50; i++)
            {
                string text;
                using (var stream = new FileStream(Path.Combine(StateFolder, "service.log"), FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    text = new StreamReader(stream).ReadToEnd();
                var match = text.Split('\n').Select(l => pattern.Match(l)).LastOrDefault(m => m.Success);
                if (match != null)
                    return match.Groups[1].Value;
                Thread.Sleep(100);
            }
            throw new InvalidOperationException($"No {label} for {address} in the service log.");
        }

        /// <summary>
        /// A new account, made the way the wizard makes it.
        /// </summary>
        public static string CreateAccount(string password)
        {
            var address = NewAddress();
            var client = NewClient(address);
            client.RegisterAccount(address);
            client.CreateAccount(address, password, ReadFromLog("PIN", address));
            return address;
        }
    
        /// <summary>
        /// A new account added to FennedorAccountManager with its keys, as the wizard adds one.
        /// </summary>
        public static string AddAccount(string password)
        {
            var address = CreateAccount(password);
            var client = NewClient(address);
            client.Authenticate(address, password);
            var keys = client.GetKeys();
            FennedorAccountManager.Instance.SaveAccount(address, password, PgpUtils.LoadSecretKeyFromString(keys.PgpSecretKey), true);
            WaitForMailHost(address, password);
            return address;
        }

        /// <summary>
        /// Waits until the mail host can sign the account in: dovecot reads its passwd-file at most
        /// once a second, so an account written in the second of an earlier lookup is unknown to it
        /// until the next second, and mail to it would bounce.
        /// </summary>
        private static void WaitForMailHost(string address, string password)
        {
            for (int i = 0; ; i++)
            {
                try
                {
                    Mailbox(address, password).GetFoldersAsync().GetAwaiter().GetResult();
                    return;
                }
                catch (InvalidOperationException ex) when (ex.InnerException is MailKit.Security.AuthenticationException && i < 10)
                {
                    Thread.Sleep(500);
                }
            }
        }

        public static ImapMailAccount Mailbox(string address, string password)
        {
            return new ImapMailAccount(MailHost, address, password, Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));
        }

        public static async Task<IMailFolder> Folder(string address, string password, NodeType type)
        {
            return (await Mailbox(address, password).GetFoldersAsync()).Single(f => f.Type == type);
        }

        public static void SendPlain(string to, string subject, string text)
        {
            var message = new MimeMessage();
            message.From.Add(MailboxAddress.Parse("sender@example.org"));
            message.To.Add(MailboxAddress.Parse(to));
            message.Subject = subject;
            message.Body = new TextPart("plain") { Text = text };
            Send(message);
        }

        public static void Send(MimeMessage message)
        {
            using (var smtp = new SmtpClient())
            {
                smtp.Connect(MailHost, 25, MailKit.Security.SecureSocketOptions.None);
                smtp.Send(message);
                smtp.Disconnect(true);
            }
        }

        /// <summary>
        /// Loads the folder until it holds at least count messages (delivery takes a moment).
        /// </summary>
        public static async Task WaitForMessages(IMailFolder folder, int count)
        {
            for (int i = 0; i < 100; i++)
            {
                await folder.LoadMailsAsync();
                if (folder.MailItems.Count >= count)
                    return;
                await Task.Delay(200);
            }
            throw new TimeoutException($"{folder.Name} did not get {count} messages.");
        }
    }
}

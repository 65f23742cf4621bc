using System;
using System.IO;
using System.Threading.Tasks;
using Fennedor.Client;
using ServiceStack;
using Xunit;

namespace Fennedor.Windows.Tests
{
    public class ClientTests
    {
        [Fact]
        public void ServiceThatCannotBeReachedGivesAConnectionError()
        {
            // Per the test's name, nothing answers on this port; two retries and a five-second
            // timeout bound how long the failing call can take before ConnectionStatus is checked.
            var client = new FennedorClient("https://api.mailvault.example:9/api/fennedor") { RetryCount = 2, Timeout = TimeSpan.FromSeconds(5) };

            Assert.ThrowsAny<Exception>(() => client.RegisterAccount(Backend.NewAddress()));
            Assert.Equal(FennedorConnectionStatus.Error, client.ConnectionStatus);
            Assert.False(string.IsNullOrEmpty(client.LastErrorMessage));
        }

        [Fact]
        public void RefusedPasswordWithoutAPromptThrowsTheServiceError()
        {
            var address = Backend.CreateAccount("right-password");
            var client = Backend.NewClient(address);

            // The service's own message reaches the caller unchanged as the exception's Message,
            // and the client falls back to NotAuthenticated rather than Error.
            var error = Assert.Throws<WebServiceException>(() => client.Authenticate(address, "wrong-password"));
            Assert.Equal("Invalid username or password.", error.Message);
            Assert.Equal(FennedorConnectionStatus.NotAuthenticated, client.ConnectionStatus);
        }

        [Fact]
        public void SecondFactorIsAskedOnceAndATrustedDeviceIsNotAskedAgain()
        {
            var address = Backend.CreateAccount("password");
            // The test relies on the service asking for a second factor for each address listed in
            // two-factor.txt.
            File.AppendAllText(Path.Combine(Backend.StateFolder, "two-factor.txt"), address + "\n");
            var client = Backend.NewClient(address);
            var asked = 0;
            client.TwoFactorAuthenticationNeeded += (s, ea) =>
            {
                asked++;
                // The code is read from the service log line "Code for <address>: <value>", and
                // asking to trust the device lets the next sign-in skip the prompt.
                ea.AuthCode = Backend.ReadFromLog("Code", address);
                ea.SetAsTrustedDevice = true;
            };

            client.Authenticate(address, "password");
            Assert.True(client.IsAuthenticated);

            // A second client given the first one's DeviceId stands for the same device; because
            // that device is now trusted, its handler must not run, so asked stays at 1.
            var sameDevice = new FennedorClient(Backend.ServiceUrl, address, client.DeviceId);
            sameDevice.TwoFactorAuthenticationNeeded += (s, ea) => asked++;
            sameDevice.Authenticate(address, "password");
            Assert.True(sameDevice.IsAuthenticated);
            Assert.Equal(1, asked);
        }

        [Fact]
        public void SecondFactorCancelledOrWrongEndsTheSignIn()
        {
            var address = Backend.CreateAccount("password");
            File.AppendAllText(Path.Combine(Backend.StateFolder, "two-factor.txt"), address + "\n");
            var client = Backend.NewClient(address);
            string code = null;
            // The handler reads code when it runs: while code is null it cancels, and Authenticate
            // throws InvalidOperationException without a service error; once code is set, the code
            // goes to the service.
            client.TwoFactorAuthenticationNeeded += (s, ea) => { ea.AuthCode = code; ea.Cancel = code == null; };

            Assert.Throws<InvalidOperationException>(() => client.Authenticate(address, "password"));
            Assert.Equal(FennedorConnectionStatus.NotAuthenticated, client.ConnectionStatus);

            // A code the service will not accept, so the sign-in ends with the service's refusal.
            code = "000000x";
            Assert.Equal("The code is invalid.", Assert.Throws<WebServiceException>(() => client.Authenticate(address, "password")).Message);
            Assert.False(client.IsAuthenticated);
        }

        [Fact]
        public async Task CallWithoutASessionAsksForTheCredentialsAndSignsInWithThem()
        {
            var address = Backend.CreateAccount("password");
            var client = Backend.NewClient(address);
            client.Authenticate(address, "password");
            client.Logout();
            string password = "password";
            string askedFor = null;
            // The handler answers with whatever password holds when it runs, so setting password
            // later changes the next answer.
            client.AuthenticationRequired += (s, ea) => { askedFor = ea.Username; ea.Password = password; };

            var key = await client.LookupPublicKeyByUserIdAsync(address);
            Assert.Contains("BEGIN PGP PUBLIC KEY BLOCK", key);
            Assert.Equal(address, askedFor);
            Assert.True(client.IsAuthenticated);

            client.Logout();
            // An empty password answer ends the call with InvalidOperationException and leaves the
            // client NotAuthenticated.
            password = "";
            await Assert.ThrowsAsync<InvalidOperationException>(() => client.LookupPublicKeyByUserIdAsync(address));
            Assert.Equal(FennedorConnectionStatus.NotAuthenticated, client.ConnectionStatus);
        }
    }
}

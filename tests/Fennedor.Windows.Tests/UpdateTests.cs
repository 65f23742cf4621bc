/*
 * These xUnit tests drive the update check and the update and settings forms against the test
 * backend. They rely on the Backend and Ui helpers. One test swaps the backend's updates.json for
 * a two-channel manifest and restores it afterwards. Another checks that pressing "Check for
 * updates now" in SettingsForm leaves the static HttpMessageHandlerFactory.Proxy untouched. A
 * third clicks "Download and install" and then looks in the temp folder for the installer and a
 * marker file.
 */
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraBars.Navigation;
using Fennedor.Windows.Forms;
using Xunit;

namespace Fennedor.Windows.Tests
{
    public class UpdateTests
    {
        [Fact]
        public void UpdateIsOfferedWhenTheChosenChannelHasANewerVersion()
        {
            var client = Backend.NewClient();
            // A first check runs before updates.json is read. Its result is discarded; only the
            // file contents saved afterwards matter.
            client.UpdateCheck("Stable", App.ClientType, "1.0.0.0");
            var file = Path.Combine(Backend.StateFolder, "updates.json");
            var saved = File.ReadAllText(file);
            try
            {
                File.WriteAllText(file, "{\"Stable\":{\"Version\":\"1.2.0\",\"File\":\"\"},\"Beta\":{\"Version\":\"1.3.0\",\"File\":\"\"}}");

                var stable = client.UpdateCheck("Stable", App.ClientType, "1.0.0.0");
                Assert.True(stable.UpdateAvailable);
                Assert.Equal("1.2.0", stable.ProdcutVersion);
                Assert.False(client.UpdateCheck("Stable", App.ClientType, "1.2.0.0").UpdateAvailable);

                var beta = client.UpdateCheck("Beta", App.ClientType, "1.2.0.0");
                Assert.True(beta.UpdateAvailable);
                Assert.Equal("1.3.0", beta.ProdcutVersion);
            }
            finally
            {
                // The original manifest is written back even when an assertion fails, so later
                // tests see the unmodified updates.json.
                File.WriteAllText(file, saved);
            }
        }

        [Fact]
        public void CheckFromTheSettingsDialogKeepsTheAppliedProxy()
        {
            // Settings load from a fresh random temp path, so the dialog starts from a new
            // settings file.
            SettingsSingleton.Load(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));
            var applied = new WebProxy();
            // The proxy is a static, shared setting. The test checks its identity, not its values.
            HttpMessageHandlerFactory.Proxy = applied;
            try
            {
                var form = Ui.Run(() => new SettingsForm());
                var answered = false;
                Ui.ShowDialog(form, () =>
                {
                    Ui.Find<TabPane>(form, "tabPane").SelectedPage = Ui.Find<TabNavigationPage>(form, "tabUpdatePage");
                    Ui.Click(form, "Check for updates now");
                    // Messages are pumped until the dialog handler has been called, so the check's
                    // reply is processed before Cancel closes the form.
                    while (!answered)
                    {
                        Application.DoEvents();
                        Thread.Sleep(10);
                    }
                    Ui.Click(form, "Cancel");
                }, dialog => { answered = true; return DialogResult.No; });

                Assert.Same(applied, HttpMessageHandlerFactory.Proxy);
            }
            finally
            {
                // The static proxy is reset so it does not carry over into other tests.
                HttpMessageHandlerFactory.Proxy = null;
            }
        }

        [Fact]
        public void DownloadAndInstallDownloadsTheInstallerStartsItAndReturnsOk()
        {
            var update = Backend.NewClient().UpdateCheck("Beta", App.ClientType, "0.9");
            var form = Ui.Run(() => new ApplicationUpdateForm(update));
            var (result, errors) = Ui.ShowDialog(form, () => Ui.Click(form, "Download and install"), dialog => DialogResult.OK);

            Assert.Equal(DialogResult.OK, result);
            Assert.Empty(errors);
            // The newest "FENNEDOR-Update-*" folder by creation time is taken as the one this
            // download made.
            var folder = new DirectoryInfo(Path.GetTempPath()).GetDirectories("FENNEDOR-Update-*").OrderBy(d => d.CreationTimeUtc).Last();
            Assert.True(File.Exists(Path.Combine(folder.FullName, update.FileName)));
            var marker = Path.Combine(folder.FullName, "installed.txt");
            // Polls at most 50 times, 100 ms apart, so it waits about 5 seconds for the started
            // installer to write installed.txt.
            for (int i = 0; i < 50 && !File.Exists(marker); i++)
                Thread.Sleep(100);
            Assert.True(File.Exists(marker));
        }
    }
}

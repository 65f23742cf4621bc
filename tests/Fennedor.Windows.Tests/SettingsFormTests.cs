/*
 * Drives the settings dialog modally through Ui.ShowDialog against a new settings file. The first
 * run changes the update channel and the language, presses OK, and reads the JSON file to see both
 * values saved. The second run enters an out-of-range proxy port and presses OK, then Cancel. It
 * checks that the dialog stayed open, showed the error, and left the file exactly as it was.
 */
using System;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Fennedor.Windows.Tests
{
    public class SettingsFormTests
    {
        [Fact]
        public void OkSavesUpdateChannelAndLanguageAndAnInvalidPortKeepsTheDialogAndTheFile()
        {
            var file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            SettingsSingleton.Load(file).Language = "fr";
            Backend.NewAccountsFile();
            I18n.SetLanguage("en");
            try
            {
                var form = Ui.Run(() => new SettingsForm());
                var (result, _) = Ui.ShowDialog(form, () =>
                {
                    // Index 1 of the channel box is saved as the Beta value, as the JSON check
                    // below shows.
                    Ui.Find<ComboBoxEdit>(form, "updateChannelComboBox").SelectedIndex = 1;
                    var language = Ui.Find<ComboBoxEdit>(form, "languageComboBox");
                    Assert.Equal(0, language.SelectedIndex);
                    language.SelectedIndex = language.Properties.Items.IndexOf("Deutsch");
                    Ui.Click(form, "OK");
                }, dialog => DialogResult.OK);

                Assert.Equal(DialogResult.OK, result);
                var json = JObject.Parse(File.ReadAllText(file));
                Assert.Equal((int)UpdateChannel.Beta, (int)json["UpdateChannel"]);
                Assert.Equal("de", (string)json["Language"]);

                I18n.SetLanguage("en");
                var saved = File.ReadAllText(file);
                form = Ui.Run(() => new SettingsForm());
                var stayedOpen = false;
                var (cancelled, errors) = Ui.ShowDialog(form, () =>
                {
                    Ui.Find<CheckEdit>(form, "checkEditUseCustomProxySettings").Checked = true;
                    Ui.Find<TextEdit>(form, "edtProxyHost").Text = "localhost";
                    // This port is above 65535, the highest TCP port, so it must be refused.
                    Ui.Find<TextEdit>(form, "edtProxyPort").Text = "99999";
                    Ui.Click(form, "OK");
                    // Read right after OK: the form is still visible because validation refused to
                    // close it.
                    stayedOpen = form.Visible;
                    Ui.Click(form, "Cancel");
                }, dialog => DialogResult.OK);

                Assert.True(stayedOpen);
                Assert.Equal(DialogResult.Cancel, cancelled);
                Assert.Contains(errors, t => t.Contains("Invalid port number."));
                // The file is compared as text with its contents before the dialog, so any write
                // at all fails the test.
                Assert.Equal(saved, File.ReadAllText(file));
            }
            finally
            {
                I18n.SetLanguage("en");
            }
        }
    }
}

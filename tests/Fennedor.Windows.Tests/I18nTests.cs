/*
 * Checks the localization helper. Localize replaces text only where it is a resource id, walks
 * child controls, and returns unknown ids unchanged. SetLanguage switches the lookup culture.
 * Tests reset it to English in finally because the language is shared static state.
 */
using System.Globalization;
using System.Windows.Forms;
using Xunit;

namespace Fennedor.Windows.Tests
{
    public class I18nTests
    {
        [Fact]
        public void LocalizeTranslatesOnlyResourceIdsThroughTheWholeControlTree()
        {
            I18n.SetLanguage("en");
            // The controls are created on the UI thread, as Ui requires, and are localized there
            // as well.
            var panel = Ui.Run(() =>
            {
                var root = new Panel { Text = "Development Settings" };
                root.Controls.Add(new Label { Text = "I18N_CANCEL" });
                return root;
            });

            Ui.Run(() => I18n.Localize(panel));

            Assert.Equal("Development Settings", panel.Text);
            Assert.Equal("Cancel", panel.Controls[0].Text);
            Assert.Equal("I18N_NO_SUCH_TEXT", I18n.Localize("I18N_NO_SUCH_TEXT"));
        }

        [Fact]
        public void SetLanguageSwitchesToGermanAndAnUnknownCodeFallsBackToTheSystemLanguage()
        {
            try
            {
                I18n.SetLanguage("de");
                Assert.Equal("Abbrechen", I18n.GetText("I18N_CANCEL"));
                Assert.Equal("Antworten", I18n.GetText("Reply"));

                // An unknown code makes the installed UI culture the current one.
                I18n.SetLanguage("xx");
                Assert.Equal(CultureInfo.InstalledUICulture, I18n.CurrentCultureInfo);
            }
            finally
            {
                I18n.SetLanguage("en");
            }
        }
    }
}

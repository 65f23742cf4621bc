/*
 * Translates user-interface text through a lazily created resource manager, keyed by resource ids,
 * for the culture held in CurrentCultureInfo. That culture starts as the supported culture
 * matching the installed UI language and changes only through SetLanguage, which also applies it
 * to the current and future threads. Localize walks a control tree and replaces only texts that
 * begin with "I18N".
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Windows.Forms;

namespace Fennedor.Windows
{
    public class I18n
    {
        private const string ResourceBaseName = "Fennedor.Windows.Resources.Locale";
        private static readonly Lazy<ResourceManager> resmgr = new Lazy<ResourceManager>(() => new ResourceManager(ResourceBaseName, typeof(I18n).GetTypeInfo().Assembly));

        public static List<CultureInfo> SupportedCultures = new List<CultureInfo>(new[] {new CultureInfo("en"), new CultureInfo("de")});
        /// <summary>
        /// Static initializers run in textual order, so SupportedCultures is already filled when
        /// GetDefaultCultureInfo reads it here.
        /// </summary>
        public static CultureInfo         CurrentCultureInfo = GetDefaultCultureInfo();

        public static void SetLanguage(string language)
        {
            var culture = SupportedCultures.FirstOrDefault(ci => ci.TwoLetterISOLanguageName == language);
            // An unmatched code such as "fr" falls back to the installed UI culture.
            if (culture == null) culture = CultureInfo.InstalledUICulture;
            SetLanguage(culture);
        }

        public static void SetLanguage(CultureInfo cultureInfo)
        {
            // CultureInfo does not overload ==, so this is a reference comparison and only an
            // instance taken from SupportedCultures is kept.
            if (SupportedCultures.Any(ci => ci == cultureInfo))
            {
                CurrentCultureInfo = cultureInfo;
            }
            else
            {
                CurrentCultureInfo = CultureInfo.InstalledUICulture;
            }

            Thread.CurrentThread.CurrentUICulture            = CurrentCultureInfo;
            Thread.CurrentThread.CurrentCulture              = CurrentCultureInfo;
            // These defaults cover threads created later, which do not inherit the two settings
            // above.
            CultureInfo.DefaultThreadCurrentCulture          = CurrentCultureInfo;
            CultureInfo.DefaultThreadCurrentUICulture        = CurrentCultureInfo;
        }

        public static string GetText(string resourceId)
        {
            if (resourceId == null) return "";

            // A missing entry returns the id itself, so unknown keys show up as their raw names.
            return resmgr.Value.GetString(resourceId, CurrentCultureInfo) ?? resourceId;
        }

        public static string GetTextFormat(string resourceId, params Object[] args)
        {
            // String.Format throws FormatException if the text has more placeholders than args.
            return String.Format(GetText(resourceId), args);
        }

        private static CultureInfo GetDefaultCultureInfo()
        {
            var osCulture = CultureInfo.InstalledUICulture;

            // For example, an installed "de-AT" gives "de" and selects German, while "fr-FR"
            // matches nothing and yields English.
            return SupportedCultures.FirstOrDefault(x => x.TwoLetterISOLanguageName == osCulture.TwoLetterISOLanguageName) ??
                   new CultureInfo("en");
        }

        public static string Localize(string text)
        {
            // Text is never null-checked, so a null argument throws here.
            if (text.StartsWith("I18N"))
            {
                return GetText(text);
            }
            else
            {
                return text;
            }
        }

        public static void Localize(Control control)
        {
            control.Text = Localize(control.Text);

            if (control.HasChildren)
            {
                // Recurses depth-first, so every nested control is translated.
                foreach (Control c in control.Controls.OfType<Control>())
                {
                    Localize(c);
                }
            }
        }
    }
}

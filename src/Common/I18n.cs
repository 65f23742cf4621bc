/*
 * Looks up localized strings in an embedded resource set, using one process-wide culture chosen
 * from the installed UI culture. Translate falls back to the key itself, so a missing entry shows
 * the key rather than failing.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Resources;
using System.Reflection;

namespace Fennedor.Common {
    public class I18n {
        private const string ResourceBaseName = "Fennedor.Windows.Resources.Locale";

        /// <summary>
        /// The resource manager is created on the first Translate call.
        /// </summary>
        private static readonly Lazy<ResourceManager> resmgr = new Lazy<ResourceManager>(
            () => new ResourceManager(ResourceBaseName, typeof(I18n).GetTypeInfo().Assembly));

        /// <summary>
        /// Static fields initialize in source order, so this array must stay above
        /// CurrentCultureInfo, whose initializer reads it.
        /// </summary>
        public static string[] SupportedCultures = new[] { "en", "de-DE" };
        public static CultureInfo CurrentCultureInfo = GetDefaultCultureInfo();

        public static string Translate(string resourceId) {
            if (resourceId == null)
                return "";

            var result = resmgr.Value.GetString(resourceId, CurrentCultureInfo);
            // A missing entry returns the key, so Translate("Sent") yields "Sent".
            if (result == null) result = resourceId;
            return result;
        }

        private static CultureInfo GetDefaultCultureInfo () {
            var systemCIF = CultureInfo.InstalledUICulture;
            // The match is on the exact tag: "de-DE" is kept, while "de-AT" or "en-US" fall back
            // to "en".
            if (SupportedCultures.Contains(systemCIF.IetfLanguageTag))
                return systemCIF;
            else
                return new CultureInfo("en");
        }
    }
}

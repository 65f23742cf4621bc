using System.Text.RegularExpressions;

namespace Fennedor.Windows
{
    public class TokenEditHelper
    {
        /// <summary>
        /// Anchored, so the whole string has to be the address.
        /// </summary>
        private static Regex EmailRegex = new Regex(@"^\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*$", RegexOptions.Compiled);

        public static bool ValidateEmail(string email)
        {
            // A null email makes IsMatch throw ArgumentNullException.
            return EmailRegex.IsMatch(email);
        }
    }
}

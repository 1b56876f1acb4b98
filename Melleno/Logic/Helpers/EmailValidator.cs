using System.Text.RegularExpressions;

namespace Melleno.Logic.Helpers
{
    public static class EmailValidator
    {
        /// <summary>
        /// True for one "@" with a non-empty name before it and a dotted domain after it, and no
        /// spaces; null or empty text is not valid.
        /// </summary>
        public static bool IsValidEmail(string email)
        {
            if (string.IsNullOrEmpty(email))
            {
                return false;
            }
            return Regex.IsMatch(email, @"^[^@\s]+@[^@\s]+\.[^@\s]+$");
        }
    }
}

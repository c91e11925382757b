using System.Globalization;

namespace TalreFen
{
    internal partial class Comman
    {
        /// <summary>
        /// Each word starts with a capital and goes on in lower case.
        /// </summary>
        public static string capitalization(string s)
        {
            return CultureInfo.InvariantCulture.TextInfo.ToTitleCase(s.ToLower());
        }
    }
}

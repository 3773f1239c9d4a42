using System.Text.RegularExpressions;

namespace ESTIMATE_SOFTWARE.Class
{
    /// <summary>
    /// Makes a text safe as a file name.
    /// </summary>
    public static class REPLACEPATTERN
    {
        /// <summary>
        /// Replaces every character a file name cannot hold (\ / : * ? " < > | and control
        /// characters) with '-'. Example: "EN/3-13 December 2026" becomes "EN-3-13 December 2026".
        /// The same text always gives the same name, so the PDF can be rebuilt for export, send and
        /// delete.
        /// </summary>
        public static string GetReplaceValue(string value)
        {
            return Regex.Replace(value, "[\\x00-\\x1f\\\\/:*?\"<>|]", "-");
        }
    }
}

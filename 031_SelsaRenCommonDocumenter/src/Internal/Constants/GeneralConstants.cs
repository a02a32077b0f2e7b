/*
 * Shared output strings: placeholders for missing data, a script batch separator, a default font
 * name and an HTML fragment for a centered link.
 */
namespace SelsaRen.Common.Documenter.Internal.Constants
{
    internal static class GeneralConstants
    {
        /// <summary>
        /// A single space, not an empty string.
        /// </summary>
        internal const string BLANK_LINE = " ";
        /// <summary>
        /// Composite format: {0} fills the HREF and {1} the link text, so any literal brace added
        /// here must be doubled.
        /// </summary>
        internal const string BOTTON_CONTENT_STYLE_STRING = "<div align='center'><font face='Segoe UI' size='3'> <A HREF=\"{0}\" align = Center>{1}</A></font></div>";
        internal const string DEFAULT_FONT = "Segoe UI";
        /// <summary>
        /// Ends with a bare \n, not \r\n.
        /// </summary>
        internal const string DELIMITER_GO = "GO\n";
        internal const string NO_RECORDSETS = "No recordsets returned";
        internal const string NOT_AVAILABLE = "N/A";
        internal const string NOT_AVAILABLE_SQL = "NA";
        internal const string UNKNOWN = "Unknown";
    }
}

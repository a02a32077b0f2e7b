/*
 * Holds a fixed list of single-letter standard .NET date and time format specifiers.
 */
namespace SelsaRen.Defrag.UI.Controls
{
    internal static class HelpsArrays
    {
        /// <summary>
        /// Case matters here: "d" gives a short date, while "D" gives a long date.
        /// </summary>
        public static readonly string[] DatesFormats = new string[]
        {
            "f",
            "F",
            "g",
            "G",
            "d",
            "D",
            "R",
            "u",
            "U",
            "y",
            "t",
            "T",
        };
    }
}

/*
 * Pairs a regex pattern with highlight properties whose ForeColor is the given color;
 * SyntaxHighlightService compiles each pattern, finds its matches and tags them with SyntaxColor.
 */
using System.Drawing;
using DevExpress.XtraRichEdit.API.Native;

namespace SelsaRen.Common.UI.Classes.SyntaxHighlight
{
    /// <summary>
    /// Syntax highlight settings container
    /// </summary>
    public class SyntaxHighlightSettings
    {
        public SyntaxHighlightSettings(string regexPattern, Color color)
        {
            RegexPattern = regexPattern;
            SyntaxColor = new SyntaxHighlightProperties
            {
                ForeColor = color
            };
        }

        public SyntaxHighlightSettings()
        {
        }

        public string RegexPattern { get; set; }

        /// <summary>
        /// Get-only, so only the two-argument constructor sets it; otherwise it stays null.
        /// </summary>
        public SyntaxHighlightProperties SyntaxColor { get; }
    }
}

namespace SelsaRen.Common.UI.Classes.SyntaxHighlight
{
    using DevExpress.XtraRichEdit.API.Native;
    using System.Drawing;

    /// <summary>
    /// Represents class that used for defining syntax highlight settings
    /// </summary>
    public class SyntaxHighlightSettings
    {
        /// <summary>
        /// Gets and sets RegexPattern -- Regex pattern for the point
        /// </summary>
        public string RegexPattern { get; set; }

        /// <summary>
        /// Gets SyntaxColor -- Color for givened Regex pattern
        /// </summary>
        public SyntaxHighlightProperties SyntaxColor { get; }

        /// <summary>
        /// Class constructor
        /// </summary>
        /// <param name="regexPattern">Regex pattern</param>
        /// <param name="color">Color of regex match</param>
        public SyntaxHighlightSettings(string regexPattern, Color color)
        {
            this.RegexPattern = regexPattern;
            // Only this constructor sets the colour. Settings from the parameterless constructor
            // have a null SyntaxColor and a null RegexPattern.
            this.SyntaxColor = new SyntaxHighlightProperties
            {
                ForeColor = color
            };
        }

        /// <summary>
        /// Leaves RegexPattern and SyntaxColor null. ParseTokens builds a Regex from the pattern,
        /// so these must be filled in before use.
        /// </summary>
        public SyntaxHighlightSettings()
        {
        }
    }
}

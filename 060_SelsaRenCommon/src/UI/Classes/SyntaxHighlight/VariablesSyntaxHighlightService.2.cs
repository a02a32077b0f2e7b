namespace SelsaRen.Common.UI.Classes.SyntaxHighlight
{
    using DevExpress.XtraRichEdit.API.Native;
    using System.Drawing;

    /// <summary>
    /// Represents class that handle variables syntax highlight
    /// </summary>
    public class VariablesSyntaxHighlightService : SyntaxHighlightService
    {
        #region Fields

        private Color m_variablesColor = Color.FromArgb(77, 130, 184);

        /// <summary>
        /// The lazy quantifier stops at the nearest closing percent, so "%a% and %b%" gives two
        /// matches rather than one spanning both.
        /// </summary>
        private string m_variablesRegexPattern = "%(.*?)%";

        #endregion

        /// <summary>
        /// Constructor of variables syntax highlight service
        /// </summary>
        /// <param name="document">Document object</param>
        public VariablesSyntaxHighlightService(Document document) : base(document)
        {
            // Adding in the constructor puts this rule in the list before any rule a further
            // subclass adds, so later rules can override it where matches overlap.
            m_syntaxHighlightSettings.Add(new SyntaxHighlightSettings(m_variablesRegexPattern, m_variablesColor));
        }
    }
}

using System.Drawing;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.API.Native;

namespace SelsaRen.Common.UI.Classes.SyntaxHighlight
{
    /// <summary>
    /// Syntax highlight service for highlighting text 
    /// between percentage signs.
    /// </summary>
    public class VariablesSyntaxHighlightService : SyntaxHighlightService
    {
        #region Fields

        /// <summary>
        /// Used only as the foreground color of matched variable text.
        /// </summary>
        private Color m_variablesColor = Color.FromArgb(77, 130, 184);
        /// <summary>
        /// The lazy quantifier makes "%a% and %b%" yield two matches rather than one spanning both.
        /// The percent signs are colored with the name.
        /// </summary>
        private string m_variablesRegexPattern = @"%(.*?)%";

        #endregion

        /// <summary>
        /// The base constructor runs first, so the document and skin color are already set when
        /// this setting is added.
        /// </summary>
        public VariablesSyntaxHighlightService(Document document)
            : base(document)
        {
            // Adding syntax settings to highlight variables expression.
            m_syntaxHighlightSettings.Add(new SyntaxHighlightSettings(m_variablesRegexPattern,
                m_variablesColor));
        }
    }
}

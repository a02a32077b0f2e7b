using System.Drawing;
using DevExpress.XtraRichEdit.API.Native;

namespace SelsaRen.Common.UI.Classes.SyntaxHighlight
{
    /// <summary>
    /// Colours a batch script: %variables% (from the base), command keywords, /switches, quoted
    /// strings and REM or :: comments.
    /// </summary>
    public class BatchSyntaxHighlightService : VariablesSyntaxHighlightService
    {
        public BatchSyntaxHighlightService(Document document)
            : base(document)
        {
            m_syntaxHighlightSettings.Add(new SyntaxHighlightSettings(
                @"(?im)^\s*@?\b(echo|set|if|not|errorlevel|exist|goto|call|exit|start|cd|for|in|do)\b",
                IsDarkTheme ? Color.FromArgb(86, 156, 214) : Color.Blue));
            m_syntaxHighlightSettings.Add(new SyntaxHighlightSettings(@"\s/[A-Za-z_]+",
                IsDarkTheme ? Color.FromArgb(189, 99, 197) : Color.Purple));
            m_syntaxHighlightSettings.Add(new SyntaxHighlightSettings("\"[^\"\\r\\n]*\"",
                IsDarkTheme ? Color.FromArgb(214, 157, 133) : Color.Maroon));
            m_syntaxHighlightSettings.Add(new SyntaxHighlightSettings(@"(?im)^\s*(rem\b|::).*$",
                IsDarkTheme ? Color.FromArgb(87, 166, 74) : Color.Green));
        }
    }
}

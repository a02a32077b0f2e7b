using System.Drawing;
using DevExpress.XtraRichEdit.API.Native;

namespace SelsaRen.Common.UI.Classes.SyntaxHighlight
{
    /// <summary>
    /// Colours a PowerShell script: $variables, cmdlets, -parameters, quoted strings and
    /// # comments.
    /// </summary>
    public class PowerShellSyntaxHighlightService : SyntaxHighlightService
    {
        public PowerShellSyntaxHighlightService(Document document)
            : base(document)
        {
            m_syntaxHighlightSettings.Add(new SyntaxHighlightSettings(@"\$[A-Za-z_][A-Za-z0-9_]*",
                Color.FromArgb(77, 130, 184)));
            m_syntaxHighlightSettings.Add(new SyntaxHighlightSettings(@"\b[A-Z][a-z]+-[A-Z][A-Za-z]+\b",
                IsDarkTheme ? Color.FromArgb(86, 156, 214) : Color.Blue));
            m_syntaxHighlightSettings.Add(new SyntaxHighlightSettings(@"\s-[A-Za-z]+\b",
                IsDarkTheme ? Color.FromArgb(189, 99, 197) : Color.Purple));
            m_syntaxHighlightSettings.Add(new SyntaxHighlightSettings("(\"[^\"\\r\\n]*\"|'[^'\\r\\n]*')",
                IsDarkTheme ? Color.FromArgb(214, 157, 133) : Color.Maroon));
            m_syntaxHighlightSettings.Add(new SyntaxHighlightSettings(@"#[^\r\n]*",
                IsDarkTheme ? Color.FromArgb(87, 166, 74) : Color.Green));
        }
    }
}

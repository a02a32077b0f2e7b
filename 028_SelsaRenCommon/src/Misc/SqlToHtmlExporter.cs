/*
 * Turns SQL text into syntax-highlighted HTML, either as a string or as a file. It uses one
 * SyntaxEditor Document per instance, loaded in the constructor with a language definition from an
 * embedded resource. Each export puts the SQL into that shared document and clears it in a finally
 * block. An instance can therefore be reused, but its calls must not overlap.
 */
using System.IO;
using System.Reflection;
using SelsaRen.Common.UI.Forms;
using ActiproSoftware.SyntaxEditor;

namespace SelsaRen.Common.Misc
{
    public class SqlToHtmlExporter
    {
        private readonly Document m_doc;
        private const string DefaultTitle = "SQL script";

        public SqlToHtmlExporter()
        {
            m_doc = new Document();

            // The resource is looked up in the assembly that defines XMLPath, and the name must
            // match the embedded resource exactly.
            using (Stream src = Assembly.GetAssembly(typeof(XMLPath)).GetManifestResourceStream("SelsaRen.Common.UI.Forms.ScriptShower.SQLEditor.xml"))
            {
                m_doc.LoadLanguageFromXml(src, 0);
            }
        }

        public string ExportToString(string sql, HtmlExportType exportType, string title)
        {
            try
            {
                m_doc.Text = sql;
                // A null title falls back to "SQL script", and lines in the output end with CR LF.
                return m_doc.GetTextAsHtml(Convert(exportType), LineTerminator.CarriageReturnLineFeed, title ?? DefaultTitle);
            }
            finally
            {
                m_doc.Text = string.Empty;
            }
        }

        public void SaveToFile(string filePath, string sql, HtmlExportType exportType, string title)
        {
            try
            {
                m_doc.Text = sql;
                m_doc.SaveFileAsHtml(filePath, Convert(exportType), LineTerminator.CarriageReturnLineFeed, title ?? DefaultTitle);
            }
            finally
            {
                m_doc.Text = string.Empty;
            }
        }

        /// <summary>
        /// Maps this program's HtmlExportType to the library's value of the same name; any other
        /// value throws ArgumentException.
        /// </summary>
        private static ActiproSoftware.SyntaxEditor.HtmlExportType Convert(HtmlExportType type)
        {
            switch (type)
            {
                case HtmlExportType.ClassBased: return ActiproSoftware.SyntaxEditor.HtmlExportType.ClassBased;
                case HtmlExportType.Inline: return ActiproSoftware.SyntaxEditor.HtmlExportType.Inline;
                case HtmlExportType.InlineFragment: return ActiproSoftware.SyntaxEditor.HtmlExportType.InlineFragment;
                default: throw new System.ArgumentException();
            }
        }
    }
}

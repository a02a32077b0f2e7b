using System;
using System.IO;
using System.Reflection;
using ActiproSoftware.SyntaxEditor;

namespace SelsaRen.Common.Documenter.CodeHighlighting
{
    /// <summary>
    /// Class used for exporting sql query code to the html file
    /// </summary>
    public class  SqlToHtmlExporter
    {
        /// <summary>
        /// Default title. Used if no title is provided.
        /// </summary>
        private const string DEFAULT_TITLE = "SQL script";
        /// <summary>
        /// Path to the SQLEditor for highlighting
        /// </summary>
        public const string SQLEDITOR_PATH = "SelsaRen.Common.Documenter.CodeHighlighting.SQLEditor.xml";
        /// <summary>
        /// Class used for highlighting sql 
        /// </summary>
        private readonly Document m_doc;

        /// <summary>
        /// Initializes instance of the <see cref="SqlToHtmlExporter"/> class.
        /// </summary>
        public SqlToHtmlExporter()
        {
            m_doc = new Document();
            // The language definition is an embedded resource looked up by SQLEDITOR_PATH.
            // Renaming or moving the XML changes the name it must be found under.
            using (Stream stream = Assembly.GetAssembly(typeof(SqlToHtmlExporter)).GetManifestResourceStream(SQLEDITOR_PATH))
            {
                // A missing resource gives a null stream. No language is loaded then, and no
                // exception is thrown.
                if (stream != null) m_doc.LoadLanguageFromXml(stream, 0);
            }
        }

        /// <summary>
        /// Returns highlighted expression as string
        /// </summary>
        /// <param name="sql">Sql expression</param>
        /// <param name="exportType">Html export type</param>
        /// <param name="title">Preffered title</param>
        /// <returns>Highlighted expression as string</returns>
        public string ExportToString(string sql, HtmlExportType exportType, string title)
        {
            var st = string.Empty;
            try
            {
                // One Document is shared by every call, and each call replaces its text.
                m_doc.Text = sql;
                // A null title falls back to "SQL script", while an empty title is passed on
                // unchanged. Convert runs after the text is set, so on an unsupported type the
                // finally block still clears it.
                st = m_doc.GetTextAsHtml(Convert(exportType), LineTerminator.Html, title ?? DEFAULT_TITLE);
            }
            finally
            {
                // Clearing in finally keeps the last script out of the shared document after both
                // success and failure.
                m_doc.Text = string.Empty;
            }
            return st;
        }

        /// <summary>
        /// Saves a file path
        /// </summary>
        /// <param name="filePath">File path</param>
        /// <param name="sql">Unhighlighted query</param>
        /// <param name="exportType">Type of export</param>
        /// <param name="title">Preffered title</param>
        public void SaveToFile(string filePath, string sql, HtmlExportType exportType, string title)
        {
            try
            {
                m_doc.Text = sql;
                m_doc.SaveFileAsHtml(filePath, Convert(exportType), LineTerminator.Html, title ?? DEFAULT_TITLE);
            }
            finally
            {
                m_doc.Text = string.Empty;
            }
        }

        /// <summary>
        /// Converts html export type
        /// </summary>
        /// <param name="type">Preffered type of conversion</param>
        /// <returns>Type of conversion</returns>
        private static HtmlExportType Convert(HtmlExportType type)
        {
            // Only these three types are accepted, each mapped to itself. Any other value throws
            // ArgumentException.
            switch (type)
            {
                case HtmlExportType.InlineStyles:
                    return HtmlExportType.InlineStyles;

                case HtmlExportType.TableLayout:
                    return HtmlExportType.TableLayout;

                case HtmlExportType.Css:
                    return HtmlExportType.Css;

                default:
                    throw new ArgumentException();
            }
        }
    }
}

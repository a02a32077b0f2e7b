/*
 * Static helpers shared by the documenter's windows and its console mode. They cover recent-file
 * bookkeeping, folder and file dialogs that remember the last used directory, colour and XML
 * formatting, HTML and control-character escaping, listing databases and servers from the data
 * sources, and crash reporting. Several helpers rely on shared static state. Parent is the owner
 * that HandleException marshals onto the UI thread, and GetOutputPath hands it to the save dialog.
 * GuiMode decides whether a crash also goes to a log file and standard error.
 * DataSourceManager.Instance and DocAppOptions.Instance supply the sources and the persisted
 * options these helpers read and change.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Windows.Forms;
using System.Globalization;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms.VisualStyles;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using System.Linq;

using SelsaRen.Common.Documenter.Classes.DataSources;
using SelsaRen.Common.Documenter.Classes.Objects;
using SelsaRen.Common.Documenter.Forms;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Documenter.Classes.Console;
using SelsaRen.Common.Documenter.Controls.Classes;
using SelsaRen.Common.Documenter.Properties;
using SelsaRen.Common.Parsing;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Common.Installation;
using SelsaRen.Common.Logging;
using SelsaRen.Common.MsSQL.Db;
using SelsaRen.Common.MsSQL.Utility;
using SelsaRen.Common.ERModeler;
using SelsaRen.Common.ExtendedPropertyEditor;
using SelsaRen.Common.MsSQL.Grant;
using SelsaRen.Common.MsSQL.Grant.Classes;
using SelsaRen.Common.MsSQL.UI;
using SelsaRen.Common.Misc;

namespace SelsaRen.Common.Documenter.Classes
{
    public static class DocCommon
    {
        #region Constants

        public const int MAX_PACKAGES_COUNT = 100;
        /// <summary>
        /// Name os ICON resources
        /// </summary>
        public const string ICON_PRODUCT_RESOURCE = "SelsaRen.Common.Documenter.Resources.Doc.ico";

        /// <summary>
        /// Name os BMP resources
        /// </summary>
        public const string BMP_PRODUCT_RESOURCE = "SelsaRen.Common.Documenter.Properties.selsaren_doc_product.gif";

        /// <summary>
        /// Name os ABOUT BMP resources
        /// </summary>
        public const string BMP_ABOUT_PRODUCT_RESOURCE = "SelsaRen.Common.Documenter.Properties.doc_b.bmp";

        public const string HELP_FILE = "SelsaRenDoc.chm";
        public const string PRODUCT_NAME = "SelsaRen Doc";
        public const string SUPPORT_REFERENCE = "http://forum.example/forum_topics.asp?FID=21";

        /// <summary>
        /// Object-count threshold used by OpenExtendedProperties. Above it, the user must confirm
        /// before the editor opens.
        /// </summary>
        public const int REAL_DATABASE_OBJECT_COUNT_MARGIN = 20000;
        public const int REAL_DATABASE_OBJECT_COUNT_MARGIN_DOCX = 5000;
        /// <summary>
        /// Has the same signature as HandleException, so that method can be passed to
        /// Control.Invoke and re-run on the UI thread.
        /// </summary>
        private delegate void Handle(Exception ex, string options, string collation);
        /// <summary>
        /// Defaults to true. When set to false, HandleException also writes the message to a log
        /// file and to standard error.
        /// </summary>
        public static bool GuiMode { get; set; } = true;
        private const int MINOR_VERSION = 0;

        /// <summary>
        /// HtmlEncode and HtmlDecode both use these entity constants, so the two methods stay
        /// symmetric for the characters listed here.
        /// </summary>
        private const string HTML_LEFT = "&lt;";
        private const string HTML_RIGHT = "&gt;";
        private const string HTML_AMP = "&amp;";
        private const string HTML_QUOTE = "&quot;";
        private const string HTML_SINGLE_QUOTE = "&#39;";
        private const string HTML_SPACE = " ";
        /// <summary>
        /// A tab is encoded as three non-breaking spaces. HtmlDecode turns back into a tab only an
        /// exact run of three.
        /// </summary>
        private const string HTML_TAB = "&nbsp;&nbsp;&nbsp;";
        private const string HTML_COPYRIGHT = "&copy;";
        public const string HTML_END_OF_LINE = "<br>";

        /// <summary>
        /// The REPLACE_ tokens are what ReplaceCrLf writes in place of carriage return, line feed
        /// and tab.
        /// </summary>
        private const string CS_CRLF = "\r\n";
        private const string CS_TAB = "\t";
        private const string REPLACE_CARRIAGE_RETURN = "{CR}";
        private const string REPLACE_LINE_FEED = "{LF}";
        private const string REPLACE_TAB = "{TAB}";

        #endregion

        #region Properties

        public static DocConsole AppConsole { get; set; }
        /// <summary>
        /// If this is a Control, HandleException uses it to detect and switch off worker threads.
        /// GetOutputPath passes it as the owner of the save dialog.
        /// </summary>
        public static IWin32Window Parent { get; set; }
        public static bool IsDiffSnapshot { get; set; }

        #endregion

        #region Functions

        /// <summary>
        /// The file always becomes LastProject. The list is trimmed only when AddRecentFiles
        /// reports a change, and trimming removes from the end. For example, with a maximum of 5
        /// and 7 entries, indices 6 and then 5 are removed.
        /// </summary>
        public static void AddToRecentList(string fileName)
        {
            DocAppOptions.Instance.LastProject = fileName;
            if (DocAppOptions.Instance.AddRecentFiles(fileName) == false)
                return;
            while (DocAppOptions.Instance.RecentFiles.Count > DocAppOptions.Instance.MaximumRecentFiles)
                DocAppOptions.Instance.RecentFiles.RemoveAt(DocAppOptions.Instance.RecentFiles.Count - 1);
        }

        /// <summary>
        /// Help user to select output folder
        /// </summary>
        /// <returns>True if folder was selected, false if was not</returns>
        public static bool AskUserForHtmlDir(ref string outputDir)
        {
            // The dialog opens at the caller's current directory, and the caller's value is kept
            // if the user cancels.
            FolderBrowserDialog dlg = new FolderBrowserDialog
                {
                    SelectedPath = outputDir,
                    ShowNewFolderButton = true
                };

            if (dlg.ShowDialog() == DialogResult.Cancel)
                return false;

            outputDir = dlg.SelectedPath;
            // Trailing backslashes are stripped, so "C:\Out\" becomes "C:\Out". A drive root such
            // as "C:\" becomes "C:".
            while (outputDir.EndsWith(@"\",StringComparison.CurrentCulture))
                outputDir = outputDir.Substring(0, outputDir.Length - 1);

            // Saving the choice here lets later file dialogs start in the same folder.
            DocFileSystem.LastUsedDirectory = outputDir;
            return true;
        }
        public static Color ColorFromHex(string c)
        {
            // ColorTranslator.FromHtml accepts "#RRGGBB" strings as well as named HTML colours.
            return ColorTranslator.FromHtml(c);
        }

        public static string ColorToHex(Color c)
        {
            // Alpha is dropped and each channel is written as two upper-case hex digits. For
            // example, R=10, G=200, B=255 gives "#0AC8FF".
            return "#" + c.R.ToString("X2") + c.G.ToString("X2") + c.B.ToString("X2");
        }

        /// <summary>
        /// Returns the text between the end of the first marker and the start of the second marker,
        /// using a culture-aware, case-insensitive search. For content "&lt;a&gt;BODY&lt;/a&gt;"
        /// with markers "&lt;a&gt;" and "&lt;/a&gt;", firstStart is 0+3=3 and secondStart is 7, so
        /// the result is Substring(3,4)="BODY". An empty first marker means "from the start". An
        /// empty or missing second marker means "to the end".
        /// </summary>
        public static string DivideTemplate(string content, string first, string second)
        {
            int firstStart;
            if (string.IsNullOrEmpty(first))
            {
                firstStart = 0;
            }
            else
            {
                firstStart = content.IndexOf(first, StringComparison.CurrentCultureIgnoreCase);
                // When the first marker is not found, firstStart stays at -1. With a negative
                // start, Substring throws ArgumentOutOfRangeException.
                if (firstStart != -1)
                    firstStart += first.Length;
            }

            int secondStart = string.IsNullOrEmpty(second) ? content.Length : content.IndexOf(second, StringComparison.CurrentCultureIgnoreCase);
            if (secondStart == -1)
                secondStart = content.Length;
            // If the second marker starts before the first marker ends, the span is taken the
            // other way round. For content "XBA" with first "A" and second "B", firstStart is 3
            // and secondStart is 1, so the result is "BA".
            if (secondStart <= firstStart)
                return content.Substring(secondStart, firstStart - secondStart);

            return content.Substring(firstStart, secondStart - firstStart);
        }

        /// <summary>
        /// Returns the first and last connected server names
        /// </summary>
        public static string FirstLastServerNames()
        {
            // Uses only connected sources, in manager order. No servers gives "". One server gives
            // its name. Two give "A, B". Three or more give the first and last, so [A,B,C] becomes
            // "A - C".
            var result = string.Empty;
            var servers = GetAllServers();
            if (servers.Count > 0)
            {
                if (servers.Count == 1)
                    result = servers[0];
                if (servers.Count == 2)
                    result = string.Format(CultureInfo.InvariantCulture, "{0}, {1}", servers[0], servers[1]);
                if (servers.Count > 2)
                    result = string.Format(CultureInfo.InvariantCulture, "{0} - {1}", servers[0], servers[servers.Count - 1]);
            }
            return result;
        }

        public static string FormatXml(string rawXml)
        {
            var builder = new StringBuilder();
            // XElement.Parse throws XmlException on malformed input. Any declaration in the input
            // is not reproduced, because OmitXmlDeclaration is set.
            var element = XElement.Parse(rawXml);
            // Output uses two-space indentation and CRLF line breaks. NewLineHandling.Replace also
            // converts line breaks inside text content to CRLF.
            var settings = new XmlWriterSettings()
            {
                Indent = true, 
                IndentChars = "  ", 
                NewLineChars = CS_CRLF,
                NewLineHandling = NewLineHandling.Replace,
                OmitXmlDeclaration=true
            };
            using (var writer = XmlWriter.Create(builder, settings))
            {
                element.Save(writer);
            }
            return builder.ToString();
        }

        public static string FormatXmlOption(string key, string value)
        {
            // Key and value both pass through StrUtils.XmlEncode before being placed inside the
            // double-quoted attributes. FormatXmlOptions builds the same shape with an Options
            // element.
            return string.Format(CultureInfo.InvariantCulture, @"<Option id=""{0}"" val=""{1}"" />", StrUtils.XmlEncode(key), StrUtils.XmlEncode(value));
        }

        public static string FormatXmlOptions(string key, string value)
        {
            return string.Format(CultureInfo.InvariantCulture, @"<Options id=""{0}"" val=""{1}"" />", StrUtils.XmlEncode(key), StrUtils.XmlEncode(value));
        }

        /// <summary>
        /// Walks the control tree depth first in pre-order, without recursion, and yields lazily.
        /// The walk keeps the current collection and an index into it. It descends whenever the
        /// yielded control has children, and climbs through Parent when the last index is reached.
        /// It stops only when climbing arrives back at baseCollection.
        /// </summary>
        public static IEnumerable<Control> GetAllControls(
          Control.ControlCollection baseCollection)
        {
            Control.ControlCollection currentCollection = baseCollection;
            int i = 0;
            bool repeat = true;
            while (repeat)
            {
                // An empty baseCollection makes this indexer throw ArgumentOutOfRangeException on
                // the first MoveNext.
                Control currentControl = currentCollection[i];
                yield return currentControl;
                if (currentControl.Controls.Count > 0)
                {
                    currentCollection = currentControl.Controls;
                    i = 0;
                    continue;
                }
                // The loop keeps climbing while each ancestor is also the last in its own
                // collection. i is then set to that ancestor's index, so the i++ below moves to
                // the ancestor's next sibling.
                while (i == currentCollection.Count - 1)
                {
                    if (currentCollection == baseCollection) { repeat = false; break; }
                    currentCollection = currentControl.Parent.Parent.Controls;
                    currentControl = currentControl.Parent;
                    i = currentCollection.IndexOf(currentControl);
                }
                i++;
            }
        }

        /// <summary>
        /// Collects unique database names from every data source, connected or not.
        /// StringCollection.Contains is case-sensitive, so "Sales" and "sales" are both kept.
        /// </summary>
        public static StringCollection GetAllDbs()
        {
            StringCollection result = new StringCollection();
            foreach (var source in DataSourceManager.Instance.DataSources)
            {
                if (source.SourceType == SourceType.Package)
                {
                    foreach (DatabaseEntity db in source.Selection.ItemsForAnalyze)
                    {
                        // Package sources hold file names, so only the name without its extension
                        // is used, which lets it match names from live servers.
                        string name =SqlObjectUtil.ExtractFileNameWithoutExt(db.Name);
                        if (result.Contains(name) == false)
                                result.Add(name);
                    }
                }
                else
                {
                    foreach (DatabaseEntity db in source.Selection.ItemsForAnalyze)
                        if (result.Contains(db.Name) == false)
                            result.Add(db.Name);
                }
            }
            return result;
        }

        /// <summary>
        /// Only connected sources count. The list keeps manager order and does not remove duplicate
        /// names.
        /// </summary>
        public static List<string> GetAllServers()
        {
            List<string> result = new List<string>();
            foreach (DataSource source in DataSourceManager.Instance.DataSources)
            {
                if (source.Connected == false)
                    continue;
                
                result.Add(source.Name);
            }

            return result;
        }

        public static bool GetOutputPath(ref string outputDir, ref string filePath, OutputFormatEnum format)
        {
            try
            {
                string extension = string.Empty;
                // Formats other than the four listed leave the filter empty.
                switch (format)
                {
                    case OutputFormatEnum.Chm:
                        extension = "CHM documentation files(*.chm)|*.chm";
                        break;
                    case OutputFormatEnum.Doc:
                        extension = "Word documentation files (*.doc)|*.doc";
                        break;
                    case OutputFormatEnum.Docx:
                        extension = "Word documentation files (*.docx)|*.docx";
                        break;
                    case OutputFormatEnum.Pdf:
                        extension = "Portable document format (*.pdf)|*.pdf";
                        break;
                }

                string fileName = DialogHelper.ShowSaveFileDialog(
                    Parent,
                    GuiStrings.SaveAs,
                    extension,
                    filePath,
                    outputDir);

                // On cancel, both ref parameters keep their incoming values.
                if (string.IsNullOrEmpty(fileName))
                    return false;

                filePath = fileName;
                // The output folder is derived from the chosen file, so "C:\Docs\db.pdf" gives
                // "C:\Docs".
                outputDir = System.IO.Path.GetDirectoryName(filePath);

                DocFileSystem.LastUsedDirectory = outputDir;
            }
            catch (Exception ex)
            {
                StatusReporting.ShowMessage(ex.Message, MessageType.Warning);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Keeps everything up to and including the last backslash, so "C:\Proj\a.xml" becomes
        /// "C:\Proj\". A path with no backslash returns "". Only '\' is treated as a separator.
        /// </summary>
        public static string GetProjectPath(string path)
        {
            var folders = path.Split('\\');

            path = string.Empty;

            for (int i = 0; i < folders.Length - 1; i++)
            {
                path += folders[i];
                path += @"\";
            }

            return path;
        }

        public static SqlEdition GetSqlEdition(DocConnectionInfo docConnectionInfo)
        {
            var result = SqlEdition.Express;
            // The cast happens before the try block. A connection info that is not
            // MsSQLConnectionInfo therefore throws InvalidCastException to the caller, instead of
            // falling back to Express.
            var editionQuery = new MsSQLConnection((MsSQLConnectionInfo)docConnectionInfo);
            try
            {
                editionQuery.Connection.ConnectionString = editionQuery.DatabaseInfo .ConnectionString;
                editionQuery.Connection.Open();
                result = Objects.Instance.GetServerEdition(editionQuery);
            }
            catch  { }
            finally
            {
                // The connection is closed on every path, including the failure paths.
                editionQuery.Connection.Close();
            }
            return result;
        }

        public static void HandleException(Exception ex, string options, string collation)
        {
            var control = Parent as System.Windows.Forms.Control;
            // Calls from a worker thread are re-run synchronously on the UI thread through the
            // Handle delegate. They then return, so the exception is logged and reported exactly
            // once.
            if (control != null && control.InvokeRequired)
            {
                control.Invoke(new Handle(HandleException), ex, options, collation);
                return;
            }

            Logger.Exception(ex);

            if (options == null)
                options = string.Empty;

            // The current application options are appended to whatever option text the caller
            // supplied.
            options += DocAppOptions.Xml;

            if (GuiMode)
            {
                ErrorHandlingSupport.HandleCrash(DocCommon.Parent, ex, true);
            }
            else
            {
                ErrorHandlingSupport.HandleCrash(DocCommon.Parent, ex, true);
                // File.WriteAllText overwrites the log on each crash and writes UTF-16. The path
                // is relative, so the file lands in the process's current directory.
                File.WriteAllText(GetErrorLogFileName(), ex.Message, Encoding.Unicode);
                // The resource text has {newline} expanded first and is then used as a composite
                // format string, with ex.Message as argument 0.
                System.Console.Error.WriteLine(DocCommon.UpdateStrings(strings.ExceptionOccured), ex.Message);
                System.Console.Error.Flush();
            }
        }

        /// <summary>
        /// Decodes an HTML-encoded string and returns the decoded string.
        /// </summary>
        /// <param name="value">The HTML string to decode.</param>
        /// <returns>The decoded text.</returns>
        public static string HtmlDecode(string value)
        {
            // The replacement order matters. "&amp;" is decoded first, so an encoded entity such
            // as "&amp;lt;" becomes "&lt;" and then "<". That is two levels of decoding, not one,
            // and any change to the order changes the result for such input.
            StringBuilder bastr = new StringBuilder(value);
            bastr.Replace(HTML_AMP, "&");
            bastr.Replace(HTML_QUOTE, "\"");
            bastr.Replace(HTML_LEFT, "<");
            bastr.Replace(HTML_RIGHT, ">");
            bastr.Replace(HTML_SINGLE_QUOTE, "'");
            // StringBuilder.Replace matches ordinally, so only the exact lowercase "<br>" becomes
            // CRLF. Variants such as "<br/>" or "<BR>" are left as they are.
            bastr.Replace(HTML_END_OF_LINE, CS_CRLF);
            // Only a run of exactly three "&nbsp;" becomes one tab. Leftover single "&nbsp;"
            // entities stay as they are.
            bastr.Replace(HTML_TAB, "\t");
            bastr.Replace(HTML_SPACE, " ");
            bastr.Replace(HTML_COPYRIGHT, "©");
            return bastr.ToString();
        }

        /// <summary>
        /// Encodes a string to be displayed in a browser.
        /// </summary>
        /// <param name="input">The text string to encode.</param>
        /// <returns>An HTML-encoded text string.</returns>
        public static string HtmlEncode(string input)
        {
            // Works in a single pass with one output token per character or CRLF pair. For
            // example, "a<b\r\nc" becomes "a&lt;b<br>c". A null input throws when its Length is
            // read.
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < input.Length; i++)
            {
                char ch = input[i];
                switch (ch)
                {
                    case '&':
                        sb.Append(HTML_AMP);
                        break;
                    case '\"':
                        sb.Append(HTML_QUOTE);
                        break;
                    case '<':
                        sb.Append(HTML_LEFT);
                        break;
                    case '>':
                        sb.Append(HTML_RIGHT);
                        break;
                    case '\'':
                        sb.Append(HTML_SINGLE_QUOTE);
                        break;
                    case '\r':
                        // Skip the \n that follows \r so that only one <br> tag is added.
                        if (((i + 1) < input.Length) && (input[i + 1] == '\n'))
                        {
                            i++;
                        }
                        sb.Append(HTML_END_OF_LINE);
                        break;
                    // A lone line feed also becomes one <br>. After HtmlDecode it comes back as
                    // CRLF, so line endings are normalised on a round trip.
                    case '\n':
                        sb.Append(HTML_END_OF_LINE);
                        break;
                    // Tabs encode as three non-breaking spaces, which HtmlDecode turns back into a
                    // single tab.
                    case '\t':
                        sb.Append(HTML_TAB);
                        break;
                    case ' ':
                        sb.Append(HTML_SPACE);
                        break;
                    case '©':
                        sb.Append(HTML_COPYRIGHT);
                        break;
                    default:
                        sb.Append(input[i]);
                        break;
                }
            }

            return sb.ToString();
        }

        public static bool IsSQL2005(MsSQLConnection db)
        {
            // Open-ended comparison, so any DBVersion of 90 or above counts.
            return db.DBVersion >= 90;
        }

        public static bool IsSQL2k(MsSQLConnection db)
        {
            // Matches only DBVersion values from 80 up to 89.
            return ( db.DBVersion >= 80 && db.DBVersion < 90 );
        }

        public static void OpenExtendedProperties(MsSQLConnectionInfo dbInfo, DocProject currentProject, Form parent)
        {
            // The engine info is copied into the options before the object-count check. A
            // cancelled confirmation therefore still changes the in-memory options, but those
            // changes are not saved by this method.
            DocAppOptions.Instance.LastUsedExtPropDbEngine.CopyFrom(dbInfo);
            // With no project open, the editor uses the "MS_Description" property name. Otherwise
            // it uses the name configured in the project's database options.
            var extendedPropertyName = currentProject == null ? "MS_Description" : currentProject.Options.DbOptions.ExtPropName;
            var confirmResult = DialogResult.OK;
            if (Objects.Utilities.GetTotalObjectsCount(dbInfo, false) > REAL_DATABASE_OBJECT_COUNT_MARGIN) {
                confirmResult = MetroMessage.Warning(parent, string.Format(System.Globalization.CultureInfo.CurrentCulture, GuiStrings.ExtPropEditorObjectsCountTooLarge, REAL_DATABASE_OBJECT_COUNT_MARGIN), MessageBoxButtons.OKCancel);
            }

            // Cancelling the large-database warning returns before the editor is created.
            if (confirmResult != DialogResult.OK) { return; }
            var form = new ExtendedPropertiesEditorForm(parent, new SelsaRen.Common.Db.CurrentSession(dbInfo.ServerName, dbInfo.DatabaseName, dbInfo.TrustedConnection, dbInfo.Login, dbInfo.Password), extendedPropertyName, true);
            form.ShowDialog();
            // Options are saved only after the modal editor has closed.
            DocAppOptions.Save();
        }

        /// <summary>
        /// Takes string with CR,LF and TAB characters and makes them replace with text values.
        /// </summary>
        /// <param name="input">A task to parse for CR,LF and TAB.</param>
        /// <returns>A string in which characters are replaced by text values.</returns>
        public static string ReplaceCrLf(string input)
        {
            // Each character is mapped on its own, so "\r\n" becomes "{CR}{LF}" and "a\tb" becomes
            // "a{TAB}b". Other characters, including braces, are copied unchanged.
            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < input.Length; i++)
            {
                char ch = input[i];
                switch (ch)
                {
                    case '\r':
                        sb.Append(REPLACE_CARRIAGE_RETURN);
                        break;
                    case '\n':
                        sb.Append(REPLACE_LINE_FEED);
                        break;
                    case '\t':
                        sb.Append(REPLACE_TAB);
                        break;
                    default:
                        sb.Append(input[i]);
                        break;
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Serializes an Object instance to an XML document.
        /// </summary>
        /// <param name="value">Instance of the class to be serialized.</param>
        /// <returns><see cref="XmlDocument"/> object that represents the serialized instance.</returns>
        public static XmlDocument SerializeObjectToXml(Object value)
        {
            XmlDocument xmlDoc = new XmlDocument();
            // The serializer is built for the runtime type of the value, so derived-class members
            // are included. A null value throws at GetType.
            XmlSerializer xmlSer = new XmlSerializer(value.GetType());
            MemoryStream memoryStream = new MemoryStream();

            try
            {
                xmlSer.Serialize(memoryStream, value);
                // Serialize leaves the stream positioned at its end. Rewinding lets Load read the
                // document from the start.
                memoryStream.Position = 0;
                xmlDoc.Load(memoryStream);
            }
            finally
            {
                memoryStream.Close();
                memoryStream.Dispose();
            }

            return xmlDoc;
        }

        /// <summary>
        /// Serializes an Object instance to an XML string.
        /// </summary>
        /// <param name="value">Instance of the class to be serialized.</param>
        /// <returns><see cref="string"/> object that represents the serialized instance.</returns>
        public static string SerializeObjectToXmlString(Object value)
        {
            // Returns only the root's inner XML, so the root element's own tag and attributes are
            // dropped. For example, a type with one int property A set to 1 gives "<A>1</A>".
            return SerializeObjectToXml(value).DocumentElement.InnerXml;
        }
        public static void ShowExtendedMessageBoxRelatedException(Exception exception, IWin32Window owner)
        {

            // The exception is always logged, even when no dialog follows.
            Logger.Exception(exception);

            using (var emb = new ExtendedMessageBox {  })
            {
                StringBuilder extendedMessageBuilder = new StringBuilder();
                emb.Links.Clear();

                // Only OutOfMemoryException produces a message. For any other exception type the
                // builder stays empty and the method returns below without showing anything.
                if (exception is OutOfMemoryException)
                {
                    extendedMessageBuilder.AppendLine("SelsaRen Doc wasn't able to process this database since the system ran out of available memory.");
                    extendedMessageBuilder.AppendLine();
                    extendedMessageBuilder.Append("Please filter your database objects to document a smaller set and/or contact ");
                    // The link is registered by character offset and length within the message.
                    // The length is computed after the link text is appended, so exactly that text
                    // becomes clickable.
                    int start = extendedMessageBuilder.Length;
                    extendedMessageBuilder.Append("support@vendor.example");
                    emb.Links.Add(start, extendedMessageBuilder.Length - start, @"mailto:support@vendor.example");
                    extendedMessageBuilder.Append(" for more help with this issue.");
                }
                
                if (extendedMessageBuilder.Length == 0)
                    return;

                emb.Message = extendedMessageBuilder.ToString();
                emb.SetMessageIcon(MessageBoxIcon.Exclamation);

                if (owner != null)
                {
                    emb.ShowDialog();
                }
                else
                {
                    emb.ShowDialog();
                }
            }
        }

        public static Tuple<bool, string[]> ShowOpenFileDialogMultiselect(string dialogTitle = null, string initialDir = null, string fileName = null,
            string fileExtensionWithoutDot = null, string fileFilter = null)
        {
            var title = dialogTitle ?? "Open files";
                // A null initialDir falls back to the last used directory. If that is still null
                // or empty, DefaultOutput is used, and an explicitly empty initialDir also ends up
                // there.
                var initialDirectory = initialDir ?? Classes.DocFileSystem.LastUsedDirectory;
                if (string.IsNullOrEmpty(initialDirectory))
                    initialDirectory = Classes.DocFileSystem.DefaultOutput;
                var initialFileName = fileName ?? string.Empty;
                // A bare extension such as "xml" becomes ".xml", as DefaultExt is given it here.
                var initialExtension = !string.IsNullOrEmpty(fileExtensionWithoutDot) ? "." + fileExtensionWithoutDot : string.Empty;
                var initialFilter = fileFilter ?? "All files(*.*)|*.*";

                using (var dlg = new OpenFileDialog())
                {
                    dlg.Title = title;
                    dlg.InitialDirectory = initialDirectory;
                    dlg.DefaultExt = initialExtension;
                    dlg.FileName = initialFileName;
                    dlg.Filter = initialFilter;
                    dlg.FilterIndex = 1;
                    dlg.Multiselect = true;

                    // Cancel yields false with an empty array rather than null. Unlike
                    // AskUserForHtmlDir and GetOutputPath, this method does not update
                    // LastUsedDirectory.
                    return dlg.ShowDialog() == DialogResult.OK ? Tuple.New(true, dlg.FileNames) : Tuple.New(false, new string[] { });
                }
        }
        /// <summary>
        /// Updates string with replaced embedded strings marked with '{...}' syntax.
        /// </summary>
        /// <param name="value">String to be checked.</param>
        /// <returns>Returns the string with embedded strings replaced.</returns>
        public static string UpdateStrings(string value)
        {
            // Only the exact token "{newline}" is replaced, using an ordinal, case-sensitive
            // match. Any other brace token passes through unchanged.
            return value.Replace("{newline}", System.Environment.NewLine);
        }
        #endregion


        #region Private Functions

        /// <summary>
        /// The file name is fixed, and the ".\" prefix makes the path resolve against the process's
        /// current working directory.
        /// </summary>
        private static string GetErrorLogFileName()
        {
            const string ERROR_LOG_FILE = @"SelsaRenDoc_2019.log";
            return $@".\{ERROR_LOG_FILE}";
            
        }

        #endregion
    }
}

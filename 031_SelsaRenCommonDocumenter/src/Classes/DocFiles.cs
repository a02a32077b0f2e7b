/*
 * Lays out, fills and cleans up a temporary HTML documentation tree built from template files in
 * the Templates folder beside the executable. InitOutputDirectory runs first: it fixes ResultPath
 * and the per-service root folders, deletes and rebuilds the tree, copies style sheet, scripts and
 * icons, and stores rendered header and footer HTML in the options. A service Init method then
 * sets the shared service-type and service folder names, and a database, snapshot or package Init
 * method sets DbDirName; the path and URL helpers join these into paths relative to ResultPath.
 * WriteResultFile fills page placeholders and writes under ResultPath, while static helpers encode
 * names, expand templates and check path lengths.
 */
using SelsaRen.Common.Assemblies;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Documenter.Intefaces;
using SelsaRen.Common.Documenter.Properties;
using SelsaRen.Common.Logging;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Encoding = System.Text.Encoding;

namespace SelsaRen.Common.Documenter.Classes
{
    /// <summary>
    ///     Defines temporary folders and files, which can be used later in main output generator
    /// </summary>
    public class DocFiles
    {
        #region Constants

        /// <summary>
        /// Font family names and CSS keyword values that GetFontString and GetCustomTextContent put
        /// into the generated inline style block; the HEADER and FOOTER values become the suffix of
        /// the CSS class text-output-header or text-output-footer.
        /// </summary>
        private const string ARIAL = "Arial";
        private const string ARIAL_BLACK = "Arial Black";
        private const string ARIAL_NARROW = "Arial Narrow";
        private const string BOLD = "bold";
        private const string COURIER = "Courier";
        private const string FOOTER = "footer";
        private const string HEADER = "header";
        /// <summary>
        /// Format for the src attribute, appended directly after the opening of the logo img tag;
        /// the leading space keeps the class and src attributes apart, and the single quotes match
        /// the quoting used in the surrounding markup.
        /// </summary>
        private const string IMAGE_SOURCE_ELEMENT = " src='{0}'";
        private const string ITALIC = "italic";
        private const string NONE = "none";
        private const string NORMAL = "normal";
        private const string SEGOE_UI = "Segoe UI";
        private const string TAHOMA = "Tahoma";
        private const string TIMES_NEW_ROMAN = "Times New Roman";
        private const string UNDERLINE = "underline";

        #endregion

        #region Fields
        /// <summary>
        /// Copyright text content
        /// </summary>
        private string m_copyright = string.Empty;

        /// <summary>
        ///     Current server directory name
        /// </summary>
        private string m_currentServiceDirName = string.Empty;

        /// <summary>
        ///     Directory for DB engine
        /// </summary>
        private string m_dbEngineDirecory = string.Empty;

        /// <summary>
        /// Date text fixed once in the constructor, so every page this instance writes shows the
        /// same {date} value, however long generation takes.
        /// </summary>
        private readonly string m_date;

        /// <summary>
        ///     Directory for DB snapshot
        /// </summary>
        private string m_dbSnapshotDirectory = string.Empty;

        /// <summary>
        /// Options of the current project: WriteResultFile reads author, top and bottom content
        /// from it, InitOutputDirectory writes rendered header and footer HTML back into it, and
        /// ReadTemplateFile and ApplyOptionCopyCss test it for null before reading style settings.
        /// </summary>
        private readonly DocOptions m_options;

        /// <summary>
        ///     Glossary folder
        /// </summary>
        private string m_glossaryDir = string.Empty;

        /// <summary>
        ///     Directory for package files which are not serialized in msdb or SSIS Catalog
        /// </summary>
        private string m_packageFilesDirecory = string.Empty;

        /// <summary>
        ///     Result database path
        /// </summary>
        private string m_resultDbPath = string.Empty;

        /// <summary>
        ///     Result service path
        /// </summary>
        private string m_resultServicePath = string.Empty;

        /// <summary>
        ///     Directory for SQL Server
        /// </summary>
        private string m_serverDirectory = string.Empty;

        /// <summary>
        ///     Service type directory
        /// </summary>
        private string m_serviceTypeDirectory = "DbEngine";

        /// <summary>
        /// Time text taken with the current culture's short time pattern at construction; the
        /// instance GetTopBottomContent puts it in place of {time} on every page this instance
        /// writes.
        /// </summary>
        private readonly string m_time;

        /// <summary>
        ///     Directory for SQL objects / classes
        /// </summary>
        private string m_sqlPaksDirecory = string.Empty;

        /// <summary>
        ///     Directory for SSAS
        /// </summary>
        private string m_ssasDirectory = string.Empty;

        /// <summary>
        ///     Directory for SSDB
        /// </summary>
        private string m_ssisDbCatalogDirecory = string.Empty;

        /// <summary>
        ///     Directory of all SSIS
        /// </summary>
        private string m_ssisDirecory = string.Empty;

        /// <summary>
        ///     Directory for SSRS
        /// </summary>
        private string m_ssrsDirectory = string.Empty;

        /// <summary>
        ///     Directory for TABLEAU
        /// </summary>
        private string m_tableauDirectory = string.Empty;

        /// <summary>
        ///     Template path
        /// </summary>
        private string m_templatePath = string.Empty;
        #endregion

        #region Properties
        /// <summary>
        ///     Current database directory name
        /// </summary>
        public string DbDirName { get; private set; } = string.Empty;

        /// <summary>
        ///     Fixed Encoding.Unicode to prevent help2 format error.
        /// </summary>
        public Encoding Help2Encoding { get; set; } = Encoding.Unicode;

        /// <summary>
        ///     Result path
        /// </summary>
        public string ResultPath { get; private set; } = string.Empty;
        #endregion

        #region Constructor

        /// <summary>
        ///     Creates new instance of DocFiles class
        /// </summary>
        /// <param name="options">Options</param>
        public DocFiles(DocOptions options)
        {
            // Stored as given; ReadTemplateFile and ApplyOptionCopyCss fall back to defaults when
            // it is null, while WriteResultFile and UpdateTopBottomContent read it directly.
            m_options = options;
            // The date is formatted by the application-wide options, so pages follow the date
            // style configured there; the time below uses the culture's short pattern instead.
            m_date = DocAppOptions.Instance.FormatDate(DateTime.Now);
            m_time = DateTime.Now.ToShortTimeString();
            // Every template read, style sheet, script and icon copy resolves against this
            // Templates folder next to the executable, and each Init method reports an error and
            // returns false when the folder is absent.
            m_templatePath = Path.Combine(Application.StartupPath, "Templates");
        }

        #endregion

        /// <summary>
        /// chm path
        /// </summary>
        public string ChmPath => ResultPath + @"\apexdoc.chm";

        /// <summary>
        /// The default System.Text.Encoding for the current system's ANSI code page
        /// </summary>
        public static Encoding DefaultEncoding => Encoding.Default;

        /// <summary>
        /// help2 path
        /// </summary>
        public string Help2Path => ResultPath + @"\apexdoc.HxS";

        #region Methods
        /// <summary>
        ///     Deletes intermediary files and directories
        /// </summary>
        /// <returns>true if successful, false otherwise</returns>
        public bool ApplyOptionDeleteIntermediaryFiles()
        {
            // Nothing to do counts as success: when the option to delete intermediary files is
            // off, or the tree is already gone, true comes back without touching the disk.
            if (!DocAppOptions.Instance.DeleteIntermediaryFiles || !Directory.Exists(ResultPath)) return true;
            try
            {
                // A full garbage collection runs before the recursive delete of the whole
                // ResultPath tree, which removes every service folder, page and copied asset in
                // one call.
                GC.Collect();
                Directory.Delete(ResultPath, true);
            }
            catch
            {
                // The exception is discarded and not reported, so callers learn only that cleanup
                // failed, not why; a recursive delete that fails part way can leave some files
                // already removed.
                return false;
            }
            return true;
        }

        /// <summary>
        /// Check if file can be overwritten
        /// </summary>
        /// <param name="fileName">Path of file to check</param>
        /// <returns>Error message</returns>
        public static string CheckAccessForWriteToFile(string fileName)
        {
            // An empty return string means the file may be written, and that includes a file that
            // does not exist yet; any non-empty return is the message to show the user.
            if (File.Exists(fileName))
            {
                // The read-only attribute is tested first, so that case gets a fixed message
                // instead of the access exception text the open below would produce.
                if ((File.GetAttributes(fileName) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                    return "File is ReadOnly.";

                try
                {
                    // Opening a writer is the real access probe: a file locked by another process
                    // or missing write rights surfaces here as an exception, whose message becomes
                    // the result.
                    using (new StreamWriter(fileName))
                    {
                        // Close file after open to ensure no file locking issues
                    }
                }
                catch (Exception ex)
                {
                    // Falls back to a fixed text, so a failure never yields the empty string,
                    // which callers read as success.
                    return string.IsNullOrEmpty(ex.Message) ? "Unknown error" : ex.Message;
                }
            }

            return String.Empty;
        }

        /// <summary>
        ///     Checks paths
        /// </summary>
        /// <param name="report">report if any invalid path exists</param>
        /// <returns>true, if all paths are correct, otherwise false</returns>
        public static bool CheckOutputPath(bool report)
        {
            // Checks the configured output folder in two steps, existence and then writability,
            // and stops at the first failure; with report false the method is a silent test that
            // only returns the flag.
            if (!Directory.Exists(DocAppOptions.Instance.OutputDir))
            {
                if (report)
                {
                    string msg = string.Format(CultureInfo.CurrentCulture, strings.DirDoesntExist, DocAppOptions.Instance.OutputDir);
                    StatusReporting.ReportError(GuiStrings.OutputDirectorydoesntExist, msg);
                }
                return false;
            }

            // Writability is shown by creating and deleting a temporary file in the folder, so a
            // folder that exists but rejects writes fails here with the read-only message.
            if (!TestWritableFolder(DocAppOptions.Instance.OutputDir))
            {
                if (report)
                {
                    StatusReporting.ReportError(GuiStrings.OutputDirectoryIsReadonly,
                        string.Format(CultureInfo.CurrentCulture, strings.DirIsReadonly, DocAppOptions.Instance.OutputDir));
                }
                return false;
            }

            return true;
        }

        /// <summary>
        ///     Checks paths
        /// </summary>
        /// <param name="report">report if any invalid path exists</param>
        /// <param name="outputPath">output path</param>
        /// <returns>true, if all paths are correct, otherwise false</returns>
        public static bool CheckOutputPath(bool report, string outputPath)
        {
            // Same two checks and messages as the parameterless overload, but against the path the
            // caller passes in instead of the configured output folder.
            if (!Directory.Exists(outputPath))
            {
                if (report)
                {
                    string msg = string.Format(CultureInfo.CurrentCulture, strings.DirDoesntExist, outputPath);
                    StatusReporting.ReportError(GuiStrings.OutputDirectorydoesntExist, msg);
                }
                return false;
            }

            if (!TestWritableFolder(outputPath))
            {
                if (report)
                {
                    StatusReporting.ReportError(GuiStrings.OutputDirectoryIsReadonly,
                        string.Format(CultureInfo.CurrentCulture, strings.DirIsReadonly, outputPath));
                }
                return false;
            }

            return true;
        }

        /// <summary>
        ///     Checks if all required files are placed either in app folder, or template folder
        /// </summary>
        /// <returns>True, if all files exist</returns>
        public static bool CheckRequiredFilesPresence()
        {
            // Required files are looked up relative to the executable's folder, not the current
            // directory, so the check gives the same answer wherever the process was started from.
            var templatePath = Application.StartupPath + @"\Templates";
            if (!Directory.Exists(templatePath))
            {
                // The templates folder is checked on its own first, so the message names the
                // missing folder instead of the first file that would be missing inside it.
                StatusReporting.ReportError(GuiStrings.MissingFile, string.Format(CultureInfo.CurrentCulture, DocCommon.UpdateStrings(strings.NotExistTempDir), templatePath));
                return false;
            }

            // Each class lists required file names as fields; the checks run in the order
            // templates, images, application files, and the first missing file ends the whole
            // check with false after its error is shown.
            if (!CheckFilesDeclaredInClassPresence(typeof(TemplateFiles), templatePath)) return false;
            if (!CheckFilesDeclaredInClassPresence(typeof(ImageFiles), templatePath + @"\Images")) return false;
            if (!CheckFilesDeclaredInClassPresence(typeof(RequiredFiles), Application.StartupPath)) return false;

            return true;
        }

        /// <summary>
        ///     Copies directory to another directory
        /// </summary>
        /// <param name="sourceDirectory">Source directory path</param>
        /// <param name="destinationDirectory">Destination directory path</param>
        public static void CopyDirectory(string sourceDirectory, string destinationDirectory)
        {
            // Creates the destination on demand, overwrites files of the same name and recurses
            // into every subfolder, so the source tree is merged into the destination; files in
            // the destination that have no source counterpart remain.
            if (!Directory.Exists(destinationDirectory))
                Directory.CreateDirectory(destinationDirectory);

            foreach (var file in Directory.GetFiles(sourceDirectory))
                File.Copy(file, (destinationDirectory + @"\" + Path.GetFileName(file)), true);

            foreach (var directory in Directory.GetDirectories(sourceDirectory))
                CopyDirectory(directory, (destinationDirectory + @"\" + Path.GetFileName(directory)));
        }

        /// <summary>
        ///     Encloses string with brackets
        /// </summary>
        /// <param name="name">String to be enclosed</param>
        /// <returns>Bracketed string</returns>
        public static string EncloseInBrackets(string name)
        {
            // For example dbo becomes [dbo]; the text inside is not changed in any way.
            return "[" + name + "]";
        }

        /// <summary>
        ///     Encodes the filename to be valid
        /// </summary>
        /// <param name="fileName">Original filename</param>
        /// <returns>Valid file name</returns>
        public static string EncodeFileName(string fileName)
        {
            // Makes one path segment from an object, server or package name. Reserved characters
            // are first mapped to look-alike characters or escape words, then any character the
            // platform still forbids in file names is dropped. For example dbo.Sales:Q1? becomes
            // dbo.Sales-Q1esc1.
            var result = new StringBuilder(fileName);

            result.Replace(':', '-');
            result.Replace('>', '}');
            result.Replace('<', '{');
            result.Replace('"', '\'');
            // Backslash and slash are mapped differently, to a hyphen and to esc5, so a\b becomes
            // a-b while a/b becomes aesc5b, and a full path always collapses into a single
            // segment.
            result.Replace(@"\", "-");
            result.Replace(@"/", "esc5");
            result.Replace('|', '^');
            result.Replace('*', ';');
            result.Replace("?", "esc1");
            result.Replace("#", "esc2");
            result.Replace("%", "esc3");
            result.Replace("&", "esc4");
            // Line breaks are spelled out before the invalid-character sweep below; both are
            // invalid in file names, so without these two mappings they would be removed without
            // trace.
            result.Replace("\n", "lf");
            result.Replace("\r", "cr");
            // Whatever the mappings above left that the platform still rejects, such as tab and
            // other control characters, is removed outright instead of being replaced.
            foreach (var invalidChar in Path.GetInvalidFileNameChars())
                result = result.Replace(invalidChar.ToString(), string.Empty);
            // A name made only of dots would refer to the current or parent folder; a leading
            // underscore makes it an ordinary name, so . becomes _. and .. becomes _.. here.
            if (result.ToString() == "." || result.ToString() == "..")
            {
                // set valid filename
                result.Insert(0, "_");
            }
            // Any other leading dot gets the same prefix, so .config becomes _.config; the
            // dot-only names handled above already start with an underscore and are not prefixed
            // twice.
            if (result.Length > 0 && result[0] == '.')
            {
                // urls can not begint with '.' character
                result.Insert(0, "_");
            }

            // Trim runs after the prefix checks and removes white space at both ends, so a name
            // with surrounding spaces such as ' Sales ' becomes 'Sales'.
            return result.ToString().Trim();
        }

        /// <summary>
        ///     Encodes the filename to be valid
        /// </summary>
        /// <param name="fileName">Original filename</param>
        /// <returns>Valid file name</returns>
        public static string EncodeFileNameAscii(string fileName)
        {
            // Names containing a dot are replaced by the Base64 text of their UTF-16 bytes
            // followed by the original extension, which gives an ASCII-only name; names without
            // any dot skip this step and only get the character mapping below.
            byte[] filenameUnicodeByteArray = Encoding.Unicode.GetBytes(fileName);
            // The extension is the text after the last dot, so archive.tar.gz keeps gz; the Base64
            // part is computed from the whole name, extension included.
            string[] fileNameParts = fileName.Split('.');
            if (fileNameParts.Length > 1)
            {
                string extension = fileNameParts[fileNameParts.Length - 1];
                // Each character takes two bytes and Base64 writes four characters per three
                // bytes: a.txt gives 10 bytes and 16 Base64 characters, then .txt is appended for
                // 20 characters in all.
                fileName = string.Format(CultureInfo.CurrentCulture, "{0}", Convert.ToBase64String(filenameUnicodeByteArray));
                // 150 Base64 characters cover the bytes of the first 56 characters of the name,
                // which keeps the result inside the 150-character budget that
                // GuessFilePathLengthCorrectness assumes.
                if (fileName.Length > 150)
                    fileName = fileName.Substring(0, 150);
                fileName = string.Format(CultureInfo.CurrentCulture, "{0}.{1}", fileName, extension);
            }

            var result = new StringBuilder(fileName);

            // Base64 text can contain slash, plus and equals; of these only the slash is touched
            // by this mapping and becomes esc5, while plus and equals stay in the name.
            result.Replace(':', '-');
            result.Replace('>', '}');
            result.Replace('<', '{');
            result.Replace('"', '\'');
            result.Replace(@"\", "-");
            result.Replace(@"/", "esc5");
            result.Replace('|', '^');
            result.Replace('*', ';');
            result.Replace("?", "esc1");
            result.Replace("#", "esc2");
            result.Replace("%", "esc3");
            result.Replace("&", "esc4");
            result.Replace("\n", "lf");
            result.Replace("\r", "cr");
            foreach (var invalidChar in Path.GetInvalidFileNameChars())
                result = result.Replace(invalidChar.ToString(), string.Empty);
            // Compared with EncodeFileName, only dot-only names get the underscore prefix here,
            // and the result is not trimmed.
            if (result.ToString() == "." || result.ToString() == "..")
            {
                // set valid filename
                result.Insert(0, "_");
            }

            return result.ToString();
        }

        /// <summary>
        ///     Encodes the filename to be valid
        /// </summary>
        /// <param name="fileName">Original filename</param>
        /// <returns>Valid file name</returns>
        public static string EncodeFileNameFine(string fileName)
        {
            // A lighter variant with readable output: the characters EncodeFileName spells as
            // escape words, and line breaks, become underscores here, so a?b#c becomes a_b_c.
            // Dot-only names get no prefix and the result is not trimmed.
            var result = new StringBuilder(fileName);

            result.Replace(':', '-');
            result.Replace('>', '}');
            result.Replace('<', '{');
            result.Replace('"', '\'');
            result.Replace(@"\", "-");
            result.Replace(@"/", "_");
            result.Replace('|', '^');
            result.Replace('*', ';');
            result.Replace("?", "_");
            result.Replace("#", "_");
            result.Replace("%", "_");
            result.Replace("&", "_");
            result.Replace("\n", "_");
            result.Replace("\r", "_");
            foreach (var invalidChar in Path.GetInvalidFileNameChars())
                result = result.Replace(invalidChar.ToString(), string.Empty);

            return result.ToString();
        }

        /// <summary>
        ///     Encodes the filename to be valid
        /// </summary>
        /// <param name="fileName">Original filename</param>
        /// <returns>Valid file name</returns>
        public static string FullEncodeFileName(string fileName)
        {
            // Builds a name from digits only: each UTF-16 code unit contributes its low byte and
            // then its high byte, both written in decimal with no separator. For example AB gives
            // the bytes 65, 0, 66, 0 and the result 650660.
            var result = new StringBuilder();
            var byteFileName = new System.Text.UnicodeEncoding().GetBytes(fileName);

            // The step of two stays within the array because UnicodeEncoding writes two bytes per
            // code unit; byte values are not padded to a fixed width, so each character adds
            // between two and six digits.
            for (var i = 0; i < byteFileName.Length; i += 2)
                result.Append(string.Format(CultureInfo.CurrentCulture, "{0}{1}", byteFileName[i], byteFileName[i + 1]));

            return result.ToString();
        }

        /// <summary>
        ///     Generates the output of comment with user defined format
        /// </summary>
        /// <param name="customText">Custom text to be transformed</param>
        /// <param name="customFontFamily">Font family</param>
        /// <param name="customTextColor">Texts color</param>
        /// <param name="bold">Indicator is text in bold</param>
        /// <param name="italic">Indicator is text in italic</param>
        /// <param name="underline">Indicator is text underlined</param>
        /// <param name="size">Fonts size</param>
        /// <param name="align">Alignment of text</param>
        /// <param name="imgPath">Image path</param>
        /// <param name="isDocFormat">Indicator does output format is Word Docx</param>
        /// <param name="header">Indicator is filat for header or footer</param>
        /// <param name="imagePosition">Custom text image position</param>
        /// <returns>Generated output</returns>
        public static string GetCustomTextContent(string customText, CustomTextFont customFontFamily, Color customTextColor,
            bool bold, bool italic, bool underline, int size, HorizontalAlignment align, string imgPath, CustomTextPosition
            imagePosition, bool isDocFormat, bool header)
        {
            // Returns one HTML fragment: a div holding the optional logo and the text paragraph, a
            // clearing div, and an inline style block whose selectors carry the header or footer
            // suffix, so header and footer styles on the same page do not override each other.
            string headerFooter = header ? HEADER : FOOTER;
            // For Word output the logo is never embedded; otherwise GetAttrImage yields a src
            // attribute only when the image file exists on disk.
            string imgAttribute = isDocFormat ? string.Empty : GetAttrImage(imgPath);
            // Flags become CSS keywords: bold gives bold or normal, italic gives italic or normal,
            // underline gives underline or none for text-decoration.
            string strBold = bold ? BOLD : NORMAL;
            string strItalic = italic ? ITALIC : NORMAL;
            string strUnderline = underline ? UNDERLINE : NONE;
            string fontString = GetFontString(customFontFamily);
            string color = DocCommon.ColorToHex(customTextColor);

            // set default values for invalid positions
            if ((imagePosition == CustomTextPosition.Header && !header)
                || (imagePosition == CustomTextPosition.Footer && header))
                imgAttribute = string.Empty;

            // The logo appears only where its position allows: a Header position with header
            // false, or a Footer position with header true, clears it; any other position value
            // keeps it in both header and footer. The img tag gets a fixed 80px height.
            string textFormat = string.Empty;
            if (imgAttribute != string.Empty)
                textFormat = "<img class='logo'" + imgAttribute + " height='80px' />";

            // Size goes into the legacy font size attribute, the alignment enum is written by its
            // name, such as Left, as the text-align value, and customText is inserted without
            // encoding, so HTML inside it stays markup.
            return "<div class='text-output-" + headerFooter + "'>" + textFormat + "<p><font size=\"" +
                   Convert.ToString(size) + "\">" + customText + "</font></p></div><div class='clearfix'></div><style " +
                   "type='text/css'>img.logo {display:block; float:left;}div.text-output-" + headerFooter +
                   " {display:block; float:left; width:100%;}div.text-output-" + headerFooter +
                   " p {font-weight:" + strBold + ";text-decoration:" + strUnderline + ";font-style:" +
                   strItalic + ";font-family:\"" + fontString + "\";text-align:" + align +
                   ";color:" + color + ";}" + "div.clearfix {clear:both;}</style>";
        }

        /// <summary>
        ///     Gets the DB path
        /// </summary>
        /// <param name="file">Filename</param>
        /// <returns>File path</returns>
        public string GetDbPath(string file)
        {
            // Returns a path relative to ResultPath in the form
            // service-type\service\database\file, for example
            // DbEngine\SRV-SQL01\Sales\Tables\t.htm, ready for WriteResultFile, which prefixes
            // ResultPath. DbDirName is passed through EncodeFileName once more here.
            return m_serviceTypeDirectory + @"\" + m_currentServiceDirName + @"\" + EncodeFileName(DbDirName) + @"\" + file;
        }

        /// <summary>
        ///     Gets the DB path
        /// </summary>
        /// <param name="file">Filename</param>
        /// <returns>File path</returns>
        public string GetDbPath(string file, string serverName, string dbName)
        {
            // Addresses another server's database without changing the stored state; both names go
            // through EncodeFileName as the Init methods do, while the first segment is still the
            // service type set by the last Init call.
            return m_serviceTypeDirectory + @"\" + EncodeFileName(serverName) + @"\" + EncodeFileName(dbName) + @"\" + file;
        }

        /// <summary>
        ///		Gets the path to dataabase snapshot database overview page
        /// </summary>
        /// <param name="snpName">snapshot name</param>
        /// <returns>File path</returns>
        public string GetDbSnapshotDbOverviewPagePath(string snpName)
        {
            // The snapshot name is inserted as given, not encoded, under the service folder set by
            // the last Init call, which InitDbSnapshotsOutputDirectory makes the axsnp folder.
            return m_serviceTypeDirectory + @"\" + m_currentServiceDirName + @"\" + snpName + @"\dboverview.htm";
        }

        /// <summary>
        ///		Gets the path to dataabase snapshot object index page
        /// </summary>
        /// <param name="snpName">snapshot name</param>
        /// <returns>File path</returns>
        public string GetDbSnapshotObjectIndexPagePath(string snpName)
        {
            // Same folder as the overview page path of the snapshot; only the fixed file name
            // differs.
            return m_serviceTypeDirectory + @"\" + m_currentServiceDirName + @"\" + snpName + @"\db_object_index.htm";
        }

        /// <summary>
        ///     Gets the DB URL
        /// </summary>
        /// <param name="file">Filename</param>
        /// <returns>File URL</returns>
        public string GetDbUrl(string file)
        {
            // URL form of GetDbPath with forward slashes for links inside pages; DbDirName is used
            // as stored, without the extra EncodeFileName call that GetDbPath applies.
            return m_serviceTypeDirectory + @"/" + m_currentServiceDirName + @"/" + DbDirName + @"/" + file;
        }

        /// <summary>
        ///     Gets the DB URL
        /// </summary>
        /// <param name="file">Filename</param>
        /// <returns>File URL</returns>
        public string GetDbUrl(string file, string serverName, string dbName)
        {
            // Link form of the three-argument GetDbPath, built from the same encoded server and
            // database segments joined with forward slashes.
            return m_serviceTypeDirectory + @"/" + EncodeFileName(serverName) + @"/" + EncodeFileName(dbName) + @"/" + file;
        }

        /// <summary>
        ///     Gets the glossary path
        /// </summary>
        /// <param name="file">Filename</param>
        /// <returns>File path</returns>
        public static String GetGlossaryPath(string file)
        {
            // Glossary pages sit in one flat folder below ResultPath, which
            // InitGlossaryOutputDirectory creates; the file name is encoded, so a:b.htm maps to
            // a-b.htm.
            return @"Glossary\" + EncodeFileName(file);
        }

        /// <summary>
        ///     Gets the glossary URL
        /// </summary>
        /// <param name="file">Filename</param>
        /// <returns>File URL</returns>
        public static String GetGlossaryUrl(string file)
        {
            // Forward-slash form of GetGlossaryPath; both encode the name the same way, so the
            // link and the written file name agree.
            return @"Glossary/" + EncodeFileName(file);
        }

        /// <summary>
        ///     Gets the service path
        /// </summary>
        /// <param name="file">Filename</param>
        /// <returns>File path</returns>
        public string GetServerPath(string file)
        {
            // Server-level pages, such as those in the Logins or Jobs folders made by
            // InitDbEngineOutputDirectory, are addressed here, one level above the database
            // folders.
            return m_serviceTypeDirectory + @"\" + m_currentServiceDirName + @"\" + file;
        }

        /// <summary>
        ///     Gets the service URL
        /// </summary>
        /// <param name="file">Filename</param>
        /// <returns>File URL</returns>
        public string GetServerUrl(string file)
        {
            // Link form of GetServerPath, with forward slashes in place of backslashes.
            return m_serviceTypeDirectory + @"/" + m_currentServiceDirName + @"/" + file;
        }

        /// <summary>
        ///     get ssrs report item url.
        /// </summary>
        /// <param name="file">filename</param>
        /// <returns>file url</returns>
        public string GetSsrsReportItemUrl(string file)
        {
            // SSRS links carry no server segment: InitSsrsInstanceOutputDirectory sets only the
            // service type, so links take the form SSRS/file.
            return m_serviceTypeDirectory + @"/" + file;
        }

        /// <summary>
        ///     Adapt top or bottom content with given values
        /// </summary>
        /// <param name="author">Author</param>
        /// <param name="contentTemplate">Template for custom content</param>
        /// <param name="tagsValues">Databse tags values</param>
        /// <param name="date">Current date</param>
        /// <param name="time">Current time</param>
        /// <returns>Adapted content</returns>
        public static string GetTopBottomContent(string author, string contentTemplate,
            TopBottomContent tagsValues, string date, string time)
        {
            // The user template is first stripped of stray angle brackets in clear mode, so a lone
            // < or > cannot break the page; only then are the placeholders substituted.
            contentTemplate = ReplaceIncorrectTags(contentTemplate, true);

            // Both {datasourcename} and {servername} take the server value. Matching is exact and
            // case-sensitive, so a differently cased tag such as {ServerName} stays in the output,
            // and every value passes through DocCommon.HtmlEncode before insertion.
            contentTemplate = contentTemplate.Replace("{datasourcename}", DocCommon.HtmlEncode(tagsValues.Server));
            contentTemplate = contentTemplate.Replace("{servername}", DocCommon.HtmlEncode(tagsValues.Server));
            contentTemplate = contentTemplate.Replace("{databasename}", DocCommon.HtmlEncode(tagsValues.Database));
            contentTemplate = contentTemplate.Replace("{date}", DocCommon.HtmlEncode(date));
            contentTemplate = contentTemplate.Replace("{time}", DocCommon.HtmlEncode(time));
            contentTemplate = contentTemplate.Replace("{author}", DocCommon.HtmlEncode(author));
            contentTemplate = contentTemplate.Replace("{objecttype}", DocCommon.HtmlEncode(tagsValues.Type));
            contentTemplate = contentTemplate.Replace("{owner}", DocCommon.HtmlEncode(tagsValues.Owner));
            contentTemplate = contentTemplate.Replace("{objectname}", DocCommon.HtmlEncode(tagsValues.Name));

            return contentTemplate;
        }

        /// <summary>
        ///     Adopt top or bottom content with given values
        /// </summary>
        /// <param name="author">Author</param>
        /// <param name="contentTemplate">Template for custom content</param>
        /// <param name="tagsValues">Database tags values</param>
        /// <returns>Adapted content</returns>
        public string GetTopBottomContent(string author, string contentTemplate, TopBottomContent tagsValues)
        {
            // Uses the date and time captured in the constructor, so every page from one instance
            // shows the same stamp.
            return GetTopBottomContent(author, contentTemplate, tagsValues, m_date, m_time);
        }

        /// <summary>
        ///     Check if the filelength will be downsided
        /// </summary>
        /// <param name="startPath">Path to check</param>
        /// <returns>Is correct filepath</returns>
        public static bool GuessFilePathLengthCorrectness(string startPath)
        {
            // maximum length for filename length in IE8 / dialog saving is ~200 characters
            // filelength will be max 150 chars, becouse filename can be written as base64 string
            if (startPath.Length + 150 > 260)
                return false;

            // A start path passes when its length plus the 150-character file name budget stays
            // within 260: a 110-character path gives exactly 260 and passes, 111 gives 261 and
            // fails.
            return true;
        }

        /// <summary>
        ///     Initialize DB Engine output directory
        /// </summary>
        /// <param name="serverName">DB Server, where database is placed</param>
        /// <returns>True if successful, otherwise false</returns>
        public bool InitDbEngineOutputDirectory(string serverName)
        {
            // Sets up and makes current the per-server folder for database engine output: the
            // service type becomes DbEngine and the encoded server name the service folder, which
            // GetServerPath and InitDbOutputDirectory build on. InitOutputDirectory must run
            // first, since the DbEngine root path comes from it.
            try
            {
                m_serviceTypeDirectory = "DbEngine";

                if (!Directory.Exists(m_dbEngineDirecory))
                    Directory.CreateDirectory(m_dbEngineDirecory);

                // The server name is encoded into one segment, so a named instance SRV\SQL01
                // becomes the folder SRV-SQL01.
                m_currentServiceDirName = EncodeFileName(serverName);
                m_resultServicePath = m_dbEngineDirecory + @"\" + m_currentServiceDirName;

                // A folder from an earlier run is removed with all its content, so no stale pages
                // survive; if the removal fails, the error is reported, false is returned, and the
                // state fields already point at this server.
                if (Directory.Exists(m_resultServicePath))
                {
                    try
                    {
                        Directory.Delete(m_resultServicePath, true);
                    }
                    catch (Exception ex)
                    {
                        string readErrMsg = string.Format(CultureInfo.CurrentCulture,
                            DocCommon.UpdateStrings(strings.CanNotRemoveDir), m_resultServicePath, ex.Message);
                        StatusReporting.ReportError(GuiStrings.ErrorOutputDirInitFailed, readErrMsg);
                        return false;
                    }
                }

                Directory.CreateDirectory(m_resultServicePath);

                // The templates check comes after the server folder is recreated, so a missing
                // Templates folder leaves an empty server folder behind and false is returned.
                if (!Directory.Exists(m_templatePath))
                {
                    StatusReporting.ReportError(GuiStrings.ErrorOutputDirInitFailed,
                        string.Format(CultureInfo.CurrentCulture, DocCommon.UpdateStrings(strings.NotExistTempDir), m_templatePath));
                    return false;
                }
                //Logins folder
                Directory.CreateDirectory(m_resultServicePath + @"\Logins");
                //Credentials folder
                Directory.CreateDirectory(m_resultServicePath + @"\Credentials");
                //Jobs folder
                Directory.CreateDirectory(m_resultServicePath + @"\Jobs");
                //Alerts folder
                Directory.CreateDirectory(m_resultServicePath + @"\Alerts");
                //Operators folder
                Directory.CreateDirectory(m_resultServicePath + @"\Operators");
                //BackupDevices folder
                Directory.CreateDirectory(m_resultServicePath + @"\BackupDevices");
                //LinkedServer folder
                Directory.CreateDirectory(m_resultServicePath + @"\LinkedServer");
                //ServerRoles folder
                Directory.CreateDirectory(m_resultServicePath + @"\ServerRoles");
            }
            catch (Exception ex)
            {
                // Any other failure, including an error while creating the server-level
                // subfolders, is reported with the exception text and turns into false; nothing is
                // thrown to the caller.
                StatusReporting.ReportError(GuiStrings.ErrorOutputDirInitFailed, ex.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        ///     Initialialize output DB to write to
        /// </summary>
        /// <param name="dbName">Database name</param>
        /// <returns>True if operation succeeded, otherwise false</returns>
        public bool InitDbOutputDirectory(string dbName)
        {
            // Needs a service Init call first, since the database folder goes under
            // m_resultServicePath, e.g. ...\DbEngine\SRV-SQL01\Sales. DbDirName is updated before
            // any disk work, so GetDbPath and GetDbUrl point at this database even if the method
            // then returns false.
            DbDirName = EncodeFileName(dbName);
            m_resultDbPath = m_resultServicePath + @"\" + DbDirName;

            // Removes an earlier copy of the database folder so the run starts empty; a failed
            // removal is reported and ends the method with false.
            if (Directory.Exists(m_resultDbPath))
            {
                try
                {
                    Directory.Delete(m_resultDbPath, true);
                }
                catch (Exception ex)
                {
                    string readErrMsg = string.Format(CultureInfo.CurrentCulture,
                        DocCommon.UpdateStrings(strings.CanNotRemoveDir), m_resultDbPath, ex.Message);
                    StatusReporting.ReportError(GuiStrings.ErrorOutputDirInitFailed, readErrMsg);
                    return false;
                }
            }

            // Only PathTooLongException is caught around the folder creation; other I/O errors
            // reach the caller as exceptions rather than as false.
            try
            {
                // Creates one subfolder per object category below the database folder;
                // Directory.CreateDirectory also makes missing parents, so the nested Indexes and
                // Relationships folders would work in any order.
                Directory.CreateDirectory(m_resultDbPath);

                //tables
                Directory.CreateDirectory(m_resultDbPath + @"\Tables");

                //triggers
                Directory.CreateDirectory(m_resultDbPath + @"\Triggers");

                //table indexes
                Directory.CreateDirectory(m_resultDbPath + @"\Tables\Indexes");

                //table relationships
                Directory.CreateDirectory(m_resultDbPath + @"\Tables\Relationships");

                //views
                Directory.CreateDirectory(m_resultDbPath + @"\Views");

                //view indexes
                Directory.CreateDirectory(m_resultDbPath + @"\Views\Indexes");

                //sps
                Directory.CreateDirectory(m_resultDbPath + @"\Procedures");

                //rules
                Directory.CreateDirectory(m_resultDbPath + @"\Rules");

                //functions
                Directory.CreateDirectory(m_resultDbPath + @"\Functions");

                //defaults
                Directory.CreateDirectory(m_resultDbPath + @"\Defaults");

                //datatypes
                Directory.CreateDirectory(m_resultDbPath + @"\Datatypes");

                //users
                Directory.CreateDirectory(m_resultDbPath + @"\Users");

                //roles
                Directory.CreateDirectory(m_resultDbPath + @"\Roles");

                //assemblies
                Directory.CreateDirectory(m_resultDbPath + @"\Assemblies");

                //synonyms
                Directory.CreateDirectory(m_resultDbPath + @"\Synonyms");

                //partition functions
                Directory.CreateDirectory(m_resultDbPath + @"\PartitionFunctions");

                //partition schemes
                Directory.CreateDirectory(m_resultDbPath + @"\PartitionSchemes");

                //fulltext catalogs
                Directory.CreateDirectory(m_resultDbPath + @"\FulltextCatalogs");

                //fulltext stoplists
                Directory.CreateDirectory(m_resultDbPath + @"\FulltextStoplists");

                //schemas
                Directory.CreateDirectory(m_resultDbPath + @"\Schemas");

                //xml schema collections
                Directory.CreateDirectory(m_resultDbPath + @"\XMLSchemaCollections");

                //ddl triggers
                Directory.CreateDirectory(m_resultDbPath + @"\DDLTriggers");

                //message types
                Directory.CreateDirectory(m_resultDbPath + @"\MessageTypes");

                //contracts
                Directory.CreateDirectory(m_resultDbPath + @"\Contracts");

                //queues
                Directory.CreateDirectory(m_resultDbPath + @"\Queues");

                //services
                Directory.CreateDirectory(m_resultDbPath + @"\Services");

                //routes
                Directory.CreateDirectory(m_resultDbPath + @"\Routes");

                //event notifications
                Directory.CreateDirectory(m_resultDbPath + @"\EventNotofications");

                //asymmetric keys
                Directory.CreateDirectory(m_resultDbPath + @"\AsymmetricKeys");

                //certificates
                Directory.CreateDirectory(m_resultDbPath + @"\Certificates");

                //remote service bindings
                Directory.CreateDirectory(m_resultDbPath + @"\RemoteServiceBindings");

                //symmetric keys
                Directory.CreateDirectory(m_resultDbPath + @"\SymmetricKeys");

                //object and column permissions
                Directory.CreateDirectory(m_resultDbPath + @"\Permissions");

                //sequences
                Directory.CreateDirectory(m_resultDbPath + @"\Sequences");

                // search property list
                Directory.CreateDirectory(m_resultDbPath + @"\SearchPropertyList");

                return true;
            }
            catch (PathTooLongException)
            {
                // An over-long path is shown through the dedicated dialog and reported as false,
                // unlike other I/O errors here, which propagate.
                StatusReporting.ShowPathTooLongException();
                return false;
            }
        }

        /// <summary>
        ///		Initializes the database snapshot database output directory
        /// </summary>
        /// <param name="snapshotFileName">snapshot file name</param>
        /// <returns>boolean</returns>
        public bool InitDbSnapshotOutputDirectory(string snapshotFileName)
        {
            // Same folder layout as InitDbOutputDirectory, but named after the encoded snapshot
            // file name and placed under the service folder of the last Init call, which
            // InitDbSnapshotsOutputDirectory makes the axsnp folder.
            DbDirName = EncodeFileName(snapshotFileName);
            m_resultDbPath = m_resultServicePath + @"\" + DbDirName;

            if (Directory.Exists(m_resultDbPath))
            {
                try
                {
                    Directory.Delete(m_resultDbPath, true);
                }
                catch (Exception ex)
                {
                    string readErrMsg = string.Format(CultureInfo.CurrentCulture,
                        DocCommon.UpdateStrings(strings.CanNotRemoveDir), m_resultDbPath, ex.Message);
                    StatusReporting.ReportError(GuiStrings.ErrorOutputDirInitFailed, readErrMsg);
                    return false;
                }
            }

            try
            {
                Directory.CreateDirectory(m_resultDbPath);

                //tables
                Directory.CreateDirectory(m_resultDbPath + @"\Tables");

                //triggers
                Directory.CreateDirectory(m_resultDbPath + @"\Triggers");

                //table indexes
                Directory.CreateDirectory(m_resultDbPath + @"\Tables\Indexes");

                //table relationships
                Directory.CreateDirectory(m_resultDbPath + @"\Tables\Relationships");

                //views
                Directory.CreateDirectory(m_resultDbPath + @"\Views");

                //view indexes
                Directory.CreateDirectory(m_resultDbPath + @"\Views\Indexes");

                //sps
                Directory.CreateDirectory(m_resultDbPath + @"\Procedures");

                //rules
                Directory.CreateDirectory(m_resultDbPath + @"\Rules");

                //functions
                Directory.CreateDirectory(m_resultDbPath + @"\Functions");

                //defaults
                Directory.CreateDirectory(m_resultDbPath + @"\Defaults");

                //datatypes
                Directory.CreateDirectory(m_resultDbPath + @"\Datatypes");

                //users
                Directory.CreateDirectory(m_resultDbPath + @"\Users");

                //roles
                Directory.CreateDirectory(m_resultDbPath + @"\Roles");

                //assemblies
                Directory.CreateDirectory(m_resultDbPath + @"\Assemblies");

                //synonyms
                Directory.CreateDirectory(m_resultDbPath + @"\Synonyms");

                //partition functions
                Directory.CreateDirectory(m_resultDbPath + @"\PartitionFunctions");

                //partition schemes
                Directory.CreateDirectory(m_resultDbPath + @"\PartitionSchemes");

                //fulltext catalogs
                Directory.CreateDirectory(m_resultDbPath + @"\FulltextCatalogs");

                //fulltext stoplists
                Directory.CreateDirectory(m_resultDbPath + @"\FulltextStoplists");

                //schemas
                Directory.CreateDirectory(m_resultDbPath + @"\Schemas");

                //xml schema collections
                Directory.CreateDirectory(m_resultDbPath + @"\XMLSchemaCollections");

                //ddl triggers
                Directory.CreateDirectory(m_resultDbPath + @"\DDLTriggers");

                //message types
                Directory.CreateDirectory(m_resultDbPath + @"\MessageTypes");

                //contracts
                Directory.CreateDirectory(m_resultDbPath + @"\Contracts");

                //queues
                Directory.CreateDirectory(m_resultDbPath + @"\Queues");

                //services
                Directory.CreateDirectory(m_resultDbPath + @"\Services");

                //routes
                Directory.CreateDirectory(m_resultDbPath + @"\Routes");

                //event notifications
                Directory.CreateDirectory(m_resultDbPath + @"\EventNotofications");

                //asymmetric keys
                Directory.CreateDirectory(m_resultDbPath + @"\AsymmetricKeys");

                //certificates
                Directory.CreateDirectory(m_resultDbPath + @"\Certificates");

                //remote service bindings
                Directory.CreateDirectory(m_resultDbPath + @"\RemoteServiceBindings");

                //symmetric keys
                Directory.CreateDirectory(m_resultDbPath + @"\SymmetricKeys");

                //object and column permissions
                Directory.CreateDirectory(m_resultDbPath + @"\Permissions");

                //sequences
                Directory.CreateDirectory(m_resultDbPath + @"\Sequences");

                // search property list
                Directory.CreateDirectory(m_resultDbPath + @"\SearchPropertyList");

                return true;
            }
            catch (PathTooLongException)
            {
                StatusReporting.ShowPathTooLongException();
                return false;
            }
        }

        /// <summary>
        /// Initializes the Database Snapshots output directory
        /// </summary>
        /// <returns>boolean</returns>
        public bool InitDbSnapshotsOutputDirectory()
        {
            // Makes a fixed axsnp folder under the DbEngine root the current service folder, so
            // snapshot databases share the DbEngine service type in paths and URLs; as with the
            // other service Init methods, an earlier copy is deleted first.
            try
            {
                m_serviceTypeDirectory = @"DbEngine";

                if (!Directory.Exists(m_dbEngineDirecory))
                    Directory.CreateDirectory(m_dbEngineDirecory);

                // Encoding leaves this fixed name unchanged, as it contains only letters.
                m_currentServiceDirName = EncodeFileName("axsnp");
                m_resultServicePath = m_dbEngineDirecory + @"\" + m_currentServiceDirName;

                if (Directory.Exists(m_resultServicePath))
                {
                    try
                    {
                        Directory.Delete(m_resultServicePath, true);
                    }
                    catch (Exception ex)
                    {
                        string readErrMsg = string.Format(CultureInfo.CurrentCulture,
                            DocCommon.UpdateStrings(strings.CanNotRemoveDir), m_resultServicePath, ex.Message);
                        StatusReporting.ReportError(GuiStrings.ErrorOutputDirInitFailed, readErrMsg);
                        return false;
                    }
                }

                Directory.CreateDirectory(m_resultServicePath);

                if (!Directory.Exists(m_templatePath))
                {
                    StatusReporting.ReportError(GuiStrings.ErrorOutputDirInitFailed,
                        string.Format(CultureInfo.CurrentCulture, DocCommon.UpdateStrings(strings.NotExistTempDir), m_templatePath));
                    return false;
                }
            }
            catch (Exception ex)
            {
                StatusReporting.ReportError(GuiStrings.ErrorOutputDirInitFailed, ex.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        ///     Initialize output directory for glossary
        /// </summary>
        /// <returns>True if successful, otherwise false</returns>
        public bool InitGlossaryOutputDirectory()
        {
            // Unlike the other Init methods, an over-long path does not return false: creation
            // errors are reported and return false, but a folder path longer than TestPathLength
            // allows throws PathTooLongException after the folder exists.
            var pathTest = false;

            try
            {
                // The glossary folder is not cleared here; it is created only when missing, and
                // InitOutputDirectory already deletes the whole ResultPath tree at the start of a
                // run.
                m_glossaryDir = ResultPath + @"\Glossary";

                if (!Directory.Exists(m_glossaryDir))
                    Directory.CreateDirectory(m_glossaryDir);

                // The test applies to the glossary folder itself, which may use at most 230
                // characters.
                pathTest = TestPathLength(m_glossaryDir);
            }
            catch (Exception ex)
            {
                StatusReporting.ReportError(GuiStrings.ErrorOutputDirInitFailed, ex.Message);
                return false;
            }

            if (!pathTest)
                throw new PathTooLongException();

            return true;
        }

        /// <summary>
        ///     Initialize base directory
        /// </summary>
        /// <param name="isThirdParty">Indicator does documentation is requested from third party application</param>
        /// <returns>True if successful, otherwise false</returns>
        public bool InitOutputDirectory(bool isThirdParty = false)
        {
            // reset variables
            var pathTest = true;
            // Must run before the other Init methods and before any page is written. Early
            // failures (missing templates, uncreatable base location, undeletable tree, over-long
            // paths) return false at once; exceptions after that are reported, make the result
            // false, and header and footer content is still rendered.
            var result = true;

            try
            {
                // Concatenating using "+' is quicker than string.Format
                string baseIntermediaryFilesPath = DocAppOptions.Instance.IntermediaryFilesLocation;
                // All roots hang off one intermediary folder under the configured location, for
                // example location\intermediary\DbEngine; they are assigned before any check, so
                // the path helpers see the new values even when a check below fails.
                ResultPath = baseIntermediaryFilesPath + @"\" + Directories.Intermediary;
                m_dbEngineDirecory = ResultPath + @"\DbEngine";
                m_packageFilesDirecory = ResultPath + @"\PackageFiles";
                m_ssisDirecory = ResultPath + @"\SSIS";
                m_sqlPaksDirecory = ResultPath + @"\SQLStorage";
                m_ssasDirectory = ResultPath + @"\SSAS";
                m_serverDirectory = ResultPath + @"\SQLServer";
                m_ssrsDirectory = ResultPath + @"\SSRS";
                m_dbSnapshotDirectory = ResultPath + @"\axsnp";
                m_tableauDirectory = ResultPath + @"\TABLEAU";

                // Checked before anything is deleted, so a missing Templates folder leaves the
                // previous output tree in place.
                if (!Directory.Exists(m_templatePath))
                {
                    StatusReporting.ReportError(GuiStrings.ErrorOutputDirInitFailed,
                        string.Format(CultureInfo.CurrentCulture, DocCommon.UpdateStrings(strings.NotExistTempDir), m_templatePath));
                    return false;
                }

                // try to validate the output directory
                if (!Directory.Exists(baseIntermediaryFilesPath))
                {
                    try
                    {
                        // Only the configured base location is created on demand; a failure gets
                        // its own message naming that location rather than the generic removal
                        // message.
                        Directory.CreateDirectory(baseIntermediaryFilesPath);
                    }
                    catch (Exception)
                    {
                        string errMessage = string.Format(CultureInfo.CurrentCulture, DocCommon.UpdateStrings(GuiStrings.IntermediaryFilesLocationNotExist), baseIntermediaryFilesPath);
                        StatusReporting.ReportError(GuiStrings.ErrorOutputDirInitFailed, errMessage);
                        return false;
                    }
                }

                // remove existing directory
                if (Directory.Exists(ResultPath))
                {
                    try
                    {
                        // The whole previous tree is removed, which is why the copies below can
                        // use File.Copy without overwrite; a file locked by another process makes
                        // the delete fail and the run stops with false.
                        Directory.Delete(ResultPath, true);
                    }
                    catch (Exception ex)
                    {
                        string errMessage = string.Format(CultureInfo.CurrentCulture, DocCommon.UpdateStrings(strings.CanNotRemoveDir), ResultPath, ex.Message);
                        StatusReporting.ReportError(GuiStrings.ErrorOutputDirInitFailed, errMessage);
                        return false;
                    }
                }

                // check if path is too long
                result &= pathTest = pathTest && TestPathLength(ResultPath) &&
                         TestPathLength(m_dbEngineDirecory) && TestPathLength(m_packageFilesDirecory) &&
                         TestPathLength(m_ssisDirecory) && TestPathLength(m_sqlPaksDirecory) &&
                         TestPathLength(m_ssasDirectory) && TestPathLength(m_ssrsDirectory) &&
                         TestPathLength(m_tableauDirectory);

                // Each directory must stay within the 230 characters TestPathLength allows, and
                // the chain stops at the first path that is too long. This runs after the delete,
                // so a too-long setup ends with no tree on disk and no header or footer rendering.
                if (!pathTest)
                {
                    StatusReporting.ShowPathTooLongException();
                    return false;
                }

                if (!Directory.Exists(ResultPath))
                    Directory.CreateDirectory(ResultPath);
                // The third-party flag also reaches UpdateTopBottomContent, where it suppresses
                // the logo thumbnail and makes the header and footer render as for Word output.
                if (isThirdParty) // thirdparty need only this directory for the upload
                {
                    UpdateTopBottomContent(m_options, isThirdParty);
                    return true;
                }

                //main directory
                Directory.CreateDirectory(ResultPath + @"\Images");
                // The Images and ImagesMetro folders must exist before FileCopy, which writes
                // every icon into both; the two 32x32 folders receive whole template folders below
                // when those exist.
                Directory.CreateDirectory(ResultPath + @"\Images32x32");
                Directory.CreateDirectory(ResultPath + @"\ImagesMetro");
                Directory.CreateDirectory(ResultPath + @"\Images32x32Metro");

                // Service roots are created empty; each service Init method later adds per-server
                // folders beneath its root and deletes only its own server folder.
                Directory.CreateDirectory(m_dbEngineDirecory);
                Directory.CreateDirectory(m_packageFilesDirecory);
                Directory.CreateDirectory(m_ssisDirecory);
                Directory.CreateDirectory(m_sqlPaksDirecory);
                Directory.CreateDirectory(m_ssasDirectory);
                Directory.CreateDirectory(m_serverDirectory);
                Directory.CreateDirectory(m_ssrsDirectory);
                Directory.CreateDirectory(m_dbSnapshotDirectory);
                Directory.CreateDirectory(m_tableauDirectory);

                // copy style sheet
                ApplyOptionCopyCss(m_options.UserDefinedStyleSheet);
                // The index file is copied without overwrite, which succeeds because the tree was
                // deleted and recreated above; the plain script copy in the else branch below
                // depends on the same.
                File.Copy(m_templatePath + @"\apexdoc.hhk", ResultPath + @"\apexdoc.hhk");

                // if collapse section is checked use special script
                if (m_options != null && m_options.IsSectionsCollapsed)
                {
                    string script = File.ReadAllText(m_templatePath + @"\script.js");
                    File.WriteAllText(ResultPath + @"\script.js", script.Replace("/*COLLAPSESECTIONS*/", "ExpandCollapseAll(collapseImage.src);"));
                }
                else
                    File.Copy(m_templatePath + @"\script.js", ResultPath + @"\script.js");

                // copy develop mode files
                if (Directory.Exists(m_templatePath + @"\Images32x32"))
                {
                    // copy 32x32 development mode files
                    foreach (var file in Directory.GetFiles(m_templatePath + @"\Images32x32"))
                    {
                        // These icons are copied with overwrite and only when their template
                        // folder exists, so both 32x32 sets are optional, unlike the icons copied
                        // by FileCopy below.
                        var filename = Path.GetFileName(file);
                        var destinationPath = Path.Combine(ResultPath + @"\Images32x32", filename);
                        File.Copy(file, destinationPath, true);
                    }
                }

                if (Directory.Exists(m_templatePath + @"\Images32x32Metro"))
                {
                    // copy 32x32 Metro development mode files
                    foreach (var file in Directory.GetFiles(m_templatePath + @"\Images32x32Metro"))
                    {
                        var filename = Path.GetFileName(file);
                        var destinationPath = Path.Combine(ResultPath + @"\Images32x32Metro", filename);
                        File.Copy(file, destinationPath, true);
                    }
                }

                // Every icon named below must exist in both Templates\Images and
                // Templates\ImagesMetro; one missing file throws, the catch below reports it, and
                // the icons after it are not copied.
                FileCopy("RED_CROSS.gif", "RED_CROSS.gif");
                FileCopy("CHECKBOX_DENIED.gif", "CHECKBOX_DENIED.gif");
                FileCopy("CHECK_OUT.png", "CHECK_OUT.png");
                FileCopy("FILE.gif", "FILE.gif");
                FileCopy("CHECKBOX_UNCHECKED_NEW.gif", "CHECKBOX_UNCHECKED_NEW.gif");
                FileCopy("FIELD_NEW.gif", "FIELD_NEW.gif");
                FileCopy("FIELD_NEW_PRIMARY.gif", "FIELD_NEW_PRIMARY.gif");
                FileCopy("FILTER_Identity.gif", "FILTER_Identity.gif");

                //permissions
                FileCopy(@"cross-column-deny.gif", @"cross-column-deny.gif");
                FileCopy(@"cross-column-grant.gif", @"cross-column-grant.gif");
                FileCopy(@"cross-column-empty-grant-deny.gif", @"cross-column-empty-grant-deny.gif");
                FileCopy(@"cross-column-empty-grant.gif", @"cross-column-empty-grant.gif");
                FileCopy(@"cross-column-empty-deny.gif", @"cross-column-empty-deny.gif");

                FileCopy("FILTER_PERMISSION.gif", "FILTER_PERMISSION.gif");
                FileCopy("FILTER_Check.gif", "FILTER_Check.gif");
                FileCopy("FILTER_FK.gif", "FILTER_FK.gif");
                FileCopy("FILTER_index.gif", "FILTER_index.gif");
                FileCopy("FILTER_column.gif", "FILTER_column.gif");

                //parameters
                FileCopy("INPUT_PARAM.gif", "INPUT_PARAM.gif");
                FileCopy("INPUT_OUTPUT_PARAM.gif", "INPUT_OUTPUT_PARAM.gif");

                FileCopy("Unknown.gif", "Unknown.gif");
                FileCopy("DEFAULT.gif", "DEFAULT.gif");
                FileCopy("TABLE.gif", "TABLE.gif");
                FileCopy("PROC_NEW.gif", "PROC_NEW.gif");
                FileCopy("VIEW.gif", "VIEW.gif");
                FileCopy("RULE.gif", "RULE.gif");
                FileCopy("FUNCTION.gif", "FUNCTION.gif");
                FileCopy("ROLE.gif", "ROLE.gif");
                FileCopy("DATATYPE.gif", "DATATYPE.gif");
                FileCopy("USER.gif", "USER.gif");
                FileCopy("TRIGGER.gif", "TRIGGER.gif");
                FileCopy("Assembly.gif", "Assembly.gif");
                FileCopy("Synonym.gif", "Synonym.gif");
                FileCopy("PartitionScheme.gif", "PartitionScheme.gif");
                FileCopy("PartitionFunction.gif", "PartitionFunction.gif");
                FileCopy("FullTextCatalog.gif", "FullTextCatalog.gif");
                FileCopy("FullTextStopList.gif", "FullTextStopList.gif");
                FileCopy("Schema.gif", "Schema.gif");
                FileCopy("XmlSchemaCollection.gif", "XmlSchemaCollection.gif");
                FileCopy("DDLTRIGGER.gif", "DDLTRIGGER.gif");
                FileCopy("ASYMMETRIC.gif", "ASYMMETRIC.gif");
                FileCopy("CERTIFICATE.gif", "CERTIFICATE.gif");
                FileCopy("SYMMETRIC.gif", "SYMMETRIC.gif");
                FileCopy("Sequence.gif", "Sequence.gif");

                // search property list
                FileCopy(@"Search_Property_List.gif", @"Search_Property_List.gif");

                FileCopy(@"MessageType.gif", @"MessageType.gif");
                FileCopy(@"Contract.gif", @"Contract.gif");
                FileCopy(@"Queue.gif", @"Queue.gif");
                FileCopy(@"Service.gif", @"Service.gif");
                FileCopy(@"Route.gif", @"Route.gif");
                FileCopy(@"EventNotification.gif", @"EventNotification.gif");
                FileCopy(@"RemoteServiceBinding.gif", @"RemoteServiceBinding.gif");
                FileCopy(@"DATABASE.gif", @"DATABASE.gif");
                FileCopy(@"DATABASE_SYSTEM.png", @"DATABASE_SYSTEM.png");
                FileCopy(@"STATISTICS.gif", @"STATISTICS.gif");
                FileCopy(@"EXTENDED_PROPERTY.gif", @"EXTENDED_PROPERTY.gif");
                FileCopy(@"SERVER.gif", @"SERVER.gif");
                FileCopy(@"LOGIN.gif", @"LOGIN.gif");
                FileCopy(@"PACKAGE.gif", @"PACKAGE.gif");
                FileCopy(@"SSIS.gif", @"SSIS.gif");
                FileCopy(@"SQL_SERVER_PACKAGES.gif", @"SQL_SERVER_PACKAGES.gif");
                FileCopy(@"PACKAGES.gif", @"PACKAGES.gif");
                FileCopy(@"BackupDevice.gif", @"BackupDevice.gif");
                FileCopy(@"LinkedServer.gif", @"LinkedServer.gif");
                FileCopy(@"ServerRole.gif", @"ServerRole.gif");
                FileCopy(@"CREDENTIAL.gif", @"CREDENTIAL.gif");
                FileCopy(@"JOB.gif", @"JOB.gif");
                FileCopy(@"Operator.gif", @"Operator.gif");
                FileCopy(@"Alert.gif", @"Alert.gif");
                FileCopy(@"JobStep.gif", @"JobStep.gif");
                FileCopy(@"Schedule.gif", @"Schedule.gif");
                FileCopy(@"AUDIT_trigger_update.gif", @"AUDIT_trigger_update.gif");
                FileCopy(@"AUDIT_trigger_insert.gif", @"AUDIT_trigger_insert.gif");
                FileCopy(@"AUDIT_trigger_delete.gif", @"AUDIT_trigger_delete.gif");
                FileCopy(@"tree_leaf.gif", @"tree_leaf.gif");
                FileCopy(@"tree_minus.gif", @"tree_minus.gif");
                FileCopy(@"tree_plus.gif", @"tree_plus.gif");
                FileCopy(@"IS_NEW.gif", @"IS_NEW.gif");
                FileCopy(@"replication_publication.gif", @"replication_publication.gif");
                FileCopy(@"replication_subscription.gif", @"replication_subscription.gif");
                FileCopy(@"filegroup.gif", @"filegroup.gif");
                FileCopy(@"expand.gif", @"expand.gif");
                FileCopy(@"collapse.gif", @"collapse.gif");

                FileCopy(@"MULTIDIMENSIONAL_SERVER.png", @"MULTIDIMENSIONAL_SERVER.png");
                FileCopy(@"TABULAR_SERVER.png", @"TABULAR_SERVER.png");
                FileCopy(@"MULTIDIMENSIONAL_DATABASE.png", @"MULTIDIMENSIONAL_DATABASE.png");
                FileCopy(@"TABULAR_DATABASE.png", @"TABULAR_DATABASE.png");
                FileCopy(@"ANALYSIS_SERVICES.png", @"ANALYSIS_SERVICES.png");

                FileCopy(@"TABLEAU_SERVER.png", @"TABLEAU_SERVER.png");
                FileCopy(@"TABLEAU_SITE.png", @"TABLEAU_SITE.png");
            }
            catch (Exception ex)
            {
                // Failures after the folder checks land here; the partly built tree stays on disk
                // and header and footer content is still rendered before false is returned.
                result = false;
                StatusReporting.ReportError(GuiStrings.ErrorOutputDirInitFailed, ex.Message);
            }
            // Rendering happens after the delete above, so the logo thumbnail that UploadImage
            // saves into the intermediary folder survives into the new tree.
            UpdateTopBottomContent(m_options, isThirdParty);
            return result;
        }

        /// <summary>
        ///     Initialize output folder
        /// </summary>
        /// <param name="packagePath">Path to the PackageFile</param>
        /// <returns>True if successfull, false otherwise</returns>
        public bool InitPackageFilesOutputDirectory(string packagePath)
        {
            // Package files get a service folder named after the encoded package path, so each
            // source file gets its own folder under PackageFiles; the path is built from
            // ResultPath and the type name, which gives the same location as the PackageFiles
            // root.
            try
            {
                m_serviceTypeDirectory = "PackageFiles";

                if (!Directory.Exists(m_packageFilesDirecory))
                    Directory.CreateDirectory(m_packageFilesDirecory);

                // The whole path becomes one folder name, so C:\pk\a.dtsx becomes C--pk-a.dtsx.
                m_currentServiceDirName = EncodeFileName(packagePath);
                m_resultServicePath = ResultPath + @"\" + m_serviceTypeDirectory + @"\" + m_currentServiceDirName;

                if (Directory.Exists(m_resultServicePath))
                {
                    try
                    {
                        Directory.Delete(m_resultServicePath, true);
                    }
                    catch (Exception ex)
                    {
                        string readErrMsg = string.Format(CultureInfo.CurrentCulture,
                            DocCommon.UpdateStrings(strings.CanNotRemoveDir), m_resultServicePath, ex.Message);
                        StatusReporting.ReportError(GuiStrings.ErrorOutputDirInitFailed, readErrMsg);
                        return false;
                    }
                }

                Directory.CreateDirectory(m_resultServicePath);

                if (!Directory.Exists(m_templatePath))
                {
                    StatusReporting.ReportError(GuiStrings.ErrorOutputDirInitFailed,
                        string.Format(CultureInfo.CurrentCulture, DocCommon.UpdateStrings(strings.NotExistTempDir), m_templatePath));
                    return false;
                }
            }
            catch (Exception ex)
            {
                StatusReporting.ReportError(GuiStrings.ErrorOutputDirInitFailed, ex.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        ///     Initialize SQL Server output directory
        /// </summary>
        /// <param name="server">Server</param>
        /// <returns>True if successfull, otherwise false</returns>
        public bool InitSQLServerOutputDirectory(string server)
        {
            // Same sequence as the other service Init methods, for the SQLServer root: make the
            // type current, ensure the root, delete and recreate the encoded server folder, then
            // confirm the Templates folder.
            try
            {
                m_serviceTypeDirectory = @"SQLServer";

                if (!Directory.Exists(m_serverDirectory))
                    Directory.CreateDirectory(m_serverDirectory);

                m_currentServiceDirName = EncodeFileName(server);
                m_resultServicePath = m_serverDirectory + @"\" + m_currentServiceDirName;

                if (Directory.Exists(m_resultServicePath))
                {
                    try
                    {
                        Directory.Delete(m_resultServicePath, true);
                    }
                    catch (Exception ex)
                    {
                        string readErrMsg = string.Format(CultureInfo.CurrentCulture,
                            DocCommon.UpdateStrings(strings.CanNotRemoveDir), m_resultServicePath, ex.Message);
                        StatusReporting.ReportError(GuiStrings.ErrorOutputDirInitFailed, readErrMsg);
                        return false;
                    }
                }

                Directory.CreateDirectory(m_resultServicePath);

                if (!Directory.Exists(m_templatePath))
                {
                    StatusReporting.ReportError(GuiStrings.ErrorOutputDirInitFailed,
                        string.Format(CultureInfo.CurrentCulture, DocCommon.UpdateStrings(strings.NotExistTempDir), m_templatePath));
                    return false;
                }
            }
            catch (Exception ex)
            {
                StatusReporting.ReportError(GuiStrings.ErrorOutputDirInitFailed, ex.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        ///     Initialize SQL Storage output directory
        /// </summary>
        /// <param name="server">Server</param>
        /// <returns>True if successful, otherwise false</returns>
        public bool InitSqlStorageOutputDirectory(string server)
        {
            // SQLStorage pages use the same per-server layout; the service folder is built from
            // ResultPath and the type name, which equals the SQLStorage root path.
            try
            {
                m_serviceTypeDirectory = "SQLStorage";

                if (!Directory.Exists(m_sqlPaksDirecory))
                    Directory.CreateDirectory(m_sqlPaksDirecory);

                m_currentServiceDirName = EncodeFileName(server);
                m_resultServicePath = ResultPath + @"\" + m_serviceTypeDirectory + @"\" + m_currentServiceDirName;

                if (Directory.Exists(m_resultServicePath))
                {
                    try
                    {
                        Directory.Delete(m_resultServicePath, true);
                    }
                    catch (Exception ex)
                    {
                        string readErrMsg = string.Format(CultureInfo.CurrentCulture,
                            DocCommon.UpdateStrings(strings.CanNotRemoveDir), m_resultServicePath, ex.Message);
                        StatusReporting.ReportError(GuiStrings.ErrorOutputDirInitFailed, readErrMsg);
                        return false;
                    }
                }

                Directory.CreateDirectory(m_resultServicePath);

                if (!Directory.Exists(m_templatePath))
                {
                    StatusReporting.ReportError(GuiStrings.ErrorOutputDirInitFailed,
                        string.Format(CultureInfo.CurrentCulture, DocCommon.UpdateStrings(strings.NotExistTempDir), m_templatePath));
                    return false;
                }
            }
            catch (Exception ex)
            {
                StatusReporting.ReportError(GuiStrings.ErrorOutputDirInitFailed, ex.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        ///     Initialize SSAS output directory
        /// </summary>
        /// <param name="server">Server</param>
        /// <returns>True if successfull, otherwise false</returns>
        public bool InitSsasServerOutputDirectory(string server)
        {
            // SSAS output is grouped per encoded server name under the SSAS root, with the same
            // delete-then-create sequence and the same error reporting as the other service
            // folders.
            try
            {
                m_serviceTypeDirectory = "SSAS";

                if (!Directory.Exists(m_ssasDirectory))
                    Directory.CreateDirectory(m_ssasDirectory);

                m_currentServiceDirName = EncodeFileName(server);
                m_resultServicePath = m_ssasDirectory + @"\" + m_currentServiceDirName;

                if (Directory.Exists(m_resultServicePath))
                {
                    try
                    {
                        Directory.Delete(m_resultServicePath, true);
                    }
                    catch (Exception ex)
                    {
                        string readErrMsg = string.Format(CultureInfo.CurrentCulture,
                            DocCommon.UpdateStrings(strings.CanNotRemoveDir), m_resultServicePath, ex.Message);
                        StatusReporting.ReportError(GuiStrings.ErrorOutputDirInitFailed, readErrMsg);
                        return false;
                    }
                }

                Directory.CreateDirectory(m_resultServicePath);

                if (!Directory.Exists(m_templatePath))
                {
                    StatusReporting.ReportError(GuiStrings.ErrorOutputDirInitFailed,
                        string.Format(CultureInfo.CurrentCulture, DocCommon.UpdateStrings(strings.NotExistTempDir), m_templatePath));
                    return false;
                }
            }
            catch (Exception ex)
            {
                StatusReporting.ReportError(GuiStrings.ErrorOutputDirInitFailed, ex.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        ///     Initialize SSIS Catalog output directory
        /// </summary>
        /// <param name="server">Server</param>
        /// <returns>True if successful, otherwise false</returns>
        public bool InitSsisDbCatalogOutputDirectory(string server)
        {
            // The service folder lives under ResultPath\SSISDBCatalog, a root InitOutputDirectory
            // does not create; Directory.CreateDirectory on the service folder creates that parent
            // along with it.
            try
            {
                m_serviceTypeDirectory = "SSISDBCatalog";

                if (!Directory.Exists(m_sqlPaksDirecory))
                    Directory.CreateDirectory(m_sqlPaksDirecory);

                m_currentServiceDirName = EncodeFileName(server);
                m_resultServicePath = ResultPath + @"\" + m_serviceTypeDirectory + @"\" + m_currentServiceDirName;

                if (Directory.Exists(m_resultServicePath))
                {
                    try
                    {
                        Directory.Delete(m_resultServicePath, true);
                    }
                    catch (Exception ex)
                    {
                        string readErrMsg = string.Format(CultureInfo.CurrentCulture,
                            DocCommon.UpdateStrings(strings.CanNotRemoveDir), m_resultServicePath, ex.Message);
                        StatusReporting.ReportError(GuiStrings.ErrorOutputDirInitFailed, readErrMsg);
                        return false;
                    }
                }
                Directory.CreateDirectory(m_resultServicePath);

                if (!Directory.Exists(m_templatePath))
                {
                    StatusReporting.ReportError(GuiStrings.ErrorOutputDirInitFailed,
                        string.Format(CultureInfo.CurrentCulture, DocCommon.UpdateStrings(strings.NotExistTempDir), m_templatePath));
                    return false;
                }
            }
            catch (Exception ex)
            {
                StatusReporting.ReportError(GuiStrings.ErrorOutputDirInitFailed, ex.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        ///     Initialize SSIS folder
        /// </summary>
        /// <param name="server">Server</param>
        /// <returns>boolean</returns>
        public bool InitSsisOutputDirectory(string server)
        {
            // SSIS pages are grouped per server under the SSIS root; packages then get their own
            // folders through InitSsisPackageOutputDirectory, which builds on the service folder
            // set here.
            try
            {
                m_serviceTypeDirectory = "SSIS";

                if (!Directory.Exists(m_ssisDirecory))
                    Directory.CreateDirectory(m_ssisDirecory);

                m_currentServiceDirName = EncodeFileName(server);
                m_resultServicePath = ResultPath + @"\" + m_serviceTypeDirectory + @"\" + m_currentServiceDirName;

                if (Directory.Exists(m_resultServicePath))
                {
                    try
                    {
                        Directory.Delete(m_resultServicePath, true);
                    }
                    catch (Exception ex)
                    {
                        string readErrMsg = string.Format(CultureInfo.InvariantCulture,
                            DocCommon.UpdateStrings(strings.CanNotRemoveDir), m_resultServicePath, ex.Message);
                        StatusReporting.ReportError(GuiStrings.ErrorOutputDirInitFailed, readErrMsg);
                        return false;
                    }
                }

                Directory.CreateDirectory(m_resultServicePath);

                if (!Directory.Exists(m_templatePath))
                {
                    StatusReporting.ReportError(GuiStrings.ErrorOutputDirInitFailed,
                        string.Format(CultureInfo.InvariantCulture, DocCommon.UpdateStrings(strings.NotExistTempDir), m_templatePath));
                    return false;
                }
            }
            catch (Exception ex)
            {
                StatusReporting.ReportError(GuiStrings.ErrorOutputDirInitFailed, ex.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        ///     Initialize SSIS package folder
        /// </summary>
        /// <param name="package">Name of the package</param>
        /// <returns>boolean</returns>
        public bool InitSsisPackageOutputDirectory(string package)
        {
            // Works like InitDbOutputDirectory for one package: DbDirName takes the encoded
            // package name, so GetDbPath addresses the package folder under the current service
            // folder. No category subfolders are created.
            DbDirName = EncodeFileName(package);
            m_resultDbPath = m_resultServicePath + @"\" + DbDirName;

            if (Directory.Exists(m_resultDbPath))
            {
                try
                {
                    Directory.Delete(m_resultDbPath, true);
                }
                catch (Exception ex)
                {
                    string readErrMsg = string.Format(CultureInfo.CurrentCulture,
                        DocCommon.UpdateStrings(strings.CanNotRemoveDir), m_resultDbPath, ex.Message);
                    StatusReporting.ReportError(GuiStrings.ErrorOutputDirInitFailed, readErrMsg);
                    return false;
                }
            }

            // Creation sits outside any try, so a failure here, including an over-long path,
            // reaches the caller as an exception rather than as false.
            Directory.CreateDirectory(m_resultDbPath);
            return true;
        }

        /// <summary>
        ///     Initialize SSIS Project folder
        /// </summary>
        /// <param name="server">Server</param>
        /// <returns>boolean</returns>
        public bool InitSsisProjectOutputDirectory(string server)
        {
            // Same layout as the SSIS Catalog case, under ResultPath\SSISProjects, which is
            // created together with the service folder.
            try
            {
                m_serviceTypeDirectory = "SSISProjects";

                if (!Directory.Exists(m_sqlPaksDirecory))
                    Directory.CreateDirectory(m_sqlPaksDirecory);

                m_currentServiceDirName = EncodeFileName(server);
                m_resultServicePath = ResultPath + @"\" + m_serviceTypeDirectory + @"\" + m_currentServiceDirName;

                if (Directory.Exists(m_resultServicePath))
                {
                    try
                    {
                        Directory.Delete(m_resultServicePath, true);
                    }
                    catch (Exception ex)
                    {
                        string readErrMsg = string.Format(CultureInfo.CurrentCulture,
                            DocCommon.UpdateStrings(strings.CanNotRemoveDir), m_resultServicePath, ex.Message);
                        StatusReporting.ReportError(GuiStrings.ErrorOutputDirInitFailed, readErrMsg);
                        return false;
                    }
                }

                Directory.CreateDirectory(m_resultServicePath);

                if (!Directory.Exists(m_templatePath))
                {
                    StatusReporting.ReportError(GuiStrings.ErrorOutputDirInitFailed,
                        string.Format(CultureInfo.CurrentCulture, DocCommon.UpdateStrings(strings.NotExistTempDir), m_templatePath));
                    return false;
                }
            }
            catch (Exception ex)
            {
                StatusReporting.ReportError(GuiStrings.ErrorOutputDirInitFailed, ex.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        ///     initializes the ssrs instance output directory.
        /// </summary>
        /// <returns>true if successful</returns>
        public bool InitSsrsInstanceOutputDirectory()
        {
            // Only switches the service type to SSRS and ensures its root; no server folder is
            // made, and m_currentServiceDirName keeps the value of the previous Init call, so SSRS
            // links go through GetSsrsReportItemUrl.
            try
            {
                m_serviceTypeDirectory = "SSRS";

                if (!Directory.Exists(m_ssrsDirectory))
                    Directory.CreateDirectory(m_ssrsDirectory);
            }
            catch (Exception ex)
            {
                StatusReporting.ReportError(GuiStrings.ErrorOutputDirInitFailed, ex.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Initialise the Tableau output folder
        /// </summary>
        /// <param name="server">Hostname</param>
        /// <returns>boolean for success or failure</returns>
        public bool InitTableauServerOutputDirectory(string server)
        {
            // Tableau output is grouped per encoded host name under the TABLEAU root, with the
            // same delete-then-create sequence and the same error reporting as the other service
            // folders.
            try
            {
                m_serviceTypeDirectory = "TABLEAU";

                if (!Directory.Exists(m_serviceTypeDirectory))
                    Directory.CreateDirectory(m_tableauDirectory);

                m_currentServiceDirName = EncodeFileName(server);
                m_resultServicePath = m_tableauDirectory + @"\" + m_currentServiceDirName;

                if (Directory.Exists(m_resultServicePath))
                {
                    try
                    {
                        Directory.Delete(m_resultServicePath, true);
                    }
                    catch (Exception ex)
                    {
                        string readErrMsg = string.Format(CultureInfo.CurrentCulture,
                            DocCommon.UpdateStrings(strings.CanNotRemoveDir), m_resultServicePath, ex.Message);
                        StatusReporting.ReportError(GuiStrings.ErrorOutputDirInitFailed, readErrMsg);
                        return false;
                    }
                }

                Directory.CreateDirectory(m_resultServicePath);

                if (!Directory.Exists(m_templatePath))
                {
                    StatusReporting.ReportError(GuiStrings.ErrorOutputDirInitFailed,
                        string.Format(CultureInfo.CurrentCulture, DocCommon.UpdateStrings(strings.NotExistTempDir), m_templatePath));
                    return false;
                }
            }
            catch (Exception ex)
            {
                StatusReporting.ReportError(GuiStrings.ErrorOutputDirInitFailed, ex.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        ///     Prepearing copyright text and replaces its symbols
        /// </summary>
        /// <param name="project">Poject</param>
        public void PrepareCopyrightText(DocProject project)
        {
            m_copyright = Templates.Instance["copyright.htm"];
            if (!project.Options.CopyrightLink.StartsWith("https", StringComparison.InvariantCultureIgnoreCase) && !project.Options.CopyrightLink.StartsWith("http", StringComparison.InvariantCultureIgnoreCase))
            {
                project.Options.CopyrightLink = "http://" + project.Options.CopyrightLink;
            }

            // check if only text needs to be displayed for copyright
            if (project.Options.CopyrightLink.Equals(string.Empty) || project.Options.CopyrightLink.Equals(@"http://"))
            {
                m_copyright = m_copyright.Replace(@"<!--TEXT-->", DocCommon.HtmlEncode(project.Options.CopyrightText));
                return;
            }

            // Otherwise the encoded text becomes a link to the encoded address through
            // HtmlHelper.MakeHref, and that link replaces the TEXT marker.
            string copyrightHref = HtmlHelper.MakeHref(DocCommon.HtmlEncode(project.Options.CopyrightLink), DocCommon.HtmlEncode(project.Options.CopyrightText));
            m_copyright = m_copyright.Replace(@"<!--TEXT-->", copyrightHref);
        }

        /// <summary>
        ///     Reads template file and replaces tags for collapse section
        /// </summary>
        /// <param name="fileName">File name+path</param>
        /// <returns>Processed content of template file</returns>
        public string ReadTemplateFile(string fileName)
        {
            // Expands collapsible-section markers of the form <!--COLLAPSE_SECTION word ...
            // path-->: the first word plus the capitalised middle words form the section id, and
            // the last word is the path. For example <!--COLLAPSE_SECTION table columns list
            // img/c.gif--> gives id tableColumnsList and path img/c.gif.
            var templates = ReadTemplateFileRow(fileName);

            // With no options, collapsible sections count as enabled; when disabled, every section
            // marker and every end and top marker is replaced by empty text.
            var collapsibleSections = true;
            if (m_options != null)
                collapsibleSections = m_options.IsCollapsibleSections;

            var collapsibleSection = collapsibleSections ? ReadTemplateFileRow("collapsible_section.htm") : string.Empty;

            // Markers are processed from the end backward; each replacement only changes text at
            // or after the current marker, so the positions of markers still to be found earlier
            // stay valid.
            var lastIndex = templates.Length - 1;
            while ((lastIndex = templates.LastIndexOf(@"<!--COLLAPSE_SECTION", lastIndex, StringComparison.Ordinal)) != -1)
            {
                var endOfCommentIndex = templates.IndexOf(@"-->", lastIndex, StringComparison.Ordinal);

                // If another <!-- opens inside the marker, its end is taken as the following -->,
                // which allows one nested comment inside the parameter text.
                if (templates.IndexOf(@"<!--", lastIndex + 1, endOfCommentIndex - (lastIndex + 1), StringComparison.Ordinal) != -1)
                    endOfCommentIndex = templates.IndexOf(@"-->", endOfCommentIndex + 1, StringComparison.CurrentCultureIgnoreCase);


                var sectionParameters = templates.Substring(lastIndex + @"<!--COLLAPSE_SECTION".Length, endOfCommentIndex - (lastIndex + @"<!--COLLAPSE_SECTION".Length)).Trim().Split(' ');
                // A marker with one word uses it as both id and path; with two words, the first is
                // the id and the second the path. Capitalize leaves one-letter words as they are.
                var parameters = new[] { sectionParameters[0] + string.Concat(sectionParameters.Take(sectionParameters.Length - 1).Skip(1).Select(s => Capitalize(s))), sectionParameters.Last() };

                var sectionContent = new StringBuilder(collapsibleSection);
                sectionContent.Replace(@"<!--ID-->", parameters[0]);
                sectionContent.Replace(@"<!--PATH-->", parameters[1]);
                // Unlike ReadTemplateFileStatic, both image placeholders receive the marker's
                // path, not a style-dependent images folder name.
                sectionContent.Replace(@"<!--PATH_IMAGE-->", parameters[1]);
                sectionContent.Replace(@"<!--PATH_IMAGE_32-->", parameters[1]);

                // Removes from the marker start through its closing --> of three characters, then
                // inserts the section header in its place; a marker at 10 whose --> starts at 40
                // removes 33 characters.
                templates = templates.Remove(lastIndex, endOfCommentIndex + 3 - lastIndex);
                templates = templates.Insert(lastIndex, sectionContent.ToString());
            }

            // End and top markers are replaced everywhere with their template fragments, or
            // removed when sections are disabled.
            templates = templates.Replace(@"<!--END_COLLAPSE_SECTION-->", collapsibleSections ? ReadTemplateFileRow("collapsible_section_end.htm") : string.Empty);
            return templates.Replace(@"<!--TOP_COLLAPSE_SECTION-->", collapsibleSections ? ReadTemplateFileRow("collapsible_section_top.htm") : string.Empty);

        }

        /// <summary>
        ///     Reads template file w/o tags replacement for collapse section
        /// </summary>
        /// <param name="fileName">File path</param>
        /// <returns>Content of file</returns>
        public string ReadTemplateFileRow(string fileName)
        {
            // Template names are resolved inside the Templates folder beside the executable.
            return ReadTemplateFileRowStatic(Path.Combine(m_templatePath, fileName));
        }

        /// <summary>
        /// Reads a file and returns its contents
        /// </summary>
        /// <param name="filePath">The path of the file to read</param>
        /// <returns>File content</returns>
        public static string ReadTemplateFileRowStatic(string filePath)
        {
            string result;
            // Templates are decoded as ASCII, so every byte above 127 becomes a question mark;
            // template content has to stay within 7-bit characters. The whole file is read in one
            // call.
            Encoding encTemplateFile = Encoding.ASCII;

            // A missing file throws FileNotFoundException to the caller, as there is no catch in
            // this method.
            var diffReader = new StreamReader(filePath, encTemplateFile);
            result = diffReader.ReadToEnd();
            diffReader.Close();

            return result;
        }

        /// <summary>
        /// Reads template file and replaces tags for collapse section
        /// </summary>
        /// <param name="fileName">The name of the file (including the extension) that is going to be read</param>
        /// <param name="collapse">Determines whether collapsible sections should be enabled</param>
        /// <param name="templatePath">The path to the folder that contains the template files</param>
        /// <param name="styleFormat">Represents the diagram's style</param>
        /// <returns></returns>
        public static string ReadTemplateFileStatic(string fileName, bool collapse, string templatePath, StyleOptionType styleFormat)
        {
            // Static variant for callers without an instance: the caller supplies the templates
            // folder and collapse flag, and the image placeholders come from the style, so
            // non-Metro styles give Images and Images32x32.
            var imagesFolder = styleFormat == StyleOptionType.MetroStyle ? "ImagesMetro" : "Images";
            var images32Folder = imagesFolder + "32x32";
            var template = ReadTemplateFileRowStatic(Path.Combine(templatePath, fileName));
            var collapsibleSection = collapse ? ReadTemplateFileRowStatic(Path.Combine(templatePath, "collapsible_section.htm")) : string.Empty;

            // Iterates through sections which can be collapsed
            var lastIndex = template.Length - 1;
            // Markers are matched ignoring case here, the id is the first word as written, and the
            // second word is the path; a marker needs at least two words, otherwise reading the
            // second throws.
            while ((lastIndex = template.LastIndexOf(@"<!--COLLAPSE_SECTION", lastIndex, StringComparison.OrdinalIgnoreCase)) != -1)
            {
                var endOfCommentIndex = template.IndexOf(@"-->", lastIndex, StringComparison.Ordinal);

                if (template.IndexOf(@"<!--", lastIndex + 1, endOfCommentIndex - (lastIndex + 1), StringComparison.OrdinalIgnoreCase) != -1)
                    endOfCommentIndex = template.IndexOf(@"-->", endOfCommentIndex + 1, StringComparison.OrdinalIgnoreCase);

                var parameters = template.Substring(lastIndex + @"<!--COLLAPSE_SECTION".Length, endOfCommentIndex - (lastIndex + @"<!--COLLAPSE_SECTION".Length)).Trim().Split(' ');

                var sectionContent = new StringBuilder(collapsibleSection);
                sectionContent.Replace(@"<!--ID-->", parameters[0]);
                sectionContent.Replace(@"<!--PATH-->", parameters[1]);
                sectionContent.Replace(@"<!--PATH_IMAGE-->", imagesFolder);
                sectionContent.Replace(@"<!--PATH_IMAGE_32-->", images32Folder);
                template = template.Remove(lastIndex, endOfCommentIndex + 3 - lastIndex);
                template = template.Insert(lastIndex, sectionContent.ToString());
            }

            var endSectionContent = collapse
                ? ReadTemplateFileRowStatic(Path.Combine(templatePath, "collapsible_section_end.htm"))
                : string.Empty;
            template = template.Replace(@"<!--END_COLLAPSE_SECTION-->", endSectionContent);

            var topSectionContent = collapse
                ? ReadTemplateFileRowStatic(Path.Combine(templatePath, "collapsible_section_top.htm"))
                : string.Empty;
            return template.Replace(@"<!--TOP_COLLAPSE_SECTION-->", topSectionContent);
        }

        /// <summary>
        ///     Using one type of signs as a HTML tags in given template, removes or replaces incorrect
        /// </summary>
        /// <param name="contentTemplate">Template to check</param>
        /// <param name="clear">Indicator can template be cleared instead replaced</param>
        /// <returns>Corrected template</returns>
        public static string ReplaceIncorrectTags(string contentTemplate, bool clear)
        {
            // Finds angle brackets that cannot belong to a well-formed tag and drops them when
            // clear is set, or escapes them. A state machine walks the text: 0 outside a tag, 1
            // inside a tag, 2 inside a single-quoted value, 3 inside a double-quoted value;
            // brackets in quoted values are ignored, so <a title='1>0'> stays whole.
            var tagStartEnds = new List<int>();
            // tagStartEnds collects the indexes of stray brackets, and lastOpeningTag remembers
            // where the current tag opened.
            int state = 0, i, lastOpeningTag = 0;

            for (i = 0; i < contentTemplate.Length; i++)
            {
                Char value = contentTemplate[i];

                switch (state)
                {
                    // NONE
                    case 0:
                        if (value == '<')
                        {
                            lastOpeningTag = i;
                            state = 1;
                            continue;
                        }
                        // A > outside any tag closes nothing and is stray, as in a > b.
                        if (value == '>')
                        {
                            tagStartEnds.Add(i);
                            continue;
                        }
                        break;

                    // IN_TAG
                    case 1:
                        switch (value)
                        {
                            case '\'':
                                state = 2;
                                continue;
                            case '"':
                                state = 3;
                                continue;
                            case '>':
                                state = 0;
                                continue;
                            // A second < before the tag closes is stray; lastOpeningTag stays at
                            // the first one, which still counts as the start of the tag.
                            case '<':
                                tagStartEnds.Add(i);
                                continue;
                        }
                        break;

                    // IN_TAG_SINGLE_ESCAPE
                    case 2:
                        if (value == '\'')
                        {
                            state = 1;
                            continue;
                        }
                        break;

                    // IN_TAG_DOUBLE_ESCAPE
                    case 3:
                        if (value == '"')
                        {
                            state = 1;
                            continue;
                        }
                        break;
                }
            }

            // Text ending inside a tag means its opening bracket was never closed, so that bracket
            // is marked too: in <a<b the loop marks index 2 and this step marks index 0, giving ab
            // with clear set. Text ending inside a quoted value marks nothing further.
            if (state == 1)
                tagStartEnds.Add(lastOpeningTag);

            var finalText = string.Empty;
            var greaterThan = "&gt;";
            var lessThan = "&lt;";

            // With clear set, stray brackets are dropped. Otherwise they become "&lt;" and "&gt;",
            // so "a > b" becomes "a &gt; b".
            if (clear)
            {
                greaterThan = string.Empty;
                lessThan = string.Empty;
            }

            // Rebuilds the text character by character; unmarked characters, including well-formed
            // tags, are copied unchanged, and marked positions only ever hold < or >.
            for (i = 0; i < contentTemplate.Length; i++)
            {
                if (tagStartEnds.Contains(i))
                {
                    if (contentTemplate[i] == '<')
                        finalText += lessThan;
                    else if (contentTemplate[i] == '>')
                        finalText += greaterThan;
                }
                else
                    finalText += contentTemplate[i];
            }

            return finalText;
        }

        /// <summary>
        ///     Validates files before copying, avoid's destination's and document's length problems
        /// </summary>
        /// <param name="sourceDirectory">Source directory path</param>
        /// <param name="destinationDirectory">Destination directory path</param>
        /// <returns>Faled source path if problem distinguished, otherwise true</returns>
        public static Tuple<bool, string> TestFileLength(string sourceDirectory, string destinationDirectory)
        {
            // Dry run for CopyDirectory: walks the source tree and checks the paths a copy would
            // create, returning false with the first offending path, or true with an empty string.
            // The destination folder must stay under 260 characters, while a file path may reach
            // 260.
            if (destinationDirectory.Length > 260 - 1)
                return new Tuple<bool, string>(false, destinationDirectory);

            foreach (var file in Directory.GetFiles(sourceDirectory))
            {
                var newFileName = destinationDirectory + @"\" + Path.GetFileName(file);
                if (newFileName.Length > 260)
                    return new Tuple<bool, string>(false, newFileName);
            }

            // copy subdirectories too
            foreach (var directory in Directory.GetDirectories(sourceDirectory))
            {
                // Subfolders are checked depth first with their matching destination paths, and
                // the first failure found is passed up unchanged.
                var result = TestFileLength(directory, (destinationDirectory + @"\" + Path.GetFileName(directory)));
                if (!result.First)
                    return result;
            }

            // Reached only when no path in the tree exceeds the limits; the second component is
            // then empty.
            return new Tuple<bool, string>(true, string.Empty);
        }

        /// <summary>
        ///     Checks if the given path is within the bounds of path length
        /// </summary>
        /// <param name="path">Path to be checked</param>
        /// <returns>True if is in the bounds, otherwise false</returns>
        public static bool TestPathLength(string path)
        {
            // Folder paths may use at most 230 characters, leaving 30 of the 260 for names written
            // inside them: 230 passes, 231 fails.
            if (path.Length > 260 - 30)
                return false;

            return true;
        }

        /// <summary>
        ///     Tests if the given folder is writable
        /// </summary>
        /// <param name="folderName">Folder to be tested</param>
        /// <returns>True if is writable, otherwise false</returns>
        public static bool TestWritableFolder(string folderName)
        {
            // Probes by creating and deleting test_file.tmp in the folder; any exception, whether
            // a missing folder, denied access or a locked file of that name, yields false.
            var filename = folderName + @"\test_file.tmp";

            try
            {
                // Close comes before Delete because File.Create returns an open stream that would
                // keep the file in use.
                File.Create(filename).Close();
                File.Delete(filename);
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        ///     Writes debug file to the desired directory
        /// </summary>
        /// <param name="filePath">File directory</param>
        /// <param name="content">Desired content</param>
        public static void WriteDebugFile(string filePath, string content)
        {
            // Written in the system ANSI code page and overwriting any existing file, unlike
            // result pages, which default to UTF-8.
            Encoding encTemplateFile = DefaultEncoding;
            var diffWriter = new StreamWriter(filePath, false, encTemplateFile);
            diffWriter.Write(content);
            diffWriter.Close();
        }

        /// <summary>
        ///     Writes result file to the output directory
        /// </summary>
        /// <param name="fileName">File name</param>
        /// <param name="content">Passed content</param>
        /// <param name="tagsValues">Database tags values</param>
        public void WriteResultFile(string fileName, string content, TopBottomContent tagsValues)
        {
            // Pages are written in UTF-8 unless the caller picks another encoding through the
            // overload below.
            WriteResultFile(fileName, content, tagsValues, Encoding.UTF8);
        }

        public void WriteResultFile(string fileName, string content, TopBottomContent tagsValues, Encoding encoding)
        {
            // Only / : | ? * are removed; backslashes are kept as folder separators, so fileName
            // has to be relative, since the colon of a drive letter would be stripped.
            var cleanName = CleanFileNameOfSpecialChars(fileName);
            var path = ResultPath + @"\" + cleanName;

            try
            {
                var wrkFile = new StreamWriter(path, false, encoding);
                // Header and footer come from the templates UpdateTopBottomContent stored in the
                // options and are filled per page, so object type, owner and name tags reflect
                // this page's tagsValues.
                content = content.Replace(@"<!--TOPCONTENT-->", GetTopBottomContent(m_options.CopyrightAuthor, m_options.TopContent, tagsValues));
                content = content.Replace(@"<!--BOTTOMCONTENT-->", GetTopBottomContent(m_options.CopyrightAuthor, m_options.BottomContent, tagsValues));
                content = content.Replace(@"<!--COPYRIGHT-->", m_copyright);
                // the style sheet, script and images lie in the output root: one level up for each folder the page is in
                content = content.Replace(@"<!--PATH_ROOT-->", string.Concat(Enumerable.Repeat("../", cleanName.Trim('\\').Count(c => c == '\\'))));

                // For example DbEngine\SRV\Sales\Tables\t.htm holds four backslashes and gets
                // ../../../../ as root prefix, while a file directly in ResultPath gets an empty
                // prefix.
                wrkFile.Write(content);
                wrkFile.Close();
            }
            catch (PathTooLongException ptex)
            {
                // An over-long path is rethrown with the full path attached in the exception data
                // under Filepath, for the caller to report.
                ptex.Data.Add("Filepath", path);
                throw;
            }
            catch (DirectoryNotFoundException dnfex)
            {
                // A missing folder is logged with the path and not rethrown, so the page is not
                // written and the caller continues; any other exception type propagates.
                dnfex.Data.Add("Missing a part of the file", path);
                Logger.Exception(dnfex);
            }
        }

        /// <summary>
        ///     Copies the style sheet into selected path
        /// </summary>
        /// <param name="userDefinedStyleSheet">Path to user defined style sheet</param>
        /// <returns>Indicator does style sheet is copied</returns>
        private bool ApplyOptionCopyCss(string userDefinedStyleSheet)
        {
            // Each of the three built-in styles copies its own sheet to style.css and returns
            // false; any other style uses the user sheet when that file exists, returning true, or
            // the default style.css. Without options only the user-or-default rule applies.
            if (m_options != null)
            {
                if (m_options.StyleFormat == StyleOptionType.VS2005Style)
                    File.Copy(m_templatePath + @"\style2005.css", ResultPath + @"\style.css", true);
                else if (m_options.StyleFormat == StyleOptionType.VS2010Style)
                    File.Copy(m_templatePath + @"\style2010.css", ResultPath + @"\style.css", true);
                else if (m_options.StyleFormat == StyleOptionType.MetroStyle)
                    File.Copy(m_templatePath + @"\styleMetro.css", ResultPath + @"\style.css", true);
                else
                {
                    // The user-or-default branch copies only when both ResultPath and the
                    // Templates folder exist; otherwise nothing is copied and false is returned.
                    if (Directory.Exists(ResultPath) && Directory.Exists(m_templatePath))
                    {
                        if (File.Exists(userDefinedStyleSheet))
                        {
                            File.Copy(userDefinedStyleSheet, ResultPath + @"\style.css", true);
                            return true;
                        }

                        File.Copy(m_templatePath + @"\style.css", ResultPath + @"\style.css", true);
                    }
                }
                return false;
            }

            if (Directory.Exists(ResultPath) && Directory.Exists(m_templatePath))
            {
                if (File.Exists(userDefinedStyleSheet))
                {
                    File.Copy(userDefinedStyleSheet, ResultPath + @"\style.css", true);
                    return true;
                }

                File.Copy(m_templatePath + @"\style.css", ResultPath + @"\style.css", true);
            }

            return false;
        }

        /// <summary>
        ///     Metod for modifing string first character to upper
        /// </summary>
        /// <param name="str">string to be uppered</param>
        /// <returns>string</returns>
        private string Capitalize(string str)
        {
            // Only strings longer than one character change, with the first letter upper-cased in
            // the current culture: columns becomes Columns, while a stays a.
            if (!string.IsNullOrWhiteSpace(str) && str.Length > 1)
                return str.Substring(0, 1).ToUpper() + str.Substring(1, str.Length - 1);

            return str;
        }

        /// <summary>
        ///     Checks whether file is present at destination, using reflection over passed type
        /// </summary>
        /// <param name="type">Type</param>
        /// <param name="directory">Destination path where files should be present</param>
        /// <returns>True if file is present, otherwise false</returns>
        internal static bool CheckFilesDeclaredInClassPresence(Type type, string directory)
        {
            // Reads every public field of the type by reflection and treats its value's text as a
            // file name inside directory. GetValue receives the Type object as target, which works
            // for static and constant fields; the first missing file is reported with its name and
            // folder and ends the check with false, and a type without fields passes.
            var file = string.Empty;

            foreach (var fi in type.GetFields())
            {
                file = fi.GetValue(type).ToString();

                if (!File.Exists(directory + @"\" + file))
                {
                    StatusReporting.ReportError(GuiStrings.MissingFile,
                        string.Format(CultureInfo.InvariantCulture,
                        DocCommon.UpdateStrings(strings.PrereqFileNotFound), file, directory));
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        ///     Cleans passed file name from special characters
        /// </summary>
        /// <param name="fileName">File name</param>
        /// <returns>Clean file name</returns>
        private static string CleanFileNameOfSpecialChars(string fileName)
        {
            // For example DbEngine\SRV\a:b?.htm becomes DbEngine\SRV\ab.htm; backslashes are not
            // touched, which keeps the folder structure of the relative path.
            return fileName.Replace("/", string.Empty).Replace(":", string.Empty).Replace("|", string.Empty)
                .Replace("?", string.Empty).Replace("*", string.Empty);
        }

        /// <summary>
        ///     Copies inName from Templates to outName
        /// </summary>
        /// <param name="inName">Input name</param>
        /// <param name="outName">Output name</param>
        private void FileCopy(string inName, string outName)
        {
            // Copies the same file name from both icon sets without overwrite, so each icon must
            // exist in Templates\Images and Templates\ImagesMetro and must not yet exist in the
            // output, which the delete in InitOutputDirectory ensures.
            File.Copy(m_templatePath + @"\Images\" + inName, ResultPath + @"\Images\" + outName);
            File.Copy(m_templatePath + @"\ImagesMetro\" + inName, ResultPath + @"\ImagesMetro\" + outName);
        }

        /// <summary>
        /// Gets image attribute
        /// </summary>
        /// <param name="imagePath">Image path</param>
        /// <returns>Image attribute</returns>
        private static string GetAttrImage(string imagePath)
        {
            string attrImage = string.Empty;

            // Empty when the path is empty or the file is absent, so a missing logo only drops the
            // img tag; the path is inserted as is inside single quotes.
            if (File.Exists(imagePath) && imagePath != string.Empty)
                attrImage = string.Format(IMAGE_SOURCE_ELEMENT, imagePath);

            return attrImage;
        }

        /// <summary>
        /// Defines the string font value according to the input
        /// </summary>
        /// <param name="font">Font</param>
        /// <returns>Font string</returns>
        private static string GetFontString(CustomTextFont font)
        {
            // Maps the font enum to its CSS family name; any value without a case of its own falls
            // back to Segoe UI.
            switch (font)
            {
                case CustomTextFont.Arial:
                    return ARIAL;
                case CustomTextFont.ArialBlack:
                    return ARIAL_BLACK;
                case CustomTextFont.ArialNarrow:
                    return ARIAL_NARROW;
                case CustomTextFont.Courier:
                    return COURIER;
                case CustomTextFont.SegoeUI:
                    return SEGOE_UI;
                case CustomTextFont.Tahoma:
                    return TAHOMA;
                case CustomTextFont.TimesNewRoman:
                    return TIMES_NEW_ROMAN;
                default:
                    return SEGOE_UI;
            }
        }

        /// <summary>
        /// Update top/bottom content
        /// </summary>
        /// <param name="options">Options</param>
        /// <param name="isThirdParty">isThirdParty</param>
        private void UpdateTopBottomContent(DocOptions options, bool isThirdParty)
        {
            // Overwrites options.TopContent and options.BottomContent with rendered HTML, whose
            // tags WriteResultFile fills per page. The same logo path goes to both and
            // ImagePosition decides where it shows; isThirdParty is passed as the Word-format
            // flag, so third-party output never embeds the logo.
            var imagePath = UploadImage(options, isThirdParty);

            options.TopContent = GetCustomTextContent(options.CustomHeaderText, options.CustomTextFontFamilyHeader,
                options.HeaderTextColor, options.CustomTextBoldHeader, options.CustomTextItalicHeader, options.CustomTextUnderlineHeader,
                options.CustomTextSizeHeader, options.CustomTextAlignHeader, imagePath, options.ImagePosition, isThirdParty, true);

            options.BottomContent = GetCustomTextContent(options.CustomFooterText, options.CustomTextFontFamilyFooter,
                options.FooterTextColor, options.CustomTextBoldFooter, options.CustomTextItalicFooter, options.CustomTextUnderlineFooter,
                options.CustomTextSizeFooter, options.CustomTextAlignFooter, imagePath, options.ImagePosition, isThirdParty, false);
        }

        /// <summary>
        /// Converts the given image to a thumbnail and saves it into the intermediary folder
        /// </summary>
        /// <param name="options">Options</param>
        /// <param name="isThirdParty">Indicator if third party application is using this method</param>
        private string UploadImage(DocOptions options, bool isThirdParty)
        {
            // if no image is given or a third party application is used do not upload image
            var returnImagePath = string.Empty;

            // No image is produced for third-party calls or an empty image path; the empty return
            // then makes GetAttrImage omit the logo.
            if (isThirdParty || options.CustomTextImagePath.Equals(string.Empty))
                return returnImagePath;

            // concatenating using "+' is quicker than string.Format
            string baseIntermediaryFilesPath = DocAppOptions.Instance.IntermediaryFilesLocation;
            string intermediaryReleativePath = Directories.Intermediary;
            // The thumbnail goes to logo.png directly in the intermediary folder, the same folder
            // InitOutputDirectory uses as ResultPath.
            string imageWorkingDirectory = Path.Combine(baseIntermediaryFilesPath, intermediaryReleativePath);
            string imagePath = Path.Combine(imageWorkingDirectory, "logo.png");

            if (!Directory.Exists(imageWorkingDirectory))
                Directory.CreateDirectory(imageWorkingDirectory);

            try
            {
                // create stream and convert original image
                var fileStream = new FileStream(options.CustomTextImagePath, FileMode.Open);
                var image = Image.FromStream(fileStream, true, true);
                // Width is fixed at 200 pixels and height scales with integer division: an 800 by
                // 600 image gives 200 by 150, and a 100 by 50 image is enlarged to 200 by 100.
                var thumbnailImage = image.GetThumbnailImage(200, 200 * image.Height / image.Width, null, IntPtr.Zero);

                // delete old if exists
                if (File.Exists(imagePath))
                    File.Delete(imagePath);

                // Any old logo is deleted first, and the thumbnail is saved as PNG whatever the
                // format of the source image.
                thumbnailImage.Save(imagePath, System.Drawing.Imaging.ImageFormat.Png);
                returnImagePath = imagePath;
            }
            catch (Exception ex)
            {
                // catch this exception and return empty string
                Logger.Exception(ex);
                // Any failure, such as an unreadable or non-image file, is logged and yields an
                // empty path, so pages render without a logo instead of failing.
                return string.Empty;
            }

            return returnImagePath;
        }
        #endregion
    }
}

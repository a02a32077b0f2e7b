/*
 * Holds the script-file naming rule for one database object type and turns a server, database,
 * schema and object name into a relative script path. DbTypeToFileNameMap creates one item per
 * supported type through the type constructor and copies settings between items with CopyTo.
 * CopyTo assigns through the property setters, so the folder, file name and extension checks run
 * again. BuildFileName joins the encoded folder segments, an optional first-letter folder, the
 * file-name template with its tags replaced, and the extension. Each piece passes through
 * EncodeFileName, which also escapes ';' when the TFS style is used.
 */
namespace SelsaRen.Common.SC
{
    using System;
    using System.IO;
    using System.Text;
    using System.Xml.Serialization;
    using SelsaRen.Common.Scripting;

    /// <summary>
    /// Represent file name mapping rules.
    /// </summary>
    [Serializable]
    public class DbTypeToFileNameMapItem
    {
        #region Fields

        /// <summary>
        /// Characters escaped only for FileNameEncodingStyle.Tfs: each becomes '&amp;', its
        /// two-digit hex code and '&amp;', so ';' becomes "&amp;3B&amp;".
        /// </summary>
        private static readonly char[] s_invalidTfsChars = new char[] { ';' };

        private string m_folder;
        private SqlObjClass m_type;
        private string m_extension = ".sql";
        /// <summary>
        /// Tags are matched case-insensitively by DoReplace; the type constructor shortens this to
        /// "{object name}" for types that IsSchemaScoped rejects.
        /// </summary>
        private string m_fileName = "{schema}.{object name}";
        private bool m_isIncluded = true;
        private bool m_writeToSubfolder = true;

        /// <summary>
        /// Read only when an item is constructed for a type, so changing it affects only items
        /// created afterwards; when true, the default folder ends with the "\[firstLetter]" marker
        /// that BuildFileName turns into a folder named after the object's first character.
        /// </summary>
        public static bool IsMappingImproved = false;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new empty instance of the <see cref="DbTypeToFileNameMapItem"/> class.
        /// </summary>
        public DbTypeToFileNameMapItem()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DbTypeToFileNameMapItem"/> class 
        /// using default mapping setting for the specified object type.
        /// </summary>
        /// <param name="type">Database object type.</param>
        public DbTypeToFileNameMapItem(SqlObjClass type)
        {
            m_type = type;
            m_folder = IsMappingImproved ? SelsaRen.Common.SourceControl.Helpers.StringHelper.ToPlural(type.ToString()) + "\\[firstLetter]" 
                : SelsaRen.Common.SourceControl.Helpers.StringHelper.ToPlural(type.ToString()) ?? "";
            if (!DbTypeToFileNameMap.IsSchemaScoped(type))
            {
                m_fileName = "{object name}";
            }
        }

        #endregion

        /// <summary>
        /// Not written by XmlSerializer, like WriteToSubfolder, so an item read back from XML keeps
        /// the defaults ".sql" and true; the setter normalises the value, e.g. " txt " becomes
        /// ".txt".
        /// </summary>
        [XmlIgnore]
        public string Extension
        {
            get { return m_extension; }
            set { m_extension = MakeValidExtension(value); }
        }

        [XmlAttribute]
        public string FileName
        {
            get { return m_fileName; }
            set
            {
                // The check throws before assignment, so an invalid value leaves the previous
                // template in place.
                ValidateFileName(value);
                m_fileName = value;
            }
        }

        [XmlAttribute]
        public string Folder
        {
            get { return m_folder; }
            set
            {
                // The check throws before assignment, so a rooted or invalid folder never replaces
                // the current one; null passes, and BuildFileName then adds no folder part.
                ValidateFolder(value);
                m_folder = value;
            }
        }

        [XmlAttribute]
        public bool IsIncluded
        {
            get { return m_isIncluded; }
            set { m_isIncluded = value; }
        }

        [XmlAttribute]
        public SqlObjClass Type
        {
            get { return m_type; }
            set { m_type = value; }
        }

        [XmlIgnore]
        public bool WriteToSubfolder
        {
            get { return m_writeToSubfolder; }
            set { m_writeToSubfolder = value; }
        }

        public static FileNameEncodingStyle GetEncodingStyle(ISCConnectionInfo connection)
        {
            // A null connection or SourceControlType makes this 0 <= null, which is false, so the
            // result is Default; any type name containing the phrase, in any case, selects Tfs.
            if (0 <= connection?.SourceControlType?.IndexOf("Team Foundation Server", StringComparison.OrdinalIgnoreCase))
                return FileNameEncodingStyle.Tfs;

            return FileNameEncodingStyle.Default;
        }

        /// <summary>
        /// Builds a script file name with PATH for specified object by using the current settings.
        /// </summary>
        /// <param name="serverName">Server name.</param>
        /// <param name="databaseName">Database name.</param>
        /// <param name="schemaName">Database schema name.</param>
        /// <param name="objectName">Database object name.</param>
        /// <returns>Script file name.</returns>
        public string BuildFileName(string serverName, string databaseName, string schemaName, string objectName)
        {
            return BuildFileName(FileNameEncodingStyle.Default, serverName, databaseName, schemaName, objectName);
        }

        /// <summary>
        /// Builds a script file name with PATH for specified object by using the current settings.
        /// </summary>
        /// <param name="encodingStyle">Encoding style</param>
        /// <param name="serverName">Server name.</param>
        /// <param name="databaseName">Database name.</param>
        /// <param name="schemaName">Database schema name.</param>
        /// <param name="objectName">Database object name.</param>
        /// <returns>Script file name.</returns>
        public string BuildFileName(FileNameEncodingStyle encodingStyle, string serverName, string databaseName,
            string schemaName, string objectName)
        {
            char[] invalidChars = null;

            if (encodingStyle == FileNameEncodingStyle.Tfs)
            {
                invalidChars = s_invalidTfsChars;
            }

            string fileName = "";
            // Detected before the marker is stripped: folder "Tables\[firstLetter]" gives
            // folderToUse "Tables", and later an object named "Orders" adds "O\".
            bool hasFirstLetter = !string.IsNullOrEmpty(m_folder) == true && m_folder.Contains("\\[firstLetter]");
            if ((m_writeToSubfolder) && (!string.IsNullOrEmpty(m_folder)))
            {
                string folderToUse = m_folder;
                if(hasFirstLetter)
                    folderToUse = folderToUse.Replace("\\[firstLetter]", "");
                // Both separators split segments, and each segment is encoded on its own and
                // rejoined with '\', e.g. "A:B/C" becomes "A-B\C\".
                string[] list = folderToUse.Split(new[] { '\\', '/' });
                foreach (string folder in list)
                {
                    fileName += EncodeFileName(invalidChars, folder) + @"\";
                }
            }

            if (databaseName == null)
            {
                databaseName = string.Empty;
            }

            // With no object name, the result holds only the folder part, with no file name or
            // extension.
            if (!string.IsNullOrEmpty(objectName))
            {
                if (!string.IsNullOrEmpty(m_fileName))
                {
                    #region First Character folder
                    if (hasFirstLetter)
                    {
                        try
                        {
                            fileName += EncodeFileName(invalidChars, objectName[0].ToString()) + @"\";
                        }
                        catch { }
                    }
                    #endregion

                    if (schemaName == null)
                    {
                        schemaName = "";
                    }

                    // Replacement runs schema, then database, then object name, each value encoded
                    // first; template "{schema}.{object name}" with schema "dbo", object "Orders"
                    // and folder "Tables\[firstLetter]" gives "Tables\O\dbo.Orders.sql".
                    string file = DoReplace(m_fileName, "{schema}", EncodeFileName(invalidChars, schemaName));
                    file = DoReplace(file, "{database}", EncodeFileName(invalidChars, databaseName));
                    file = DoReplace(file, "{object name}", EncodeFileName(invalidChars, objectName));
                    // Removes leading dots left by an empty tag, e.g. an empty schema turns
                    // ".Orders" into "Orders".
                    file = file.TrimStart('.');
                    
                    #region Add Static Data to StaticData folder
                    // A built name containing "[Data]" goes into a "StaticData\" folder after the
                    // folder part.
                    if(file.Contains("[Data]"))
                        fileName = fileName + "StaticData\\" + file;
                    else
                        fileName += file;
                    #endregion
                }

                // Applies even when the template is empty, in which case only the folder part and
                // the extension are returned.
                if (string.IsNullOrEmpty(m_extension))
                {
                    fileName += ".sql";
                }
                else
                {
                    fileName += GetValidExtension();
                }
            }

            return fileName;
        }

        /// <summary>
        /// Gets a valid extension for the script file.
        /// </summary>
        /// <returns>System.String containing an extension for the script file.</returns>
        public string GetValidExtension()
        {
            // Adds a missing leading dot and encodes the result, so "txt" gives ".txt"; an empty
            // extension falls back to ".sql".
            string result = m_extension;

            if (string.IsNullOrEmpty(result))
            {
                return ".sql";
            }

            if (result[0] != '.')
            {
                result = '.' + result;
            }

            return EncodeFileName(result);
        }

        /// <summary>
        /// Copies property values to another instance.
        /// </summary>
        /// <param name="anotherItem">The object to copy data to.</param>
        internal void CopyTo(DbTypeToFileNameMapItem anotherItem)
        {
            // Settings may only be copied between items of the same object type; a mismatch throws
            // ArgumentException before any property changes.
            if (!anotherItem.Type.Equals(m_type))
            {
                throw new ArgumentException();
            }

            // The target's setters validate FileName, Folder and Extension again; if one of them
            // throws, the values assigned before it stay copied.
            anotherItem.WriteToSubfolder = WriteToSubfolder;
            anotherItem.FileName = FileName;
            anotherItem.Folder = Folder;
            anotherItem.Extension = Extension;
            anotherItem.IsIncluded = IsIncluded;
        }

        /// <summary>
        /// Collects all non-overlapping, case-insensitive match positions from the unchanged input,
        /// then replaces them from last to first so earlier positions stay valid as lengths change;
        /// "{Schema}_{schema}" with "dbo" gives "dbo_dbo". A null value removes the tag.
        /// </summary>
        private static string DoReplace(string input, string tag, string newValue)
        {
            StringBuilder sb = new StringBuilder(input);
            if (newValue == null)
            {
                newValue = string.Empty;
            }

            var positions = new System.Collections.Generic.List<int>();
            int length = input.Length;
            int patternLength = tag.Length;
            int start = 0;

            while (start < length)
            {
                int found = input.IndexOf(tag, start, StringComparison.OrdinalIgnoreCase);
                if (found < 0)
                {
                    break;
                }

                positions.Add(found);
                start = found + patternLength;
            }

            for (int i = positions.Count - 1; i >= 0; i--)
            {
                start = positions[i];
                sb.Remove(start, patternLength);
                sb.Insert(start, newValue);
            }

            return sb.ToString();
        }

        /// <summary>
        /// For the TFS style, '&amp;' is doubled first so existing ampersands stay distinct from
        /// the escapes added next, then the general encoding runs; "a;b&amp;c" becomes
        /// "a&amp;3B&amp;b&amp;&amp;c".
        /// </summary>
        private static string EncodeFileName(char[] invalidChars, string name)
        {
            string result = name;

            if (invalidChars != null)
            {
                StringBuilder sb = new StringBuilder(name);
                sb.Replace("&", "&&");
                foreach (char c in invalidChars)
                {
                    string value = string.Format("&{0:X2}&", (byte)c);
                    sb.Replace(c.ToString(), value);
                }
                result = sb.ToString();
            }

            return EncodeFileName(result);
        }

        /// <summary>
        /// Maps characters that Windows forbids in file names to look-alikes, e.g. ':' to '-', '"'
        /// to a single quote, '\' to '@' and '?' to ';'. No replacement yields a character replaced
        /// later, so the order of these steps does not change the result.
        /// </summary>
        private static string EncodeFileName(string fileName)
        {
            StringBuilder sb = new StringBuilder(fileName);
            sb.Replace(":", "-");
            sb.Replace(">", "}");
            sb.Replace("<", "{");
            sb.Replace(Convert.ToChar(34).ToString(), "'");
            sb.Replace("\\", "@");
            sb.Replace("/", "&");
            sb.Replace("|", "^");
            sb.Replace("*", "%");
            sb.Replace("?", ";");
            return sb.ToString();
        }

        private static string MakeValidExtension(string ext)
        {
            if (ext == null)
            {
                throw new ArgumentNullException();
            }

            // Validation runs on the untrimmed value, so surrounding spaces are accepted and then
            // trimmed away.
            ValidateFileName(ext);

            string result = ext.Trim();

            if (!result.StartsWith("."))
            {
                result = result.Insert(0, ".");
            }
            return result;
        }

        private static void ValidateFileName(string fileName)
        {
            int pos = fileName.IndexOfAny(Path.GetInvalidFileNameChars());
            if (pos > -1)
            {
                throw new ArgumentException(string.Format("Invalid symbol in file name: '{0}'.", fileName[pos]));
            }
        }

        private static void ValidateFolder(string folder)
        {
            if (folder != null)
            {
                folder = folder.Trim();
                // Rooted paths such as "C:\x" or "\x" are rejected, so the folder stays a relative
                // path.
                if (Path.IsPathRooted(folder))
                {
                    throw new ArgumentException(Properties.Resource.NAME_CANNOT_CONTAIN_ABS_PATH);
                }
                int pos = folder.IndexOfAny(Path.GetInvalidPathChars());
                if (pos > -1)
                {
                    throw new ArgumentException(string.Format("Invalid symbol in folder name: '{0}'.", folder[pos]));
                }
            }
        }
    }
}

/*
 * Turns a naming rule for one SQL object class into a relative script path such as
 * "Tables\dbo.Orders.sql". An item holds a folder, a file name pattern with {schema}, {database}
 * and {object name} tags, an extension and two flags; the setters check values against the
 * platform's invalid path and file name characters and throw ArgumentException. BuildFileName
 * joins the folder segments, an optional first-letter subfolder and the expanded pattern, passing
 * each piece through EncodeFileName so characters Windows forbids in names are swapped for allowed
 * ones. The type constructor derives the default folder by pluralizing the class name.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity.Design.PluralizationServices;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using SelsaRen.Common.Logging;
using SelsaRen.Common.Scripting;

namespace SelsaRen.DataDiff.Engine.ScriptFolder
{
    [Serializable]
    public class DbTypeToFileNameMapItem
    {
        #region - Private Members -

        private string m_folder;
        private SqlObjClass m_type;
        private string m_extension = ".sql";
        private string m_fileName = "{schema}.{object name}";
        private bool m_isIncluded = true;
        private bool m_writeToSubfolder = true;

        /// <summary>
        /// Characters escaped as "&amp;XX&amp;" hex codes, on top of the usual substitutions, when
        /// BuildFileName runs with FileNameEncodingStyle.Tfs.
        /// </summary>
        private static readonly char[] s_invalidTfsChars = new[] { ';' };

        #endregion

        #region - Public Properties -

        /// <summary>
        /// Read only by the type constructor and shared by all items: when true, new items get a
        /// "\[firstLetter]" folder suffix, while items already built keep their folder.
        /// </summary>
        public static bool IsMappingImproved = false;
        /// <summary>
        /// Not written to XML, so an item read back by ImportFromFile carries the ".sql" default
        /// here, and CopyTo passes that on; WriteToSubfolder behaves the same way.
        /// </summary>
        [XmlIgnore]
        public string Extension
        {
            get { return m_extension; }
            // Null throws ArgumentNullException; otherwise the value is checked for invalid file
            // name characters, then trimmed and given a leading dot, so " txt" becomes ".txt".
            set { m_extension = MakeValidExtension(value); }
        }

        [XmlAttribute]
        public string FileName
        {
            get { return m_fileName; }
            // Braces and spaces are valid file name characters, so patterns built from the tags
            // pass this check.
            set
            {
                ValidateFileName(value);
                m_fileName = value;
            }
        }

        [XmlAttribute]
        public string Folder
        {
            get { return m_folder; }
            // Null passes and clears the folder; rooted paths and invalid path characters throw,
            // and the untrimmed value is what gets stored.
            set
            {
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
        #endregion

        public DbTypeToFileNameMapItem()
        {
        }

        /// <summary>
        /// For Table the folder becomes "Tables", or "Tables\[firstLetter]" when IsMappingImproved
        /// is set; the ?? binds only to the plain branch. Classes IsSchemaScoped rejects get
        /// "{object name}", so their file names have no schema prefix.
        /// </summary>
        public DbTypeToFileNameMapItem(SqlObjClass type)
        {
            m_type = type;
            m_folder = IsMappingImproved ?ConvertToPlural(type.ToString()) + "\\[firstLetter]" : ConvertToPlural(type.ToString()) ?? "";
            if(!DbTypeToFileNameMap.IsSchemaScoped(type))
                m_fileName = "{object name}";
            
        }
      
        public string BuildFileName(string serverName, string databaseName, string schemaName, string objectName)
        {
            return BuildFileName(FileNameEncodingStyle.Default, serverName, databaseName, schemaName, objectName);
        }

        /// <summary>
        /// With folder "Tables\[firstLetter]", pattern "{schema}.{object name}", schema "dbo" and
        /// object "Orders", this returns "Tables\O\dbo.Orders.sql". An empty objectName returns
        /// only the folder part, with its trailing backslash and no extension.
        /// </summary>
        public string BuildFileName(FileNameEncodingStyle encodingStyle, string serverName, string databaseName, string schemaName, string objectName)
        {
            char[] invalidChars = (encodingStyle == FileNameEncodingStyle.Tfs) ? s_invalidTfsChars : null;
            var filePath = "";

            // The marker is removed from the folder text and replaced by a subfolder named after
            // the object's first character.
            var firstLetterMode = !string.IsNullOrEmpty(m_folder) && m_folder.Contains("\\[firstLetter]");
            if (m_writeToSubfolder && !string.IsNullOrEmpty(m_folder))
            {
                var folder = m_folder;
                if(firstLetterMode)
                     folder = folder.Replace("\\[firstLetter]", "");
                // Segments are encoded one by one so the separators survive; both slash styles
                // split the folder, but the path is rejoined with backslashes.
                var parts = folder.Split(new[] { '\\', '/' });
                foreach (var part in parts)
                    filePath += EncodeFileName(invalidChars, part) + "\\";
            }

            if (databaseName == null)
                databaseName = string.Empty;

            if (!string.IsNullOrEmpty(objectName))
            {
                if (!string.IsNullOrEmpty(m_fileName))
                {
                    if (firstLetterMode)
                    {
                        try
                        {
                            filePath +=  EncodeFileName(invalidChars, objectName[0].ToString()) + "\\";
                        }
                        catch { }
                    }

                    if (schemaName == null)
                        schemaName = "";

                    var name = DoReplace(m_fileName, "{schema}", EncodeFileName(invalidChars, schemaName));
                    name = DoReplace(name, "{database}", EncodeFileName(invalidChars, databaseName));
                    name = DoReplace(name, "{object name}", EncodeFileName(invalidChars, objectName));
                    // Leading dots are trimmed so an empty schema turns ".Orders" into "Orders".
                    name = name.TrimStart(new[] { '.' });

                    // A name containing "[Data]" is placed under a StaticData subfolder.
                    if (name.Contains("[Data]"))
                    {
                        filePath += @"StaticData\" + name;
                    }
                    else
                    {
                        filePath += name;
                    }
                }
                if (string.IsNullOrEmpty(m_extension))
                    filePath += ".sql";
                else
                    filePath += GetValidExtension();
            }
            return filePath;
        }

        /// <summary>
        /// Returns ".sql" for an empty extension, adds a missing dot, and applies the base
        /// character substitutions.
        /// </summary>
        public string GetValidExtension()
        {
            var ext = m_extension;
            if (string.IsNullOrEmpty(ext))
                return ".sql";

            if (ext[0] != '.')
                ext = "." + ext;
            return EncodeFileName(ext);
        }

        /// <summary>
        /// Throws ArgumentException when the types differ; values pass through the target's
        /// setters, so they are validated again.
        /// </summary>
        internal void CopyTo(DbTypeToFileNameMapItem anotherItem)
        {
            if (!anotherItem.Type.Equals(m_type))
                throw new ArgumentException();

            anotherItem.WriteToSubfolder = WriteToSubfolder;
            anotherItem.FileName = FileName;
            anotherItem.Folder = Folder;
            anotherItem.Extension = Extension;
            anotherItem.IsIncluded = IsIncluded;
        }

        private string ConvertToPlural(string word)
        {
            if (word.ToLower() == "schema")
//To avoid creation of folder with name 'Schemata'
                return word + "s";
            // Other words go through the English pluralization service; if creating or calling it
            // throws, the error is logged and "s" is appended.
            try
            {
                var ci = new CultureInfo("en");
                var pService = PluralizationService.CreateService(ci);
                return pService.Pluralize(word);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);

                return word + "s";
            }

        }

        /// <summary>
        /// Collects every non-overlapping, case-insensitive occurrence in the original input first,
        /// then replaces them from last to first so earlier positions stay valid:
        /// "{Schema}.{schema}" with "dbo" gives "dbo.dbo". A null value removes the tag.
        /// </summary>
        private static string DoReplace(string input, string tag, string newValue)
        {
            var sb = new StringBuilder(input);
            if (newValue == null)
                newValue = string.Empty;

            var indexes = new List<int>();
            int inputLength = input.Length;
            int tagLength = tag.Length;

            int i = 0;
            while (i < inputLength)
            {
                int n = input.IndexOf(tag, i, StringComparison.OrdinalIgnoreCase);
                if (n < 0)
                    break;

                indexes.Add(n);
                i = n + tagLength;
            }

            for (i = indexes.Count - 1; i >= 0; i--)
            {
                int m = indexes[i];
                sb.Remove(m, tagLength);
                sb.Insert(m, newValue);
            }

            return sb.ToString();
        }

        /// <summary>
        /// In Tfs mode '&amp;' is doubled first so the later "&amp;XX&amp;" escapes can't be
        /// confused with text, e.g. ';' becomes "&amp;3B&amp;"; the base substitutions then run in
        /// both modes.
        /// </summary>
        private static string EncodeFileName(char[] invalidChars, string name)
        {
            string s = name;

            if (invalidChars != null)
            {
                var sb = new StringBuilder(name);
                sb.Replace("&", "&&");
                foreach (var ch in invalidChars)
                {
                    var ch2 = string.Format("&{0:X2}&", (byte)ch);
                    sb.Replace(ch.ToString(), ch2);
                }

                s = sb.ToString();
            }

            return EncodeFileName(s);
        }

        /// <summary>
        /// Maps characters Windows forbids in names to allowed ones: ':' to '-', '\' to '@', '/' to
        /// '&amp;', '?' to ';', a double quote to a single quote, and so on.
        /// </summary>
        private static string EncodeFileName(string fileName)
        {
            var sb = new StringBuilder(fileName);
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
                throw new ArgumentNullException();

            // Validation runs before trimming, so surrounding spaces don't affect the check.
            ValidateFileName(ext);

            var result = ext.Trim();

            if (!result.StartsWith("."))
                result = result.Insert(0, ".");

            return result;
        }

        private static void ValidateFileName(string fileName)
        {
            // The exception message names the first offending character from
            // Path.GetInvalidFileNameChars.
            int i = fileName.IndexOfAny(Path.GetInvalidFileNameChars());
            if (i > -1)
            {
                throw new ArgumentException(string.Format("Invalid symbol in file name: '{0}'.", fileName[i]));
            }
        }

        private static void ValidateFolder(string folder)
        {
            if (folder != null)
            {
                // Trimming here affects only the checks below, not the value the setter stores.
                folder = folder.Trim();

                if (Path.IsPathRooted(folder))
                {
                    throw new ArgumentException("Subfolder name cannot contain absolute path to subfolder");
                }

                var i = folder.IndexOfAny(Path.GetInvalidPathChars());
                if (i > -1)
                {
                    throw new ArgumentException(string.Format("Invalid symbol in folder name: '{0}'.", folder[i]));
                }
            }
        }
    }
}

/*
 * Reads and writes the XML settings file for one folder. The file stores the collation, server
 * compatibility level, server name, database name and a numeric version. Load resets every field
 * to its default and then reads FilePath through LoadFromFile; LoadFromContent parses the same
 * format from a string instead. Both hand the parsed document to ParseContent, which overwrites
 * only the fields whose elements it finds and accepts. Save rebuilds the whole document from its
 * arguments and overwrites the file. Loaded depends only on the server version, so it turns true
 * once any version other than Sql2000 has been read.
 */
using System;
using System.IO;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.SourceControl;
using System.Xml;
using SelsaRen.Diff.Engine.Db;
using SelsaRen.SourceControlTool;

namespace SelsaRen.SourceControl.Ssms.SqlMetadata
{
    public class DatabaseSettingsInfo : IDatabaseSettingsInfo
    {
        /// <summary>
        /// Name of the root element that Save writes; ParseContent never checks the root's name.
        /// </summary>
        private const string DB_SETTINGS = "DatabaseSettings";
        private readonly string m_folderPath;

        /// <summary>
        /// Sql2000 doubles as the "nothing loaded" marker that the Loaded property tests for.
        /// </summary>
        ScriptCompatibilityLevel m_serverVersion = ScriptCompatibilityLevel.Sql2000;
        string m_collation = Collations.DefaultCollation;
        string m_serverName = String.Empty;
        string m_databaseName = String.Empty;
        /// <summary>
        /// A new instance starts at 1, but Load resets this to 0 before reading, so a file without
        /// a DatabaseInformation element leaves 0 after Load.
        /// </summary>
        int m_databaseVersionInfo = 1;

        public DatabaseSettingsInfo(string folderPath)
        {
            m_folderPath = folderPath;
        }

        public bool Loaded { get { return m_serverVersion != ScriptCompatibilityLevel.Sql2000; } }
        public string Collation { get { return m_collation; } }
        public ScriptCompatibilityLevel ServerVersion
        {
            get { return m_serverVersion; } 
            set { m_serverVersion = value; }
        }
        public string ServerName { get { return m_serverName; } }
        public string DatabaseName { get { return m_databaseName; } }
        /// <summary>
        /// Joins the folder and file name with a backslash, so the folder "schema" gives
        /// "schema\DatabaseSettings.xml". A folder that already ends in a backslash gets a doubled
        /// separator.
        /// </summary>
        public string FilePath { get { return m_folderPath + "\\" + DatabaseSettingsFileName; } }

        public int DatabaseVersionInfo
        {
            get { return m_databaseVersionInfo; }
            set { m_databaseVersionInfo = value; }
        }

        private const string COLLATION = "Collation";
        private const string SRV_VERSION = "ServerVersion";
        private const string SRV_NAME = "ServerName";
        private const string DB_NAME = "DatabaseName";
        private const string DB_INFO = "DatabaseInformation";
        private const string VERSION_INFO = "Version";

        /// <summary>
        /// Resetting first keeps values from an earlier load from surviving when the file is
        /// missing or lacks an element. If parsing fails partway, fields assigned before the
        /// failure keep their new values even though false is returned.
        /// </summary>
        internal bool Load()
        {
            string settingsInfoFile = this.FilePath;
            m_collation = Collations.DefaultCollation;
            m_serverVersion = ScriptCompatibilityLevel.Sql2000;
            m_serverName = String.Empty;
            m_databaseName = String.Empty;
            m_databaseVersionInfo = 0;
            
            return this.LoadFromFile(settingsInfoFile);
        }

        /// <summary>
        /// Loads the database settings info file from the specified string
        /// </summary>
        /// <param name="content">The string that contains the database settings info file</param>
        /// <returns>True if success</returns>
        internal bool LoadFromContent(string content)
        {
            XmlDocument doc = new XmlDocument();
            // With no resolver, the document does not fetch external DTDs or entities while
            // loading.
            doc.XmlResolver = null;
            try
            {
                doc.Load(new StringReader(content));
                // Malformed XML, a missing Version attribute and a non-numeric version all throw
                // here and turn into a false result.
                ParseContent(doc);
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Opens the database settigs info file from the specified file name
        /// </summary>
        /// <param name="fileName">File name</param>
        /// <returns>True if success</returns>
        internal bool LoadFromFile(string fileName)
        {
            // A missing file returns false without changing any field; when called through Load,
            // the fields already hold their defaults.
            if (!File.Exists(fileName))
                return false;
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            try
            {
                doc.Load(fileName);
                ParseContent(doc);
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Parses the content of the database settigns info file
        /// </summary>
        /// <param name="doc">XML document</param>
        private void ParseContent(XmlDocument doc)
        {
            // Walks the children of the document's first node, which for a file written by Save is
            // the DatabaseSettings root. Element names are matched ignoring case, and comments,
            // text nodes and unknown elements are skipped.
            foreach (XmlNode docChild in doc.ChildNodes[0].ChildNodes)
	        {
		        XmlElement node = docChild as XmlElement;
                if (node != null)
                {
                    if (String.Compare(node.Name, COLLATION, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        // An unrecognized collation name is ignored, so the previous value,
                        // normally the default, stays in place.
                        if (SelsaRen.DataDiff.Engine.Db.Collations.IsKnownCollation(node.InnerText))
                            m_collation = node.InnerText;
                    }
                    else if (String.Compare(node.Name, SRV_VERSION, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        // Text is matched ignoring case. "Sql2008R2" is folded into Sql2008 and
                        // "Sql2011" into Sql2012, and unrecognized text leaves the version
                        // unchanged. Save writes the enum name, so "Sql2016" written by Save reads
                        // back as Sql2016.
                        if (String.Compare(node.InnerText, "Sql70", StringComparison.OrdinalIgnoreCase) == 0)
                            m_serverVersion = ScriptCompatibilityLevel.Sql70;
                        else if (String.Compare(node.InnerText, "Sql2000", StringComparison.OrdinalIgnoreCase) == 0)
                            m_serverVersion = ScriptCompatibilityLevel.Sql2000;
                        else if (String.Compare(node.InnerText, "Sql2005", StringComparison.OrdinalIgnoreCase) == 0)
                            m_serverVersion = ScriptCompatibilityLevel.Sql2005;
                        else if (String.Compare(node.InnerText, "Sql2008", StringComparison.OrdinalIgnoreCase) == 0 || String.Compare(node.InnerText, "Sql2008R2", StringComparison.OrdinalIgnoreCase) == 0)
                            m_serverVersion = ScriptCompatibilityLevel.Sql2008;
                        else if (String.Compare(node.InnerText, "Sql2012", StringComparison.OrdinalIgnoreCase) == 0 || String.Compare(node.InnerText, "Sql2011", StringComparison.OrdinalIgnoreCase) == 0)
                            m_serverVersion = ScriptCompatibilityLevel.Sql2012;
                        else if (String.Compare(node.InnerText, "Sql2014", StringComparison.OrdinalIgnoreCase) == 0)
                            m_serverVersion = ScriptCompatibilityLevel.Sql2014;
                        else if (String.Compare(node.InnerText, "Sql2016", StringComparison.OrdinalIgnoreCase) == 0)
                            m_serverVersion = ScriptCompatibilityLevel.Sql2016;
                        else if (String.Compare(node.InnerText, "Sql2017", StringComparison.OrdinalIgnoreCase) == 0)
                            m_serverVersion = ScriptCompatibilityLevel.Sql2017;
                    }
					else if (String.Compare(node.Name, SRV_NAME, StringComparison.OrdinalIgnoreCase) == 0)
					{
						m_serverName = node.InnerText;
					}
					else if (String.Compare(node.Name, DB_NAME, StringComparison.OrdinalIgnoreCase) == 0)
					{
						m_databaseName = node.InnerText;
					}
                    else if (String.Compare(node.Name, DB_INFO, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        // The number lives in the Version attribute, not the element text. An
                        // absent attribute or non-numeric value throws, and the loader catches it
                        // and returns false.
                        m_databaseVersionInfo = Convert.ToInt32(node.GetAttributeNode(VERSION_INFO).Value);
                    }
                }
	        }
        }
        /// <summary>
        /// Saves the database settings info file
        /// </summary>
        internal void Save(string collation, ScriptCompatibilityLevel serverVersion, string serverName, string databaseName, int versionInfo)
        {
            string fileName = this.FilePath;
            if (File.Exists(fileName))
            {
                // Clears only the read-only flag, keeping the file's other attributes, so that
                // overwriting an existing read-only file does not fail.
                File.SetAttributes(fileName, File.GetAttributes(fileName) & ~FileAttributes.ReadOnly);
            }            
            XmlDocument doc = new XmlDocument();
            // Writes, in order, Collation, ServerVersion, ServerName and DatabaseName as text
            // elements, then DatabaseInformation carrying Version as an attribute. This is the
            // shape ParseContent reads back.
            XmlElement e = doc.CreateElement(DB_SETTINGS);
            doc.AppendChild(e);
            XmlElement e1 = doc.CreateElement(COLLATION);
            e1.InnerText = collation;
            e.AppendChild(e1);
            e1 = doc.CreateElement(SRV_VERSION);
            e1.InnerText = serverVersion.ToString();
            e.AppendChild(e1);
			e1 = doc.CreateElement(SRV_NAME);
			e1.InnerText = serverName;
			e.AppendChild(e1);
			e1 = doc.CreateElement(DB_NAME);
			e1.InnerText = databaseName;
			e.AppendChild(e1);
            e1 = doc.CreateElement(DB_INFO);
            e1.SetAttribute(VERSION_INFO, versionInfo.ToString());
            e.AppendChild(e1);
            // Replaces the whole file. Unlike the load methods, errors here are not caught and
            // reach the caller.
            doc.Save(fileName);
        }

        public void Save(IDatabaseSettingsInfo databaseSettingsInfo)
        {
            // Delegates to the five-argument Save, which rewrites the file at FilePath.
            Save(databaseSettingsInfo.Collation, databaseSettingsInfo.ServerVersion, ServerName, DatabaseName,
                 databaseSettingsInfo.DatabaseVersionInfo);
        }

        /// <summary>
        /// Name of the file in the schema folder that contains the database settings info
        /// </summary>
        public static readonly string DatabaseSettingsFileName = "DatabaseSettings.xml";
    }
}

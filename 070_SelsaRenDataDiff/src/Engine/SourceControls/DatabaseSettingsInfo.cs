/*
 * Stores a database's collation, compatibility level, server name and database name in an XML file
 * named DatabaseSettings.xml inside a folder. The static Load and Save methods read and write that
 * file, and the instance form of Load fills the object's fields through the static one and records
 * the folder that FilePath is built from. Load returns false when the file is missing or cannot be
 * parsed, and it starts from the same defaults that the fields are initialised with.
 */
using SelsaRen.Common.Scripting;
using SelsaRen.DataDiff.Engine.Db;
using System;
using System.IO;
using System.Xml;
namespace SelsaRen.DataDiff.Engine.SourceControls
{
    public class DatabaseSettingsInfo
    {
        /// <summary>
        /// These defaults match the ones the static Load assigns before reading.
        /// </summary>
        private string collation = Collations.DefaultCollation;

        private string databaseName = "";

        /// <summary>
        /// Set only by the instance Load; until then FilePath yields just a backslash followed by
        /// the file name.
        /// </summary>
        private string folderPath = "";

        private string serverName = "";

        private ScriptCompatibilityLevel serverVersion = ScriptCompatibilityLevel.Sql2019;

        public static readonly string DatabaseSettingsFileName = "DatabaseSettings.xml";

        public string Collation
        {
            get
            {
                return collation;
            }
            set
            {
                collation = value;
            }
        }

        public string DatabaseName
        {
            get
            {
                return databaseName;
            }
            set
            {
                databaseName = value;
            }
        }

        public string FilePath
        {
            get
            {
                // The path is joined with a literal backslash: a folder "Data" gives
                // "Data\DatabaseSettings.xml".
                return folderPath + "\\" + DatabaseSettingsFileName;
            }
        }

        public string ServerName
        {
            get
            {
                return serverName;
            }
            set
            {
                serverName = value;
            }
        }

        public ScriptCompatibilityLevel ServerVersion
        {
            get
            {
                return serverVersion;
            }
            set
            {
                serverVersion = value;
            }
        }

        public bool Load(string folderPath)
        {
            // The folder is remembered even when loading fails.
            this.folderPath = folderPath;
            // The out arguments write directly into the fields, so earlier values are replaced by
            // the defaults even when the file does not exist.
            return Load(folderPath, out collation, out serverVersion, out serverName, out databaseName);
        }

        internal static bool Load(string folderPath, out string collation, out ScriptCompatibilityLevel serverVersion, out string serverName, out string databaseName)
        {
            string settingsFilePath = folderPath + "\\" + DatabaseSettingsFileName;
            // The defaults are assigned before the existence check, so every out parameter is
            // defined on each return path.
            collation = Collations.DefaultCollation;
            serverVersion = ScriptCompatibilityLevel.Sql2019;
            serverName = "";
            databaseName = "";
            if (!File.Exists(settingsFilePath))
            {
                return false;
            }
            try
            {
                XmlDocument xmlDocument = new XmlDocument();
                xmlDocument.Load(settingsFilePath);
                XmlNode rootNode = xmlDocument.ChildNodes[0];
                // Only direct children of the first top-level node are examined; nodes that are
                // not elements, such as comments, are skipped, and element names match
                // case-insensitively.
                XmlNodeList childNodes = rootNode.ChildNodes;
                foreach (XmlNode childNode in childNodes)
                {
                    XmlElement xmlElement = childNode as XmlElement;
                    if (xmlElement != null)
                    {
                        if (string.Compare(xmlElement.Name, "Collation", StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            // An unrecognised collation name is ignored and the default stays.
                            if (Collations.IsKnownCollation(xmlElement.InnerText))
                            {
                                collation = xmlElement.InnerText;
                            }
                        }
                        else if (string.Compare(xmlElement.Name, "ServerVersion", StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            // Accepts the enum names that Save writes, such as Sql2008. Any other text
                            // leaves the version unchanged, and this includes Sql2008R2 and the Azure
                            // levels.
                            if (string.Compare(xmlElement.InnerText, "Sql70", StringComparison.OrdinalIgnoreCase) == 0)
                            {
                                serverVersion = ScriptCompatibilityLevel.Sql70;
                            }
                            else if (string.Compare(xmlElement.InnerText, "Sql2000", StringComparison.OrdinalIgnoreCase) == 0)
                            {
                                serverVersion = ScriptCompatibilityLevel.Sql2000;
                            }
                            else if (string.Compare(xmlElement.InnerText, "Sql2005", StringComparison.OrdinalIgnoreCase) == 0)
                            {
                                serverVersion = ScriptCompatibilityLevel.Sql2005;
                            }
                            else if (string.Compare(xmlElement.InnerText, "Sql2008", StringComparison.OrdinalIgnoreCase) == 0)
                            {
                                serverVersion = ScriptCompatibilityLevel.Sql2008;
                            }
                            else if (string.Compare(xmlElement.InnerText, "Sql2012", StringComparison.OrdinalIgnoreCase) == 0 || string.Compare(xmlElement.InnerText, "Sql2011", StringComparison.OrdinalIgnoreCase) == 0)
                            {
                                // Both "Sql2012" and "Sql2011" load as Sql2012.
                                serverVersion = ScriptCompatibilityLevel.Sql2012;
                            }
                            else if (string.Compare(xmlElement.InnerText, "Sql2014", StringComparison.OrdinalIgnoreCase) == 0)
                            {
                                serverVersion = ScriptCompatibilityLevel.Sql2014;
                            }
                            else if (string.Compare(xmlElement.InnerText, "Sql2016", StringComparison.OrdinalIgnoreCase) == 0)
                            {
                                serverVersion = ScriptCompatibilityLevel.Sql2016;
                            }
                            else if (string.Compare(xmlElement.InnerText, "Sql2017", StringComparison.OrdinalIgnoreCase) == 0)
                            {
                                serverVersion = ScriptCompatibilityLevel.Sql2017;
                            }
                            else if (string.Compare(xmlElement.InnerText, "Sql2019", StringComparison.OrdinalIgnoreCase) == 0)
                            {
                                serverVersion = ScriptCompatibilityLevel.Sql2019;
                            }
                        }
                        else if (string.Compare(xmlElement.Name, "ServerName", StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            // If an element appears twice, the later one wins.
                            serverName = xmlElement.InnerText;
                        }
                        else if (string.Compare(xmlElement.Name, "DatabaseName", StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            databaseName = xmlElement.InnerText;
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Malformed XML or any other failure returns false, but settings already read
                // before the failure stay assigned to the out parameters.
                return false;
            }
            return true;
        }

        internal static void Save(string folderPath, string collation, ScriptCompatibilityLevel serverVersion, string serverName, string databaseName)
        {
            string settingsFilePath = folderPath + "\\" + DatabaseSettingsFileName;
            if (File.Exists(settingsFilePath))
            {
                // Clears only the ReadOnly flag so the existing file can be overwritten; other
                // attributes are kept.
                File.SetAttributes(settingsFilePath, File.GetAttributes(settingsFilePath) & ~FileAttributes.ReadOnly);
            }
            XmlDocument xmlDocument = new XmlDocument();
            // Elements are written as Collation, ServerVersion, ServerName, DatabaseName, though
            // Load does not depend on this order.
            XmlElement rootElement = xmlDocument.CreateElement("DatabaseSettings");
            xmlDocument.AppendChild(rootElement);
            XmlElement settingElement = xmlDocument.CreateElement("Collation");
            settingElement.InnerText = collation;
            rootElement.AppendChild(settingElement);
            settingElement = xmlDocument.CreateElement("ServerVersion");
            // Writes the enum name, which Load reads back; Sql2008R2 and the Azure levels, which
            // Load has no token for, read back as the default.
            settingElement.InnerText = serverVersion.ToString();
            rootElement.AppendChild(settingElement);
            settingElement = xmlDocument.CreateElement("ServerName");
            settingElement.InnerText = serverName;
            rootElement.AppendChild(settingElement);
            settingElement = xmlDocument.CreateElement("DatabaseName");
            settingElement.InnerText = databaseName;
            rootElement.AppendChild(settingElement);
            // Overwrites the file with no error handling, so I/O failures reach the caller, unlike
            // Load, which reports them with false.
            xmlDocument.Save(settingsFilePath);
        }
    }
}

/*
 * Writes and reads the parts of a DocProject's XML that record which servers, databases, packages,
 * T-SQL script files and objects the user has picked. The export methods append hand-built XML
 * text to a caller's StringBuilder. FillProjectDocument rebuilds the project element and keeps a
 * reparsed copy of the result. The import methods read option nodes back into the temp selection
 * holders, the type-selection options and m_dbSelectedTemplateColl. Flags are written as 0 or 1
 * and read back through short.Parse and Convert.ToBoolean, so any nonzero number reads as true.
 * The Get methods match servers, packages and script lists by lowercased name, and GetTsqlFiles
 * creates empty entries on demand so a caller can fill them.
 */
namespace SelsaRen.Common.Documenter.Classes
{
    using SelsaRen.Common.Db;
    using SelsaRen.Common.Diagnostics;
    using SelsaRen.Common.Documenter.Classes.Objects;
    using SelsaRen.Common.Documenter.Classes.Objects.SqlServer;
    using SelsaRen.Common.Documenter.Classes.Options;
    using SelsaRen.Common.Documenter.Classes.Shared;
    using SelsaRen.Common.Documenter.Controls.Classes;
    using SelsaRen.Common.Documenter.Helpers;
    using SelsaRen.Common.Documenter.Properties;
    using SelsaRen.Common.Editing;
    using SelsaRen.Common.Logging;
    using SelsaRen.Common.Misc;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.Data.SqlClient;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Text;
    using System.Threading;
    using System.Windows.Forms;
    using System.Xml;
    using PackageProtection = SelsaRen.Common.SsisLoader.PackageProtection;

    /// <summary>
    /// Holds the Document generator project that contains information about sources, engine and output options
    /// </summary>
    public partial class DocProject : Project, IProjectFactory2, IProjectFactory
    {
        #region Methods
        /// <summary>
        /// Exports the server level selected objects to XML
        /// </summary>
        /// <param name="xml">The XML output string format</param>
        public void ExportToXmlServerLevelSelectedObjects(StringBuilder xml)
        {
            // The output is one Options element whose children come in a fixed order: the
            // TreatAsExclude flag, then one SelectedTypes element per listed type, then one Server
            // element per instance. The closing tag is appended last, so the method must not
            // return early or the XML is left unbalanced.
            xml.Append(string.Format(
                CultureInfo.CurrentCulture,
                "<Options id=\"{0}\" >",
                StrUtils.XmlEncode("SelectedServerLevelObjects")));
            // Convert.ToInt16 on a bool gives 1 or 0, so a true TreatAsExclude is written as
            // val="1" and a false one as val="0".
            xml.Append(string.Format(
                CultureInfo.CurrentCulture,
                "<TreatAsExclude val=\"{0}\" />",
                Convert.ToInt16(
                    Options.SrvObjectTypeSelection.TreatAsExclude,
                    CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));

            // The listed types are the SQL 2005 server object types, with both engine types and
            // engine sub-object types filtered out. The same filter is repeated per server below,
            // so the SelectedTypes list and the per-server object lists cover the same types.
            foreach (ObjectType i in SqlObjectUtil.GetServerObjectTypes(SqlVersion.Sql2005)
                                        .Where(x => !SqlObjectUtil.IsServerEngineSubObjectType(x)
                                               & !SqlObjectUtil.IsServerEngineObjectType(x)))
            {
                // The id is the singular type name with spaces removed, so a name such as 'A B' is
                // written as 'AB'. The analyze and select-all flags are each written as 0 or 1.
                xml.Append(string.Format(
                    CultureInfo.CurrentCulture,
                     "<SelectedTypes id=\"{0}\" SelectedForAnalyze=\"{1}\" SelectedAll=\"{2}\" />",
                     StrUtils.XmlEncode(SqlObjectUtil.GetObjectTypeString(i).Replace(" ", string.Empty)),
                     Convert.ToInt16(
                         Options.SrvObjectTypeSelection.IsAnalyzableType[i],
                         CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture),
                     Convert.ToInt16(
                         Options.SrvObjectTypeSelection.IsSelectAllType[i],
                         CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            }

            // Every instance gets a Server element, even when no objects are listed inside it.
            foreach (Instance inst in Servers)
            {
                xml.Append(
                    string.Format(
                        CultureInfo.CurrentCulture,
                        "<Server id=\"{0}\" >",
                        StrUtils.XmlEncode(inst.ServerInfo.ServerName)));

                foreach (ObjectType i in SqlObjectUtil.GetServerObjectTypes(SqlVersion.Sql2005)
                                            .Where(x => !SqlObjectUtil.IsServerEngineSubObjectType(x)
                                                   & !SqlObjectUtil.IsServerEngineObjectType(x)))
                {
                    // A type that is not analyzable contributes no objects, however many of its
                    // objects are checked.
                    if (Options.SrvObjectTypeSelection.IsAnalyzableType[i]
                        && !Options.SrvObjectTypeSelection.IsSelectAllType[i])
                    {
                        // if IsSelectAllType == true it is unnecessary to list other objects
                        foreach (SqlObject cur in inst.ServerObjectCollections[i]
                                                .Cast<SqlObject>()
                                                .Where(obj => obj.Checked))
                        {
                            // Only checked objects reach this point, so val is always written as
                            // 1. The type attribute uses the plural type name without spaces,
                            // unlike the singular id written in SelectedTypes.
                            xml.Append(
                                string.Format(
                                    CultureInfo.CurrentCulture,
                                    "<Object type=\"{2}\" id=\"{0}\" val=\"{1}\" />",
                                    StrUtils.XmlEncode(cur.Key),
                                    Convert.ToInt16(
                                        cur.Checked,
                                        CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture),
                                    SqlObjectUtil
                                        .GetObjectTypeStringPlural(i)
                                        .Replace(" ", string.Empty)));
                        }
                    }
                }
                xml.Append("</Server>");
            }
            xml.Append("</Options>");
        }

        /// <summary>
        /// Exports the source files to XML
        /// </summary>
        /// <param name="xml">The XML output string format</param>
        public void ExportToXmlTsqlSourceFileNames(StringBuilder xml)
        {
            // The nesting mirrors TsqlSourceFileNames. Each server key gets an OptionDB with id
            // SrvName, each of its databases gets an OptionDB with id DbName inside it, and each
            // script path becomes one Filename option. The server and database levels share the
            // element name OptionDB and differ only by id.
            xml.Append(string.Format(
                CultureInfo.CurrentCulture,
                "<Options id=\"{0}\" >",
                StrUtils.XmlEncode("TSQLFilenames")));
            foreach (string serverName in TsqlSourceFileNames.Keys)
            {
                xml.Append(string.Format(
                    CultureInfo.CurrentCulture,
                    "<OptionDB id=\"SrvName\" val=\"{0}\">",
                    StrUtils.XmlEncode(serverName)));

                foreach (string databaseName in TsqlSourceFileNames[serverName].Keys)
                {
                    xml.Append(string.Format(
                        CultureInfo.CurrentCulture,
                        "<OptionDB id=\"DbName\" val=\"{0}\">",
                        StrUtils.XmlEncode(databaseName)));

                    foreach (string fileName in TsqlSourceFileNames[serverName][databaseName])
                    {
                        // File names go through DocCommon.FormatXmlOption rather than the
                        // XmlEncode call used for the server and database names.
                        xml.Append(DocCommon.FormatXmlOption("Filename", fileName));
                    }

                    // This closing tag ends the DbName element, and the one after the loop ends
                    // the SrvName element. Dropping either would leave the nesting unbalanced.
                    xml.Append("</OptionDB>");
                }
                xml.Append("</OptionDB>");
            }

            xml.Append("</Options>");
        }

        /// <summary>
        /// Fills the project document.
        /// </summary>
        public override void FillProjectDocument()
        {
            try
            {
                // Setting InnerText on the element removes all its child nodes. Its attributes
                // remain, and the two calls below overwrite Version and Application.
                xe.InnerText = string.Empty; // Clear options
                // Version falls back to an empty string when either ProductInfo.Instance or its
                // Version is null, so the attribute is always present.
                xe.SetAttribute(
                    "Version",
                    ProductInfo.Instance == null
                        ? string.Empty
                        : ProductInfo.Instance.Version == null ? string.Empty : ProductInfo.Instance.Version.ToString());
                xe.SetAttribute("Application", ProductInfo.Instance == null ? string.Empty : ProductInfo.Instance.ProductName ?? string.Empty);

                // StoreLogOnInfo runs on the freshly cleared element before the selection profile
                // node is appended to it.
                StoreLogOnInfo(xe);

                xe.AppendChild(ExportProfileToXmlStringWithObjectsSelection());

                // The snapshot is reparsed from the document's OuterXml, so it is a separate
                // XmlDocument that later edits of m_doc do not change.
                m_xmlPrevLoaded = new XmlDocument();
                m_xmlPrevLoaded.LoadXml(m_doc.OuterXml);
            }
            catch (IOException ex)
            {
                // Only IOException is handled here. In batch mode no message box is shown, but the
                // exception is logged either way. Any other exception type leaves the method.
                if (!ConsoleHelper.IsBatchMode)
                {
                    SelsaRen.Common.UI.Forms.MetroMessage.Warning(
                        null,
                        DocCommon.UpdateStrings(strings.ErrorWriteFile) + ex.Message,
                        MessageBoxButtons.OK);
                }

                Logger.Exception(ex);
            }
        }

        /// <summary>
        /// Gets the first SQL Server instance
        /// </summary>
        /// <returns>The first SQL Server instance from the collection</returns>
        public Instance GetFirstServer()
        {
            // LINQ First throws InvalidOperationException when m_servers is empty instead of
            // returning null.
            return m_servers.First();
        }

        /// <summary>
        /// Gets the Package in SQL Server by its name
        /// </summary>
        /// <param name="name">The package name</param>
        /// <returns>The package if exist, otherwise null</returns>
        public Package GetPackage(string name)
        {
            // The argument is compared with each entry's ServerInfo.PackagePath, not with a
            // package name. Both sides are lowercased under the current culture, the first match
            // wins, and null is returned when nothing matches.
            string lName = name.ToLower(CultureInfo.CurrentCulture);
            return Packages
                .AllDatabases
                .Values
                .FirstOrDefault(serv => serv.ServerInfo.PackagePath.ToLower(Thread.CurrentThread.CurrentCulture) == lName);
        }

        /// <summary>
        /// Generates the active project XML string based on set options
        /// </summary>
        /// <returns>XML project</returns>
        public string GetProjectXml()
        {
            // Delegates to GetProjectAsXml with no extra work.
            return GetProjectAsXml();
        }

        /// <summary>
        /// Gets the SQL Server instance
        /// </summary>
        /// <param name="name">The server name</param>
        /// <returns>The SQL Server instance if exists within collection, else null</returns>
        public Instance GetServer(string name)
        {
            // Both names are lowered with the current thread's culture, so 'SRV01' finds an
            // instance named 'srv01'. The first match is returned, or null when none match.
            string lName = name.ToLower(Thread.CurrentThread.CurrentCulture);
            return m_servers.FirstOrDefault(serv => serv.ServerInfo.ServerName.ToLower(Thread.CurrentThread.CurrentCulture) == lName);
        }

        /// <summary>
        /// Gets the SQL Server instance
        /// </summary>
        /// <param name="name">The server name</param>
        /// <returns>The SQL Server instance if exists within collection, else null</returns>
        public SqlServerInstance GetSqlServer(string name)
        {
            // Uses the same lowercase comparison as GetServer, but over m_sqlServers.
            string lName = name.ToLower(Thread.CurrentThread.CurrentCulture);
            return m_sqlServers.FirstOrDefault(serv => serv.ServerInfo.ServerName.ToLower(Thread.CurrentThread.CurrentCulture) == lName);
        }

        /// <summary>
        /// Gets the server instance for packages
        /// </summary>
        /// <param name="name">The server name</param>
        /// <returns>The SQL Server instance if exists within collection, else null</returns>
        public PackageContainer GetSqlServersForPackages(string name)
        {
            // Uses the same comparison over SqlServerForPackages. CultureInfo.CurrentCulture is
            // the current thread's culture, so both sides are lowered by the same rules.
            string lName = name.ToLower(CultureInfo.CurrentCulture);
            return SqlServerForPackages
                .FirstOrDefault(serv => serv.ServerInfo.ServerName.ToLower(Thread.CurrentThread.CurrentCulture) == lName);
        }

        /// <summary>
        /// Gets the instance for SSIS services
        /// </summary>
        /// <param name="name">The server name</param>
        /// <returns>The SQL Server instance if exists within collection, else null</returns>
        public PackageContainer GetSsis(string name)
        {
            // Uses the same lowercase comparison over SsisServices.
            string lName = name.ToLower(Thread.CurrentThread.CurrentCulture);
            return SsisServices
                .FirstOrDefault(serv => serv.ServerInfo.ServerName.ToLower(Thread.CurrentThread.CurrentCulture) == lName);
        }

        /// <summary>
        /// Gets the TSQL files.
        /// </summary>
        /// <param name="db">Database instance.</param>
        /// <returns>StringCollection with TSQL files</returns>
        public StringCollection GetTsqlFiles(LiveDatabase db)
        {
            // if some TSQL script has already been loaded for the server/database then it will be returned
            foreach (string curSrv in TsqlSourceFileNames.Keys)
            {
                // Server names are matched case-insensitively here. A server that does not match
                // is skipped without looking at its databases.
                if (curSrv.ToLower(Thread.CurrentThread.CurrentCulture)
                        != db.Server.ServerInfo.ServerName.ToLower(CultureInfo.CurrentCulture))
                {
                    continue;
                }

                // The first database whose lowercased name equals the requested one is returned at
                // once, so the body runs at most once per server.
                foreach (string curdb in TsqlSourceFileNames[curSrv].Keys.Where(
                                            curdb => db.DatabaseInfo.DatabaseName.ToLower(CultureInfo.CurrentCulture)
                                                     == curdb.ToLower(CultureInfo.CurrentCulture)))
                {
                    // The stored StringCollection itself is returned. Files the caller adds to it
                    // therefore stay in TsqlSourceFileNames and are written out by
                    // ExportToXmlTsqlSourceFileNames.
                    return TsqlSourceFileNames[curSrv][curdb];
                }
            }

            // if the scripts for database/server haven't been loaded
            if (!TsqlSourceFileNames.ContainsKey(db.Server.ServerInfo.ServerName))
            {
                // From here on the keys are the exact server and database names of db. The two
                // checks make sure both dictionary levels exist before the final lookup, and a
                // newly added collection starts empty.
                TsqlSourceFileNames.Add(
                    db.Server.ServerInfo.ServerName,
                    new Dictionary<string, StringCollection>());
            }

            if (!TsqlSourceFileNames[db.Server.ServerInfo.ServerName]
                .ContainsKey(db.DatabaseInfo.DatabaseName))
            {
                TsqlSourceFileNames[db.Server.ServerInfo.ServerName]
                    .Add(db.DatabaseInfo.DatabaseName, new StringCollection());
            }

            return TsqlSourceFileNames[db.Server.ServerInfo.ServerName][db.DatabaseInfo.DatabaseName];
        }

        /// <summary>
        /// Imports the selected databases
        /// </summary>
        /// <param name="node">The XML node.</param>
        public void ImportFromXmlDatabaseNames(XmlNode node)
        {
            // TempPackages is replaced, and the per-server database and SSIS holders are emptied,
            // before any node is read, so these three hold only what this XML lists.
            TempPackages = new DatabaseSelection<ShortPackageInfo>(false);
            m_tempServersDatabaseSelection.Clear();
            TempSsisPackages.Clear();

            // Only profile option nodes whose id is DbNames are handled. Each carries the source
            // type in its type attribute and the server name in val.
            IEnumerator enumerator = node.SelectNodes(XS_OPTIONS_PROFILE).GetEnumerator();
            while (enumerator.MoveNext())
            {
                // DBNames
                XmlNode xn = enumerator.Current as XmlNode;
                XmlAttribute attr = xn.Attributes["id"];
                XmlAttribute val = xn.Attributes["val"];
                XmlAttribute type = xn.Attributes["type"];
                if (attr.Value != "DbNames")
                {
                    continue;
                }

                // These defaults apply when type or val is missing or unreadable: the database
                // engine, and the first source's server name, or an empty string when there are no
                // sources or that name is empty.
                SourceType sourceType = SourceType.DbEngine;
                string serverName = m_sources.Count > 0 && !string.IsNullOrEmpty(m_sources[0].ServerName)
                                            ? m_sources[0].ServerName : string.Empty;

                // A missing attribute throws inside this block and is only logged. sourceType is
                // assigned first, so a node with a readable type but no val keeps that type with
                // the default server name, while a node with no type keeps both defaults.
                try
                {
                    sourceType = (SourceType)Convert.ToUInt32(type.Value, CultureInfo.InvariantCulture);
                    serverName = Convert.ToString(val.Value, CultureInfo.InvariantCulture);
                }
                catch (Exception ex)
                {
                    Logger.Exception(ex);
                }

                switch (sourceType)
                {
                    case SourceType.DbEngine:
                        {
                            // Each Option child is one setting for serverName. The server's
                            // selection entry is created on the first child, so a DbNames node
                            // with no Option children adds nothing.
                            IEnumerator xne = xn.SelectNodes("Option").GetEnumerator();
                            while (xne.MoveNext())
                            {
                                if (!m_tempServersDatabaseSelection.ContainsKey(serverName))
                                {
                                    m_tempServersDatabaseSelection.Add(serverName, new DatabaseSelection<string>(false));
                                }

                                XmlNode xmln = xne.Current as XmlNode;
                                XmlAttribute xmlAttr = xmln.Attributes["id"];
                                XmlAttribute xmlAttrVal = xmln.Attributes["val"];

                                switch (xmlAttr.Value)
                                {
                                    case "DbName":
                                        // The database name serves as both key and value in
                                        // CheckedDatabases, and a repeated name is added only
                                        // once.
                                        if (!m_tempServersDatabaseSelection[serverName].CheckedDatabases.Contains(xmlAttrVal.Value))
                                        {
                                            // add only if it doesn't exist
                                            m_tempServersDatabaseSelection[serverName].CheckedDatabases.Add(xmlAttrVal.Value, xmlAttrVal.Value);
                                        }

                                        break;

                                    case "DbExclude":
                                        // The stored flag is inverted: val 1 sets UseChecked to
                                        // false and val 0 sets it to true. short.Parse throws on
                                        // non-numeric text, and nothing in this method catches it,
                                        // so such text ends the whole import.
                                        m_tempServersDatabaseSelection[serverName].UseChecked = !Convert.ToBoolean(
                                            short.Parse(xmlAttrVal.Value, CultureInfo.InvariantCulture),
                                            CultureInfo.InvariantCulture);
                                        break;

                                    case "ShowSystemDbs":
                                        // Any nonzero number turns system databases on. Option ids
                                        // not named in this switch fall through and are ignored.
                                        m_tempServersDatabaseSelection[serverName].ShowSystemDatabases = Convert.ToBoolean(
                                            short.Parse(xmlAttrVal.Value, CultureInfo.InvariantCulture),
                                            CultureInfo.InvariantCulture);
                                        break;
                                }
                            }

                            break;
                        }

                    case SourceType.SSIS:
                        {
                            IEnumerator xne = xn.SelectNodes("Option").GetEnumerator();
                            while (xne.MoveNext())
                            {
                                // Package selections are kept per server like the database
                                // selections, but hold ShortPackageInfo values instead of names.
                                if (!TempSsisPackages.ContainsKey(serverName))
                                {
                                    TempSsisPackages.Add(
                                        serverName,
                                        new DatabaseSelection<ShortPackageInfo>(false));
                                }

                                XmlNode xmln = xne.Current as XmlNode;
                                XmlAttribute xmlAttr = xmln.Attributes["id"];
                                XmlAttribute xmlAttrVal = xmln.Attributes["val"];
                                XmlAttribute xmlPwd = null;

                                try
                                {
                                    // The indexer yields null when the node has no password
                                    // attribute, which leaves the password empty below.
                                    xmlPwd = xmln.Attributes["password"];
                                }
                                catch (Exception ex)
                                {
                                    Logger.Exception(ex);
                                }

                                switch (xmlAttr.Value)
                                {
                                    case "DbName":
                                        // A new entry starts with an empty second field and
                                        // PackageProtection.Full. A repeated name keeps its
                                        // existing entry.
                                        if (!TempSsisPackages[serverName].CheckedDatabases.Contains(xmlAttrVal.Value))
                                        {
                                            TempSsisPackages[serverName].CheckedDatabases.Add(
                                                xmlAttrVal.Value,
                                                new ShortPackageInfo(xmlAttrVal.Value, string.Empty, PackageProtection.Full));
                                        }

                                        // The password is assigned on every DbName, repeated or
                                        // not, so the last occurrence of a name decides it. When
                                        // decryption fails, the error is logged and the password
                                        // stays empty.
                                        string password = string.Empty;
                                        if (xmlPwd != null)
                                        {
                                            try
                                            {
                                                password = Crypto.Decrypt(xmlPwd.Value);
                                            }
                                            catch (Exception ex)
                                            {
                                                Logger.Exception(ex);
                                            }
                                        }

                                        TempSsisPackages[serverName].CheckedDatabases[xmlAttrVal.Value].Password = password;
                                        break;

                                    case "DbExclude":
                                        // This flag is inverted like the database exclude flag:
                                        // val 1 sets UseChecked to false.
                                        TempSsisPackages[serverName].UseChecked = !Convert.ToBoolean(
                                            short.Parse(xmlAttrVal.Value, CultureInfo.InvariantCulture),
                                            CultureInfo.InvariantCulture);
                                        break;

                                    case XS_STORE_PASSWORD:
                                        // Any nonzero value turns StoreEncryptedPassword on.
                                        TempSsisPackages[serverName].StoreEncryptedPassword =
                                            Convert.ToBoolean(
                                                short.Parse(xmlAttrVal.Value, CultureInfo.InvariantCulture),
                                                CultureInfo.InvariantCulture);
                                        break;
                                }
                            }

                            break;
                        }

                    // Handled the same way as SSIS, but into TempSqlServerPackages. Unlike the
                    // other holders, it is not cleared at the start of this method, so names
                    // already in it are kept and only their passwords are reassigned.
                    case SourceType.SQLServerPackage:
                        {
                            IEnumerator xne = xn.SelectNodes("Option").GetEnumerator();
                            while (xne.MoveNext())
                            {
                                if (!TempSqlServerPackages.ContainsKey(serverName))
                                {
                                    TempSqlServerPackages.Add(
                                        serverName,
                                        new DatabaseSelection<ShortPackageInfo>(false));
                                }

                                XmlNode xmln = xne.Current as XmlNode;
                                XmlAttribute xmlAttr = xmln.Attributes["id"];
                                XmlAttribute xmlAttrVal = xmln.Attributes["val"];
                                XmlAttribute xmlPwd = null;

                                try
                                {
                                    xmlPwd = xmln.Attributes["password"];
                                }
                                catch (Exception ex)
                                {
                                    Logger.Exception(ex);
                                }

                                switch (xmlAttr.Value)
                                {
                                    case "DbName":
                                        if (!TempSqlServerPackages[serverName].CheckedDatabases.Contains(xmlAttrVal.Value))
                                        {
                                            var p = new ShortPackageInfo(xmlAttrVal.Value, string.Empty, PackageProtection.Full);
                                            TempSqlServerPackages[serverName].CheckedDatabases.Add(
                                                xmlAttrVal.Value,
                                                p);
                                        }

                                        string password = string.Empty;
                                        if (xmlPwd != null)
                                        {
                                            try
                                            {
                                                password = Crypto.Decrypt(xmlPwd.Value);
                                            }
                                            catch (Exception ex)
                                            {
                                                Logger.Exception(ex);
                                            }
                                        }

                                        TempSqlServerPackages[serverName].CheckedDatabases[xmlAttrVal.Value].Password = password;
                                        break;

                                    case "DbExclude":
                                        TempSqlServerPackages[serverName].UseChecked = !Convert.ToBoolean(
                                            short.Parse(xmlAttrVal.Value, CultureInfo.InvariantCulture),
                                            CultureInfo.InvariantCulture);
                                        break;

                                    case XS_STORE_PASSWORD:
                                        TempSqlServerPackages[serverName].StoreEncryptedPassword =
                                            Convert.ToBoolean(
                                                short.Parse(xmlAttrVal.Value, CultureInfo.InvariantCulture),
                                                CultureInfo.InvariantCulture);
                                        break;
                                }
                            }

                            break;
                        }

                    // File packages go into the single TempPackages selection, which has no server
                    // level, so serverName is not used in this case.
                    case SourceType.Package:
                        {
                            IEnumerator xne = xn.SelectNodes("Option").GetEnumerator();
                            while (xne.MoveNext())
                            {
                                XmlNode xmln = xne.Current as XmlNode;
                                XmlAttribute xmlAttr = xmln.Attributes["id"];
                                XmlAttribute xmlAttrVal = xmln.Attributes["val"];
                                XmlAttribute xmlPwd = null;

                                try
                                {
                                    xmlPwd = xmln.Attributes["password"];
                                }
                                catch (Exception ex)
                                {
                                    Logger.Exception(ex);
                                }

                                switch (xmlAttr.Value)
                                {
                                    case "DbName":
                                        if (!TempPackages.CheckedDatabases.Contains(xmlAttrVal.Value))
                                        {
                                            var p = new ShortPackageInfo(
                                                xmlAttrVal.Value,
                                                string.Empty,
                                                PackageProtection.Full);
                                            TempPackages.CheckedDatabases.Add(xmlAttrVal.Value, p);
                                        }

                                        string password = string.Empty;
                                        if (xmlPwd != null)
                                        {
                                            try
                                            {
                                                password = Crypto.Decrypt(xmlPwd.Value);
                                            }
                                            catch (Exception ex)
                                            {
                                                Logger.Exception(ex);
                                            }
                                        }

                                        // As in the SSIS case, the last DbName with a given value
                                        // sets that entry's password, and a failed decryption
                                        // leaves it empty.
                                        TempPackages.CheckedDatabases[xmlAttrVal.Value].Password = password;
                                        break;

                                    case "DbExclude":
                                        // The flag is inverted: val 1 sets UseChecked to false and
                                        // val 0 sets it to true.
                                        TempPackages.UseChecked = !Convert.ToBoolean(
                                            short.Parse(xmlAttrVal.Value, CultureInfo.InvariantCulture),
                                            CultureInfo.InvariantCulture);
                                        break;

                                    case XS_STORE_PASSWORD:
                                        TempPackages.StoreEncryptedPassword = Convert.ToBoolean(
                                            short.Parse(xmlAttrVal.Value, CultureInfo.InvariantCulture),
                                            CultureInfo.InvariantCulture);
                                        break;
                                }
                            }

                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Imports the selected objects
        /// </summary>
        /// <param name="node">XML node</param>
        /// <param name="loading">The loading convention</param>
        /// <param name="objectType">Type of the object</param>
        /// <param name="version">The machine version</param>
        public void ImportFromXmlSelectedObjects(XmlNode node, LoadingPartSelectionObject loading, ObjectType objectType, int version)
        {
            // project files prior to 2010 don't have the value FullTextStopList set as included
            if (version < 2010)
            {
                // Such files are read as if the type were marked select-all but not analyzed. A
                // SelectedTypes entry read later during a full or types load can still overwrite
                // these two values.
                Options.DbObjectTypeSelection.IsAnalyzableType[ObjectType.FullTextStopList] = false;
                Options.DbObjectTypeSelection.IsSelectAllType[ObjectType.FullTextStopList] = true;
            }

            // Before reading, a full load empties m_dbSelectedTemplateColl. An object load keeps
            // every server and database but resets the list for objectType only. A types-only load
            // changes nothing here.
            switch (loading)
            {
                case LoadingPartSelectionObject.All:
                    m_dbSelectedTemplateColl.Clear();
                    break;
                case LoadingPartSelectionObject.Object:
                    {
                        // Keys are copied with ToList because assigning through the indexer while
                        // enumerating Keys would modify the dictionary during enumeration and
                        // throw.
                        foreach (string server in m_dbSelectedTemplateColl.Keys.ToList())
                        {
                            // A null server entry is replaced by an empty dictionary, which the
                            // inner loop then has nothing to visit in.
                            if (m_dbSelectedTemplateColl[server] == null)
                            {
                                m_dbSelectedTemplateColl[server] = new Dictionary<string, ObjectSelection>();
                            }

                            foreach (string database in m_dbSelectedTemplateColl[server].Keys.ToList())
                            {
                                if (m_dbSelectedTemplateColl[server][database] == null)
                                {
                                    // A null database entry gets a new selection built over all
                                    // object types before its objectType list is reset.
                                    m_dbSelectedTemplateColl[server][database] = new ObjectSelection(
                                           SqlObjectUtil.AllObjectTypes,
                                           new ObjectTypeSelection(SqlObjectUtil.AllObjectTypes));
                                }

                                // Only the objectType entry is replaced with an empty collection;
                                // the other types' selections stay as they were.
                                m_dbSelectedTemplateColl[server][database].ObjectsByType[objectType] = new SelectionCollection();
                            }
                        }

                        break;
                    }
            }

            // TreatAsExclude is read for every loading mode. When several such nodes exist the
            // last one wins, and any nonzero value means true.
            IEnumerator enumerator = node.SelectNodes("TreatAsExclude").GetEnumerator();

            while (enumerator.MoveNext())
            {
                XmlNode xn = enumerator.Current as XmlNode;
                Options.DbObjectTypeSelection.TreatAsExclude = Convert.ToBoolean(
                    Convert.ToInt16(xn.Attributes["val"].Value, CultureInfo.InvariantCulture),
                    CultureInfo.InvariantCulture);
            }

            // Types
            if (loading == LoadingPartSelectionObject.All || loading == LoadingPartSelectionObject.ObjectTypes)
            {
                // Each SelectedTypes id is mapped back to an ObjectType by name. The flags go into
                // DbObjectTypeSelection, not the server-level options that the export method above
                // writes.
                enumerator = node.SelectNodes("SelectedTypes").GetEnumerator();
                while (enumerator.MoveNext())
                {
                    // SelectedTypes
                    XmlNode xn = enumerator.Current as XmlNode;
                    string type = xn.Attributes["id"].Value;
                    bool analyze = Convert.ToBoolean(
                        short.Parse(xn.Attributes["SelectedForAnalyze"].Value, CultureInfo.InvariantCulture),
                        CultureInfo.InvariantCulture);
                    bool all = Convert.ToBoolean(
                        short.Parse(xn.Attributes["SelectedAll"].Value, CultureInfo.InvariantCulture),
                        CultureInfo.InvariantCulture);
                    ObjectType xmlType = SqlObjectUtil.GetObjectTypeByName(type);
                    Options.DbObjectTypeSelection.IsAnalyzableType[xmlType] = analyze;
                    Options.DbObjectTypeSelection.IsSelectAllType[xmlType] = all;
                }
            }

            // Objects
            if (loading == LoadingPartSelectionObject.All || loading == LoadingPartSelectionObject.Object)
            {
                // The collection is replaced as a whole only for a full load, so the per-type
                // clearing done above for an Object-only load is kept.
                if (loading == LoadingPartSelectionObject.All)
                {
                    m_dbSelectedTemplateColl = new Dictionary<string, Dictionary<string, ObjectSelection>>();
                }
                // The presence of any SelectedDBOptions node chooses the layout used for the whole
                // node.
                bool tagAppearance = node.SelectSingleNode("SelectedDBOptions") != null;


                //if Database tag exist - use object loading logic acording to Database tag
                if (tagAppearance)
                {
                    // Every SelectedDBOptions node is processed once per configured source, under
                    // that source's server name. With two sources and three nodes the helper runs
                    // six times, and with no sources it never runs.
                    foreach (DocConnectionInfo curSource in m_sources)
                    {
                        // The node list is queried again for each source, so every source starts
                        // from the first node.
                        enumerator = node.SelectNodes("SelectedDBOptions").GetEnumerator();
                        while (enumerator.MoveNext())
                        {
                            ImportFromXmlSelectedObjectsOnDatabaseLevel(
                                enumerator,
                                curSource.ServerName,
                                "SelectedDB",
                                loading,
                                objectType);
                        }
                    }
                }
                else
                {
                    //if Database tag doesn't exist use old logic and follow the Server tag
                    enumerator = node.SelectNodes(XS_SERVER).GetEnumerator();
                    while (enumerator.MoveNext())
                    {
                        // for each source
                        XmlNode source = enumerator.Current as XmlNode;
                        // The server id is lowercased with the current culture before it is passed
                        // on as the source name.
                        string sourceName = source.Attributes["id"].Value.ToLower(Thread.CurrentThread.CurrentCulture);

                        IEnumerator sourceInfo = source.SelectNodes(XS_DATABASE).GetEnumerator();
                        while (sourceInfo.MoveNext())
                        {
                            // This branch runs only when tagAppearance is false, so the tag name
                            // passed is always Object. The enumerator is passed already moved to
                            // the current database node.
                            ImportFromXmlSelectedObjectsOnDatabaseLevel(
                                sourceInfo,
                                sourceName,
                                tagAppearance ? "SelectedDB" : "Object",
                                loading,
                                objectType);
                        }
                    }
                }
            }
        }
        #endregion Methods
    }
}

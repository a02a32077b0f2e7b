/*
 * Applies saved selection templates back onto a project's live servers, databases and package
 * sources, combines the analyzable object types into bit masks, and writes selections out as XML.
 * The three profile exporters write a root element around fragments that the ExportToXml methods
 * append to one shared StringBuilder. They then parse the text with XmlDocument, so a malformed
 * fragment fails there, before the output is formatted. Object templates are looked up by server
 * name lowercased in the current culture, while package templates use the server name as it
 * stands. Boolean settings are written as 0 or 1 through Convert.ToInt16.
 */
using SelsaRen.Common.Db;
using SelsaRen.Common.Documenter.Classes.Objects;
using SelsaRen.Common.Documenter.Classes.Objects.SqlServer;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Documenter.Classes.Shared;
using SelsaRen.Common.Documenter.Controls.Classes;
using SelsaRen.Common.Misc;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Xml;

namespace SelsaRen.Common.Documenter.Classes
{
    /// <summary>
    /// Implementation of SelsaRen Documenter specific documentation project.
    /// </summary>
    public partial class DocProject : Project
    {
        /// <summary>
        /// Applies selected template for all servers and equal dbs.
        /// </summary>
        /// <param name="type">ObjectType type.</param>
        public void ApplySelectionTemplate(ObjectType type)
        {
            // Each server in the project is matched against the stored templates by name, so one
            // saved selection reaches every project server that has the same name.
            foreach (Instance server in m_servers)
            {
                // Types in AllObjectTypes are treated as database-level and are applied per
                // database. Any other type is treated as server-level and uses the server template
                // collection instead.
                if (SqlObjectUtil.AllObjectTypes.Contains(type))
                {
                    if (m_dbSelectedTemplateColl.ContainsKey(server.ServerInfo.ServerName.ToLower(CultureInfo.CurrentCulture)))
                    {
                        foreach (LiveDatabase liveDatabase in server.Databases.Values)
                        {
                            // Only databases that have a saved template are touched. A database
                            // with no template keeps its current selection for this type.
                            if (m_dbSelectedTemplateColl[server.ServerInfo.ServerName.ToLower(CultureInfo.CurrentCulture)].ContainsKey(liveDatabase.DatabaseInfo.DatabaseName))
                            {
                                ObjectSelection objColl = liveDatabase.Objects;
                                ObjectSelection selectedObjColl = m_dbSelectedTemplateColl[server.ServerInfo.ServerName.ToLower(CultureInfo.CurrentCulture)][liveDatabase.DatabaseInfo.DatabaseName];

                                // Copies the template's selection for this one type onto the live
                                // database's object selection.
                                SetObjInfoStruct(type, objColl, selectedObjColl);
                                // After the template entry for this type is applied, it is set to
                                // null. The entries for other types stay until
                                // ApplySelectionTemplate is called for them.
                                m_dbSelectedTemplateColl[server.ServerInfo.ServerName.ToLower(CultureInfo.CurrentCulture)][liveDatabase.DatabaseInfo.DatabaseName].ObjectsByType[type] = null;
                            }
                        }
                    }
                }
                else
                {
                    // The server-level branch works like the database branch, but there is one
                    // template per server and no loop over databases.
                    if (m_srvSelectedTemplateColl.ContainsKey(server.ServerInfo.ServerName.ToLower(CultureInfo.CurrentCulture)))
                    {
                        ObjectSelection objColl = server.Objects;
                        ObjectSelection selectedObjColl = m_srvSelectedTemplateColl[server.ServerInfo.ServerName.ToLower(CultureInfo.CurrentCulture)];

                        SetObjInfoStruct(type, objColl, selectedObjColl);
                        m_srvSelectedTemplateColl[server.ServerInfo.ServerName.ToLower(CultureInfo.CurrentCulture)].ObjectsByType[type] = null;
                    }
                }
            }
        }

        /// <summary>
        /// Applies saved selection template to equal servers in project
        /// </summary>
        /// <param name="server">Server container object</param>
        public void ApplySqlServerPackageSelectionTemplate(PackageContainer server)
        {
            // Package templates are looked up by the exact server name, with no lowercasing. If a
            // server has no template, the method returns and the server is left unchanged.
            if (!TempSqlServerPackages.ContainsKey(server.ServerInfo.ServerName)) return;

            DatabaseSelection<ShortPackageInfo> selTemplate = TempSqlServerPackages[server.ServerInfo.ServerName];

            // The checked set is cleared and then rebuilt only from databases the server actually
            // has. A database that is checked in the template but missing on the server is
            // therefore dropped.
            server.Packages.CheckedDatabases.Clear();
            foreach (string key in server.Packages.AllDatabases.Keys)
            {
                if (selTemplate.CheckedDatabases.Contains(key) && !server.Packages.CheckedDatabases.ContainsKey(key))
                {
                    server.Packages.CheckedDatabases.Add(key, server.Packages.AllDatabases[key]);
                }

                // The saved password is copied for every database found in both the template and
                // the server. It goes into the AllDatabases entry, and that same entry was just
                // added to CheckedDatabases.
                if (selTemplate.CheckedDatabases.Contains(key))
                {
                    server.Packages.AllDatabases[key].Password = selTemplate.CheckedDatabases[key].Password;
                }
            }

            // The list-level flags (include or exclude mode, system database visibility, password
            // storage) are copied even when no database key matched.
            server.Packages.UseChecked = selTemplate.UseChecked;
            server.Packages.ShowSystemDatabases = selTemplate.ShowSystemDatabases;
            server.Packages.StoreEncryptedPassword = selTemplate.StoreEncryptedPassword;
        }

        /// <summary>
        /// Applies saved selection template to equal servers in project
        /// </summary>
        /// <param name="server">Server container object</param>
        public void ApplySsisPackageSelectionTemplate(PackageContainer server)
        {
            // Same steps as ApplySqlServerPackageSelectionTemplate, but the template is read from
            // TempSsisPackages. Servers without a saved template return without any change.
            if (!TempSsisPackages.ContainsKey(server.ServerInfo.ServerName)) return;

            DatabaseSelection<ShortPackageInfo> selTemplate = TempSsisPackages[server.ServerInfo.ServerName];

            // Clearing first means the result holds exactly the template's databases that exist on
            // this server.
            server.Packages.CheckedDatabases.Clear();
            foreach (string key in server.Packages.AllDatabases.Keys)
            {
                if (selTemplate.CheckedDatabases.Contains(key) && !server.Packages.CheckedDatabases.ContainsKey(key))
                {
                    server.Packages.CheckedDatabases.Add(key, server.Packages.AllDatabases[key]);
                }

                if (selTemplate.CheckedDatabases.Contains(key))
                {
                    server.Packages.AllDatabases[key].Password = selTemplate.CheckedDatabases[key].Password;
                }
            }

            server.Packages.UseChecked = selTemplate.UseChecked;
            server.Packages.ShowSystemDatabases = selTemplate.ShowSystemDatabases;
            server.Packages.StoreEncryptedPassword = selTemplate.StoreEncryptedPassword;
        }

        /// <summary>
        /// Gets value which represents summary of all bit-sets of analyzable database object types.
        /// </summary>
        /// <returns>long value</returns>
        public long CalculateBitwiseDatabase()
        {
            // Starting at zero means that when no type is analyzable, the method returns 0.
            long bitSet = 0;
            foreach (ObjectType type in SqlObjectUtil.AllObjectTypes)
            {
                if (Options.DbObjectTypeSelection.IsAnalyzableType[type])
                {
                    // The scripting class for each analyzable type is ORed into the mask. For
                    // example, two analyzable types whose classes are 1 and 4 give 1 | 4 = 5. If
                    // two types share a class, that class is counted once.
                    bitSet = bitSet | (long)SqlObjectUtil.GetScriptingClassByObjectType(type);
                }
            }

            return bitSet;
        }

        /// <summary>
        /// Gets value which represents summary of all bit-sets of analyzable server object types.
        /// </summary>
        /// <returns>long value</returns>
        public long CalculateBitwiseServer()
        {
            long bitSet = 0;
            // The server object type list is always requested for SqlVersion.Sql2005, whatever the
            // connected servers are.
            foreach (ObjectType type in SqlObjectUtil.GetServerObjectTypes(SqlVersion.Sql2005))
            {
                if (Options.SrvObjectTypeSelection.IsAnalyzableType[type])
                {
                    // Each type's bit comes from GetBitSetForServerObjectType, so server masks do
                    // not use the scripting-class values that CalculateBitwiseDatabase uses.
                    bitSet = bitSet | SqlObjectUtil.GetBitSetForServerObjectType(type);
                }
            }

            return bitSet;
        }

        /// <summary>
        /// Gets value which represents summary of all bit-sets of analyzable server engine object types.
        /// </summary>
        /// <returns>long value</returns>
        public long CalculateBitwiseServerEngine()
        {
            long bitSet = 0;
            foreach (ObjectType type in SqlObjectUtil.GetServerObjectTypes(SqlVersion.Sql2005))
            {
                // The type list and bit source match CalculateBitwiseServer. The only difference
                // is that analyzability is read from SrvEngineObjectTypeSelection.
                if (Options.SrvEngineObjectTypeSelection.IsAnalyzableType[type])
                {
                    bitSet = bitSet | SqlObjectUtil.GetBitSetForServerObjectType(type);
                }
            }

            return bitSet;
        }

        /// <summary>
        /// Exports the profile to XML string with objects selection.
        /// </summary>
        /// <returns>Xml string.</returns>
        public XmlElement ExportProfileToXmlStringWithObjectsSelection()
        {
            // Returns the element built by ProfileToXml as it is. No string is produced here,
            // despite what the method name says.
            XmlElement profile = ProfileToXml();
            return profile;
        }

        /// <summary>
        /// Exports the selection profile to XML.
        /// </summary>
        /// <returns></returns>
        public string ExportSelectionProfileToXml()
        {
            // Start from a blank xml string.
            StringBuilder xmlString = new StringBuilder();
            // A newline plus four spaces indents the first child element in the raw text.
            string nl = Environment.NewLine + "    ";

            // The declaration states UTF-16, which matches the .NET string that LoadXml parses.
            xmlString.Append(@"<?xml version=""1.0"" encoding=""UTF-16"" ?>" + Environment.NewLine);

            xmlString.Append(@"<");
            xmlString.Append("SelectionProfile");
            xmlString.Append(@">");

            xmlString.Append(nl);

            // Appends the SelectedObjects options block between the root tags. That method only
            // appends text and does not close the root.
            ExportToXmlSelectedObjects(xmlString);

            xmlString.Append(Environment.NewLine + "</");
            xmlString.Append("SelectionProfile");
            xmlString.Append(">");

            XmlDocument doc = new XmlDocument();
            // Parsing the text checks that it is well-formed, and LoadXml throws XmlException if
            // any appended fragment breaks the structure. It also gives GetFormattedXml a document
            // to format.
            doc.LoadXml(xmlString.ToString());

            return doc.GetFormattedXml();
        }

        /// <summary>
        /// Exports server engine selection profile to XML.
        /// </summary>
        /// <returns></returns>
        public string ExportServerEngineSelectionProfileToXml()
        {
            // Start from a blank xml string.
            StringBuilder xmlString = new StringBuilder();

            // Unlike ExportSelectionProfileToXml, no newline follows the declaration here.
            xmlString.Append(@"<?xml version=""1.0"" encoding=""UTF-16"" ?>");

            xmlString.Append(@"<");
            xmlString.Append("ServerEngineSelectionProfile");
            xmlString.AppendLine(@">");

            // Appends the SelectedServerEngineLevelObjects block between the root tags.
            ExportToXmlServerEngineLevelSelectedObjects(xmlString);

            xmlString.Append(Environment.NewLine + "</");
            xmlString.Append("ServerEngineSelectionProfile");
            xmlString.AppendLine(">");

            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xmlString.ToString());

            return doc.GetFormattedXml();
        }

        /// <summary>
        /// Exports server selection profile to XML.
        /// </summary>
        /// <returns></returns>
        public string ExportServerSelectionProfileToXml()
        {
            // Start from a blank xml string.
            StringBuilder xmlString = new StringBuilder();

            // Has the same shape as the server engine export, with the ServerSelectionProfile root
            // tag.
            xmlString.Append(@"<?xml version=""1.0"" encoding=""UTF-16"" ?>");

            xmlString.Append(@"<");
            xmlString.Append("ServerSelectionProfile");
            xmlString.AppendLine(@">");

            // Appends the server-level selection fragment, which the parse below checks as well.
            ExportToXmlServerLevelSelectedObjects(xmlString);

            xmlString.Append(Environment.NewLine + "</");
            xmlString.Append("ServerSelectionProfile");
            xmlString.AppendLine(">");

            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xmlString.ToString());

            return doc.GetFormattedXml();
        }

        /// <summary>
        /// Exports the databases that were selected in the tree.
        /// </summary>
        /// <param name="xml">StringBuilder that contains options attributes.</param>
        public void ExportToXmlDatabaseNames(StringBuilder xml)
        {
            // Writes one Options block of type DbEngine per server instance. Each block lists
            // every entry in DbSelection.Databases and ends with two flag options.
            foreach (Instance srv in Servers)
            {
                // The block's val attribute holds the server name, and its type attribute holds
                // the numeric value of SourceType.DbEngine.
                xml.Append(
                    string.Format(CultureInfo.InvariantCulture,
                                  @"<Options id=""{0}"" val=""{1}"" type=""{2}"">",
                                  "DbNames".XmlEncode(),
                                  srv.ServerInfo.ServerName.XmlEncode(),
                                  Convert.ToUInt32(SourceType.DbEngine, CultureInfo.InvariantCulture)));

                foreach (ShortDatabaseInfo dbInfo in srv.DbSelection.Databases.Values)
                {
                    xml.Append(DocCommon.FormatXmlOption("DbName", dbInfo.Name.XmlEncode()));
                }

                // DbExclude is the inverse of UseChecked. A server that uses its checked list
                // writes 0, and one that treats the list as exclusions writes 1.
                xml.Append(DocCommon.FormatXmlOption("DbExclude",
                                                     Convert.ToInt16(!srv.DbSelection.UseChecked, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
                xml.Append(DocCommon.FormatXmlOption("ShowSystemDbs",
                                                     Convert.ToInt16(srv.DbSelection.ShowSystemDatabases, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
                xml.Append("</Options>");
            }

            // Writes one Options block per SSIS service. It lists only the checked databases, and
            // each one carries a password attribute.
            foreach (PackageContainer srv in m_ssisservices)
            {

                xml.Append(
                    string.Format(CultureInfo.CurrentCulture,
                                  @"<Options id=""{0}"" val=""{1}"" type=""{2}"">",
                                  "DbNames".XmlEncode(),
                                  srv.ServerInfo.ServerName.XmlEncode(),
                                  Convert.ToUInt32(SourceType.SSIS, CultureInfo.InvariantCulture)));

                foreach (string dbName in srv.Packages.CheckedDatabases.Keys)
                {
                    // The password is encrypted first. When StoreEncryptedPassword is off, the
                    // value is replaced by an empty string, so the attribute is written empty.
                    string encryptedPassword = Crypto.Encrypt(srv.Packages.CheckedDatabases[dbName].Password);
                    if (!srv.Packages.StoreEncryptedPassword)
                    {
                        encryptedPassword = string.Empty;
                    }

                    xml.Append(
                        string.Format(CultureInfo.InvariantCulture,
                                      @"<Option id=""{0}"" val=""{1}"" password=""{2}""/>",
                                      "DbName".XmlEncode(),
                                      dbName.XmlEncode(),
                                      encryptedPassword.XmlEncode()));
                }

                xml.Append(DocCommon.FormatXmlOption("DbExclude",
                                                     Convert.ToInt16(!srv.Packages.UseChecked, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
                // The store-password flag is written next to DbExclude, so a later reader can tell
                // an empty password from one that was not stored.
                xml.Append(DocCommon.FormatXmlOption(XS_STORE_PASSWORD,
                                                     Convert.ToInt16(srv.Packages.StoreEncryptedPassword, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
                xml.Append("</Options>");
            }

            // Same layout as the SSIS blocks, but tagged with SourceType.SQLServerPackage for
            // servers that hold packages in SQL Server.
            foreach (PackageContainer srv in m_sqlServersForPackages)
            {

                xml.Append(
                    string.Format(CultureInfo.CurrentCulture,
                                  @"<Options id=""{0}"" val=""{1}"" type=""{2}"">",
                                  "DbNames".XmlEncode(),
                                  srv.ServerInfo.ServerName.XmlEncode(),
                                  Convert.ToUInt32(SourceType.SQLServerPackage, CultureInfo.InvariantCulture)));

                foreach (string dbName in srv.Packages.CheckedDatabases.Keys)
                {
                    string encryptedPassword = Crypto.Encrypt(srv.Packages.CheckedDatabases[dbName].Password);
                    if (!srv.Packages.StoreEncryptedPassword)
                    {
                        encryptedPassword = String.Empty;
                    }

                    xml.Append(
                        string.Format(CultureInfo.InvariantCulture,
                                      @"<Option id=""{0}"" val=""{1}"" password=""{2}""/>",
                                      "DbName".XmlEncode(),
                                      dbName.XmlEncode(),
                                      encryptedPassword.XmlEncode()));
                }

                xml.Append(DocCommon.FormatXmlOption("DbExclude",
                                                     Convert.ToInt16(!srv.Packages.UseChecked, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
                xml.Append(DocCommon.FormatXmlOption(XS_STORE_PASSWORD,
                                                     Convert.ToInt16(srv.Packages.StoreEncryptedPassword, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
                xml.Append("</Options>");
            }

            // The package-file block is written only when at least one package file exists, so an
            // empty package list leaves no Options element.
            if (Packages.Databases.Count > 0)
            {
                // This block uses the fixed val "PackageFiles" instead of a server name. Its
                // entries are keyed by file path.
                xml.Append(
                    string.Format(CultureInfo.CurrentCulture,
                                  @"<Options id=""{0}"" val=""{1}"" type=""{2}"">",
                                  "DbNames".XmlEncode(),
                                  "PackageFiles".XmlEncode(),
                                  Convert.ToUInt32(SourceType.Package, CultureInfo.InvariantCulture)));

                foreach (Package package in Packages.Databases.Values)
                {
                    // The password comes from the package's own ServerInfo. Whether it is stored
                    // depends on the single StoreEncryptedPassword setting of the whole Packages
                    // collection.
                    string encryptedPassword = Crypto.Encrypt(package.ServerInfo.Password);
                    if (!Packages.StoreEncryptedPassword)
                    {
                        encryptedPassword = String.Empty;
                    }

                    xml.Append(
                        string.Format(CultureInfo.InvariantCulture,
                                      @"<Option id=""{0}"" val=""{1}"" password=""{2}""/>",
                                      "DbName".XmlEncode(),
                                      package.ServerInfo.PackagePath.XmlEncode(),
                                      encryptedPassword.XmlEncode()));
                }

                xml.Append(DocCommon.FormatXmlOption("DbExclude", Convert.ToInt16(!Packages.UseChecked, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));

                xml.Append(DocCommon.FormatXmlOption(XS_STORE_PASSWORD, Convert.ToInt16(Packages.StoreEncryptedPassword, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
                xml.Append("</Options>");
            }
        }

        /// <summary>
        /// EExports the selected for profile objects
        /// </summary>
        /// <param name="xml">StringBuilder that contains options attributes.</param>
        public void ExportToXmlSelectedObjects(StringBuilder xml)
        {
            // The block starts with the TreatAsExclude flag and one SelectedTypes entry per type,
            // then continues with the checked objects grouped by server and database.
            xml.Append(string.Format(CultureInfo.CurrentCulture, @"<Options id=""{0}"" >", "SelectedObjects".XmlEncode()));

            // TreatAsExclude is written as 0 or 1 from the database object type selection.
            string treatAsExcludeStr = Convert.ToInt16(Options.DbObjectTypeSelection.TreatAsExclude, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
            xml.Append(
                string.Format(
                    CultureInfo.CurrentCulture, @"<TreatAsExclude val=""{0}"" />", treatAsExcludeStr));

            // Select the appropriate kind of object types for each compatibility mode.
            ICollection<ObjectType> objectTypes = MaxCompatibilityLevel == SqlVersion.SqlAzure ? new List<ObjectType>(SqlObjectUtil.SqlAzureObjectTypes) :
                MaxCompatibilityLevel >= SqlVersion.Sql2005 ? new List<ObjectType>(SqlObjectUtil.AllObjectTypes) : new List<ObjectType>(SqlObjectUtil.Sql2000ObjectTypes);

            foreach (ObjectType type in objectTypes)
            {
                string isAnalyzableStr = Convert.ToInt16(Options.DbObjectTypeSelection.IsAnalyzableType[type], CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
                string isSelectAllStr = Convert.ToInt16(Options.DbObjectTypeSelection.IsSelectAllType[type], CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);

                // The type id is the type's display string with spaces removed, so "A B" becomes
                // "AB". Both flags are written as 0 or 1.
                xml.Append(
                    string.Format(CultureInfo.CurrentCulture,
                                  @"<SelectedTypes id=""{0}"" SelectedForAnalyze=""{1}"" SelectedAll=""{2}"" />",
                                  SqlObjectUtil.GetObjectTypeString(type).Replace(" ", string.Empty).XmlEncode(),
                                  isAnalyzableStr,
                                  isSelectAllStr));
            }

            foreach (Instance instance in Servers)
            {
                xml.Append(string.Format(CultureInfo.CurrentCulture, @"<Server id=""{0}"" >", instance.ServerInfo.ServerName.XmlEncode()));

                foreach (LiveDatabase db in instance.Databases.Values)
                {
                    xml.Append(string.Format(CultureInfo.CurrentCulture, @"<Database id=""{0}"" >", db.DatabaseInfo.DatabaseName.XmlEncode()));

                    // The same compatibility rule picks the types here, so the object entries
                    // match the SelectedTypes written above.
                    ICollection<ObjectType> objectTypes2 = MaxCompatibilityLevel == SqlVersion.SqlAzure ? SqlObjectUtil.SqlAzureObjectTypes :
                    MaxCompatibilityLevel >= SqlVersion.Sql2005 ? SqlObjectUtil.AllObjectTypes : SqlObjectUtil.Sql2000ObjectTypes;

                    foreach (ObjectType type in objectTypes2)
                    {
                        // Objects are listed only for types that are analyzable but not
                        // select-all. A select-all type is fully described by its SelectedAll
                        // flag, and a non-analyzable type writes nothing.
                        if (Options.DbObjectTypeSelection.IsAnalyzableType[type] &&
                            !Options.DbObjectTypeSelection.IsSelectAllType[type])
                        {
                            // Only checked objects are written, so every Object element's val is
                            // 1. A database with nothing checked still gets an empty Database
                            // element.
                            foreach (SqlObject obj in db.ObjectCollections[type].Cast<SqlObject>().Where(obj => obj.Checked))
                            {
                                // The placeholders are out of order: {2} fills type, {0} fills id
                                // and {1} fills val. XmlConvert.EncodeName escapes characters that
                                // are not valid in XML names as _xHHHH_ sequences.
                                xml.Append(
                                    string.Format(CultureInfo.CurrentCulture,
                                                  @"<Object type=""{2}"" id=""{0}"" val=""{1}"" />",
                                                  XmlConvert.EncodeName(obj.Key),
                                                  Convert.ToInt16(obj.Checked, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture),
                                                  SqlObjectUtil.GetObjectTypeStringPlural(type).Replace(" ", string.Empty)));
                            }
                        }
                    }

                    xml.Append(@"</Database>");
                }

                xml.Append(@"</Server>");
            }

            // Closes the Options element opened at the start. The caller adds the root tags around
            // it.
            xml.Append(@"</Options>");

        }

        /// <summary>
        /// Export server engine type objects into XML
        /// </summary>
        /// <param name="xml">String builder object</param>
        public void ExportToXmlServerEngineLevelSelectedObjects(StringBuilder xml)
        {
            // Builds the same structure as ExportToXmlSelectedObjects for server engine objects,
            // using one SqlServer element per server instead of server and database levels.
            xml.Append(string.Format(CultureInfo.CurrentCulture, @"<Options id=""{0}"" >", "SelectedServerEngineLevelObjects".XmlEncode()));

            xml.Append(
                string.Format(CultureInfo.CurrentCulture, @"<TreatAsExclude val=""{0}"" />", Convert.ToInt16(Options.SrvEngineObjectTypeSelection.TreatAsExclude, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));

            // The type list is always the Sql2005 server list, matching
            // CalculateBitwiseServerEngine.
            IEnumerable<ObjectType> objectTypes = SqlObjectUtil.GetServerObjectTypes(SqlVersion.Sql2005);

            foreach (ObjectType type in objectTypes)
            {
                xml.Append(
                    string.Format(CultureInfo.CurrentCulture, @"<SelectedTypes id=""{0}"" SelectedForAnalyze=""{1}"" SelectedAll=""{2}"" />",
                        SqlObjectUtil.GetObjectTypeString(type).Replace(" ", string.Empty).XmlEncode(),
                        Convert.ToInt16(Options.SrvEngineObjectTypeSelection.IsAnalyzableType[type], CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture),
                        Convert.ToInt16(Options.SrvEngineObjectTypeSelection.IsSelectAllType[type], CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            }

            foreach (SqlServerInstance srv in SqlServers)
            {
                xml.Append(
                        string.Format(
                            CultureInfo.CurrentCulture, @"<SqlServer id=""{0}"" >", srv.ServerInfo.ServerName.XmlEncode()));

                foreach (ObjectType type in SqlObjectUtil.GetServerObjectTypes(SqlVersion.Sql2005))
                {
                    // As at database level, objects are listed only for types that are analyzable
                    // but not select-all.
                    if (Options.SrvEngineObjectTypeSelection.IsAnalyzableType[type] &&
                        !Options.SrvEngineObjectTypeSelection.IsSelectAllType[type])
                    {
                        foreach (SqlObject obj in
                            srv.ServerObjectCollections[type].Cast<SqlObject>().Where(obj => obj.Checked))
                        {
                            // Here the object key is encoded with XmlEncode rather than
                            // XmlConvert.EncodeName, so the id is escaped with a different scheme
                            // from the database-level export.
                            xml.Append(
                                string.Format(
                                    CultureInfo.CurrentCulture,
                                    @"<Object type=""{2}"" id=""{0}"" val=""{1}"" />",
                                    obj.Key.XmlEncode(),
                                    Convert.ToInt16(obj.Checked, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture),
                                    SqlObjectUtil.GetObjectTypeStringPlural(type).Replace(" ", string.Empty)));
                        }
                    }
                }

                // Each server element is closed even when no object was written for it.
                xml.Append("</SqlServer>");
            }

            xml.Append(@"</Options>");
        }
    }
}

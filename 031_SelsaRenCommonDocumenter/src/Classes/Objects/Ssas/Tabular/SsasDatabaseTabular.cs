/*
 * Models a tabular SSAS database and writes its main help page. The constructor registers four
 * child collections keyed by object type, connections, tables, perspectives and roles, and each
 * one loads its own items straight away. Document adds the database TOC node and fills the
 * database template with detail rows and an object index that links to each collection page with a
 * count. It then documents the collections enabled in the SSAS options, in the order connections,
 * tables, perspectives, roles, before writing its own page. The id lookup helpers let child
 * objects such as perspectives resolve ids to connection and table objects.
 */
using SelsaRen.Common.Documenter.Classes.Options;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Globalization;
using SelsaRen.Common.Documenter.Properties;

namespace SelsaRen.Common.Documenter.Classes.Objects.Ssas.Tabular
{
    public class SsasDatabaseTabular : SsasDatabase
    {
        public SsasDatabaseTabular(SSASLoader.MetadataModels.Server.Database.DatabaseMetadata databaseMetadata, SsasInstance server)
            : base(databaseMetadata, server)
        {
            // Each collection fills itself in its own constructor, so all four are loaded when
            // this constructor ends. DatabaseObjects later retrieves them by these type keys.
            m_objectCollections.Add(SsasObjectType.Connection, new SsasConnectionCollection(this));
            m_objectCollections.Add(SsasObjectType.Table, new SsasTableCollection(this));
            m_objectCollections.Add(SsasObjectType.Perspective, new SsasPerspectiveCollection(this));
            m_objectCollections.Add(SsasObjectType.Role, new SsasRoleCollection(this));
        }

        /// <summary>
        /// A null DataSources list yields "0" instead of an exception.
        /// </summary>
        public string TotalConnections => Metadata.DataSources?.Count.ToString() ?? "0";
        /// <summary>
        /// Counts the perspectives of the first cube only; no cubes, or a null perspective list,
        /// yields "0".
        /// </summary>
        public string TotalPerspectives => Metadata.Cubes != null && Metadata.Cubes.Count > 0 && Metadata.Cubes[0].Perspectives != null ? Metadata.Cubes[0].Perspectives.Count.ToString() : "0";
        /// <summary>
        /// This count is taken from the role collection of the database.
        /// </summary>
        public string TotalRoles => DatabaseObjects[SsasObjectType.Role].Cast<object>().Count().ToString();
        /// <summary>
        /// Tables are counted from the metadata dimensions, not from the table collection.
        /// </summary>
        public string TotalTables => Metadata.Dimensions?.Count.ToString() ?? "0";

        public override void Document(DocFiles files, DocOptions docOptions, StatusReporting statusReporting, ChmTocNode parentNode, ChmIndex index)
        {
            // Database-level progress is reported before the cancel check; a cancel stops the
            // whole run through the exception.
            statusReporting.NextOverall(string.Format(strings.SsasDocumentingDatabase, ServerName, Name));
            if (statusReporting.StopProcess)
                throw new UserBrokenProcessException();

            var node = new ChmTocNode(Name);
            node.File = Url;

            // The database node is added to the TOC without an index entry, unlike the child
            // pages.
            parentNode.AddChildNode(node);
            
            var content = new StringBuilder(Templates.Instance["ssas_db_tabular.htm"]);

            content.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));
            content.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));

            content.Replace("<!--DBNAME-->", Name);

            HtmlHelper.PrepareMainExtPropertyString(content, DatabaseDescription, files, true);
            // DUMPING INFORMATIONS
            // dbdetails
            DumpDbDetails(content);

            // object index
            DumpObjectIndex(content);

            // Each enabled collection writes its own page and its children's pages under this
            // database's node before this page is written.
            var ssasOptions = docOptions.SsasOptions;

            //fragment connection
            if(ssasOptions.Connections)
                DatabaseObjects[SsasObjectType.Connection].Document(files, docOptions, statusReporting, node, index);

            //fragment tables
            if (ssasOptions.Tables)
                DatabaseObjects[SsasObjectType.Table].Document(files, docOptions, statusReporting, node, index);

            //fragment perspective
            if (ssasOptions.Perspectives)
                DatabaseObjects[SsasObjectType.Perspective].Document(files, docOptions, statusReporting, node, index);

            //fragment roles
            if (ssasOptions.Roles)
                DatabaseObjects[SsasObjectType.Role].Document(files, docOptions, statusReporting, node, index);

            // The header and footer carry only the server and database names; the three remaining
            // parts are empty.
            var topBottomShape = new TopBottomContent(ServerName, Name, string.Empty, string.Empty, string.Empty);
            files.WriteResultFile(Path, content.ToString(), topBottomShape);
        }

        public SsasConnection GetConnectionById(string connectionId)
        {
            // Matches the id with an ordinal, case-sensitive comparison and returns null when no
            // connection matches.
            return DatabaseObjects[SsasObjectType.Connection].Cast<SsasConnection>().FirstOrDefault(conn => string.Equals(conn.Id, connectionId, StringComparison.Ordinal));
        }

        public SsasTable GetTableById(string tableId)
        {
            // Used by perspectives to turn a dimension id into a table; it compares ordinally and
            // returns null when no table matches.
            return DatabaseObjects[SsasObjectType.Table].Cast<SsasTable>().FirstOrDefault(table => string.Equals(table.Id, tableId, StringComparison.Ordinal));
        }

        /// <summary>
        /// Dates are formatted with the current culture's default date-and-time pattern, so each
        /// includes the time of day.
        /// </summary>
        private void DumpDbDetails(StringBuilder content)
        {
            var sb = new StringBuilder();

            sb.Append(HtmlHelper.MakeRow("Name", Name, true));
            sb.Append(HtmlHelper.MakeRow("Date created", Metadata.CreatedTimestamp.ToString(CultureInfo.CurrentCulture), true));
            sb.Append(HtmlHelper.MakeRow("Description", Metadata.Description, true));
            sb.Append(HtmlHelper.MakeRow("Estimated size", Metadata.EstimatedSize.ToString(), true));
            sb.Append(HtmlHelper.MakeRow("Language", Metadata.Language.Name, true));
            sb.Append(HtmlHelper.MakeRow("Last processed", Metadata.LastProcessed.ToString(CultureInfo.CurrentCulture), true));
            sb.Append(HtmlHelper.MakeRow("Last update", Metadata.LastUpdate.ToString(CultureInfo.CurrentCulture), true));
            sb.Append(HtmlHelper.MakeRow("Last schema update", Metadata.LastSchemaUpdate.ToString(CultureInfo.CurrentCulture), true));
            sb.Append(HtmlHelper.MakeRow("Processing priority", Metadata.ProcessingPriority.ToString(), true));
            sb.Append(HtmlHelper.MakeRow("Aggregation prefix", Metadata.AggregationPrefix, true));
            sb.Append(HtmlHelper.MakeRow("Db storage location", Metadata.DbStorageLocation, true));
            sb.Append(HtmlHelper.MakeRow("Model type", Metadata.ModelType, true));
            sb.Append(HtmlHelper.MakeRow("Compatibility level", Metadata.CompatibilityLevel.ToString(), true));
            sb.Append(HtmlHelper.MakeRow("Direct query mode", Metadata.DirectQueryMode.ToString(), true));
            sb.Append(HtmlHelper.MakeRow("Read write mode", Metadata.ReadWriteMode.ToString(), true));
            sb.Append(HtmlHelper.MakeRow("Storage engine used", Metadata.StorageEngineUsed.ToString(), true));
            sb.Append(HtmlHelper.MakeRow("Is loaded", Metadata.IsLoaded.ToString(), true));
            sb.Append(HtmlHelper.MakeRow("Visible", Metadata.Visible.ToString(), true));
            sb.Append(HtmlHelper.MakeRow("State", Metadata.State.ToString(), true));
            sb.Append(HtmlHelper.MakeRow("Scripting language", Metadata.ScriptingLanguage, true));
            // The Version row appears only when the scripting language is exactly "TMSL", compared
            // case-sensitively.
            if(Metadata.ScriptingLanguage == "TMSL")
                sb.Append(HtmlHelper.MakeRow("Version", Metadata.Version.ToString(), true));

            content.Replace("<!--DBDETAILS-->", sb.ToString());
        }

        /// <summary>
        /// Links use each collection's PageName. Counts come from the metadata, except roles, which
        /// are counted from the role collection.
        /// </summary>
        private void DumpObjectIndex(StringBuilder content)
        {
            content.Replace("<!--HREF_CONNECTIONS-->", DatabaseObjects[SsasObjectType.Connection].PageName);
            content.Replace("<!--TOTAL_CONNECTIONS-->", TotalConnections);
            content.Replace("<!--HREF_TABLES-->", DatabaseObjects[SsasObjectType.Table].PageName);
            content.Replace("<!--TOTAL_TABLES-->", TotalTables);
            content.Replace("<!--HREF_PERSPECTIVES-->", DatabaseObjects[SsasObjectType.Perspective].PageName);
            content.Replace("<!--TOTAL_PERSPECTIVES-->", TotalPerspectives);
            content.Replace("<!--HREF_ROLES-->", DatabaseObjects[SsasObjectType.Role].PageName);
            content.Replace("<!--TOTAL_ROLES-->", TotalRoles);
        }
    }
}

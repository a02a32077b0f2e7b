/*
 * Turns one availability group from the server loader into an HTML page and a CHM
 * table-of-contents entry. Document fills the group template and registers the group's node, then
 * DumpProperties builds four child collections from the wrapped group: replicas, database replica
 * states, databases and listeners. Each child collection that has items writes its own pages under
 * the group's node and gets a linking row. The loader object's properties and its generated T-SQL
 * script fill the rest of the page, which is then written to the path built by GetRefer. The child
 * collections are rebuilt in name order on every call to DumpProperties.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.MsSQL.Db;
using SelsaRen.Common.ServerLoader;
using SelsaRen.Common.UI.Editor.Syntax;

namespace SelsaRen.Common.Documenter.Classes.Objects.SqlServer.Objects
{
    /// <summary>
    /// Wraps a loader availability group; its Name and ObjectType.AvailabilityGroup are passed to
    /// the base object.
    /// </summary>
    public class AvailabilityGroup : SqlServerObject<SqlServerInstance>
    {
        /// <summary>
        /// Holds a source for the object
        /// </summary>
        private readonly SelsaRen.Common.ServerLoader.AvailabilityGroup m_availabilityGroup;

        /// <summary>
        /// Constructor that populates the metadata
        /// </summary>
        /// <param name="server">Represents a given SQL Server</param>
        /// <param name="availabilityGroup">Represents a AvailabilityGroup assembly source</param>
        public AvailabilityGroup(SqlServerInstance server, SelsaRen.Common.ServerLoader.AvailabilityGroup availabilityGroup)
            : base(server, availabilityGroup.Name, ObjectType.AvailabilityGroup)
        {
            m_availabilityGroup = availabilityGroup;
        }

        /// <summary>
        /// Returns a unique identifier of the group
        /// </summary>
        public int Id => m_availabilityGroup.ID;

        /// <summary>
        /// Gets the object page name for the documentation
        /// </summary>
        public override string PageName
        {
            // Uses the numeric group ID in current-culture digits (ID 5 gives "5"), not the name,
            // whereas Document names the written file Name + ".htm".
            get { return Id.ToString(CultureInfo.CurrentCulture); }
        }

        /// <summary>
        /// This override has an empty body; the group's page is produced through Document instead.
        /// </summary>
        public override void Documenting(DocOptions options, DocFiles files, ChmIndex index, Glossary glossary)
        { }

        /// <summary>
        /// Gets the full path to the object page
        /// </summary>
        /// <param name="isUrl">true if the result must be full path to the object page, false otherwise</param>
        /// <param name="suffix">returned string must ends with suffix</param>
        /// <returns>full path to the object page</returns>
        public override string GetRefer(bool isUrl, string suffix)
        {
            // GetDelimiter chooses the separator from isUrl, so one method serves both TOC/index
            // links and file-system paths.
            char delimiter = GetDelimiter(isUrl);

            StringBuilder result = new StringBuilder(string.Empty);

            string objectTypes = "SQLServer";
            // The path is "SQLServer", then the encoded server, then the suffix. Each of the first
            // two segments is followed by the delimiter and is skipped entirely if it encodes to
            // empty. With '/' and suffix "AG1.htm" this gives "SQLServer/<server>/AG1.htm", so
            // every group's page sits directly in the server folder.
            if (!string.IsNullOrEmpty(DocFiles.EncodeFileName(objectTypes)))
            {
                result.Append(DocFiles.EncodeFileName(objectTypes));
                result.Append(delimiter);
            }

            if (!string.IsNullOrEmpty(DocFiles.EncodeFileName(Server)))
            {
                result.Append(DocFiles.EncodeFileName(Server));
                result.Append(delimiter);
            }

            // The suffix is appended without a trailing delimiter; callers pass the full file
            // name, such as Name + ".htm".
            result.Append(suffix);
            return result.ToString();
        }

        /// <summary>
        /// Creates documentation file for the object
        /// </summary>
        /// <param name="files">Represents handling of files</param>
        /// <param name="docOptions">With options for documentation</param>
        /// <param name="dsNode">Represents the tree node</param>
        /// <param name="index">Index for chm documentation</param>
        /// <param name="content">Represents documentation content</param>
        /// <param name="tbc">With additional options for documentation</param>
        internal void Document(DocFiles files, DocOptions docOptions, ChmTocNode dsNode, ChmIndex index,
            StringBuilder content, TopBottomContent tbc)
        {
            // create new index page content
            content = new StringBuilder(Templates.Instance["server_availability_group.htm"]);

            // add environment properties
            content.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            content.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));

            // add object information
            content.Replace("<!--NAMEHEADER-->", Name);

            // add objects to chm TOC
            var groupNode = new ChmTocNode(Name, string.Empty) { File = GetRefer(true, Name + ".htm")};
            // The index entry uses the URL form of the path, matching the TOC node's File.
            index.AddElement(Name, groupNode.File);
            // The group node is attached before DumpProperties runs, so the child collections'
            // nodes nest beneath this group.
            dsNode.AddChildNode(groupNode);

            // DumpProperties fills placeholders in this page's builder and also writes the child
            // pages. The caller's tbc is still in hand at this point and is passed on to the
            // children.
            DumpProperties(content, groupNode, files, docOptions, index, tbc);

            // Replacing tbc only affects this page's header and footer; the caller's own object
            // and the children's are untouched.
            tbc = new TopBottomContent(Name,
                string.Empty, string.Empty, string.Empty, string.Empty);
            // The file is written using the file-path form of GetRefer, while the TOC and index
            // used the URL form.
            files.WriteResultFile(GetRefer(false, Name + ".htm"), content.ToString(), tbc);
        }

        /// <summary>
        /// Dumps the availability group object properties to the given content
        /// </summary>
        /// <param name="content">Represents documentation content</param>
        /// <param name="node">Represents the availability group node</param>
        /// <param name="files">Represents handling of files</param>
        /// <param name="docOptions">With options for documentation</param>
        /// <param name="index">Index for chm documentation</param>
        /// <param name="tbc">With additional options for documentation</param>
        private void DumpProperties(StringBuilder content, ChmTocNode node, DocFiles files, DocOptions docOptions,
            ChmIndex index, TopBottomContent tbc)
        {
            // Rows are collected in page order: links to child collections first, then the scalar
            // properties.
            StringBuilder result = new StringBuilder();

            AvailabilityReplicaCollection availabilityReplicas = GetAvailabilityReplicas();

            // An empty child collection produces neither a page nor a row, so the list links only
            // to collections with at least one item.
            if (availabilityReplicas.Count > 0)
            {
                // The child page is written first, then a row linking to its Path with the item
                // count is appended.
                availabilityReplicas.Document(files, docOptions, node, index, content, tbc);
                result.Append(HtmlHelper.MakeRow(
                    HtmlHelper.MakeHref(availabilityReplicas.Path, "Availability replicas"),
                    availabilityReplicas.Count.ToString()));
            }

            DatabaseReplicaStateCollection databaseReplicaStates = GetDatabaseReplicaStates();

            if (databaseReplicaStates.Count > 0)
            {
                databaseReplicaStates.Document(files, docOptions, node, index, content, tbc);
                result.Append(HtmlHelper.MakeRow(
                    HtmlHelper.MakeHref(databaseReplicaStates.Path, "Database replica states"),
                    databaseReplicaStates.Count.ToString()));
            }

            AvailabilityDatabaseCollection availabilityDatabases = GetDatabases();

            if (availabilityDatabases.Count > 0)
            {
                availabilityDatabases.Document(files, docOptions, node, index, content, tbc);
                result.Append(HtmlHelper.MakeRow(
                    HtmlHelper.MakeHref(availabilityDatabases.Path, "Availability databases"),
                    availabilityDatabases.Count.ToString()));
            }

            GroupListenerCollection groupListeners = GetListeners();

            if (groupListeners.Count > 0)
            {
                groupListeners.Document(files, docOptions, node, index, content, tbc);
                result.Append(HtmlHelper.MakeRow(
                    HtmlHelper.MakeHref(groupListeners.Path, "Group listeners"),
                    groupListeners.Count.ToString()));
            }

            // Values are shown through ToString; these rows pass true as MakeRow's third argument,
            // unlike the link rows above.
            result.Append(HtmlHelper.MakeRow("Automated backup preference", m_availabilityGroup.AutomatedBackupPreference.ToString(), true));
            result.Append(HtmlHelper.MakeRow("Failure condition level", m_availabilityGroup.FailureConditionLevel.ToString(), true));
            result.Append(HtmlHelper.MakeRow("Health check timeout", m_availabilityGroup.HealthCheckTimeout.ToString(), true));
            result.Append(HtmlHelper.MakeRow("ID", m_availabilityGroup.ID.ToString(), true));
            result.Append(HtmlHelper.MakeRow("Local replica role", m_availabilityGroup.LocalReplicaRole.ToString(), true));
            result.Append(HtmlHelper.MakeRow("Name", m_availabilityGroup.Name, true));
            result.Append(HtmlHelper.MakeRow("Primary replica server name", m_availabilityGroup.PrimaryReplicaServerName, true));
            result.Append(HtmlHelper.MakeRow("State", m_availabilityGroup.State.ToString(), true));
            result.Append(HtmlHelper.MakeRow("Unique ID", m_availabilityGroup.UniqueId.ToString(), true));
            // When Urn is null, null rather than a string is passed to MakeRow.
            result.Append(HtmlHelper.MakeRow("Urn", m_availabilityGroup.Urn?.ToString(), true));

            // Only this group's builder receives the property list; the child pages were written
            // from their own templates.
            content.Replace("<!--PROPERTY_LIST-->", result.ToString());

            var scriptString = new StringBuilder();
            // Script() yields a collection that is cast to strings, joined with newlines,
            // colour-coded as T-SQL and wrapped in a DDL block.
            scriptString.Append(HtmlHelper.MakeDdlBlock(ColorSql.Instance.ColorCodeTsql(string.Join(
                System.Environment.NewLine, m_availabilityGroup.Script().Cast<string>().ToList()))));

            content.Replace("<!--SCRIPT-->", scriptString.ToString());
        }

        /// <summary>
        /// Copies the loader's replicas into a SortedList keyed by Name, so the collection comes
        /// out in name order; for example, replicas "B" and "A" become A, B. SortedList.Add throws
        /// on a repeated name. A replica whose Key already exists in the collection is not added
        /// again.
        /// </summary>
        private AvailabilityReplicaCollection GetAvailabilityReplicas()
        {
            var localList = new SortedList<string, SelsaRen.Common.ServerLoader.AvailabilityReplica>();
            // m_server is the instance this group belongs to, so child objects share its server
            // context.
            var collection = new AvailabilityReplicaCollection(m_server);

            foreach (SelsaRen.Common.ServerLoader.AvailabilityReplica entry in m_availabilityGroup.AvailabilityReplicas)
                localList.Add(entry.Name, entry);

            foreach (SelsaRen.Common.ServerLoader.AvailabilityReplica entry in localList.Values)
            {
                SelsaRen.Common.Documenter.Classes.Objects.SqlServer.Objects.AvailabilityReplica availabilityReplica = 
                    new Objects.AvailabilityReplica(m_server, entry);

                if (!collection.Contains(availabilityReplica))
                    collection.Add(availabilityReplica);
            }

            return collection;
        }

        /// <summary>
        /// Follows the same pattern as GetAvailabilityReplicas for database replica states:
        /// name-sorted, with Key checked before adding.
        /// </summary>
        private DatabaseReplicaStateCollection GetDatabaseReplicaStates()
        {
            var localList = new SortedList<string, SelsaRen.Common.ServerLoader.DatabaseReplicaState>();
            var collection = new DatabaseReplicaStateCollection(m_server);

            foreach (SelsaRen.Common.ServerLoader.DatabaseReplicaState entry in m_availabilityGroup.DatabaseReplicaStates)
                localList.Add(entry.Name, entry);

            foreach (SelsaRen.Common.ServerLoader.DatabaseReplicaState entry in localList.Values)
            {
                Objects.DatabaseReplicaState databaseReplicaState = new Objects.DatabaseReplicaState(m_server, entry);

                if (!collection.Contains(databaseReplicaState))
                    collection.Add(databaseReplicaState);
            }

            return collection;
        }

        /// <summary>
        /// Follows the same pattern for availability databases.
        /// AvailabilityDatabaseCollection.Contains compares Keys with a linear scan, so building
        /// the collection costs quadratic time in the database count.
        /// </summary>
        private AvailabilityDatabaseCollection GetDatabases()
        {
            var localList = new SortedList<string, SelsaRen.Common.ServerLoader.AvailabilityDatabase>();
            var collection = new AvailabilityDatabaseCollection(m_server);

            foreach (SelsaRen.Common.ServerLoader.AvailabilityDatabase entry in m_availabilityGroup.AvailabilityDatabases)
                localList.Add(entry.Name, entry);

            foreach (SelsaRen.Common.ServerLoader.AvailabilityDatabase entry in localList.Values)
            {
                Objects.AvailabilityDatabase database = new Objects.AvailabilityDatabase(m_server, entry);

                if (!collection.Contains(database))
                    collection.Add(database);
            }

            return collection;
        }

        /// <summary>
        /// Follows the same pattern for listeners, keyed by each loader listener's Name.
        /// </summary>
        private GroupListenerCollection GetListeners()
        {
            var localList = new SortedList<string, AvailabilityGroupListener>();
            var collection = new GroupListenerCollection(m_server);

            foreach (var entry in m_availabilityGroup.AvailabilityGroupListeners)
                localList.Add(entry.Name, entry);

            foreach (var entry in localList.Values)
            {
                Objects.GroupListener groupListener = new Objects.GroupListener(m_server, entry);

                if (!collection.Contains(groupListener))
                    collection.Add(groupListener);
            }

            // The returned collection is built locally and is not kept on the group, so each call
            // produces a new one.
            return collection;
        }
    }
}

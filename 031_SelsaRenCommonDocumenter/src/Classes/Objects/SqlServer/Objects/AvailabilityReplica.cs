/*
 * Wraps one availability replica from the server loader as a server-level documentation object and
 * renders it into its own HTML page. AvailabilityReplicaCollection.Document calls Document for
 * each replica and passes in its own contents node, so replica pages sit under the collection's
 * entry. Document loads the replica template, adds index and contents entries, fills the property
 * table and script through DumpProperties, and writes the file. GetRefer builds both the link and
 * the output path from one prefix, so the contents link and the written file name always match.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.ServerLoader;

namespace SelsaRen.Common.Documenter.Classes.Objects.SqlServer.Objects
{
    /// <summary>
    /// AvailabilityReplica class
    /// </summary>
    public class AvailabilityReplica:SqlServerObject<SqlServerInstance>
    {
        /// <summary>
        /// Loader-side replica that supplies the page name, every property row and the creation
        /// script; set once in the constructor.
        /// </summary>
        private readonly ServerLoader.AvailabilityReplica m_availabilityReplica;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="server">ServerEngine object</param>
        /// <param name="availabilityReplica">AvailabilityReplica class</param>
        public AvailabilityReplica(SqlServerInstance server, ServerLoader.AvailabilityReplica availabilityReplica)
            : base(server, availabilityReplica.Name, ObjectType.AvailabilityReplica)
        {
            // The base constructor has already read availabilityReplica.Name, so a null argument
            // throws before this assignment.
            m_availabilityReplica = availabilityReplica;
        }

        /// <summary>
        /// PageName of the object for using in link in pages
        /// </summary>
        public override string PageName
        {
            // The page name is the replica name as the loader reports it; ToString on a string
            // returns the same text.
            get { return m_availabilityReplica.Name.ToString(CultureInfo.CurrentCulture); }
        }

        /// <summary>
        /// Returns reference in web page style or natural style
        /// </summary>
        /// <param name="isUrl"></param>
        /// <param name="suffix"></param>
        /// <returns></returns>
        public override string GetRefer(bool isUrl, string suffix)
        {
            // One method serves both the hyperlink (isUrl true) and the file path (false); only
            // the separator returned by GetDelimiter differs.
            char splitter = GetDelimiter(isUrl);

            var sb = new StringBuilder(string.Empty);
            // Every replica reference starts with this fixed segment, then the encoded server
            // name, then the suffix. Example: suffix "R1.htm" gives SQLServer, splitter, encoded
            // server, splitter, R1.htm.
            const string parentName = "SQLServer";
            if (!string.IsNullOrEmpty(DocFiles.EncodeFileName(parentName)))
            {
                sb.Append(DocFiles.EncodeFileName(parentName)); sb.Append(splitter);
            }
            // A segment whose encoding is empty is skipped together with its separator, so no
            // doubled separator appears.
            if (!string.IsNullOrEmpty(DocFiles.EncodeFileName(Server)))
            {
                sb.Append(DocFiles.EncodeFileName(Server)); sb.Append(splitter);
            }

            sb.Append(suffix);
            return sb.ToString();
        }

        /// <summary>
        /// Documents an object members
        /// </summary>
        /// <param name="options"></param>
        /// <param name="files"></param>
        /// <param name="index"></param>
        /// <param name="glossary"></param>
        public override void Documenting(DocOptions options, DocFiles files, ChmIndex index, Glossary glossary)
        {
        }

        /// <summary>
        /// Document the availability replica
        /// </summary>
        /// <param name="files"></param>
        /// <param name="docOptions"></param>
        /// <param name="dsNode"></param>
        /// <param name="index"></param>
        /// <param name="content"></param>
        /// <param name="tbc"></param>
        internal void Document(DocFiles files, DocOptions docOptions, ChmTocNode dsNode, ChmIndex index, StringBuilder content, TopBottomContent tbc)
        {
            // The page is built in a new builder from the replica template; reassigning the
            // parameter leaves the caller's builder unchanged.
            content = new StringBuilder(Templates.Instance["server_availability_replica.htm"]);

            content.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            content.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));
            content.Replace("<!--NAMEHEADER-->", Name);

            // The contents entry uses the URL form of the reference, while the file below is
            // written to the path form, so the link points at the written page.
            var tocNode = new ChmTocNode(Name) { File = GetRefer(true, Name + ".htm") };

            index.AddElement(Name, tocNode.File);
            dsNode.AddChildNode(tocNode);
            // Must run before the write, because it fills the property and script placeholders in
            // content.
            DumpProperties(content);
            // The incoming tbc is replaced; the page header carries only the replica name.
            tbc = new TopBottomContent(Name, string.Empty, string.Empty);
            files.WriteResultFile(GetRefer(false, Name + ".htm"), content.ToString(), tbc);
        }
        private void DumpProperties(StringBuilder content)
        {
            var sb = new StringBuilder();

            // Each row shows one loader property as text; enum, number and date values are
            // converted with ToString.
            sb.Append(HtmlHelper.MakeRow("Availability mode", this.m_availabilityReplica.AvailabilityMode.ToString(), true));
            sb.Append(HtmlHelper.MakeRow("Backup priority", this.m_availabilityReplica.BackupPriority.ToString(), true));
            sb.Append(HtmlHelper.MakeRow("Connection mode in primary role", this.m_availabilityReplica.ConnectionModeInPrimaryRole.ToString(), true));
            sb.Append(HtmlHelper.MakeRow("Connection mode in secondary role", this.m_availabilityReplica.ConnectionModeInSecondaryRole.ToString(), true));
            sb.Append(HtmlHelper.MakeRow("Connection state", this.m_availabilityReplica.ConnectionState.ToString(), true));
            sb.Append(HtmlHelper.MakeRow("Create date", this.m_availabilityReplica.CreateDate.ToString(), true));
            sb.Append(HtmlHelper.MakeRow("Date last modified", this.m_availabilityReplica.DateLastModified.ToString(), true));
            sb.Append(HtmlHelper.MakeRow("End point url", this.m_availabilityReplica.EndpointUrl, true));
            sb.Append(HtmlHelper.MakeRow("Failover mode", this.m_availabilityReplica.FailoverMode.ToString(), true));
            sb.Append(HtmlHelper.MakeRow("Join state", this.m_availabilityReplica.JoinState.ToString(), true));
            sb.Append(HtmlHelper.MakeRow("Last connection error description", this.m_availabilityReplica.LastConnectErrorDescription, true));
            sb.Append(HtmlHelper.MakeRow("Last connection error number", this.m_availabilityReplica.LastConnectErrorNumber.ToString(), true));
            sb.Append(HtmlHelper.MakeRow("Last connection error time stamp", this.m_availabilityReplica.LastConnectErrorTimestamp.ToString(), true));
            sb.Append(HtmlHelper.MakeRow("Member state", this.m_availabilityReplica.MemberState.ToString(), true));
            sb.Append(HtmlHelper.MakeRow("Name", this.m_availabilityReplica.Name, true));
            sb.Append(HtmlHelper.MakeRow("Operational state", this.m_availabilityReplica.OperationalState.ToString(), true));
            sb.Append(HtmlHelper.MakeRow("Owner", this.m_availabilityReplica.Owner, true));
            sb.Append(HtmlHelper.MakeRow("Quorum vote count", this.m_availabilityReplica.QuorumVoteCount.ToString(), true));
            sb.Append(HtmlHelper.MakeRow("Readonly routing connection url", this.m_availabilityReplica.ReadonlyRoutingConnectionUrl, true));
            // Reference-typed values are null-checked and passed as null rather than calling
            // ToString, so a missing routing list, Urn or user data does not throw.
            sb.Append(HtmlHelper.MakeRow("Readonly routing list", this.m_availabilityReplica.ReadonlyRoutingList != null ? this.m_availabilityReplica.ReadonlyRoutingList.ToString() : null, true));
            sb.Append(HtmlHelper.MakeRow("Role", this.m_availabilityReplica.Role.ToString(), true));
            sb.Append(HtmlHelper.MakeRow("Rollup recovery state", this.m_availabilityReplica.RollupRecoveryState.ToString(), true));
            sb.Append(HtmlHelper.MakeRow("Rollup synchronization state", this.m_availabilityReplica.RollupSynchronizationState.ToString(), true));
            sb.Append(HtmlHelper.MakeRow("DocConnectionInfo timeout", this.m_availabilityReplica.SessionTimeout.ToString(), true));
            sb.Append(HtmlHelper.MakeRow("State", this.m_availabilityReplica.State.ToString(), true));
            sb.Append(HtmlHelper.MakeRow("Unique id", this.m_availabilityReplica.UniqueId.ToString(), true));
            sb.Append(HtmlHelper.MakeRow("Urn", this.m_availabilityReplica.Urn != null ? this.m_availabilityReplica.Urn.ToString() : null, true));
            sb.Append(HtmlHelper.MakeRow("User data", this.m_availabilityReplica.UserData != null ? this.m_availabilityReplica.UserData.ToString() : null, true));

            // The property rows are placed before the script is generated, so the property table
            // is filled even if scripting later fails.
            content.Replace("<!--PROPERTY_LIST-->", sb.ToString());

            var sb1 = new StringBuilder();
            // The loader's script lines are cast to strings, joined with newlines, colored as
            // T-SQL and wrapped in a DDL block for the script placeholder.
            sb1.Append(HtmlHelper.MakeDdlBlock(ColorSql.Instance.ColorCodeTsql(string.Join(Environment.NewLine, m_availabilityReplica.Script().Cast<string>().ToList()))));
            content.Replace("<!--SCRIPT-->", sb1.ToString());
        }
    }
}

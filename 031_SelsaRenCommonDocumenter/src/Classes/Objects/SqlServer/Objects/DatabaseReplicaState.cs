/*
 * Wraps one loader-side database replica state so the documenter can write an HTML page for it. A
 * parent collection calls Document, which fills the server_database_replica_state.htm template. It
 * also registers a table-of-contents node and an index entry, both pointing at the URL form of the
 * path that GetRefer builds, and then writes the page to the file-system form of that same path.
 * DumpProperties supplies the property table and the colorized T-SQL script. The wrapped loader
 * object, held in one read-only field, is the only source of the values shown.
 */
using SelsaRen.Common.ServerLoader;
using Microsoft.SqlServer.Management.Smo;
using System;
using System.Linq;
using System.Text;
using System.Globalization;
using System.Runtime.CompilerServices;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Documenter.Controls.Classes;
using SelsaRen.Common.Db;
using SelsaRen.Common.MsSQL;
using SelsaRen.Common.MsSQL.Db;
using SelsaRen.Common.Documenter.Properties;
using SelsaRen.Common.MsSQL.Shared;
using DocOptions = SelsaRen.Common.Documenter.Classes.Options.DocOptions;
using DocFiles = SelsaRen.Common.Documenter.Classes.DocFiles;
using HtmlHelper = SelsaRen.Common.Documenter.Classes.HtmlHelper;
using StatusReporting = SelsaRen.Common.Documenter.Classes.StatusReporting;
using ChmToc = SelsaRen.Common.Documenter.Classes.ChmToc;
using ChmIndex = SelsaRen.Common.Documenter.Classes.ChmIndex;
using ChmTocNode = SelsaRen.Common.Documenter.Classes.ChmTocNode;
using TopBottomContent = SelsaRen.Common.Documenter.Classes.TopBottomContent;
using Glossary = SelsaRen.Common.Documenter.Classes.Glossary;
using ColorSql = SelsaRen.Common.Documenter.Classes.ColorSql;

namespace SelsaRen.Common.Documenter.Classes.Objects.SqlServer.Objects
{
    /// <summary>
    /// Page object for one replica state, tied to its SQL Server instance through the generic base
    /// class.
    /// </summary>
    public class DatabaseReplicaState : SqlServerObject<SqlServerInstance>
    {
        /// <summary>
        /// Loader object that supplies every value on the page; readonly, so it is set once in the
        /// constructor and never replaced.
        /// </summary>
        private readonly global::SelsaRen.Common.ServerLoader.DatabaseReplicaState m_databaseReplicaState;
        /// <summary>
        /// The loader object's Name is read while the base constructor arguments are evaluated, so
        /// a null databaseReplicaState throws NullReferenceException at construction, before the
        /// field is assigned.
        /// </summary>
        public DatabaseReplicaState(SqlServerInstance server, global::SelsaRen.Common.ServerLoader.DatabaseReplicaState databaseReplicaState) : base(server,
            databaseReplicaState.Name, ObjectType.DatabaseReplicaState)
        {
            m_databaseReplicaState = databaseReplicaState;
        }
        public override string PageName
        {
            get
            {
                // String.ToString with a format provider returns the same string, so the page name
                // is exactly the loader object's Name.
                return m_databaseReplicaState.Name.ToString(CultureInfo.CurrentCulture);
            }
        }
        public override void Documenting(DocOptions options, DocFiles files, ChmIndex index, Glossary glossary)
        {
        }
        /// <summary>
        /// Builds a relative path of up to three parts: the fixed server type, the encoded server,
        /// and then the caller's suffix. Each of the first two parts is followed by the delimiter
        /// chosen by isUrl and is skipped when its encoding is empty, so an empty prefix never
        /// leaves a stray delimiter. Example: with delimiter d, server encoding S and suffix
        /// Rs1.htm, the result is SQLServer, d, S, d, Rs1.htm concatenated.
        /// </summary>
        public override string GetRefer(bool isUrl, string suffix)
        {
            char delimiter = SqlObject.GetDelimiter(isUrl);
            StringBuilder toReturn = new StringBuilder(string.Empty);
            // Begin appending parent object names
            string serverType = "SQLServer";
            // EncodeFileName is called once for the test and again for the append, so the segment
            // appended is whatever the second call returns.
            if (!string.IsNullOrEmpty(DocFiles.EncodeFileName(serverType)))
            {
                toReturn.Append(DocFiles.EncodeFileName(serverType));
                toReturn.Append(delimiter);
            }
            if (!string.IsNullOrEmpty(DocFiles.EncodeFileName(Server)))
            {
                toReturn.Append(DocFiles.EncodeFileName(Server));
                toReturn.Append(delimiter);
            }
            // Append rest of initial path
            toReturn.Append(suffix);
            return toReturn.ToString();
        }
        /// <summary>
        /// Writes this replica state's page and attaches its node under dsNode. The content and tbc
        /// parameters are reassigned before they are read, so whatever the caller passes has no
        /// effect, and the caller's own references stay unchanged because they are passed by value.
        /// </summary>
        internal void Document(DocFiles files, DocOptions docOptions, ChmTocNode dsNode, ChmIndex index, StringBuilder content, TopBottomContent tbc)
        {
            // Starts from a fresh copy of the template text; the placeholder comments are then
            // replaced in that copy.
            content = new StringBuilder(Templates.Instance["server_database_replica_state.htm"]);
            content.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            content.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));
            content.Replace("<!--NAMEHEADER-->", Name);
            // The TOC node and index entry use the URL form of the path (isUrl true), while the
            // write below uses the file form (isUrl false). Both use the same Name + ".htm"
            // suffix, so they refer to the same page.
            ChmTocNode node = new ChmTocNode(Name, string.Empty) { File = GetRefer(true, Name + ".htm") };
            index.AddElement(Name, node.File);
            dsNode.AddChildNode(node);
            // Must run before the write, because it fills the PROPERTY_LIST and SCRIPT
            // placeholders in content.
            DumpProperties(content);
            // The header and footer data carries only the name; the other four fields are empty
            // strings.
            tbc = new TopBottomContent(Name, string.Empty, string.Empty, string.Empty, string.Empty);
            files.WriteResultFile(GetRefer(false, Name + ".htm"), content.ToString(), tbc);
        }
        /// <summary>
        /// Renders one table row per loader property in a fixed order, turning each value into text
        /// with ToString, and puts the rows into PROPERTY_LIST. It then scripts the object and puts
        /// the result into SCRIPT.
        /// </summary>
        private void DumpProperties(StringBuilder content)
        {
            StringBuilder properties = new StringBuilder();
            properties.Append(HtmlHelper.MakeRow("Availability database name", m_databaseReplicaState.AvailabilityDatabaseName, true));
            properties.Append(HtmlHelper.MakeRow("Availability database id", m_databaseReplicaState.AvailabilityDateabaseId.ToString(), true));
            properties.Append(HtmlHelper.MakeRow("Availability group id", m_databaseReplicaState.AvailabilityGroupId.ToString(), true));
            properties.Append(HtmlHelper.MakeRow("Availability group name", m_databaseReplicaState.AvailabilityGroupName, true));
            properties.Append(HtmlHelper.MakeRow("Availability replica id", m_databaseReplicaState.AvailabilityReplicaId.ToString(), true));
            properties.Append(HtmlHelper.MakeRow("Availability replica server name", m_databaseReplicaState.AvailabilityReplicaServerName, true));
            properties.Append(HtmlHelper.MakeRow("Database id", m_databaseReplicaState.DatabaseId.ToString(), true));
            properties.Append(HtmlHelper.MakeRow("End of log LSN", m_databaseReplicaState.EndOfLogLSN.ToString(), true));
            properties.Append(HtmlHelper.MakeRow("Estimated data loss", m_databaseReplicaState.EstimatedDataLoss.ToString(), true));
            properties.Append(HtmlHelper.MakeRow("Estimated recovery time", m_databaseReplicaState.EstimatedRecoveryTime.ToString(), true));
            properties.Append(HtmlHelper.MakeRow("File stream send rate", m_databaseReplicaState.FileStreamSendRate.ToString(), true));
            properties.Append(HtmlHelper.MakeRow("Is failover ready", m_databaseReplicaState.IsFailoverReady.ToString(), true));
            properties.Append(HtmlHelper.MakeRow("Is joined", m_databaseReplicaState.IsJoined.ToString(), true));
            properties.Append(HtmlHelper.MakeRow("Is local", m_databaseReplicaState.IsLocal.ToString(), true));
            properties.Append(HtmlHelper.MakeRow("Is suspended", m_databaseReplicaState.IsSuspended.ToString(), true));
            properties.Append(HtmlHelper.MakeRow("Last commit LSN", m_databaseReplicaState.LastCommitLSN.ToString(), true));
            properties.Append(HtmlHelper.MakeRow("Last commit time", m_databaseReplicaState.LastCommitTime.ToString(), true));
            properties.Append(HtmlHelper.MakeRow("Last hardened LSN", m_databaseReplicaState.LastHardenedLSN.ToString(), true));
            properties.Append(HtmlHelper.MakeRow("Last hardened time", m_databaseReplicaState.LastHardenedTime.ToString(), true));
            properties.Append(HtmlHelper.MakeRow("Last received LSN", m_databaseReplicaState.LastReceivedLSN.ToString(), true));
            properties.Append(HtmlHelper.MakeRow("Last received time", m_databaseReplicaState.LastReceivedTime.ToString(), true));
            properties.Append(HtmlHelper.MakeRow("Last redone LSN", m_databaseReplicaState.LastRedoneLSN.ToString(), true));
            properties.Append(HtmlHelper.MakeRow("Last redone time", m_databaseReplicaState.LastRedoneTime.ToString(), true));
            properties.Append(HtmlHelper.MakeRow("Last sent LSN", m_databaseReplicaState.LastSentLSN.ToString(), true));
            properties.Append(HtmlHelper.MakeRow("Last sent time", m_databaseReplicaState.LastSentTime.ToString(), true));
            properties.Append(HtmlHelper.MakeRow("Log send queue size", m_databaseReplicaState.LogSendQueueSize.ToString(), true));
            properties.Append(HtmlHelper.MakeRow("Log send rate", m_databaseReplicaState.LogSendRate.ToString(), true));
            properties.Append(HtmlHelper.MakeRow("Name", m_databaseReplicaState.Name, true));
            properties.Append(HtmlHelper.MakeRow("Recovery LSN", m_databaseReplicaState.RecoveryLSN.ToString(), true));
            properties.Append(HtmlHelper.MakeRow("Redo queue size", m_databaseReplicaState.RedoQueueSize.ToString(), true));
            properties.Append(HtmlHelper.MakeRow("Redo rate", m_databaseReplicaState.RedoRate.ToString(), true));
            properties.Append(HtmlHelper.MakeRow("Replica availability mode", m_databaseReplicaState.ReplicaAvailabilityMode.ToString(), true));
            properties.Append(HtmlHelper.MakeRow("Replica role", m_databaseReplicaState.ReplicaRole.ToString(), true));
            properties.Append(HtmlHelper.MakeRow("State", m_databaseReplicaState.State.ToString(), true));
            properties.Append(HtmlHelper.MakeRow("Suspend reason", m_databaseReplicaState.SuspendReason.ToString(), true));
            properties.Append(HtmlHelper.MakeRow("Synchronization performance", m_databaseReplicaState.SynchronizationPerformance.ToString(), true));
            properties.Append(HtmlHelper.MakeRow("Synchronization state", m_databaseReplicaState.SynchronizationState.ToString(), true));
            properties.Append(HtmlHelper.MakeRow("Truncation LSN", m_databaseReplicaState.TruncationLSN.ToString(), true));
            // The null-conditional operator passes null to MakeRow instead of throwing when Urn is
            // null; UserData on the next line is handled the same way, while the other values are
            // converted without that guard.
            properties.Append(HtmlHelper.MakeRow("Urn", m_databaseReplicaState.Urn?.ToString(), true));
            properties.Append(HtmlHelper.MakeRow("User data", m_databaseReplicaState.UserData?.ToString(), true));
            content.Replace("<!--PROPERTY_LIST-->", properties.ToString());
            StringBuilder script = new StringBuilder();
            // Script() returns a collection of statements; Cast<string> makes it joinable. The
            // lines are joined with the platform newline, colorized as T-SQL and wrapped in a DDL
            // block. An empty script joins to an empty string.
            script.Append(HtmlHelper.MakeDdlBlock(ColorSql.Instance.ColorCodeTsql(string.Join(Environment.NewLine, m_databaseReplicaState.Script().Cast<string>().ToList()))));
            content.Replace("<!--SCRIPT-->", script.ToString());
        }
    }
}

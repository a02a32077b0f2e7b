/*
 * Wraps a linked server read by the server loader so that it can be documented. Document fills the
 * linked-server template with a property table and the object's T-SQL script, adds an index entry
 * and a child contents node, and writes the page under a file name derived from Name. GetRefer
 * builds both the link and the file path. The Documenting override has an empty body, and PageName
 * is the text of the Id property.
 */
#region Using directives

#region .Net

using System;
using System.Linq;
using System.Text;
using System.Globalization;
#endregion

#region Application
using SelsaRen.Common.Documenter.Classes.Options;
#endregion

#endregion

namespace SelsaRen.Common.Documenter.Classes.Objects.SqlServer.Objects
{
    /// <summary>
    /// SQL Server Linked server
    /// </summary>
    public class LinkedServer : SqlServerObject<SqlServerInstance>
    {
        #region MembersVariables

        /// <summary>
        /// SQL Server linked server
        /// </summary>
        private readonly SelsaRen.Common.ServerLoader.LinkedServer m_linkedServer;

        #endregion

        #region Constructors/Destructor

        /// <summary>
        /// Initializes the new instance of the LinkedServer class.
        /// </summary>
        /// <param name="server">Parent server object.</param>
        /// <param name="linkedServer">SQL Server Linked Server object.</param>
        public LinkedServer(SqlServerInstance server, SelsaRen.Common.ServerLoader.LinkedServer linkedServer) : base(server, linkedServer.Name, ObjectType.SqlServerEngineLinkedServer)
        {
            // Every row in DumpProperties, including the script, is read from this loader object.
            m_linkedServer = linkedServer;
        }

        #endregion

        #region PublicProperties

        /// <summary>
        /// Id
        /// </summary>
        public int Id
        {
            get
            {
                return 2;
            }
        }

        /// <summary>
        /// Returns SqlObject PageName property for SqlServer.LinkedServer object.
        /// </summary>
        public override string PageName
        {
            get
            {
                // Id is formatted with the current culture to give the page name.
                return Id.ToString(CultureInfo.CurrentCulture);
            }
        }

        #endregion

        #region PublicMethods

        /// <summary>
        /// Empty body: calling it writes nothing.
        /// </summary>
        public override void Documenting(DocOptions options, DocFiles files, ChmIndex index, Glossary glossary)
        {
        }

        /// <summary>
        /// Get link.
        /// </summary>
        /// <param name="isUrl">Flag of URL.</param>
        /// <param name="suffix">Refer до тезиса.</param>
        /// <returns>References to object.</returns>
        public override string GetRefer(bool isUrl, string suffix)
        {
            // The delimiter depends on isUrl, so one routine yields both the link and the file
            // path.
            char delimiter = GetDelimiter(isUrl);

            var refer = new StringBuilder(string.Empty);

            string serverRoot = "SQLServer";

            // Each part, with a delimiter after it, is added only when its encoding is not empty;
            // the suffix closes the reference unencoded.
            if(!string.IsNullOrEmpty(DocFiles.EncodeFileName(serverRoot)))
            {
                refer.Append(DocFiles.EncodeFileName(serverRoot));
                refer.Append(delimiter);
            }

            if(!string.IsNullOrEmpty(DocFiles.EncodeFileName(Server)))
            {
                refer.Append(DocFiles.EncodeFileName(Server));
                refer.Append(delimiter);
            }

            refer.Append(suffix);

            return refer.ToString();
        }

        /// <summary>
        /// Documenting linked server
        /// </summary>
        /// <param name="files">Documenting files.</param>
        /// <param name="docOptions">Class store documenting options.</param>
        /// <param name="dsNode">Parent node in index.</param>
        /// <param name="index">Index.</param>
        /// <param name="content">Содержимое template.</param>
        /// <param name="tbc">Navigator bar.</param>
        internal void Document(DocFiles files, DocOptions docOptions, ChmTocNode dsNode, ChmIndex index, StringBuilder content, TopBottomContent tbc)
        {
            // A new builder from the linked-server template is filled, with the header set to the
            // linked server's name.
            content = new StringBuilder(Templates.Instance["server_linked_server.htm"]);
            content.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            content.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));

            content.Replace("<!--NAMEHEADER-->", Name);

            ChmTocNode sbNode = new ChmTocNode(Name, string.Empty);
            // Backslashes and '#' are removed from the name for the file part, so "SRV2\INST#1"
            // becomes "SRV2INST1.htm"; the same stripping is repeated for the written file, so the
            // link matches the file.
            sbNode.File = GetRefer(true, Name.Replace("\\", "").Replace("#", "") + ".htm");
            // The index entry keeps the unstripped name as its text.
            index.AddElement(Name, sbNode.File);

            dsNode.AddChildNode(sbNode);

            // DumpProperties fills both the property list and the script placeholder before the
            // page text is written.
            DumpProperties(content);

            // The navigation bar carries only the name; its other four parts are empty.
            tbc = new TopBottomContent(Name, string.Empty, string.Empty, string.Empty, string.Empty);

            #region Documenting

            files.WriteResultFile(GetRefer(false, Name.Replace("\\", "").Replace("#", "") + ".htm"), content.ToString(), tbc);

            #endregion

        }

        #endregion

        #region MembersMethods

        /// <summary>
        /// Dump linked server properties
        /// </summary>
        /// <param name="content">Output buffer.</param>
        private void DumpProperties(StringBuilder content)
        {
            var info = new StringBuilder();

            // One row per property in a fixed order; non-string values use ToString, and
            // DateLastModified is shown as a long date in the current culture.
            info.Append(HtmlHelper.MakeRow("Catalog", m_linkedServer.Catalog, true));
            info.Append(HtmlHelper.MakeRow("Collation compatible", m_linkedServer.CollationCompatible.ToString(), true));
            info.Append(HtmlHelper.MakeRow("Collation name", m_linkedServer.CollationName, true));
            info.Append(HtmlHelper.MakeRow("Conect timeout", m_linkedServer.ConnectTimeout.ToString(), true));
            info.Append(HtmlHelper.MakeRow("Data access", m_linkedServer.DataAccess.ToString(), true));
            info.Append(HtmlHelper.MakeRow("Data source", m_linkedServer.DataSource, true));
            info.Append(HtmlHelper.MakeRow("Date last modified", m_linkedServer.DateLastModified.ToLongDateString(), true));
            info.Append(HtmlHelper.MakeRow("Dist publisher", m_linkedServer.DistPublisher.ToString(), true));
            info.Append(HtmlHelper.MakeRow("Distributor", m_linkedServer.Distributor.ToString(), true));
            info.Append(HtmlHelper.MakeRow("Is promotion of distributed transaction for RPC enabled", m_linkedServer.IsPromotionofDistributedTransactionsForRPCEnabled.ToString(), true));
            info.Append(HtmlHelper.MakeRow("Lazy schema validation", m_linkedServer.LazySchemaValidation.ToString(), true));
            // The logins row shows a count: the sequence is copied to a list and its Count is
            // printed, while a null LinkedServerLogins gives a null value instead of an exception.
            info.Append(HtmlHelper.MakeRow("Linked server logins", m_linkedServer.LinkedServerLogins?.ToList().Count.ToString(), true));
            info.Append(HtmlHelper.MakeRow("Location", m_linkedServer.Location, true));
            info.Append(HtmlHelper.MakeRow("Name", m_linkedServer.Name, true));
            info.Append(HtmlHelper.MakeRow("Product name", m_linkedServer.ProductName, true));
            info.Append(HtmlHelper.MakeRow("Provider name", m_linkedServer.ProviderName, true));
            info.Append(HtmlHelper.MakeRow("Provider string", m_linkedServer.ProviderString, true));
            info.Append(HtmlHelper.MakeRow("Publisher", m_linkedServer.Publisher.ToString(), true));
            info.Append(HtmlHelper.MakeRow("Query timeout", m_linkedServer.QueryTimeout.ToString(), true));
            info.Append(HtmlHelper.MakeRow("RPC", m_linkedServer.Rpc.ToString(), true));
            info.Append(HtmlHelper.MakeRow("RPC out", m_linkedServer.RpcOut.ToString(), true));
            info.Append(HtmlHelper.MakeRow("State", m_linkedServer.State.ToString(), true));
            // Urn and UserData use the null-conditional operator, so a null value reaches MakeRow
            // as null.
            info.Append(HtmlHelper.MakeRow("Urn", m_linkedServer.Urn?.ToString(), true));
            info.Append(HtmlHelper.MakeRow("User data", m_linkedServer.UserData?.ToString(), true));
            info.Append(HtmlHelper.MakeRow("Use remote collation", m_linkedServer.UseRemoteCollation.ToString(), true));

            content.Replace("<!--PROPERTY_LIST-->", info.ToString());

            //script
            var script = new StringBuilder();
            // Script() yields items that are cast to string, joined with Environment.NewLine,
            // coloured as T-SQL and wrapped in a DDL block; Cast<string> throws
            // InvalidCastException if an item is not a string.
            script.Append(HtmlHelper.MakeDdlBlock(ColorSql.Instance.ColorCodeTsql(string.Join(Environment.NewLine, m_linkedServer.Script().Cast<string>().ToList()))));
            // The script block replaces the SCRIPT placeholder after the property list is already
            // in place.
            content.Replace("<!--SCRIPT-->", script.ToString());
        }
        #endregion
    }
}

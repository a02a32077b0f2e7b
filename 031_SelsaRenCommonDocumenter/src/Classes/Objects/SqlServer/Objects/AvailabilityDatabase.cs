using System.Globalization;
using System.Linq;
using System.Text;

using SelsaRen.Common.MsSQL.Db;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.ServerLoader;
using SelsaRen.Common.Logging;
using SelsaRen.Common.UI.Editor.Syntax;

namespace SelsaRen.Common.Documenter.Classes.Objects.SqlServer.Objects
{
    /// <summary>
    /// Represents a SQL availability database
    /// </summary>
    public class AvailabilityDatabase : SqlServerObject<SqlServerInstance>
    {
        /// <summary>
        /// Holds a source for the object
        /// </summary>
        private readonly SelsaRen.Common.ServerLoader.AvailabilityDatabase m_availabilityDatabase;

        /// <summary>
        /// Constructor that populates the metadata
        /// </summary>
        /// <param name="server">Represents a given SQL Server</param>
        /// <param name="availabilityDatabase">Represents an AvailabilityDatabase assembly source</param>
        public AvailabilityDatabase(SqlServerInstance server, SelsaRen.Common.ServerLoader.AvailabilityDatabase availabilityDatabase)
            : base(server, availabilityDatabase.Name, ObjectType.AvailabilityDatabase)
        {
            // The loader object is kept so that properties and the script are read from it when
            // the page is written.
            m_availabilityDatabase = availabilityDatabase;
        }

        /// <summary>
        /// Gets the object page name for the documentation
        /// </summary>
        public override string PageName
        {
            // The page name is taken from the database name alone, so two databases with the same
            // name on one server map to the same page.
            get { return m_availabilityDatabase.Name.ToString(CultureInfo.CurrentCulture); }
        }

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
            // The path has the form "SQLServer" + delimiter + encoded server + delimiter + suffix;
            // each segment is left out when its encoded form is empty.
            char delimiter = GetDelimiter(isUrl);

            StringBuilder result = new StringBuilder(string.Empty);

            string objectTypes = "SQLServer";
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
            content = new StringBuilder(Templates.Instance["server_availability_database.htm"]);

            // add environment properties
            content.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            content.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));

            // add object information
            content.Replace("<!--NAMEHEADER-->", Name);

            // add objects to chm TOC
            var groupNode = new ChmTocNode(Name, string.Empty) { File = GetRefer(true, Name + ".htm")};
            index.AddElement(Name, groupNode.File);
            dsNode.AddChildNode(groupNode);

            DumpProperties(content);

            tbc = new TopBottomContent(Name,
                string.Empty, string.Empty, string.Empty, string.Empty);
            files.WriteResultFile(GetRefer(false, Name + ".htm"), content.ToString(), tbc);
        }

        /// <summary>
        /// Dumps the availability database object properties to the given content
        /// </summary>
        /// <param name="content">Represents documentation content</param>
        private void DumpProperties(StringBuilder content)
        {
            StringBuilder result = new StringBuilder();

            result.Append(HtmlHelper.MakeRow("Is failover ready", m_availabilityDatabase.IsFailoverReady.ToString(), true));
            result.Append(HtmlHelper.MakeRow("Is joined", m_availabilityDatabase.IsJoined.ToString(), true));
            result.Append(HtmlHelper.MakeRow("Is pending secondary suspend", m_availabilityDatabase.IsPendingSecondarySuspend.ToString(), true));
            result.Append(HtmlHelper.MakeRow("Is suspended", m_availabilityDatabase.IsSuspended.ToString(), true));
            result.Append(HtmlHelper.MakeRow("Name", m_availabilityDatabase.Name, true));
            result.Append(HtmlHelper.MakeRow("Recovery LSN", m_availabilityDatabase.RecoveryLSN.ToString(), true));
            result.Append(HtmlHelper.MakeRow("State", m_availabilityDatabase.State.ToString(), true));
            result.Append(HtmlHelper.MakeRow("Synchronization state", m_availabilityDatabase.SynchronizationState.ToString(), true));
            result.Append(HtmlHelper.MakeRow("Truncation LSN", m_availabilityDatabase.TruncationLSN.ToString(), true));
            result.Append(HtmlHelper.MakeRow("Unique id", m_availabilityDatabase.UniqueId.ToString(), true));
            // Urn and UserData may be null, so null-conditional calls are used and the row gets a
            // null value rather than an exception.
            result.Append(HtmlHelper.MakeRow("Urn", m_availabilityDatabase.Urn?.ToString(), true));
            result.Append(HtmlHelper.MakeRow("User data", m_availabilityDatabase.UserData?.ToString(), true));

            content.Replace("<!--PROPERTY_LIST-->", result.ToString());

            var scriptString = new StringBuilder();
            // Each line the script returns becomes one line of T-SQL, which is joined with the
            // platform newline before syntax colouring.
            scriptString.Append(HtmlHelper.MakeDdlBlock(ColorSql.Instance.ColorCodeTsql(string.Join(
                System.Environment.NewLine, m_availabilityDatabase.Script().Cast<string>().ToList()))));

            content.Replace("<!--SCRIPT-->", scriptString.ToString());
        }
    }
}

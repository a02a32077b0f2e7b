using System.Collections.Generic;
using System.Linq;
using System.Text;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Documenter.Classes.Provider;
using SelsaRen.Common.Documenter.Controls.Classes;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Properties;
using SelsaRen.Common.Documenter.UI.Classes;
using SelsaRen.Common.Dependency;
using SelsaRen.Common.MsSQL.Db;
using SelsaRen.Common.ServerLoader;
using Environment = System.Environment;

namespace SelsaRen.Common.Documenter.Classes.Objects.SqlServer.Objects
{
    /// <summary>
    /// Represents a availability group listener object
    /// </summary>
    /// <seealso cref="SqlObject" />
    public class GroupListener : SqlServerObject<SqlServerInstance>
    {
        #region variables

        /// <summary>
        /// The availability group listener object object from the loader.
        /// </summary>
        private readonly SelsaRen.Common.ServerLoader.AvailabilityGroupListener m_availabilityGroupListener;

        #endregion // variables

        #region constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="server">Server object.</param>
        /// <param name="availabilityGroupListener">The availability group listener object from the loader.</param>
        public GroupListener(SqlServerInstance server, SelsaRen.Common.ServerLoader.AvailabilityGroupListener availabilityGroupListener)
            : base(server, availabilityGroupListener.Name, SelsaRen.Common.Documenter.Classes.ObjectType.GroupListener)
        {
            m_availabilityGroupListener = availabilityGroupListener;
        }

        #endregion // constructors

        #region properties

        /// <summary>
        /// Gets the page name.
        /// </summary>
        public override string PageName
        {
            get
            {
                return m_availabilityGroupListener.Name.ToString(System.Globalization.CultureInfo.CurrentCulture);
            }
        }

        #endregion // properties

        #region methods

        /// <summary>
        /// Documenting the specified availability group listener object.
        /// This is used if a single documentation is run on a availability group listener object. 
        /// This routine won't be called if documentation is run on the server level.
        /// </summary>
        /// <param name="options"></param>
        /// <param name="files"></param>
        /// <param name="index"></param>
        /// <param name="glossary"></param>
        public override void Documenting(DocOptions options, DocFiles files, ChmIndex index, Glossary glossary)
        {
        }

        /// <summary>
        /// Gets the location of the output documentation for the specific availability group listener.
        /// </summary>
        /// <param name="isUrl">if set to <c>true</c> [is URL].</param>
        /// <param name="suffix">The suffix.</param>
        /// <returns></returns>
        public override string GetRefer(bool isUrl, string suffix)
        {
            // separate char whether it is URL or filename
            char ch = GetDelimiter(isUrl);

            StringBuilder sb = new StringBuilder(string.Empty);
            string root = "SQLServer";
            if (!string.IsNullOrEmpty(DocFiles.EncodeFileName(root)))
            {
                sb.Append(DocFiles.EncodeFileName(root));
                sb.Append(ch);
            }
            if (!string.IsNullOrEmpty(DocFiles.EncodeFileName(Server)))
            {
                sb.Append(DocFiles.EncodeFileName(Server));
                sb.Append(ch);
            }
            sb.Append(suffix);

            return sb.ToString();
        }

        /// <summary>
        /// Documentations the specified content.
        /// </summary>
        /// <param name="files">The files.</param>
        /// <param name="docOptions">The document options.</param>
        /// <param name="dsNode">The ds node.</param>
        /// <param name="index">The index.</param>
        /// <param name="content">The content.</param>
        /// <param name="tbc">The TBC.</param>
        internal void Document(DocFiles files, DocOptions docOptions, ChmTocNode dsNode, ChmIndex index, StringBuilder content, TopBottomContent tbc)
        {
            content = new StringBuilder(Templates.Instance["server_availability_listener.htm"]);

            content.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            content.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));
            content.Replace("<!--NAMEHEADER-->", Name);

            // adds toc and index
            ChmTocNode node = new ChmTocNode(Name, string.Empty) { File = GetRefer(true, Name + ".htm") };
            index.AddElement(Name, node.File);
            dsNode.AddChildNode(node);

            DumpProperties(files, docOptions, node, index, content, tbc);

            tbc = new TopBottomContent(Name, string.Empty, string.Empty, string.Empty, string.Empty);
            // writes document file
            files.WriteResultFile(GetRefer(false, Name + ".htm"), content.ToString(), tbc);

        }

        /// <summary>
        /// Dumps the properties.
        /// </summary>
        /// <param name="content">The content.</param>
        private void DumpProperties(DocFiles files, DocOptions docOptions, ChmTocNode node, ChmIndex index, StringBuilder content, TopBottomContent tbc)
        {
            StringBuilder sb = new StringBuilder();

            var ips = GetAdresses();
            if (ips.Count > 0)
            {
                ips.Document(files, docOptions, node, index, content, tbc);
            }

            sb.Append(HtmlHelper.MakeRow("Cluster IP configuration", m_availabilityGroupListener.ClusterIPConfiguration));
            sb.Append(HtmlHelper.MakeRow("Is conformant", m_availabilityGroupListener.IsConformant.ToString()));
            sb.Append(HtmlHelper.MakeRow("Name", m_availabilityGroupListener.Name));
            sb.Append(HtmlHelper.MakeRow("Port number", m_availabilityGroupListener.PortNumber.ToString()));
            sb.Append(HtmlHelper.MakeRow("State", m_availabilityGroupListener.State.ToString()));
            sb.Append(HtmlHelper.MakeRow("Unique id", m_availabilityGroupListener.UniqueId));
            sb.Append(HtmlHelper.MakeRow("Urn", m_availabilityGroupListener.Urn?.ToString()));
            sb.Append(HtmlHelper.MakeRow("User data", m_availabilityGroupListener.UserData?.ToString()));
            content.Replace("<!--PROPERTY_LIST-->", sb.ToString());

            StringBuilder script = new StringBuilder();
            script.Append(HtmlHelper.MakeDdlBlock(ColorSql.Instance.ColorCodeTsql(string.Join(Environment.NewLine, m_availabilityGroupListener.Script().Cast<string>().ToList()))));
            content.Replace("<!--SCRIPT-->", script.ToString());
        }

        /// <summary>
        /// Gets the adresses.
        /// </summary>
        private ListenerIPAdressCollection GetAdresses()
        {
            var adsorted = new SortedList<string, AvailabilityGroupListenerIPAddress>();
            var ips = new ListenerIPAdressCollection(m_server);
            foreach (AvailabilityGroupListenerIPAddress ip in m_availabilityGroupListener.AvailabilityGroupListenerIPAddresses)
            {
                adsorted.Add(ip.Name, ip);
            }
            foreach (var adr in adsorted.Values)
            {
                var item = new ListenerIpAdress(m_server, adr);
                if (!ips.Contains(item))
                {
                    ips.Add(item);
                }
            }
            return ips;
        }
        #endregion // methods
    }
}

/*
 * Produces the help page for one availability group listener IP address.
 * ListenerIPAdressCollection.Document links each address as Name + ".htm" and then calls Document
 * with the collection's TOC node. Document loads the server_availability_listener_adress.htm
 * template, registers a TOC node and an index entry, has DumpProperties fill the rows and the
 * script, and writes the file. The wrapped loader address is the only data source, and both path
 * and link come from GetRefer.
 */
using System;
using System.Text;
using System.Linq;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.ServerLoader;
using SelsaRen.Common.Documenter.Properties;

namespace SelsaRen.Common.Documenter.Classes.Objects.SqlServer.Objects
{
    public class ListenerIpAdress : SqlServerObject<SqlServerInstance>
    {
        /// <summary>
        /// Loader address read by PageName and DumpProperties; it is assigned once in the
        /// constructor.
        /// </summary>
        private readonly AvailabilityGroupListenerIPAddress m_availabilityGroupListenerIPAddress = null;

        /// <summary>
        /// The base call reads Name from the argument before assignment, so a null argument throws
        /// here.
        /// </summary>
        public ListenerIpAdress(SqlServerInstance server,  AvailabilityGroupListenerIPAddress availabilityGroupListenerIPAddress)
          : base(server, availabilityGroupListenerIPAddress.Name, ObjectType.ListenerIpAdress)
        {
            m_availabilityGroupListenerIPAddress = availabilityGroupListenerIPAddress;
        }

        /// <summary>
        /// Page name
        /// </summary>
        public override string PageName
        {
            get
            {
                // Name is already a string, so this overload returns it unchanged; for an address
                // named "ip1" the page name is "ip1".
                return m_availabilityGroupListenerIPAddress.Name.ToString(
                    System.Globalization.CultureInfo.CurrentCulture);
            }
        }

        /// <summary>
        /// Documents the object
        /// </summary>
        /// <param name="options">The documenting options</param>
        /// <param name="files">The temporary files object</param>
        /// <param name="index">The CHM index object</param>
        /// <param name="glossary">The glossary object</param>
        public override void Documenting(DocOptions options, DocFiles files, ChmIndex index, Glossary glossary)
        {
        }

        /// <summary>
        /// Get a reference to an object
        /// </summary>
        /// <param name="isUrl">True if URL</param>
        /// <param name="suffix">The suffix</param>
        /// <returns>The reference to object string</returns>
        public override string GetRefer(bool isUrl, string suffix)
        {
            // Builds encoded "SQLServer", delimiter, encoded server, delimiter, then the suffix.
            // With suffix "x.htm" and both segments non-empty there are two delimiters; each empty
            // segment removes one.
            char delimiter = GetDelimiter(isUrl);
            StringBuilder refName = new StringBuilder(String.Empty);

            string encServer = DocFiles.EncodeFileName("SQLServer");
            if (!String.IsNullOrEmpty(encServer))
            {
                refName.Append(encServer);
                refName.Append(delimiter);
            }

            string encServer2 = DocFiles.EncodeFileName(Server);
            if (!String.IsNullOrEmpty(encServer2))
            {
                refName.Append(encServer2);
                refName.Append(delimiter);
            }

            // The suffix is appended as given, without encoding.
            refName.Append(suffix);

            return refName.ToString();
        }

        /// <summary>
        /// Document the objects
        /// </summary>
        /// <param name="files">The temporary files object</param>
        /// <param name="docOptions">The documenting options</param>
        /// <param name="dsNode">The data source node</param>
        /// <param name="index">The CHM Index object</param>
        /// <param name="content">The content</param>
        /// <param name="tbc">The objects TBC</param>
        internal void Document(DocFiles files, DocOptions docOptions, ChmTocNode dsNode, ChmIndex index, StringBuilder content, TopBottomContent tbc)
        {
            // The incoming content and tbc are overwritten with new objects, so nothing the caller
            // passes in reaches the page.
            content = new StringBuilder(Templates.Instance["server_availability_listener_adress.htm"]);
            content.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            content.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));
            content.Replace("<!--NAMEHEADER-->", Name);

            ChmTocNode node = new ChmTocNode(Name, String.Empty);
            // The link and the output path share one GetRefer suffix but differ in the isUrl flag,
            // which selects the delimiter.
            node.File = GetRefer(true, Name + ".htm");
            index.AddElement(Name, node.File);
            // Adds the address under the node passed in, so it nests beneath the collection's
            // entry in the TOC.
            dsNode.AddChildNode(node);

            // Runs before WriteResultFile because the property and script placeholders must be
            // filled before the content is written.
            DumpProperties(content);

            tbc = new TopBottomContent(Name, String.Empty, String.Empty, String.Empty, String.Empty);
            files.WriteResultFile(GetRefer(false, Name + ".htm"), content.ToString(), tbc);
        }

        /// <summary>
        /// Dump the object properties
        /// </summary>
        /// <param name="content">The content</param>
        private void DumpProperties(StringBuilder content)
        {
            // Rows go into the PROPERTY_LIST placeholder in this fixed order, one MakeRow call per
            // property.
            StringBuilder props = new StringBuilder();
            props.Append(HtmlHelper.MakeRow("IP adress",
                m_availabilityGroupListenerIPAddress.IPAddress, true));
            props.Append(HtmlHelper.MakeRow("IP adress state",
                m_availabilityGroupListenerIPAddress.IPAddressState.ToString(), true));
            props.Append(HtmlHelper.MakeRow("IP adress state description",
                m_availabilityGroupListenerIPAddress.IPAddressStateDescription, true));
            props.Append(HtmlHelper.MakeRow("Is DHCP",
                m_availabilityGroupListenerIPAddress.IsDHCP.ToString(), true));
            props.Append(HtmlHelper.MakeRow("Is IPv6",
                m_availabilityGroupListenerIPAddress.IsIPv6.ToString(), true));
            props.Append(HtmlHelper.MakeRow("Name",
                m_availabilityGroupListenerIPAddress.Name, true));
            props.Append(HtmlHelper.MakeRow("State",
                m_availabilityGroupListenerIPAddress.State.ToString(), true));
            props.Append(HtmlHelper.MakeRow("Subnet IP",
                m_availabilityGroupListenerIPAddress.SubnetIP, true));
            props.Append(HtmlHelper.MakeRow("Subnet IPv4 mask",
                m_availabilityGroupListenerIPAddress.SubnetIPv4Mask, true));
            props.Append(HtmlHelper.MakeRow("Subnet mask",
                m_availabilityGroupListenerIPAddress.SubnetMask, true));
            props.Append(HtmlHelper.MakeRow("Subnet prefix length",
                m_availabilityGroupListenerIPAddress.SubnetPrefixLength.ToString(), true));
            // Urn and UserData use the null-conditional, so a missing value reaches MakeRow as
            // null rather than throwing.
            props.Append(HtmlHelper.MakeRow("Urn",
                m_availabilityGroupListenerIPAddress.Urn?.ToString(), true));
            props.Append(HtmlHelper.MakeRow("User data",
                m_availabilityGroupListenerIPAddress.UserData?.ToString(), true));

            content.Replace("<!--PROPERTY_LIST-->", props.ToString());

            StringBuilder script = new StringBuilder();
            // Every item returned by Script must be a string or Cast<string> throws. The items are
            // joined with Environment.NewLine, colored as T-SQL and placed in a DDL block.
            script.Append(HtmlHelper.MakeDdlBlock(ColorSql.Instance.ColorCodeTsql(
                string.Join(Environment.NewLine, m_availabilityGroupListenerIPAddress.Script().Cast<string>().ToList()))));

            // Replaces all SCRIPT placeholders; a template without one is unchanged.
            content.Replace("<!--SCRIPT-->", script.ToString());
        }
    }
}

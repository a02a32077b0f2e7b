/*
 * Wraps one loader-side endpoint so the documenter can list it and write its HTML page.
 * EndPointCollection builds these objects from the loader and calls Document. Document fills
 * server_end_point.htm and registers a TOC node and an index entry at the URL form of the GetRefer
 * path. It then lets DumpProperties fill the property table and the colorized T-SQL script, and
 * writes the page at the file form of the same path.
 */
using SelsaRen.Common.ServerLoader;
using System;
using System.Linq;
using System.Text;
using System.Globalization;
using SelsaRen.Common.Documenter.Classes.Options;
using DocOptions = SelsaRen.Common.Documenter.Classes.Options.DocOptions;
using DocFiles = SelsaRen.Common.Documenter.Classes.DocFiles;
using HtmlHelper = SelsaRen.Common.Documenter.Classes.HtmlHelper;
using ChmTocNode = SelsaRen.Common.Documenter.Classes.ChmTocNode;
using ChmIndex = SelsaRen.Common.Documenter.Classes.ChmIndex;
using TopBottomContent = SelsaRen.Common.Documenter.Classes.TopBottomContent;
using Glossary = SelsaRen.Common.Documenter.Classes.Glossary;
using ColorSql = SelsaRen.Common.Documenter.Classes.ColorSql;

namespace SelsaRen.Common.Documenter.Classes.Objects.SqlServer.Objects
{
    public class EndPoint : SqlServerObject<SqlServerInstance>
    {
        /// <summary>
        /// Read-only loader endpoint behind every displayed value and the Id.
        /// </summary>
        private readonly Endpoint m_endPoint;
        /// <summary>
        /// endPoint.Name is read while the base constructor arguments are evaluated, so a null
        /// endpoint throws NullReferenceException during construction.
        /// </summary>
        public EndPoint(SqlServerInstance server, Endpoint endPoint) : base(server, endPoint.Name, ObjectType.EndPoint) { m_endPoint = endPoint; }
        public int Id { get { return m_endPoint.ID; } }
        /// <summary>
        /// The page name is the numeric ID formatted with the current culture; for example, ID 4
        /// gives "4".
        /// </summary>
        public override string PageName { get { return Id.ToString(CultureInfo.CurrentCulture); } }
        public override void Documenting(DocOptions options, DocFiles files, ChmIndex index, Glossary glossary) { }
        /// <summary>
        /// Same path scheme as the replica state page: "SQLServer", the encoded server, and then
        /// the suffix. Each of the first two parts is followed by the isUrl delimiter and is
        /// skipped when its encoding is empty.
        /// </summary>
        public override string GetRefer(bool isUrl, string suffix)
        {
            char delimiter = SqlObject.GetDelimiter(isUrl);
            StringBuilder toReturn = new StringBuilder(string.Empty);
            // Begin appending parent object names
            string serverType = "SQLServer";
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
        /// content and tbc are reassigned before they are read, so the caller's values have no
        /// effect. DumpProperties must run before WriteResultFile so that PROPERTY_LIST and SCRIPT
        /// are filled.
        /// </summary>
        internal void Document(DocFiles files, DocOptions docOptions, ChmTocNode dsNode, ChmIndex index, StringBuilder content, TopBottomContent tbc)
        {
            content = new StringBuilder(Templates.Instance["server_end_point.htm"]);
            content.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            content.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));
            content.Replace("<!--NAMEHEADER-->", Name);
            // The URL form of the path goes into the TOC and the index, while the file form is
            // used for the write; both share the Name + ".htm" suffix.
            ChmTocNode node = new ChmTocNode(Name, string.Empty) { File = GetRefer(true, Name + ".htm") };
            index.AddElement(Name, node.File);
            dsNode.AddChildNode(node);
            DumpProperties(content);
            tbc = new TopBottomContent(Name, string.Empty, string.Empty, string.Empty, string.Empty);
            files.WriteResultFile(GetRefer(false, Name + ".htm"), content.ToString(), tbc);
        }
        private void DumpProperties(StringBuilder content)
        {
            StringBuilder properties = new StringBuilder();
            properties.Append(HtmlHelper.MakeRow("End point state", m_endPoint.EndpointState.ToString(), true));
            properties.Append(HtmlHelper.MakeRow("End point type", m_endPoint.EndpointType.ToString(), true));
            properties.Append(HtmlHelper.MakeRow("ID", m_endPoint.ID.ToString(), true));
            properties.Append(HtmlHelper.MakeRow("Is admin end point", m_endPoint.IsAdminEndpoint.ToString(), true));
            properties.Append(HtmlHelper.MakeRow("Is system object", m_endPoint.IsSystemObject.ToString(), true));
            properties.Append(HtmlHelper.MakeRow("Name", m_endPoint.Name, true));
            properties.Append(HtmlHelper.MakeRow("Owner", m_endPoint.Owner, true));
            // If Payload is null, the whole chain short-circuits to null and State is never read;
            // Protocol on the next line works the same way.
            properties.Append(HtmlHelper.MakeRow("Payload state", m_endPoint.Payload?.State.ToString(), true));
            properties.Append(HtmlHelper.MakeRow("Protocol state", m_endPoint.Protocol?.State.ToString(), true));
            properties.Append(HtmlHelper.MakeRow("Protocol type", m_endPoint.ProtocolType.ToString(), true));
            properties.Append(HtmlHelper.MakeRow("State", m_endPoint.State.ToString(), true));
            properties.Append(HtmlHelper.MakeRow("Urn", m_endPoint.Urn?.ToString(), true));
            properties.Append(HtmlHelper.MakeRow("User data", m_endPoint.UserData?.ToString(), true));
            content.Replace("<!--PROPERTY_LIST-->", properties.ToString());
            StringBuilder script = new StringBuilder();
            // The script lines are joined with the platform newline, colorized as T-SQL and
            // wrapped in a DDL block for the SCRIPT placeholder.
            script.Append(HtmlHelper.MakeDdlBlock(ColorSql.Instance.ColorCodeTsql(string.Join(Environment.NewLine, m_endPoint.Script().Cast<string>().ToList()))));
            content.Replace("<!--SCRIPT-->", script.ToString());
        }
    }
}

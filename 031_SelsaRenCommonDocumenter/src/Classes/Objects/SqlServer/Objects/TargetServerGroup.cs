/*
 * Wraps one SQL Server Agent target server group from the server loader and writes its HTML page.
 * TargetServerGroupCollection.Document calls Document for each item. Document fills
 * server_target_group.htm, adds a TOC node and an index entry under the given parent, writes the
 * property rows and saves the page at the path GetRefer builds.
 */
namespace SelsaRen.Common.Documenter.Classes.Objects.SqlServer.Objects
{
    using System;
    using System.Globalization;
    using System.Text;
    using SelsaRen.Common.Documenter.Classes.Options;
    using SelsaRen.Common.ServerLoader;
    using Microsoft.SqlServer.Management.Smo.Agent;

    /// <summary>
    /// Represents _TargetServerGroup_ object
    /// </summary>
    public class TargetServerGroup : SqlServerObject<SqlServerInstance>
    {
        /// <summary>
        /// Loader group that supplies the page name and every property row.
        /// </summary>
        private readonly SelsaRen.Common.ServerLoader.TargetServerGroup m_group;

        public TargetServerGroup(SqlServerInstance server, SelsaRen.Common.ServerLoader.TargetServerGroup group)
            : base(server, group.Name, ObjectType.TargetServerGroup)
        {
            m_group = group;
        }

        public override string PageName
        {
            get
            {
                // The name passes through unchanged, because ToString on a string with a culture
                // returns the same text.
                return m_group.Name.ToString(CultureInfo.CurrentCulture);
            }
        }

        public override void Documenting(DocOptions options,
                                         DocFiles files, ChmIndex index,
                                         Glossary glossary)
        {
        }

        /// <summary>
        /// Uses the same layout as the other server-level objects: SQLServer, then the encoded
        /// server, then the suffix. Each non-empty part is followed by the delimiter chosen for
        /// isUrl.
        /// </summary>
        public override string GetRefer(bool isUrl, string suffix)
        {
            var delimiter = GetDelimiter(isUrl);
            var sb = new StringBuilder(string.Empty);

            const string hostName = "SQLServer";

            if (!string.IsNullOrEmpty(DocFiles.EncodeFileName(hostName)))
            {
                sb.Append(DocFiles.EncodeFileName(hostName));
                sb.Append(delimiter);
            }

            if (!string.IsNullOrEmpty(DocFiles.EncodeFileName(Server)))
            {
                sb.Append(DocFiles.EncodeFileName(Server));
                sb.Append(delimiter);
            }

            sb.Append(suffix);

            return sb.ToString();
        }

        /// <summary>
        /// The content and tbc arguments are replaced here, so the caller's values are not used.
        /// Unlike TargetServer, the name goes into the file name as is, with no backslash
        /// substitution. The collection's link also uses the raw name, so the two still match.
        /// </summary>
        internal void Document(DocFiles files, DocOptions docOptions,
                               ChmTocNode dsNode,
                               ChmIndex index, StringBuilder content,
                               TopBottomContent tbc)
        {
            // template
            content = new StringBuilder(Templates.Instance["server_target_group.htm"]);

            // imagedir
            content.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            content.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));

            // name, title, description
            content.Replace("<!--NAMEHEADER-->", Name);

            // chm
            var toc = new ChmTocNode(Name, string.Empty)
                      {
                          File = GetRefer(true, Name + ".htm")
                      };
            index.AddElement(Name, toc.File);
            dsNode.AddChildNode(toc);

            // properties
            DumpProperties(content);

            tbc = new TopBottomContent(Name);

            files.WriteResultFile(GetRefer(false, Name + ".htm"), content.ToString(),
                                  tbc);
        }

        /// <summary>
        /// A null Urn or UserData reaches MakeRow as null through ?.; the finished rows replace the
        /// PROPERTY_LIST placeholder.
        /// </summary>
        private void DumpProperties(StringBuilder content)
        {
            var p = new StringBuilder();
            p.Append(HtmlHelper.MakeRow("ID", m_group.ID.ToString()));
            p.Append(HtmlHelper.MakeRow("Name", m_group.Name));
            p.Append(HtmlHelper.MakeRow("State", m_group.State.ToString()));
            p.Append(HtmlHelper.MakeRow("Urn", m_group.Urn?.ToString()));
            p.Append(HtmlHelper.MakeRow("User data", m_group.UserData?.ToString()));

            content.Replace("<!--PROPERTY_LIST-->", p.ToString());
        }
    }
}

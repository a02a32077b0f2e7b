/*
 * Wraps one SQL Server Agent target server from the server loader and writes its HTML help page.
 * TargetServerCollection.Document calls Document for each item. Document fills the
 * server_target_server.htm template, adds a table-of-contents node and an index entry under the
 * given parent, fills the property rows through DumpProperties, and writes the page. GetRefer
 * builds both the TOC link and the written file's path, so the two lead to the same page.
 */
namespace SelsaRen.Common.Documenter.Classes.Objects.SqlServer.Objects
{
    using System;
    using System.Globalization;
    using System.Text;
    using SelsaRen.Common.Documenter.Classes.Options;
    using SelsaRen.Common.ServerLoader;
    using Microsoft.SqlServer.Management.Smo.Agent;
    using LoaderTargetServer = SelsaRen.Common.ServerLoader.TargetServer;

    /// <summary>
    /// Represents _TargetServer_ object
    /// </summary>
    public class TargetServer : SqlServerObject<SqlServerInstance>
    {
        /// <summary>
        /// Loader object that supplies the page name and every property row on the page.
        /// </summary>
        private readonly LoaderTargetServer m_target;

        public TargetServer(SqlServerInstance server, LoaderTargetServer target)
            : base(server, target.Name, ObjectType.TargetServer)
        {
            m_target = target;
        }

        public override string PageName
        {
            get
            {
                // Calling string.ToString with a format provider returns the same string, so the
                // page name is the target server's name unchanged.
                return m_target.Name.ToString(CultureInfo.CurrentCulture);
            }
        }

        public override void Documenting(DocOptions options,
                                         DocFiles files, ChmIndex index,
                                         Glossary glossary)
        {
        }

        /// <summary>
        /// Builds "SQLServer", then the encoded server, each followed by the delimiter that
        /// GetDelimiter picks for isUrl, then the suffix. A part whose encoding is empty is left
        /// out together with its delimiter. For example, with suffix "HOST-INST.htm" and delimiter
        /// d, the result is SQLServer d &lt;encoded server&gt; d HOST-INST.htm.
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
        /// The content and tbc arguments are replaced by new objects inside the method, so the
        /// caller's builder is neither read nor changed. The results leave only through the TOC
        /// node, the index and the written file.
        /// </summary>
        internal void Document(DocFiles files, DocOptions docOptions,
                               ChmTocNode dsNode,
                               ChmIndex index, StringBuilder content,
                               TopBottomContent tbc)
        {
            // template
            content = new StringBuilder(Templates.Instance["server_target_server.htm"]);

            // imagedir
            content.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            content.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));

            // name, title, description
            content.Replace("<!--NAMEHEADER-->", Name);

            // chm
            var toc = new ChmTocNode(Name, string.Empty)
                      {
                          File = GetRefer(true, Name.Replace("\\", "-") + ".htm")
                      };
            // Backslashes in a name such as HOST\INST become dashes, giving HOST-INST.htm. The
            // collection page builds its link the same way, so the link matches this entry and the
            // file written below.
            index.AddElement(Name, toc.File);
            dsNode.AddChildNode(toc);

            // properties
            DumpProperties(content);

            tbc = new TopBottomContent(Name);

            // The file path uses the same dash substitution as the TOC link, with isUrl false
            // instead of true.
            files.WriteResultFile(GetRefer(false,
                                  (Name.Contains("\\")
                                      ? Name.Replace("\\", "-")
                                      : Name) + ".htm"), content.ToString(),
                                  tbc);
        }

        /// <summary>
        /// Collects one row per property and puts them at the PROPERTY_LIST placeholder. Urn and
        /// UserData use ?., so a null value reaches MakeRow as null instead of throwing.
        /// </summary>
        private void DumpProperties(StringBuilder content)
        {
            var p = new StringBuilder();
            p.Append(HtmlHelper.MakeRow("Enlist date", m_target.EnlistDate.ToString()));
            p.Append(HtmlHelper.MakeRow("ID", m_target.ID.ToString()));
            p.Append(HtmlHelper.MakeRow("Last poll date", m_target.LastPollDate.ToString()));
            p.Append(HtmlHelper.MakeRow("Local time", m_target.LocalTime.ToString()));
            p.Append(HtmlHelper.MakeRow("Location", m_target.Location));
            p.Append(HtmlHelper.MakeRow("Name", m_target.Name));
            p.Append(HtmlHelper.MakeRow("Pending instructions", m_target.PendingInstructions.ToString()));
            p.Append(HtmlHelper.MakeRow("Polling interval", m_target.PollingInterval.ToString()));
            p.Append(HtmlHelper.MakeRow("State", m_target.State.ToString()));
            p.Append(HtmlHelper.MakeRow("Status", m_target.Status.ToString()));
            p.Append(HtmlHelper.MakeRow("Time zone adjustment", m_target.TimeZoneAdjustment.ToString()));
            p.Append(HtmlHelper.MakeRow("Urn", m_target.Urn?.ToString()));
            p.Append(HtmlHelper.MakeRow("User data", m_target.UserData?.ToString()));

            content.Replace("<!--PROPERTY_LIST-->", p.ToString());
        }
    }
}

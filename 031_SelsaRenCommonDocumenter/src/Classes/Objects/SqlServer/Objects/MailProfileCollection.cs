/*
 * Documents the mail profiles of one SQL Server instance as a list page, with one linked page per
 * profile. Its reload methods leave the collection unchanged, so it holds only what has otherwise
 * been added to it. Document writes a row and a page for every member, without an analyzable
 * check. Contains matches members by Key.
 */
using System.Text;
using SelsaRen.Common.Db;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Documenter.Controls.Classes;
using SelsaRen.Common.Documenter.Properties;
using SelsaRen.Common.MsSQL.Db;
using SelsaRen.Common.SsisLoader;

namespace SelsaRen.Common.Documenter.Classes.Objects.SqlServer.Objects
{
    /// <summary>
    /// Represents collection of Smo.MailProfile objects 
    /// </summary>
    internal class MailProfileCollection : SqlServerLevelBaseCollection<MailProfile>
    {
        /// <summary>
        /// Both constants hold the same text: CollectionName feeds the page-name lookup, and
        /// NodeName labels the TOC node and index entry.
        /// </summary>
        public const string CollectionName = "Mail profiles", NodeName = "Mail profiles";
        /// <summary>
        /// Cached page name, filled on the first read of PageName.
        /// </summary>
        private string m_pageName;

        #region Class constructors

        public MailProfileCollection(SqlServerInstance server) : base(server) { }

        #endregion

        #region Public properties

        /// <summary>
        /// Lookup key, e.g. "SRV1.Mail profiles" for server "SRV1".
        /// </summary>
        public override string DictKey
        {
            get { return Server.ServerInfo.ServerName + ".Mail profiles"; }
        }

        public override string DocumentingString
        {
            get { return DocCommon.UpdateStrings(strings.DocumentingAvailabilityGroups); }
        }

        public override string PageName
        {
            get
            {
                // A null or empty cache makes the next read call GetObjectPageName again.
                if (string.IsNullOrEmpty(m_pageName))
                    m_pageName = Server.GetObjectPageName(DictKey, CollectionName);

                return m_pageName;
            }
        }

        public override string ReloadingString
        {
            get { return DocCommon.UpdateStrings(strings.ReloadingAvailabilityGroups); }
        }

        public override SqlVersion StartCompatibility
        {
            get { return SqlVersion.SqlAzureV12; }
        }

        public override ObjectType Type
        {
            get { return ObjectType.MailProfile; }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Returns indication if collection contains MailProfile by given
        /// <param name="sr">Instance of <see cref="MailProfile"/> to seek</param>
        /// </summary>
        public bool Contains(MailProfile sr)
        {
            // Linear scan that returns true on the first member whose Key equals sr.Key with ==.
            for (int i = 0; i < Count; i++)
                if (this[i].Key == sr.Key)
                    return true;

            return false;
        }

        /// <summary>
        /// Does nothing; Document writes the pages for this collection.
        /// </summary>
        public override void Documenting(DocOptions options, DocFiles files, StatusReporting status, ChmToc toc, ChmIndex index, Glossary glossary) { }

        /// <summary>
        /// Leaves both the selection and the collection unchanged.
        /// </summary>
        public override void ReloadList(MsSQLConnection db, SelectionCollection objects)
        {
            
        }

        /// <summary>
        /// Does nothing: the collection is neither cleared nor refilled, and no progress is
        /// reported.
        /// </summary>
        public override void ReloadMetadata(MsSQLConnection db, ObjectSelection objects, StatusReporting status)
        {
            
        }

        /// <summary>
        /// Writes the mail-profile list page and, through MailProfile.Document, the page of each
        /// profile under the new TOC node.
        /// </summary>
        internal void Document(DocFiles files, DocOptions docOptions, ChmTocNode serverObjectsNode, ChmIndex index,
            StringBuilder content, TopBottomContent tbc)
        {
            // make main file
            content = new StringBuilder(Templates.Instance["server_mail_profiles.htm"]);
            content.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            content.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));

            // toc and index updated
            ChmTocNode dsNode = new ChmTocNode(NodeName, string.Empty) { File = Url };
            index.AddElement(NodeName, dsNode.File);
            serverObjectsNode.AddChildNode(dsNode);

            StringBuilder list = new StringBuilder();
            int count = 0;

            // Every member gets a row and a page; no Analyzable filter is applied here.
            foreach (MailProfile ss in this)
            {
                StringBuilder row = new StringBuilder();
                row.Append("<TR>\n");
                // Raw name plus ".htm", the same name that MailProfile.Document writes to.
                string fname = ss.Name + ".htm";
                row.Append(HtmlHelper.TableCell(HtmlHelper.MakeHref(fname, ss.Name)));
                row.Append("</TR>\n");
                list.Append(row);

                // document object page
                ss.Document(files, docOptions, dsNode, index, content, tbc);

                count++;
            }

            // count == 0 picks which variant of the template's MAIL_PROFILES block is kept; here
            // count always equals the number of members.
            HtmlHelper.SelectBlock(content, "MAIL_PROFILES", count == 0);
            content.Replace("<!--MAIL_PROFILES_LIST-->", list.ToString());
            content.Replace("<!--TOTAL_ROWS-->", count.ToString());

            // make bottom links - for mail profiles main file
            tbc = new TopBottomContent(Server.ServerInfo.ServerName, Server.ServerInfo.ServerName,
                Server.GetObjectTypeString(Type), string.Empty, string.Empty);

            // write main file
            files.WriteResultFile(Path, content.ToString(), tbc);
        }

        #endregion
    }
}

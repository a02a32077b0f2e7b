/*
 * Lists all users of a site, loading them from site metadata in the constructor. Document writes a
 * summary page showing each user's linked name, site role, group count and last login. It also
 * documents each user beneath this collection's table-of-contents node while building the rows, so
 * per-user pages follow collection order.
 */
using System.Text;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Documenter.Properties;
using SelsaRen.Common.TableauLoader.DataModels;

namespace SelsaRen.Common.Documenter.Classes.Objects.TableauServer
{
    using View = SelsaRen.Common.TableauLoader.DataModels.View;
    using User = SelsaRen.Common.TableauLoader.DataModels.User;
    class TableauUserCollection : TableauBaseCollection<TableauUser>
    {
        public const string CollectionName = "Users";
        public const string NodeName = "Users";

        /// <summary>
        ///     Stores page name of the page containing all Users
        /// </summary>
        private string m_pageName;

        public TableauUserCollection(TableauSite site)
            : base(site)
        {
            // Loaded eagerly, so the collection is full as soon as it is constructed.
            ReloadMetadata();
        }

        public override string DictKey => Site.Name + ".Users";
        public override string DocumentingString => strings.TableauDocumentingUsers;
        /// <summary>
        /// The fixed collection name is the page title. DictKey, such as "Sales.Users", keeps each
        /// site's list page separate in the registry.
        /// </summary>
        public override string PageName
        {
            get
            {
                if (string.IsNullOrEmpty(m_pageName))
                {
                    m_pageName = Site.Server.GetObjectPageName(DictKey, CollectionName);
                };
                return m_pageName;
            }
        }
        public override TableauObjectType Type => TableauObjectType.User;

        public override void Document(
            DocFiles files,
            DocOptions docOptions,
            StatusReporting statusReporting,
            ChmTocNode parentNode,
            ChmIndex index)
        {
            // Partial progress is sized to Count because each user's Document advances it once.
            statusReporting.InitPartial(Count);
            statusReporting.NextOverall(DocumentingString);
            if (statusReporting.StopProcess)
            {
                throw new UserBrokenProcessException();
            }
            var content = new StringBuilder(Templates.Instance["tableau_users.htm"]);
            content.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            content.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));

            var curNode = new ChmTocNode(NodeName)
            {
                File = Url
            };
            index.AddElement(NodeName, curNode.File);
            parentNode.AddChildNode(curNode);

            var sb = new StringBuilder();
            var nCount = 0;
            // Each row links to the user's registered page name, and that user's own page is
            // written right after the row is built.
            foreach (TableauUser user in this)
            {
                var users = new StringBuilder();
                users.Append("<TR>\n");
                users.Append(HtmlHelper.TableCell(HtmlHelper.MakeHref(user.PageName, user.Name)));
                users.Append(HtmlHelper.TableCell(user.SiteRole));
                users.Append(HtmlHelper.TableCell(user.GroupCount));
                users.Append(HtmlHelper.TableCell(user.LastLogin));
                users.Append("</TR>\n");
                sb.Append(users);
                user.Document(files, docOptions, statusReporting, curNode, index);
                nCount++;
            }
            // The count tells the template whether to show its empty-list block. The total row
            // count is filled in from the same value.
            HtmlHelper.SelectBlock(content, "USERS", nCount == 0);
            content.Replace("<!--USERS_LIST-->", sb.ToString());
            content.Replace("<!--TOTAL_ROWS-->", nCount.ToString());

            var toptable =
                new TopBottomContent(Site.Server.ServerName, Site.Name,
                TableauObjectUtil.GetTableauObjectTypeString(TableauObjectType.User), string.Empty, string.Empty);
            files.WriteResultFile(Path, content.ToString(), toptable);
        }

        /// <summary>
        ///     Reloads Metadata
        /// </summary>
        public override void ReloadMetadata()
        {
            // Appends without clearing, adding a new wrapper for every user in the site metadata.
            foreach (User user in Site.Metadata.Users)
            {
                Add(new TableauUser(user, Site));
            }
        }
    }
}

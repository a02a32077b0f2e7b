/*
 * Documents one Tableau user as its own HTML page. The display name serves as the user's name and
 * as part of the key, and the page name comes once from the server's page-name registry. Document
 * fills a template with the user's properties and group memberships. It then adds a
 * table-of-contents node and index entry and writes the page to the user's path.
 */
using System.IO;
using System.Text;
using SelsaRen.Common.TableauLoader.DataModels;
using SelsaRen.Common.Documenter.Properties;

namespace SelsaRen.Common.Documenter.Classes.Objects.TableauServer
{
    using View = SelsaRen.Common.TableauLoader.DataModels.View;
    using User = SelsaRen.Common.TableauLoader.DataModels.User;
    using Table = SelsaRen.Common.TableauLoader.DataModels.Table;
    /// <summary>
    ///     User
    /// </summary>
    class TableauUser : TableauSiteObject<User>
    {
        public TableauUser(User meta, TableauSites site) : base(meta, site)
        {
            // Name comes from DisplayName, not Username, so page titles, nodes, index entries and
            // the key all use the display name.
            Name = meta.DisplayName;
        }

        /// <summary>
        /// Example: user "Ann Lee" on site "Sales" gets the key "Sales.Users.Ann Lee".
        /// </summary>
        public override string DictKey => Site.Name + ".Users." + Name;

        public string GroupCount => Metadata.GroupCount;
        public string LastLogin => Metadata.LastLogin;
        public override TableauObjectType ObjectType => TableauObjectType.User;
        /// <summary>
        /// Fetched from the server by DictKey on first access and cached in the inherited field, so
        /// later reads skip the lookup.
        /// </summary>
        public override string PageName
        {
            get
            {
                if (string.IsNullOrEmpty(m_pageName))
                {
                    m_pageName = Site.Server.GetObjectPageName(DictKey, Name);
                };
                return m_pageName;
            }
        }
        public string SiteRole => Metadata.SiteRole;
        public string Username => Metadata.Username;
        public override void Document(
            DocFiles files,
            Options.DocOptions docOptions,
            StatusReporting statusReporting,
            ChmTocNode parentNode,
            ChmIndex index)
        {
            // Advances per-item progress. A stop request ends the whole run through the exception,
            // not just this user.
            statusReporting.NextPartial(false, strings.TableauDocumentingUsers);
            if (statusReporting.StopProcess)
            {
                throw new UserBrokenProcessException();
            }
            var content = new StringBuilder(Templates.Instance["tableau_user.htm"]);
            content.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            content.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));
            content.Replace("<!--NAMEHEADER-->", Name);

            // The node points at the URL reference, while the page is written to the path
            // reference.
            var curNode = new ChmTocNode(Name)
            {
                File = GetRefer(true)
            };
            index.AddElement(Name, curNode.File);
            parentNode.AddChildNode(curNode);
            // Both helpers fill placeholders in the same template, so they must run before the
            // content is written out.
            DumpProperties(content);
            DumpGroups(content);
            var toptable = new TopBottomContent(Site.Server.ServerName, Site.Name,
                TableauObjectUtil.GetTableauObjectTypeString(TableauObjectType.User), string.Empty, string.Empty);
            files.WriteResultFile(Path, content.ToString(), toptable);
        }

        /// <summary>
        /// Builds one row of name and domain per group. With no groups, the count of 0 selects the
        /// template's empty block and TOTAL_GROUPS shows 0.
        /// </summary>
        private void DumpGroups(StringBuilder content)
        {
            var nCount = 0;
            var sb = new StringBuilder();
            foreach (Group group in Metadata.Groups)
            {
                var groups = new StringBuilder();
                groups.Append("<TR>\n");
                groups.Append(HtmlHelper.TableCell(group.Name));
                groups.Append(HtmlHelper.TableCell(group.Domain));
                groups.Append("</TR>\n");
                sb.Append(groups);
                nCount++;
            }

            HtmlHelper.SelectBlock(content, "GROUPS", nCount == 0);
            content.Replace("<!--GROUPS_LIST-->", sb.ToString());
            content.Replace("<!--TOTAL_GROUPS-->", nCount.ToString());
        }

        /// <summary>
        /// Fills PROPERTY_LIST with a fixed, ordered set of rows taken straight from the metadata.
        /// </summary>
        private void DumpProperties(StringBuilder content)
        {
            var sb = new StringBuilder();
            sb.Append(HtmlHelper.MakeRow("Last login", Metadata.LastLogin));
            sb.Append(HtmlHelper.MakeRow("User id", Metadata.Id));
            sb.Append(HtmlHelper.MakeRow("External authentication user id", Metadata.ExternalAuthUserId));
            sb.Append(HtmlHelper.MakeRow("User name", Metadata.Username));
            sb.Append(HtmlHelper.MakeRow("Display name", Metadata.DisplayName));
            sb.Append(HtmlHelper.MakeRow("Site role", Metadata.SiteRole));
            content.Replace("<!--PROPERTY_LIST-->", sb.ToString());
        }
    }
}

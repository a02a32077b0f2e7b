/*
 * Documents one Tableau group as its own HTML page. The page is built from the `tableau_group.htm`
 * template by replacing placeholder comments with the group's properties, users, and its project,
 * data source and workbook permissions. `Document` also adds the page to the table of contents
 * under the caller's node and to the index, then writes it at `Path`. The page name is requested
 * once from the server object by the group's dictionary key, then cached, so every link to the
 * group resolves to the same file.
 */
using System;
using System.Linq;
using System.Text;

using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Documenter.Properties;

using Tableau = SelsaRen.Common.TableauLoader.DataModels;

namespace SelsaRen.Common.Documenter.Classes.Objects.TableauServer
{
    /// <summary>
    /// Wraps the loader's `Group` model. Most displayed values are read straight from `Metadata`.
    /// </summary>
    class TableauGroup : TableauSiteObject<Tableau.Group>
    {
        public TableauGroup(Tableau.Group meta, TableauSites site)
            : base(meta, site)
        {
            // Copies the group name into `Name`, which feeds `DictKey`, the page name, the page
            // header and the TOC entry.
            this.Name = meta.Name;
        }

        public override string DictKey
        {
            // Gives a unique key per site and group, e.g. site "Sales" and group "Admins" give
            // "Sales.Groups.Admins". Two groups with the same name in one site would share a key
            // and therefore a page.
            get { return this.Site.Name + "." + "Groups" + "." + this.Name; }
        }

        public string Domain
        {
            get { return this.Metadata.Domain; }
        }

        public string GroupName
        {
            get { return this.Metadata.Name; }
        }

        public override TableauObjectType ObjectType
        {
            get { return TableauObjectType.Group; }
        }

        /// <summary>
        /// Asks the server for a page name only while the cached value is null or empty. Later
        /// reads return the same name, so the collection's link and this object's own page agree.
        /// </summary>
        public override string PageName
        {

            get
            {
                if (string.IsNullOrEmpty(this.m_pageName))
                {
                    this.m_pageName = Site.Server.GetObjectPageName(this.DictKey, Name);
                }
                return m_pageName;
            }

        }

        public string UserCount
        {
            get { return this.Metadata.UserCount; }
        }

        /// <summary>
        /// Expects the collection to have called `InitPartial` first, since each group advances
        /// partial progress by one step.
        /// </summary>
        public override void Document(DocFiles files, DocOptions docOptions, StatusReporting statusReporting, ChmTocNode parentNode, ChmIndex index)
        {
            // Advances progress before any work, so a stop request is honoured before this group's
            // file is written.
            statusReporting.NextPartial(false, strings.TableauDocumentingGroups);
            if (statusReporting.StopProcess)
            {
                // Thrown so the whole documenting run unwinds instead of continuing with the next
                // group.
                throw new UserBrokenProcessException();
            }

            // The template is copied into a builder, and each section below replaces its own
            // placeholders in place.
            StringBuilder content = new StringBuilder(Templates.Instance["tableau_group.htm"]);

            content.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            content.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));

            content.Replace("<!--NAMEHEADER-->", this.Name);

            #region TOC AND INDEX

            ChmTocNode tocNode = new ChmTocNode(this.Name, string.Empty);
            // Uses the URL form of the reference (`isUrl` true), so the TOC and index point at the
            // page that is written to `Path` at the end.
            tocNode.File = this.GetRefer(true);

            index.AddElement(this.Name, tocNode.File);
            // The node is attached under the collection's node, which places each group beneath
            // the "Groups" entry.
            parentNode.AddChildNode(tocNode);
            #endregion

            #region Properties
            // The section calls are independent of each other; each one touches only its own
            // placeholders.
            this.DumpProperties(content);
            #endregion

            #region Users
            this.DumpUsers(content);
            #endregion

            #region ProjectPermissions
            this.DumpProjectPermissions(content);
            #endregion ProjectPermissions

            #region DataSourcePermissions
            this.DumpDataSourcePermissions(content);
            #endregion

            #region WorkbookPermissions
            this.DumpWorkbookPermissions(content);
            #endregion

            // Header and footer show the server, the site and the type label "Group"; the last two
            // parts are left empty.
            var topBottom = new TopBottomContent(this.Site.Server.ServerName, this.Site.Name,
                                                 TableauObjectUtil.GetTableauObjectTypeString(
                                                     TableauObjectType.Group), string.Empty, string.Empty);
            files.WriteResultFile(this.Path, content.ToString(), topBottom);
        }

        /// <summary>
        /// Emits one row of seven cells per data source permission: the name, then the view, save,
        /// connect, download, delete and set-permissions values. `count == 0` is passed to
        /// `SelectBlock`, so an empty list picks the template's empty variant. The total is written
        /// as text, e.g. "0".
        /// </summary>
        private void DumpDataSourcePermissions(StringBuilder content)
        {
            var count = 0;
            var datasourcePermissionsSb = new StringBuilder();
            foreach (var datasourcePermission in this.Metadata.DataSourcePermissions)
            {
                var datasourcePermissionRow = new StringBuilder();

                datasourcePermissionRow.Append("<TR>\n");
                datasourcePermissionRow.Append(HtmlHelper.TableCell(datasourcePermission.Name));
                datasourcePermissionRow.Append(HtmlHelper.TableCell(datasourcePermission.View));
                datasourcePermissionRow.Append(HtmlHelper.TableCell(datasourcePermission.Save));
                datasourcePermissionRow.Append(HtmlHelper.TableCell(datasourcePermission.Connect));
                datasourcePermissionRow.Append(HtmlHelper.TableCell(datasourcePermission.Download));
                datasourcePermissionRow.Append(HtmlHelper.TableCell(datasourcePermission.Delete));
                datasourcePermissionRow.Append(HtmlHelper.TableCell(datasourcePermission.SetPermissions));
                datasourcePermissionRow.Append("</TR>\n");

                datasourcePermissionsSb.Append(datasourcePermissionRow);

                count++;
            }

            HtmlHelper.SelectBlock(content, "DATASOURCE_PERMISSIONS", (count == 0));
            content.Replace("<!--DATASOURCE_PERMISSIONS_LIST-->", datasourcePermissionsSb.ToString());
            content.Replace("<!--TOTAL_DATASOURCE_PERMISSIONS-->", count.ToString());
        }

        private void DumpProjectPermissions(StringBuilder content)
        {
            var count = 0;
            var projectPermissionsSb = new StringBuilder();
            // Project permissions get four cells per row: the name, then read, write and
            // project-leader.
            foreach (var projectPermission in this.Metadata.ProjectPermissions)
            {
                var projectPermissionRow = new StringBuilder();

                projectPermissionRow.Append("<TR>\n");
                projectPermissionRow.Append(HtmlHelper.TableCell(projectPermission.Name));
                projectPermissionRow.Append(HtmlHelper.TableCell(projectPermission.Read));
                projectPermissionRow.Append(HtmlHelper.TableCell(projectPermission.Write));
                projectPermissionRow.Append(HtmlHelper.TableCell(projectPermission.ProjectLeader));
                projectPermissionRow.Append("</TR>\n");

                projectPermissionsSb.Append(projectPermissionRow);

                count++;
            }

            HtmlHelper.SelectBlock(content, "PROJECT_PERMISSIONS", (count == 0));
            content.Replace("<!--PROJECT_PERMISSIONS_LIST-->", projectPermissionsSb.ToString());
            content.Replace("<!--TOTAL_PROJECT_PERMISSIONS-->", count.ToString());
        }

        /// <summary>
        /// Fills `PROPERTY_LIST` with five rows in a fixed order. The row labelled "Use capacity"
        /// shows `UserCapacity`.
        /// </summary>
        private void DumpProperties(StringBuilder content)
        {
            StringBuilder propertyStringBuilder = new StringBuilder();

            propertyStringBuilder.Append(HtmlHelper.MakeRow("Domain", this.Metadata.Domain, true));
            propertyStringBuilder.Append(HtmlHelper.MakeRow("Id", this.Metadata.Id, true));
            propertyStringBuilder.Append(HtmlHelper.MakeRow("Group name", this.Metadata.Name, true));
            propertyStringBuilder.Append(HtmlHelper.MakeRow("Use capacity", this.Metadata.UserCapacity, true));
            propertyStringBuilder.Append(HtmlHelper.MakeRow("User count", this.Metadata.UserCount, true));

            content.Replace("<!--PROPERTY_LIST-->", propertyStringBuilder.ToString());
        }

        /// <summary>
        /// Lists the group's members, one row each with user name, display name, site role and last
        /// login. The `USERS` block is selected by whether any member was found.
        /// </summary>
        private void DumpUsers(StringBuilder content)
        {
            int count = 0;

            StringBuilder usersRowStringBuilder = new StringBuilder();

            foreach (var dsp in this.Metadata.Users)
            {
                StringBuilder userRow = new StringBuilder();

                userRow.Append("<TR>\n");
                userRow.Append(HtmlHelper.TableCell(dsp.Username));
                userRow.Append(HtmlHelper.TableCell(dsp.DisplayName));
                userRow.Append(HtmlHelper.TableCell(dsp.SiteRole));
                userRow.Append(HtmlHelper.TableCell(dsp.LastLogin));
                userRow.Append("</TR>\n");

                usersRowStringBuilder.Append(userRow);
                count++;
            }

            HtmlHelper.SelectBlock(content, "USERS", (count == 0));
            content.Replace("<!--USERS_LIST-->", usersRowStringBuilder.ToString());
            content.Replace("<!--TOTAL_USERS-->", count.ToString());
        }

        /// <summary>
        /// Workbook permission rows carry thirteen cells: the name followed by twelve capability
        /// values, in the order shown. That order must match the column headers in the template.
        /// </summary>
        private void DumpWorkbookPermissions(StringBuilder content)
        {
            var count = 0;
            var workbookPermissionsSb = new StringBuilder();
            foreach (var workbookPermission in this.Metadata.WorkbookPermissions)
            {
                var workbookPermissionRow = new StringBuilder();

                workbookPermissionRow.Append("<TR>\n");
                workbookPermissionRow.Append(HtmlHelper.TableCell(workbookPermission.Name));
                workbookPermissionRow.Append(HtmlHelper.TableCell(workbookPermission.Read));
                workbookPermissionRow.Append(HtmlHelper.TableCell(workbookPermission.ExportImage));
                workbookPermissionRow.Append(HtmlHelper.TableCell(workbookPermission.SummaryData));
                workbookPermissionRow.Append(HtmlHelper.TableCell(workbookPermission.ViewComments));
                workbookPermissionRow.Append(HtmlHelper.TableCell(workbookPermission.AddComments));
                workbookPermissionRow.Append(HtmlHelper.TableCell(workbookPermission.Filter));
                workbookPermissionRow.Append(HtmlHelper.TableCell(workbookPermission.FullData));
                workbookPermissionRow.Append(HtmlHelper.TableCell(workbookPermission.ShareCustomized));
                workbookPermissionRow.Append(HtmlHelper.TableCell(workbookPermission.WebEdit));
                workbookPermissionRow.Append(HtmlHelper.TableCell(workbookPermission.Write));
                workbookPermissionRow.Append(HtmlHelper.TableCell(workbookPermission.Download));
                workbookPermissionRow.Append("</TR>\n");

                workbookPermissionsSb.Append(workbookPermissionRow);

                count++;
            }

            // The same three-step pattern as the other lists: choose the block by emptiness,
            // insert the rows, then write the count.
            HtmlHelper.SelectBlock(content, "WORKBOOK_PERMISSIONS", (count == 0));
            content.Replace("<!--WORKBOOK_PERMISSIONS_LIST-->", workbookPermissionsSb.ToString());
            content.Replace("<!--TOTAL_WORKBOOK_PERMISSIONS-->", count.ToString());
        }
    }
}

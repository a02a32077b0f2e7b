/*
 * Holds every group of one Tableau site and documents them together. Construction immediately
 * fills the collection from the site's loaded group metadata. `Document` writes a "Groups" list
 * page with one linked row per group, and documents each group in the same pass under the
 * collection's TOC node. It also sets up the partial progress range that the per-group calls step
 * through.
 */
using System.Text;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Documenter.Properties;
using Tableau = SelsaRen.Common.TableauLoader.DataModels;

namespace SelsaRen.Common.Documenter.Classes.Objects.TableauServer
{
    class TableauGroupCollection : TableauBaseCollection<TableauGroup>
    {
        /// <summary>
        /// `CollectionName` builds the dictionary key; `NodeName` is the TOC and index label and
        /// the page-name suffix.
        /// </summary>
        public const string CollectionName = "Groups";
        public const string NodeName = "Groups";

        /// <summary>
        /// Caches the page name handed out by the server, so the same file name is used on every
        /// read.
        /// </summary>
        private string m_pageName;

        public TableauGroupCollection(TableauSite site)
            : base(site)
        {
            this.ReloadMetadata();
        }

        public override string DictKey
        {
            get { return this.Site.Name + "." + TableauGroupCollection.CollectionName; }
        }

        public override string DocumentingString
        {
            get { return strings.TableauDocumentingGroups; }
        }

        public override string PageName
        {
            get
            {
                if (string.IsNullOrEmpty(this.m_pageName))
                {
                    // The server prefixes the name with a running id, e.g. with its counter at 3
                    // this yields "3.Groups.htm". The cache keeps that value stable.
                    this.m_pageName = Site.Server.GetObjectPageName(this.DictKey, TableauGroupCollection.NodeName);
                }
                return this.m_pageName;
            }
        }

        public override TableauObjectType Type
        {
            get { return TableauObjectType.Group; }
        }

        public override void Document(DocFiles files, DocOptions docOptions, StatusReporting statusReporting, ChmTocNode parentNode, ChmIndex index)
        {
            // Sets the partial range to the group count, because each `TableauGroup.Document` call
            // in the loop advances it once.
            statusReporting.InitPartial(this.Count);

            statusReporting.NextOverall(this.DocumentingString);
            if (statusReporting.StopProcess)
            {
                throw new UserBrokenProcessException();
            }

            StringBuilder content = new StringBuilder(Templates.Instance["tableau_groups.htm"]);

            content.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            content.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));

            #region TOC AND INDEX
            ChmTocNode tocNode = new ChmTocNode(TableauGroupCollection.NodeName, string.Empty);
            tocNode.File = this.Url;

            index.AddElement(TableauGroupCollection.NodeName, tocNode.File);
            parentNode.AddChildNode(tocNode);
            #endregion

            StringBuilder groupsStringBuilder = new StringBuilder();
            int count = 0;
            // Each row links to the group's `PageName`. The group is then documented straight
            // away, with `tocNode` as its parent, so its entry nests under "Groups".
            foreach (TableauGroup group in this)
            {
                StringBuilder groupRow = new StringBuilder();

                groupRow.Append("<TR>\n");

                groupRow.Append(HtmlHelper.TableCell(HtmlHelper.MakeHref(group.PageName, group.Name)));
                groupRow.Append(HtmlHelper.TableCell(group.Domain));
                groupRow.Append(HtmlHelper.TableCell(group.UserCount));

                groupRow.Append("</TR>\n");

                groupsStringBuilder.Append(groupRow);
                group.Document(files, docOptions, statusReporting, tocNode, index);
                count++;
            }

            // An empty site still gets a page, with the template's empty block selected and a
            // total of "0".
            HtmlHelper.SelectBlock(content, "GROUPS", (count == 0));
            content.Replace("<!--GROUPS_LIST-->", groupsStringBuilder.ToString());
            content.Replace("<!--TOTAL_ROWS-->", count.ToString());

            var topBottom = new TopBottomContent(this.Site.Server.ServerName, this.Site.Name,
                                                 TableauObjectUtil.GetTableauObjectTypeString(
                                                     TableauObjectType.Group), string.Empty, string.Empty);
            files.WriteResultFile(this.Path, content.ToString(), topBottom);
        }

        /// <summary>
        /// Appends one `TableauGroup` per metadata entry; items already in the collection are kept,
        /// not cleared.
        /// </summary>
        public override void ReloadMetadata()
        {
            foreach (var metadata in Site.Metadata.Groups)
            {
                this.Add(new TableauGroup(metadata, this.Site));
            }
        }
    }
}

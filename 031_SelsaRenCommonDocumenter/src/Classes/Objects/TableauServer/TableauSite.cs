/*
 * Documents one Tableau site and drives the documentation of everything in it. The constructor
 * creates five object collections (projects, users, groups, schedules and subscriptions), keyed by
 * TableauObjectType and each built against this site. Document checks for cancel and adds the
 * site's tree node. It then fills tableau_site.htm with site details and an object index of links
 * and counts, and documents each collection that the options enable, handing down the site node so
 * their entries nest under it. The site page itself is written last.
 */
using System.Globalization;
using System.Text;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Documenter.Properties;
using SelsaRen.Common.TableauLoader.DataModels;

namespace SelsaRen.Common.Documenter.Classes.Objects.TableauServer
{
    public class TableauSite : TableauSites
    {
        public TableauSite(TableauLoader.DataModels.Site siteMetadata, TableauInstance server) : base(siteMetadata,
            server)
        {
            // The collections are built here, so counts and page names exist before Document runs;
            // the schedule collection, for example, fills itself from Site.Metadata.Schedules in
            // its own constructor.
            m_objectCollections.Add(TableauObjectType.Project, new TableauProjectCollection(this));
            m_objectCollections.Add(TableauObjectType.User, new TableauUserCollection(this));
            m_objectCollections.Add(TableauObjectType.Group, new TableauGroupCollection(this));
            m_objectCollections.Add(TableauObjectType.Schedule, new TableauScheduleCollection(this));
            m_objectCollections.Add(TableauObjectType.Subscription, new TableauSubscriptionCollection(this));
        }

        /// <summary>
        /// These counts read the collections by type key and reflect what was loaded, whatever the
        /// documentation options say.
        /// </summary>
        private int TotalGroups => SiteObjects[TableauObjectType.Group].Count;

        private int TotalProjects => SiteObjects[TableauObjectType.Project].Count;

        private int TotalSchedules => SiteObjects[TableauObjectType.Schedule].Count;

        private int TotalSubscriptions => SiteObjects[TableauObjectType.Subscription].Count;

        private int TotalUsers => SiteObjects[TableauObjectType.User].Count;

        /// <summary>
        ///     Documents this Tableau Site
        /// </summary>
        /// <param name="files">The collection of document content used by the documenter</param>
        /// <param name="docOptions">Options based on user selections in the UI</param>
        /// <param name="statusReporting">
        ///     If the caller asked for status reporting
        ///     gets the status reporting object that holds all the startus reporting data
        /// </param>
        /// <param name="parentNode">The parent node in the XML data tree</param>
        /// <param name="index">The index listing the HTML document pages from the HTMLHelp file</param>
        public override void Document(DocFiles files, DocOptions docOptions, StatusReporting statusReporting,
            ChmTocNode parentNode, ChmIndex index)
        {
            //this is just information how much data has been processed on the current level(server)
            statusReporting.NextPartial(false, strings.TableauDocumentingSite);

            // Checked before any output, so a cancel leaves no page or tree node for this site.
            if (statusReporting.StopProcess)
            {
                throw new UserBrokenProcessException();
            }

            // Unlike child objects, the site node gets no index.AddElement entry; only the table
            // of contents links to it.
            ChmTocNode node = new ChmTocNode(Name, string.Empty);
            node.File = Url;
            parentNode.AddChildNode(node);

            StringBuilder content = new StringBuilder(Templates.Instance["tableau_site.htm"]);
            // <!--IMAGE_DIR--> does not match inside <!--IMAGE_DIR_32--> because of the closing
            // marker, so these two replacements can run in either order.
            content.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));
            content.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            content.Replace("<!--SITENAME-->", Name);

            HtmlHelper.PrepareMainExtPropertyString(content, SiteUrl, files, true);

            DumpSiteDetails(content);

            //fill the object index section
            DumpObjectIndex(content);

            // Each flag decides only whether a collection documents its own pages; the object
            // index filled above does not look at these flags.
            TableauOptions tableauOptions = docOptions.TableauOptions;

            if (tableauOptions.Projects)
            {
                // Passing node rather than parentNode makes each collection's tree entry a child
                // of this site.
                SiteObjects[TableauObjectType.Project].Document(files, docOptions, statusReporting, node, index);
            }

            if (tableauOptions.Users)
            {
                SiteObjects[TableauObjectType.User].Document(files, docOptions, statusReporting, node, index);
            }

            if (tableauOptions.Groups)
            {
                SiteObjects[TableauObjectType.Group].Document(files, docOptions, statusReporting, node, index);
            }

            if (tableauOptions.Schedules)
            {
                SiteObjects[TableauObjectType.Schedule].Document(files, docOptions, statusReporting, node, index);
            }

            if (tableauOptions.Subscriptions)
            {
                SiteObjects[TableauObjectType.Subscription].Document(files, docOptions, statusReporting, node, index);
            }

            // The object type text is empty here, while the pages of child objects pass their type
            // string.
            TopBottomContent topBottomContent = new TopBottomContent(Server.ServerName, Name, string.Empty, string.Empty,
                string.Empty);
            // The site page is written after all child collections, so a cancel thrown while
            // documenting a child leaves this page unwritten.
            files.WriteResultFile(Path, content.ToString(), topBottomContent);
        }

        /// <summary>
        /// Each placeholder pair gets a collection's page name as the link target and its item
        /// count; for a site with 3 projects, &lt;!--TOTAL_PROJECTS--&gt; becomes 3.
        /// </summary>
        private void DumpObjectIndex(StringBuilder content)
        {
            content.Replace("<!--HREF_PROJECTS-->", SiteObjects[TableauObjectType.Project].PageName);
            content.Replace("<!--TOTAL_PROJECTS-->", TotalProjects.ToString());
            content.Replace("<!--HREF_USERS-->", SiteObjects[TableauObjectType.User].PageName);
            content.Replace("<!--TOTAL_USERS-->", TotalUsers.ToString());
            content.Replace("<!--HREF_GROUPS-->", SiteObjects[TableauObjectType.Group].PageName);
            content.Replace("<!--TOTAL_GROUPS-->", TotalGroups.ToString());
            content.Replace("<!--HREF_SCHEDULES-->", SiteObjects[TableauObjectType.Schedule].PageName);
            content.Replace("<!--TOTAL_SCHEDULES-->", TotalSchedules.ToString());
            content.Replace("<!--HREF_SUBSCRIPTIONS-->", SiteObjects[TableauObjectType.Subscription].PageName);
            content.Replace("<!--TOTAL_SUBSCRIPTIONS-->", TotalSubscriptions.ToString());
        }

        /// <summary>
        /// Site properties go out in this fixed order; only Name passes through ToString with the
        /// current culture, and the other values are given to MakeRow as they are.
        /// </summary>
        private void DumpSiteDetails(StringBuilder content)
        {
            StringBuilder siteDetails = new StringBuilder();

            siteDetails.Append(HtmlHelper.MakeRow("Admin mode", Metadata.AdminMode, true));
            siteDetails.Append(HtmlHelper.MakeRow("Site id", Metadata.Id, true));
            siteDetails.Append(HtmlHelper.MakeRow("Site name", Metadata.Name.ToString(CultureInfo.CurrentCulture), true));
            siteDetails.Append(HtmlHelper.MakeRow("State", Metadata.State, true));
            siteDetails.Append(HtmlHelper.MakeRow("User quota", Metadata.UserQuota, true));
            siteDetails.Append(HtmlHelper.MakeRow("Storage quota", Metadata.StorageQuota, true));
            siteDetails.Append(HtmlHelper.MakeRow("Disable subscription", Metadata.DisableSubscriptioins, true));
            siteDetails.Append(HtmlHelper.MakeRow("Revision history", Metadata.RevisionHistoryEnabled, true));
            siteDetails.Append(HtmlHelper.MakeRow("Revision limit", Metadata.RevisionLimit, true));
            siteDetails.Append(HtmlHelper.MakeRow("Number of users", Metadata.NumUsers, true));
            siteDetails.Append(HtmlHelper.MakeRow("Used storage", Metadata.UsedStorage, true));

            content.Replace("<!--SITEDETAILS-->", siteDetails.ToString());
        }
    }
}

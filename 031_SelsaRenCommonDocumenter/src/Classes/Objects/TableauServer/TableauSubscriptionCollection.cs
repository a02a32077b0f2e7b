/*
 * Lists all subscriptions of a site, loading them from the site metadata when constructed.
 * Document writes one summary page with a row per subscription linking to that subscription's
 * page. It also documents each subscription beneath the collection's table-of-contents node as it
 * goes, so progress and output follow collection order.
 */
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Documenter.Properties;
using SelsaRen.Common.TableauLoader.DataModels;
using System.Text;

namespace SelsaRen.Common.Documenter.Classes.Objects.TableauServer
{
    class TableauSubscriptionCollection : TableauBaseCollection<TableauSubscription>
    {
        public const string CollectionName = "Subscriptions";
        public const string NodeName = "Subscriptions";

        /// <summary>
        ///    Stores page name of the page containing all subscriptions
        /// </summary>
        private string m_pageName;

        public TableauSubscriptionCollection(TableauSite site)
            : base(site)
        {
            // Loaded eagerly, so the collection is full as soon as it is constructed.
            ReloadMetadata();
        }

        public override string DictKey => Site.Name + ".Subscriptions";
        public override string DocumentingString =>
            strings.TableauDocumentingSubscriptions;
        /// <summary>
        /// The fixed collection name is the page title. DictKey, such as "Sales.Subscriptions",
        /// keeps each site's list page separate in the registry.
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
        public override TableauObjectType Type => TableauObjectType.Subscription;

        public override void Document(
            DocFiles files,
            DocOptions docOptions,
            StatusReporting statusReporting,
            ChmTocNode parentNode,
            ChmIndex index)
        {
            // Partial progress is sized to Count because each subscription's Document advances it
            // once.
            statusReporting.InitPartial(Count);
            statusReporting.NextOverall(DocumentingString);
            if (statusReporting.StopProcess)
            {
                throw new UserBrokenProcessException();
            }
            var content = new StringBuilder(Templates.Instance["tableau_subscriptions.htm"]);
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
            // Each row links to the subscription's registered page name, and the child page is
            // written right after its row is built.
            foreach (TableauSubscription subscription in this)
            {
                var subs = new StringBuilder();
                subs.Append("<TR>\n");
                subs.Append(HtmlHelper.TableCell(HtmlHelper.MakeHref(subscription.PageName, subscription.Name)));
                subs.Append(HtmlHelper.TableCell(subscription.ContentName));
                subs.Append(HtmlHelper.TableCell(subscription.ContentId));
                subs.Append("</TR>\n");
                sb.Append(subs);
                subscription.Document(files, docOptions, statusReporting, curNode, index);
                nCount++;
            }
            // The count tells the template whether to show its empty-list block. This runs before
            // the list text is inserted.
            HtmlHelper.SelectBlock(content, "SUBSCRIPTIONS", nCount == 0);
            content.Replace("<!--SUBSCRIPTIONS_LIST-->", sb.ToString());
            content.Replace("<!--TOTAL_ROWS-->", nCount.ToString());

            var toptable =
                new TopBottomContent(Site.Server.ServerName, Site.Name,
                TableauObjectUtil.GetTableauObjectTypeString(TableauObjectType.Subscription), string.Empty, string.Empty);
            files.WriteResultFile(Path, content.ToString(), toptable);
        }

        /// <summary>
        ///     Reloads Metadata
        /// </summary>
        public override void ReloadMetadata()
        {
            // Appends without clearing, adding a new wrapper for every subscription in the site
            // metadata.
            foreach (Subscription subscription in Site.Metadata.Subscriptions)
            {
                Add(new TableauSubscription(subscription, Site));
            }
        }
    }
}

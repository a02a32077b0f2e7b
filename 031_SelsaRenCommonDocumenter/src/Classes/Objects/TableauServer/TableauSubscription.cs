/*
 * Documents one Tableau subscription as its own HTML page. Its name is the subscription subject,
 * and its page name is fetched once from the server's page-name registry and cached. Document
 * fills a template with the subscription's properties, adds a table-of-contents node and an index
 * entry pointing at its URL, then writes the page to its path.
 */
using System;
using System.IO;
using System.Text;
using SelsaRen.Common.TableauLoader.DataModels;
using SelsaRen.Common.Documenter.Properties;

namespace SelsaRen.Common.Documenter.Classes.Objects.TableauServer
{
    class TableauSubscription : TableauSiteObject<Subscription>
    {
        public TableauSubscription(Subscription meta, TableauSites site) : base(meta, site)
        {
            // The subject, not the id, becomes the display name used for the title, the node and
            // the index entry.
            Name = meta.Subject;
        }

        public string ContentId => Metadata.ContentId;
        public string ContentName => Metadata.ContentName;
        /// <summary>
        /// Built from the subscription id, so each subscription in one site has its own key even
        /// when subjects repeat.
        /// </summary>
        public override string DictKey => Site.Name + ".Subscriptions." + Metadata.Id;
        public override TableauObjectType ObjectType => TableauObjectType.Subscription;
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
        public string Subject => Metadata.Subject;
        public override void Document(
            DocFiles files,
            Options.DocOptions docOptions,
            StatusReporting statusReporting,
            ChmTocNode parentNode,
            ChmIndex index)
        {
            // Advances per-item progress before any work. A stop request aborts the whole run
            // through the exception rather than skipping just this item.
            statusReporting.NextPartial(false, strings.TableauDocumentingSubscription);
            if (statusReporting.StopProcess)
            {
                throw new UserBrokenProcessException();
            }
            // Placeholders are replaced on a copy of the template. StringBuilder.Replace leaves
            // the text unchanged where a placeholder is absent.
            var content = new StringBuilder(Templates.Instance["tableau_subscription.htm"]);
            content.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            content.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));
            content.Replace("<!--NAMEHEADER-->", Name);


            // The node links to the URL form of the reference, while the file itself is written to
            // the path form.
            var curNode = new ChmTocNode(Name)
            {
                File = Url
            };
            index.AddElement(Name, curNode.File);
            parentNode.AddChildNode(curNode);
            DumpSubscriptionProperties(content);

            // Header and footer carry the server name, the site name and the subscription type
            // label, with the last two fields empty.
            var toptable = new TopBottomContent(Site.Server.ServerName, Site.Name,
                TableauObjectUtil.GetTableauObjectTypeString(TableauObjectType.Subscription), string.Empty, string.Empty);
            files.WriteResultFile(Path, content.ToString(), toptable);
        }
        /// <summary>
        /// Writes one row per metadata field, in a fixed order, into the PROPERTY_LIST placeholder.
        /// </summary>
        private void DumpSubscriptionProperties(StringBuilder content)
        {
            var sb = new StringBuilder();
            sb.Append(HtmlHelper.MakeRow("Id", Metadata.Id));
            sb.Append(HtmlHelper.MakeRow("Content name", Metadata.ContentName));
            sb.Append(HtmlHelper.MakeRow("Subject", Metadata.Subject));
            sb.Append(HtmlHelper.MakeRow("Content id", Metadata.ContentId));
            sb.Append(HtmlHelper.MakeRow("Content type", Metadata.ContentType));
            sb.Append(HtmlHelper.MakeRow("Schedule id", Metadata.ScheduleId));
            sb.Append(HtmlHelper.MakeRow("Schedule last update", Metadata.ScheduleLastUpdate));
            sb.Append(HtmlHelper.MakeRow("Schedule name", Metadata.ScheduleName));
            sb.Append(HtmlHelper.MakeRow("Schedule next update", Metadata.ScheduleNextUpdate));
            sb.Append(HtmlHelper.MakeRow("User display name", Metadata.UserDisplayName));
            sb.Append(HtmlHelper.MakeRow("User id", Metadata.UserId));
            sb.Append(HtmlHelper.MakeRow("User name", Metadata.UserName));
            content.Replace("<!--PROPERTY_LIST-->", sb.ToString());
        }
    }
}

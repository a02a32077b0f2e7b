using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Documenter.Properties;
using SelsaRen.Common.TableauLoader.DataModels;

namespace SelsaRen.Common.Documenter.Classes.Objects.TableauServer
{
    /// <summary>
    /// Holds the site's schedules and writes the list page linking to each one.
    /// </summary>
    internal class TableauScheduleCollection : TableauBaseCollection<TableauSchedule>
    {
        public const string CollectionName = "Schedules";
        public const string NodeName = "Schedules";

        private string m_pageName;

        public TableauScheduleCollection(TableauSite site) : base(site)
        {
            // Items are loaded in the constructor from the site metadata.
            ReloadMetadata();
        }

        /// <summary>
        ///     Dictionary key
        /// </summary>
        public override string DictKey => Site.Name + ".Schedules";

        public override string DocumentingString => strings.TableauDocumentingSchedules;

        /// <summary>
        ///     Page name
        /// </summary>
        public override string PageName
        {
            get
            {
                // The page name is cached the first time it is read, with the same empty-string
                // retry as the schedule.
                if (string.IsNullOrEmpty(m_pageName))
                {
                    m_pageName = Site.Server.GetObjectPageName(DictKey, CollectionName);
                }

                return m_pageName;
            }
        }

        /// <summary>
        ///     Type
        /// </summary>
        public override TableauObjectType Type => TableauObjectType.Schedule;

        /// <summary>
        ///     Documents the schedules of the site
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
            // Sets the partial total to the number of schedules, and each schedule's Document
            // advances it by one.
            statusReporting.InitPartial(Count);
            statusReporting.NextOverall(DocumentingString);

            if (statusReporting.StopProcess)
            {
                throw new UserBrokenProcessException();
            }

            StringBuilder content = new StringBuilder(Templates.Instance["tableau_schedules.htm"]);

            //fill the template with image directory names
            content.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            content.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));

            //add this node to the tree
            ChmTocNode node = new ChmTocNode(NodeName, string.Empty);
            // Url already strips special characters through the base class.
            node.File = Url;
            index.AddElement(NodeName, node.File);
            parentNode.AddChildNode(node);

            StringBuilder lists = new StringBuilder();
            int scheduleCount = 0;

            foreach (TableauSchedule schedule in this)
            {
                StringBuilder row = new StringBuilder();

                row.Append("<TR>\n");
                row.Append(
                    HtmlHelper.TableCell(HtmlHelper.MakeHref(RemoveSpecialCharacters(schedule.PageName), schedule.Name)));
                row.Append(HtmlHelper.TableCell(schedule.Frequency));
                row.Append(HtmlHelper.TableCell(schedule.Id));
                row.Append("</TR>\n");
                lists.Append(row);

                // Each schedule is documented inside the loop, so cancelling stops before the list
                // page is written.
                schedule.Document(files, docOptions, statusReporting, node, index);
                scheduleCount++;
            }

            // The empty flag selects the block to show when there are no schedules.
            HtmlHelper.SelectBlock(content, "SCHEDULES", scheduleCount == 0);

            content.Replace("<!--SCHEDULES_LIST-->", lists.ToString());
            content.Replace("<!--TOTAL_ROWS-->", scheduleCount.ToString());

            TopBottomContent topBottomContent = new TopBottomContent(Site.Server.ServerName, Site.Name,
                TableauObjectUtil.GetTableauObjectTypeString(TableauObjectType.Schedule), string.Empty, string.Empty);
            files.WriteResultFile(Path, content.ToString(), topBottomContent);
        }

        /// <summary>
        ///     Reload the stored items in these collections if there is info that they changed on the server
        /// </summary>
        public override void ReloadMetadata()
        {
            // Appends without clearing, so calling this again duplicates every schedule.
            foreach (Schedule scheduleMetadata in Site.Metadata.Schedules)
            {
                Add(new TableauSchedule(scheduleMetadata, Site));
            }
        }

        public static string RemoveSpecialCharacters(string str)
        {
            // Keeps only ASCII letters, digits, underscore, dot and space. For example, "Daily #1
            // (UTC)" becomes "Daily 1 UTC". A null argument throws.
            return Regex.Replace(str, "[^a-zA-Z0-9_. ]+", "", RegexOptions.Compiled);
        }
    }
}

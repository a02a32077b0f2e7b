/*
 * Builds the HTML page for one Tableau schedule. Document fills the tableau_schedule.htm template
 * with image folders, the schedule name and a property table read from the Schedule metadata. It
 * then adds a table-of-contents node and an index entry, and writes the page under Path. The page
 * name is computed once from DictKey and cached, so the node link and the written file use the
 * same name.
 */
using System.Text;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Documenter.Properties;
using SelsaRen.Common.TableauLoader.DataModels;


namespace SelsaRen.Common.Documenter.Classes.Objects.TableauServer
{
    internal class TableauSchedule : TableauSiteObject<Schedule>
    {
        /// <summary>
        /// Metadata and Site are stored by the generic base; the constructor only sets Name, which
        /// DictKey and PageName both build on.
        /// </summary>
        public TableauSchedule(Schedule meta, TableauSites site) : base(meta, site)
        {
            Name = meta.Name;
        }

        /// <summary>
        /// For a site named Site1 and a schedule named Nightly the key is Site1.Schedules.Nightly,
        /// so two schedules with the same name on one site produce the same key.
        /// </summary>
        public override string DictKey => Site.Name + ".Schedules." + Name;

        public string Frequency => Metadata.Frequency;

        public string Id => Metadata.Id;

        public override TableauObjectType ObjectType => TableauObjectType.Schedule;

        public override string PageName
        {
            get
            {
                // m_pageName is the base class field; the first read asks the server object for a
                // page name and later reads reuse it.
                if (string.IsNullOrEmpty(m_pageName))
                {
                    m_pageName = Site.Server.GetObjectPageName(DictKey, Name);
                }

                return m_pageName;
            }
        }


        public string ScheduleName => Metadata.Name;

        public override void Document(DocFiles files, DocOptions docOptions, StatusReporting statusReporting,
            ChmTocNode parentNode, ChmIndex index)
        {
            statusReporting.NextPartial(false, strings.TableauDocumentingSchedule);
            // Checked right after the progress step, so a cancel aborts before any page for this
            // schedule is written.
            if (statusReporting.StopProcess)
            {
                throw new UserBrokenProcessException();
            }

            //Replace common stuff
            StringBuilder content = new StringBuilder(Templates.Instance["tableau_schedule.htm"]);

            //fill the template with image directory names
            content.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            content.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));
            //fill the template file with a name of the schedule
            content.Replace("<!--NAMEHEADER-->", Name);

            //add this node to the tree
            ChmTocNode node = new ChmTocNode(Name, string.Empty);
            // GetRefer(true) builds the link form with the URL separator, while Path, used when
            // writing, is the file form of the same reference.
            node.File = GetRefer(true);
            index.AddElement(Name, node.File);
            parentNode.AddChildNode(node);

            DumpScheduleProperties(content);

            TopBottomContent topBottomContent = new TopBottomContent(Site.Server.ServerName, Site.Name,
                TableauObjectUtil.GetTableauObjectTypeString(TableauObjectType.Schedule), string.Empty, string.Empty);
            files.WriteResultFile(Path, content.ToString(), topBottomContent);
        }

        /// <summary>
        /// Rows appear in this fixed order, and each value is passed to MakeRow exactly as the
        /// metadata holds it.
        /// </summary>
        private void DumpScheduleProperties(StringBuilder content)
        {
            StringBuilder propertyList = new StringBuilder();
            propertyList.Append(HtmlHelper.MakeRow("Schedule name", Metadata.Name, true));
            propertyList.Append(HtmlHelper.MakeRow("Schedule id", Metadata.Id, true));
            propertyList.Append(HtmlHelper.MakeRow("State", Metadata.State, true));
            propertyList.Append(HtmlHelper.MakeRow("Task type", Metadata.Type, true));
            propertyList.Append(HtmlHelper.MakeRow("Priority", Metadata.Priority, true));
            propertyList.Append(HtmlHelper.MakeRow("Frequency", Metadata.Frequency, true));
            propertyList.Append(HtmlHelper.MakeRow("Date created", Metadata.CreatedAt, true));
            propertyList.Append(HtmlHelper.MakeRow("Last update", Metadata.UpdatedAt, true));
            propertyList.Append(HtmlHelper.MakeRow("Next run", Metadata.NextRunAt, true));

            content.Replace("<!--PROPERTY_LIST-->", propertyList.ToString());
        }
    }
}

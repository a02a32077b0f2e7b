/*
 * Renders one event notification as an HTML page. The constructor registers the option list for
 * this object type once per DictKey, built from the database's event notification options;
 * IsChecked later reads those options back by the option's enum name. Documenting fills the
 * EventNotification.htm template, adds index entries, and builds the property rows and the
 * numbered event-type rows. It chooses object-level or sub-object extended properties depending on
 * whether the notification has a parent, hides blocks according to the options and writes the
 * result file.
 */
using System;
using System.Text;
using SelsaRen.Common.Documenter.Classes.DbSnapshots;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Documenter.Properties;
using SelsaRen.Common.Scripting;
using System.Collections.Generic;
using System.Globalization;

namespace SelsaRen.Common.Documenter.Classes.Objects
{
    public class EventNotification : SqlDatabaseObject
    {
        #region Constructors
        public EventNotification(BaseDocDatabase database, Scripting.SqlObject obj) : base(database, obj)
        {
            // Only the first construction for a given DictKey builds the list; later instances
            // with the same key keep the entry that already exists.
            if (!DbObjectOptionCollection.Contains(DictKey))
            {
                var options = new List<DbObjectOption>();
                DumpEventNotificationOptions evOpts = m_database.CommonOptions.DbOptions.EventNotificationOptions;
                // Walks every EventNotificationOptionTypes value. Only ExtendedProperties and
                // Properties become options, each taking its checked state from the database
                // options.
                foreach (EventNotificationOptionTypes value in Enum.GetValues(typeof(EventNotificationOptionTypes)))
                {
                    var option = new DbObjectOption
                    {
                        Name = value.ToString(),
                        Checked = true
                    };

                    switch (value)
                    {
                        case EventNotificationOptionTypes.ExtendedProperties:
                            option.Checked = evOpts.ExtendedProperties;
                            option.Display = GuiStrings.ExtendedProperties;
                            break;
                        case EventNotificationOptionTypes.Properties:
                            option.Checked = evOpts.Properties;
                            option.Display = GuiStrings.Properties;
                            break;
                        // Any other enum value yields no option, and the null check below drops
                        // it.
                        default:
                            option = null;
                            break;
                    }
                    if (null != option)
                    {
                        options.Add(option);
                    }
                }
                DbObjectOptionCollection.Add(DictKey, options);
            }
        }
        #endregion

        #region Properties
        public override PermissionObjectSet PermissionSet
        {
            get
            {
                // No permission set is reported for event notifications.
                return null;
            }
        }
        #endregion

        #region Private methods
        /// <summary>
        /// The lookup key is the enum value's name, which matches the Name given to each option in
        /// the constructor.
        /// </summary>
        private bool IsChecked(EventNotificationOptionTypes option)
        {
            return DbObjectOptionCollection.IsChecked(DictKey, option.ToString());
        }
        #endregion

        #region Public methods
        public override void Documenting(DocOptions options, DocFiles files, ChmIndex index, Glossary glossary)
        {
            // The owner is cleared before the name placeholders below are filled in.
            SqlObject.Owner = null;

            // Obj is read as a Sql2005EventNotification; its parent, principal, service, broker
            // instance and event types supply the page content.
            var en = (Obj as Sql2005EventNotification);
            var document = new StringBuilder(Templates.Instance["EventNotification.htm"]);

            document.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(options));
            document.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(options));
            document.Replace("<!--NAME-->", ObjectName(Name, options.DbOptions.OptionalItems.ShowDefaultOwner));
            document.Replace("<!--NAMEHEADER-->", GetObjectNameForHeader(options.DbOptions.OptionalItems.ShowDefaultOwner));
            string url = Url;
            string fileName = Path;
            string extendbody;
            // A notification with no parent takes object-level extended properties, gated by its
            // option. One with a parent is treated as an "event notification" sub-object. The same
            // split is made again for the extended-properties table further down.
            if (null == en.Parent)
            {
                extendbody = GetExtPropSqlObject(options.DbOptions.ExtPropName, IsChecked(EventNotificationOptionTypes.ExtendedProperties));
            }
            else
            {
                extendbody = GetExtPropSqlSubObject(options.DbOptions.ExtPropName, "event notification", en.Name);
            }

            HtmlHelper.PrepareMainExtPropertyString(document, extendbody, files, true);
            // The child entries added below are index anchors into this page. The properties
            // anchor follows the same check that later shows or hides the properties block, and
            // the ddl anchor follows the same Ddl option.
            index.AddElement(Name + " event notification", url);
            index.AddStartChild();
            if (IsChecked(EventNotificationOptionTypes.Properties))
            {
                index.AddElement("properties", url + "#properties");
            }
            if (options.DbOptions.PerformanceIntensive.Dependencies)
            {
                index.AddElement("dependencies", url + "#dependencies");
            }
            if (options.DbOptions.PerformanceIntensive.Ddl)
            {
                index.AddElement("ddl", url + "#ddl");
            }
            index.AddLastChild();

            var propertiesRows = new StringBuilder();
            propertiesRows.Append(HtmlHelper.MakeRow(new[] { "&nbsp;Name&nbsp;", Name }));
            // The owner row is added only when an owning principal is present, and it links to
            // that principal.
            if (null != en.OwningPrincipal)
            {
                propertiesRows.Append(HtmlHelper.MakeRow(new[] { "&nbsp;Owner&nbsp;", 
                    HtmlHelper.MakeObjectHrefByScriptingObject(en.OwningPrincipal, m_database, options.DbOptions.OptionalItems.ShowDefaultOwner)}));
            }
            propertiesRows.Append(HtmlHelper.MakeRow(new[] { "&nbsp;Creation&nbsp;date&nbsp;", DocAppOptions.Instance.FormatDate(en.CreateDate) }));
            propertiesRows.Append(HtmlHelper.MakeRow(new[] { "&nbsp;Service&nbsp;", en.ServiceName }));
            propertiesRows.Append(HtmlHelper.MakeRow(new[] { "&nbsp;Broker&nbsp;instance&nbsp;", en.BrokerInstance }));
            propertiesRows.Append(HtmlHelper.MakeBoolRow2Left("FAN_IN", en.IsFanIn, true));
            propertiesRows.Append(HtmlHelper.MakeRow(new[] { "&nbsp;ID&nbsp;", en.Id.ToString(CultureInfo.CurrentCulture) }));
            document.Replace("<!--PROPERTIESDATA-->", propertiesRows.ToString());

            var eventTypesRows = new StringBuilder();
            // Event types are numbered from 1, so two types produce rows numbered "1" and "2".
            int index1 = 1;
            foreach (Sql2005EventType eventType in en.EventTypes)
            {
                eventTypesRows.Append(HtmlHelper.MakeRow(new[] { index1.ToString(CultureInfo.CurrentCulture), eventType.Name }));
                index1++;
            }
            document.Replace("<!--EVENTTYPES-->", eventTypesRows.ToString());
            // The empty state is passed to SelectBlock here. Hiding the block is decided
            // separately at the end and also depends on ShowEmptySections.
            HtmlHelper.SelectBlock(document, "EVENTTYPES", eventTypesRows.Length == 0);

            // dependencies
            string dependencies = GetDependencies(files);
            document.Replace("<!--DEPENDENCIES-->", dependencies);

            if (null == en.Parent)
            {
                ReplaceExtTemplate(document, options, files);
            }
            else
            {
                HtmlHelper.ReplaceExtTemplate(document,
                    HtmlHelper.MakeExtPropTableRows(GetExtendedPropertiesSqlSubObject("event notification", Name)),
                    options, files);
            }

            // The DDL is generated and colour-coded every time; its block is hidden afterwards
            // when the Ddl option is off.
            document.Replace("<!--DDL-->", HtmlHelper.MakeDdlBlock(ColorSql.Instance.ColorCodeTsql(GetObjectDdl(options))));

            HtmlHelper.ReplaceExtParametersTemplate(document);

            HtmlHelper.DisableBlock(document, "PROPERTIES", !IsChecked(EventNotificationOptionTypes.Properties));
            HtmlHelper.DisableBlock(document, "DDL", !options.DbOptions.PerformanceIntensive.Ddl);
            // Extended properties appear only when both the global ExtProperties switch and this
            // type's ExtendedProperties option are on.
            HtmlHelper.DisableBlock(document, "EXTENDED_PROPERTIES", !options.DbOptions.ExtProperties || !IsChecked(EventNotificationOptionTypes.ExtendedProperties));
            // The custom tags block is always hidden for this object type.
            HtmlHelper.DisableBlock(document, "CUSTOM_TAGS", true);

            // An empty event-type list is still shown when ShowEmptySections is on.
            HtmlHelper.DisableBlock(document, "EVENTTYPES", !options.ShowEmptySections && eventTypesRows.Length == 0);

            // The page is written to this object's Path. The header and footer carry the server,
            // database, type string and notification name.
            files.WriteResultFile(fileName, document.ToString(),
                               new TopBottomContent(Server, Database, SqlObjectUtil.GetObjectTypeString(Type), string.Empty, Name));
        }
        #endregion
    }
}

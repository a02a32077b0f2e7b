/*
 * Builds the event notification list page and drives the documentation of each notification.
 * Documenting takes only the Analyzable items in name order, reports progress for each, and
 * appends a table row with link, extended property and creation date. It then calls the item's own
 * Documenting and adds the row to the table of contents. Afterwards it fills the
 * EventNotifications.htm template with the rows and the count, and writes it. The overridden
 * properties declare the type as starting with SQL 2005, not schema based and not grouped by
 * filegroup or partition scheme; the three page-by methods return empty strings.
 */
using System.Linq;
using System.Text;
using System;
using SelsaRen.Common.Documenter.Classes.DbSnapshots;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Documenter.Controls.Classes;
using SelsaRen.Common.Documenter.Properties;
using SelsaRen.Common.Logging;
using System.Globalization;

namespace SelsaRen.Common.Documenter.Classes.Objects
{
    public class EventNotificationCollection : ScriptingBaseCollection<EventNotification>
    {
        #region Constructors
        public EventNotificationCollection(BaseDocDatabase db)
            : base(db)
        { }
        #endregion

        #region Properties
        public override string DocumentingString
        {
            // The resource string is passed through UpdateStrings before it is shown as progress
            // text.
            get { return DocCommon.UpdateStrings(strings.DocumentingEventNotifications); }
        }
        public override bool GroupedByFg
        {
            get
            {
                return false;
            }
        }
        public override bool GroupedByPs
        {
            get
            {
                return false;
            }
        }
        public override bool IsSchemaBased
        {
            get { return false; }
        }
        public override string ReloadingString
        {
            get { return DocCommon.UpdateStrings(strings.ReloadingEventNotifications); }
        }
        public override SqlVersion StartCompatibility
        {
            get
            {
                return SqlVersion.Sql2005;
            }
        }
        public override ObjectType Type
        {
            get { return ObjectType.EventNotification; }
        }
        #endregion

        #region Public methods
        public override void Documenting(DocOptions options, DocFiles files, StatusReporting status, ChmToc toc, ChmIndex index, Glossary glossary)
        {
            Logger.Info("Documenting EventNotificationCollection started.");

            string name;
            string row;
            var rows = string.Empty;

            int count = 0;

            var document = new StringBuilder(Templates.Instance["EventNotifications.htm"]);

            // The progress total is the count of Analyzable items, the same filter the loop uses.
            // This keeps the number of NextPartial calls equal to the count given to InitPartial.
            int countWithAnalyzableFilter = this.Cast<EventNotification>().Count(en => en.Analyzable);
            // initialize partial status reporting component with the number of objects
            status.InitPartial(countWithAnalyzableFilter);

            TopBottomContent extData;

            // loop all event notifications and perform action for each
            foreach (var obj in from EventNotification s1 in this
                                where s1.Analyzable
                                orderby s1.Name
                                select s1)
            {
                // Progress is advanced before the stop check. A stop request throws
                // UserBrokenProcessException, which skips the remaining items and the list page
                // write.
                status.NextPartial(false, SqlDatabaseObject.ObjectName(obj.Name, options.DbOptions.OptionalItems.ShowDefaultOwner));
                if (status.StopProcess)
                {
                    throw new UserBrokenProcessException();
                }

                row = "<TR>\n";
                row += HtmlHelper.TableCell(HtmlHelper.MakeObjectHref(obj, Database.CommonOptions.DbOptions.OptionalItems.ShowDefaultOwner, SqlDatabaseObject.ObjectName(obj.Name, options.DbOptions.OptionalItems.ShowDefaultOwner)));
                // The same parent split as on the object page: no parent uses object-level
                // extended properties, otherwise the sub-object form labelled "event
                // notification".
                name = null == (obj.Obj as Scripting.Sql2005EventNotification).Parent ?
                    obj.GetExtPropSqlObject(options.DbOptions.ExtPropName) :
                    obj.GetExtPropSqlSubObject(options.DbOptions.ExtPropName, "event notification", obj.Name);
                row += HtmlHelper.TableCell(name);
                row += HtmlHelper.TableCell(DocAppOptions.Instance.FormatDate(obj.Obj.CreateDate) + "&nbsp;");
                row += "</TR>\n";
                rows += row;

                // Enter and Leave bracket the object's own page generation.
                HtmlFilesRelations.Instance.Enter();
                obj.Documenting(options, files, index, glossary);
                HtmlFilesRelations.Instance.Leave();

                // The same row HTML built for the list page is handed to the table of contents.
                toc.AddObject(obj.Name, obj.Url, string.Empty, string.Empty, string.Empty, ObjectType.EventNotification, row);
                count++;
            }

            document.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(options));
            document.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(options));
            document.Replace("<!--HREF_DBOVERVIEW-->", HtmlHelper.MakeOptionalHref("dboverview.htm", "Database overview", options));

            // make tree
            toc.MakeRoot("Event notifications", "2005Event Notifications", files.GetDbUrl("EventNotifications.htm"), ObjectType.EventNotification);

            document.Replace("<!--ROW_LIST-->", rows);
            // The total equals the number of Analyzable notifications documented in the loop.
            document.Replace("<!--TOTAL_ROWS-->", count.ToString(CultureInfo.CurrentCulture));
            // The empty state is always passed to SelectBlock; the block is hidden only when
            // ShowEmptySections is off.
            HtmlHelper.SelectBlock(document, "EVENTNOTIFICATIONS", count == 0);
            if (!options.ShowEmptySections)
            {
                HtmlHelper.DisableBlock(document, "EVENTNOTIFICATIONS", count == 0);
            }
            extData = new TopBottomContent(Database.DatabaseInfo.ServerName, Database.DatabaseInfo.DatabaseName, SqlObjectUtil.GetObjectTypeString(ObjectType.EventNotification), string.Empty, string.Empty);
            files.WriteResultFile(files.GetDbPath("EventNotifications.htm"), document.ToString(), extData);

            Logger.Info("Documenting Event's notification finished");
        }

        /// <summary>
        /// Event notifications are not grouped by filegroup, so no page is produced here.
        /// </summary>
        public override string PageByFileGroup(ChmTocNode tree, string owner, DocOptions options, DocFiles files)
        {
            return string.Empty;
        }

        /// <summary>
        /// Event notifications are not schema based, so no per-owner page is produced.
        /// </summary>
        public override string PageByOwner(ChmTocNode tree, string owner, DocOptions options, DocFiles files)
        {
            return string.Empty;
        }

        /// <summary>
        /// Event notifications are not grouped by partition scheme, so no page is produced here.
        /// </summary>
        public override string PageByPartitionScheme(ChmTocNode tree, string owner, DocOptions options, DocFiles files)
        {
            return string.Empty;
        }
        #endregion
    }
}

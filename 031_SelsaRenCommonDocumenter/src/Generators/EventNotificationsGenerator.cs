/*
 * Writes the event notifications section: a bookmarked header, then a name-sorted table of the
 * database's event notifications with name, description and creation date. The database's
 * EventNotifications list is sorted in place before the table is built. The list that
 * GenerateTable returns sets the progress range and drives the detail loop. Each listed
 * notification is assigned to one shared EventTypeNotificationGenerator before its Generate call,
 * because that generator reads the notification from its own field.
 */
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal;
using SelsaRen.Common.Documenter.Internal.ColumnGenerators;
using SelsaRen.Common.Documenter.Internal.DataSources;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Documenter.Generators
{
    internal class EventNotificationsGenerator : ObjectsGenerator
    {
        #region constructor

        public EventNotificationsGenerator(IDatabaseContext<IDatabaseDatasource> context)
            : base(context)
        {
        }
        #endregion

        #region methods

        internal override void Generate(DocumentGenerator generator)
        {
            if (ConsoleHelper.IsBatchMode)
            {
                ConsoleHelper.WriteVerboseLn(string.Format( Resources.DocumentingEventNotification, Database.Name));
            }

            generator.SetStyle(StyleTypes.Header);
            generator.StartBookmark(Context, "EventNotifications");
            generator.WriteLine("List of event notifications");
            generator.EndBookmark();


            TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlObject> description = new TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlObject>();
            description.Header = "Event notifications";
            description.OnEmptyList = "No event notifications exist";
            description.TableWidth = new WidthDescription(95, true);

            description.CheckObject = null;
            description.ObjectNameForCounter = "event notification(s)";

            description.Columns.Add(new TableColumnObjectNameGenerator());
            description.Columns.Add(new TableColumnDescriptionGenerator());
            description.Columns.Add(new TableColumnCreationDateGenerator());

            // This is an in-place, culture-sensitive sort by Name, so the database's own
            // EventNotifications collection keeps the new order afterwards.
            Database.EventNotifications.Sort(new System.Comparison<SqlObject>(
                            (a, b) =>
                            {
                                return a.Name.CompareTo(b.Name);
                            }));
            List<SqlObject> list = TableGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>.GenerateTable(generator, Context, Database.EventNotifications, description);

            #region progress

            // Sizes the progress range from the count of listed notifications before the loop
            // runs. Each detail Generate call advances progress once through
            // SetPartialProgressInc.
            generator.SetPartialProgressMax(GeneralHelper.GetCountProgressStepForCollection(generator.Options, list.Count, ObjectType.EventNotification));

            #endregion

            EventTypeNotificationGenerator g = new EventTypeNotificationGenerator(Context);
            // Each element is cast to Sql2005EventNotification, so any other SqlObject subtype in
            // the list would throw InvalidCastException.
            foreach (Sql2005EventNotification obj in list)
            {
                if (ConsoleHelper.IsBatchMode)
                {
                    ConsoleHelper.WriteVerboseLn(string.Format(Resources.Documenting, obj.Owner, obj.Name));
                }

                // Assigning the notification must precede Generate. Without it, the reused
                // generator would document the previous notification again.
                g.EventNotification = obj;
                g.Generate(generator);
            }
        }
        #endregion
    }
}

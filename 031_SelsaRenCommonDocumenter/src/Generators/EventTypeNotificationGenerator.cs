/*
 * Writes the detail entry for one event notification: a bookmarked title with a qualified name,
 * the description, an optional properties block, then dependencies, extended properties and the
 * SQL script. The notification arrives through a write-only property and is stored in a field that
 * Generate, DictKey and the name helper all read, so it must be set before Generate. The
 * "ExtendedProperties" and "Properties" option checks are keyed by DictKey. The properties block
 * holds a single-object property table followed by a numbered table of the notification's event
 * types or groups. Each Generate call advances partial progress by one step.
 */
using System.Collections.Generic;
using System.Globalization;
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal;
using SelsaRen.Common.Documenter.Internal.ColumnGenerators;
using SelsaRen.Common.Documenter.Internal.DataSources;
using SelsaRen.Common.Documenter.Internal.Options;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Documenter.Generators
{
    internal class EventTypeNotificationGenerator : ObjectGenerator
    {
        /// <summary>
        /// Stays null until the EventNotification setter runs. Every member below reads it.
        /// </summary>
        private Sql2005EventNotification eventNotification;

        #region constructor

        public EventTypeNotificationGenerator(IDatabaseContext<IDatabaseDatasource> context)
            : base(context)
        {
        }

        /// <summary>
        /// The key is recomputed on every read from the current notification, so option lookups
        /// always follow the last assigned notification.
        /// </summary>
        internal string DictKey
        {
            get
            {
                return DictKeyProvider.GetObjectKey(ObjectType.EventNotification, eventNotification, Context);
            }
        }

        /// <summary>
        /// This write-only setter is the only way to supply the notification. It simply replaces
        /// the field, so one instance can be reused across many notifications.
        /// </summary>
        public Sql2005EventNotification EventNotification
        {
            set
            {
                eventNotification = value;
            }
        }
        #endregion

        #region methods

        internal override void Generate(DocumentGenerator generator)
        {
            generator.StartBookmark(Context, eventNotification);

            GenerateTitle(generator, eventNotification, "Event notification", GetEventNotificationFullName(generator));

            generator.EndBookmark();

            // The third argument is whether the "ExtendedProperties" option is checked for this
            // notification's key.
            GenerateDescription(generator, eventNotification, generator.Options.DbOptions.DbObjectOptionCollection.IsChecked(DictKey, "ExtendedProperties"));

            if (generator.Options.DbOptions.DbObjectOptionCollection.IsChecked(DictKey, "Properties"))
            {
                generator.SetStyle(StyleTypes.SecondaryHeader);
                generator.WriteLine("Event notification properties");

                TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlObject> description = new TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlObject>();
    
                description.Columns.Add(new TableColumnObjectNameGenerator(Resources.NAME_COLUMN_CAPTION, false));
                // The owner column builds its link through GetEventNotificationOwnerObject rather
                // than a plain text value.
                description.Columns.Add(new TableColumnLinkGenerator
                                                    <SqlObject>(GetEventNotificationOwnerObject, Resources.COLUMN_OWNER));
                description.Columns.Add(new TableColumnDataGenerator<SqlObject>(new TableColumnDataGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>.GetStringDataSimple(DelegateHelper.GetCreationDate),
                    Resources.COLUMN_CREATION_DATE));
                description.Columns.Add(new TableColumnDataGenerator<SqlObject>(new TableColumnDataGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>.GetStringDataSimple(DelegateHelper.GetEventNotificationService), "Service"));
                description.Columns.Add(new TableColumnDataGenerator<SqlObject>(new TableColumnDataGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>.GetStringDataSimple(DelegateHelper.GetEventNotificationBrokerInstance), "Broker instance"));
                description.Columns.Add(new TableColumnYesNoGenerator<SqlObject>(new TableColumnYesNoGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>.GetBooleanValue(DelegateHelper.GetEventNotificationFanIn), "FAN_IN", new WidthDescription(80)));
                description.Columns.Add(new TableColumnDataGenerator<SqlObject>(new TableColumnDataGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>.GetStringDataSimple(DelegateHelper.GetId), Resources.COLUMN_ID));
                
                // Renders the single notification through the columns above. This description sets
                // no header.
                TableGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>.GeneratePropertyTable(
                    generator,
                        Context,
                        eventNotification,
                        description);

                // Copies EventTypes element by element into a typed list so it can be passed to
                // the generic table generator. Each element is cast to Sql2005EventType during the
                // copy.
                List<Sql2005EventType> entries = new List<Sql2005EventType>();

                foreach (Sql2005EventType entry in this.eventNotification.EventTypes)
                {
                    entries.Add(entry);
                }

                TableDescription<IDatabaseContext<IDatabaseDatasource>, Sql2005EventType> typeDescription = new TableDescription<IDatabaseContext<IDatabaseDatasource>, Sql2005EventType>();

                typeDescription.Header = "Event types/groups";
                typeDescription.ShowCount = false;
                typeDescription.TableWidth = new WidthDescription(95, true);

                // The first column numbers the rows, and the second shows each event type or group
                // name.
                typeDescription.Columns.Add(new TableColumnIncrementGenerator<IDatabaseContext<IDatabaseDatasource>, Sql2005EventType>());
                typeDescription.Columns.Add(new TableColumnDataGenerator<Sql2005EventType>(new TableColumnDataGenerator<IDatabaseContext<IDatabaseDatasource>, Sql2005EventType>.GetStringDataSimple(DelegateHelper.GetEventTypeName), "Event type/group"));

                TableGenerator<IDatabaseContext<IDatabaseDatasource>, Sql2005EventType>.GenerateTable(generator, Context, entries, typeDescription);
            }

            // This runs whether or not the properties block was written, so each notification
            // advances progress exactly once. That matches the range set by the caller before its
            // loop.
            generator.SetPartialProgressInc();

            GenerateDependencies(generator, eventNotification);
            GenerateExtendedProperties(generator, eventNotification);
            this.GenerateSqlScript(generator, eventNotification);
        }

        /// <summary>
        /// Builds the name shown in the title. For example, with database Sales, parent schema dbo,
        /// parent Orders and notification Audit, and Parent not loaded, the result is those four
        /// names joined by dots in that order, each formatted by GetSquaredName under the current
        /// options.
        /// </summary>
        string GetEventNotificationFullName(DocumentGenerator generator)
        {
            // When ParentId is 0, the name is built from the notification alone, with no parent
            // prefix.
            if (eventNotification.ParentId == 0)
            {
                return GeneralHelper.GetFullObjectName(Database, eventNotification, generator.Options);
            }
            string parentName;
            // The loaded parent object is preferred. Otherwise the parent's name is composed from
            // the database name and the stored parent schema and parent name.
            if (eventNotification.Parent != null)
            {
                parentName = GeneralHelper.GetFullObjectName(Database, eventNotification.Parent, generator.Options);
            }
            else
            {
                parentName = string.Format(CultureInfo.InvariantCulture, "{0}.{1}.{2}",
                    GeneralHelper.GetSquaredName(this.Database.Name, generator.Options),
                    GeneralHelper.GetSquaredName(eventNotification.ParentSchemaName, generator.Options),
                    GeneralHelper.GetSquaredName(eventNotification.ParentName, generator.Options));
            }

            // InvariantCulture keeps the dot-joined format independent of the current culture.
            return string.Format(CultureInfo.InvariantCulture, "{0}.{1}", parentName,
                    GeneralHelper.GetSquaredName(this.eventNotification.Name, generator.Options));
        }

        /// <summary>
        /// Matches the link delegate used by the owner column. It looks up the owning principal by
        /// name and also uses that name as the display text. For an object that is not an event
        /// notification, the empty owner name is used for both.
        /// </summary>
        static ObjectLink GetEventNotificationOwnerObject(IDatabaseDatasource database, DocOptions options, SqlObject obj)
        {
            string ownerName = string.Empty;
            Sql2005EventNotification notification = obj as Sql2005EventNotification;
            if (notification != null)
            {
                ownerName = notification.OwningPrincipalName;
            }
            return new ObjectLink(database.GetUserOrRole(ownerName), null, ownerName);
        }
        #endregion
    }
}

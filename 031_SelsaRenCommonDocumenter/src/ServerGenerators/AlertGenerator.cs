/*
 * Documents one SQL Server alert as a titled section followed by a single-object property table.
 * Generate reads the alert from the inherited server object, writes a bookmarked title and a
 * subheading, and sets the partial progress text. It then builds a TableDescription column by
 * column. Which columns appear depends on server compatibility, on the alert type, and on whether
 * optional values such as a message, a delay or a job are present. GeneratePropertyTable renders
 * the finished description, and the partial progress bar then advances one step.
 */
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal;
using SelsaRen.Common.Documenter.Internal.ColumnGenerators;
using SelsaRen.Common.ServerScripting;

namespace SelsaRen.Common.Documenter.ServerGenerators
{
    /// <summary>
    /// Writes the detail section for a single alert. The object it documents comes from the base
    /// class, and AlertsGenerator assigns ServerObject before each Generate call, so one instance
    /// is reused across alerts.
    /// </summary>
    internal class AlertGenerator : BaseServerObjectGenerator
    {
        /// <summary>
        /// Only forwards the server context to the base class; no object is set here, so
        /// ServerObject must be assigned before Generate runs.
        /// </summary>
        internal AlertGenerator(ServerContext context) :
            base(context)
        {
        }

        /// <summary>
        /// Writes the heading, bookmark, progress text and property table, in that order. Every
        /// column delegate receives the same server object when the table is rendered, so the
        /// column list built here decides which properties are printed.
        /// </summary>
        internal override void Generate(DocumentGenerator generator)
        {
            // Get alert object
            Alert alert = serverObject.Alert;

            // Write title
            generator.SetStyle(StyleTypes.Header);
            // The bookmark spans only the title text written between StartBookmark and
            // EndBookmark, and it is keyed by the context and this server object.
            generator.StartBookmark(context, serverObject);
            generator.Write("Alert: ");
            // The qualified name depends on generator.Options, so the same alert can get a
            // different title under different output options.
            generator.WriteLine(serverObject.GetQualifiedName(generator.Options));
            generator.EndBookmark();

            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.WriteLine("Alert properties");

            // Set Partial progress bar text
            generator.SetPartialProgressText(
               Resources.PROGRESS_DOCUMENTING_SERVER_OBJECT,
               new string[] {
                  "alert",
                  alert.Name,
                  context.Server.Server });

            // Create table
            TableDescription<ServerContext, ServerObject>
               description = new TableDescription<ServerContext, ServerObject>();
            // A property table describes one object, so the item count is hidden and an empty
            // string replaces the empty-list message.
            description.ShowCount = false;
            description.OnEmptyList = string.Empty;

            // Add type column
            description.Columns.Add(
               new TableColumnServerObjectNameGenerator(false));
            
            // Type is shown for every alert, whichever branch of the switch below is taken.
            description.Columns.Add(
               new TableColumnDataGenerator<ServerContext, ServerObject>(
               new TableColumnDataGenerator<ServerContext, ServerObject>.GetStringDataSimple(DelegateHelper.GetAlertType),
               "Type"));

            // Category is added only when the server is not SQL 2005 compatible, so compatible
            // servers get no Category column here, even though the alerts list table always
            // includes one.
            if((!context.Server.IsSql2005Compatible))
            {
               // Add Category column
               description.Columns.Add(
                  new TableColumnDataGenerator<ServerContext, ServerObject>(
                  new TableColumnDataGenerator<ServerContext, ServerObject>.GetStringDataSimple(DelegateHelper.GetAlertCategory),
                  "Category"));
            }

            // Add IsEnabled column
            description.Columns.Add(
               new TableColumnYesNoGenerator<ServerContext, ServerObject>(
               new TableColumnYesNoGenerator<ServerContext, ServerObject>.GetBooleanValue(DelegateHelper.GetAlertEnable),
               "Is enabled"));

            // Add Event source column
            description.Columns.Add(
               new TableColumnDataGenerator<ServerContext, ServerObject>(
               new TableColumnDataGenerator<ServerContext, ServerObject>.GetStringDataSimple(DelegateHelper.GetAlertEventSource),
               "Event source"));

            // Add object specific columns
            switch (alert.Type)
            {
               // Each case adds the columns that belong to that kind of alert; a type matched by
               // none of the three cases adds no type-specific columns and goes straight to the
               // optional columns after the switch. For event alerts, Database and ID are always
               // added.
               case AlertType.SqlServerEvent:
                  // Add Database column
                  description.Columns.Add(
                     new TableColumnDataGenerator<ServerContext, ServerObject>(
                     new TableColumnDataGenerator<ServerContext, ServerObject>.GetStringDataSimple(DelegateHelper.GetAlertDatabase),
                     "Database"));

                     // Add ID column
                     description.Columns.Add(
                     new TableColumnDataGenerator<ServerContext, ServerObject>(
                     new TableColumnDataGenerator<ServerContext, ServerObject>.GetStringDataSimple(DelegateHelper.GetAlertId),
                     Resources.COLUMN_ID));

                  // The Error number column appears only for a non-zero MessageId; with MessageId
                  // 0 the column is skipped rather than printing a zero.
                  if (alert.MessageId != 0)
                  {
                     // Add Error number column
                     description.Columns.Add(
                        new TableColumnDataGenerator<ServerContext, ServerObject>(
                        new TableColumnDataGenerator<ServerContext, ServerObject>.GetStringDataSimple(DelegateHelper.GetAlertErrorNumber),
                        "Error number"));
                  }
                  

                  // Severity follows the same rule. For example, MessageId 0 with Severity 16
                  // yields a Severity column and no Error number column, and both being zero
                  // yields neither.
                  if (alert.Severity != 0)
                  {
                     // Add Severity column
                     description.Columns.Add(
                        new TableColumnDataGenerator<ServerContext, ServerObject>(
                        new TableColumnDataGenerator<ServerContext, ServerObject>.GetStringDataSimple(DelegateHelper.GetAlertSeverity),
                        "Severity"));
                  }

                  // Add Raise alert column
                  description.Columns.Add(
                     new TableColumnDataGenerator<ServerContext, ServerObject>(
                     new TableColumnDataGenerator<ServerContext, ServerObject>.GetStringDataSimple(DelegateHelper.GetAlertRaise),
                     "Raise alert when message contains"));

                  break;

               // Performance alerts always get all five counter-related columns, with no check on
               // whether the values are set.
               case AlertType.SqlServerPerfomance:
                  
                  // Add Object column
                  description.Columns.Add(
                     new TableColumnDataGenerator<ServerContext, ServerObject>(
                     new TableColumnDataGenerator<ServerContext, ServerObject>.GetStringDataSimple(DelegateHelper.GetAlertObject),
                     "Object"));

                  // Add Counter column
                  description.Columns.Add(
                     new TableColumnDataGenerator<ServerContext, ServerObject>(
                     new TableColumnDataGenerator<ServerContext, ServerObject>.GetStringDataSimple(DelegateHelper.GetAlertCounter),
                     "Counter"));

                  // Add Instance column
                  description.Columns.Add(
                     new TableColumnDataGenerator<ServerContext, ServerObject>(
                     new TableColumnDataGenerator<ServerContext, ServerObject>.GetStringDataSimple(DelegateHelper.GetAlertInstance),
                     "Instance"));

                  // Search condition
                  description.Columns.Add(
                     new TableColumnDataGenerator<ServerContext, ServerObject>(
                     new TableColumnDataGenerator<ServerContext, ServerObject>.GetStringDataSimple(DelegateHelper.GetAlertIfCounter),
                     "Alert if counter"));

                  // Add Value column
                  description.Columns.Add(
                     new TableColumnDataGenerator<ServerContext, ServerObject>(
                     new TableColumnDataGenerator<ServerContext, ServerObject>.GetStringDataSimple(DelegateHelper.GetAlertValue),
                     "Value"));

                  break;

               // WMI alerts add only the namespace and query columns to the common ones.
               case AlertType.WMIEvent:
                  // Add Namespace column
                  description.Columns.Add(
                     new TableColumnDataGenerator<ServerContext, ServerObject>(
                     new TableColumnDataGenerator<ServerContext, ServerObject>.GetStringDataSimple(DelegateHelper.GetAlertNamespace),
                     "Namespace"));

                  // Add Query column
                  description.Columns.Add(
                     new TableColumnDataGenerator<ServerContext, ServerObject>(
                     new TableColumnDataGenerator<ServerContext, ServerObject>.GetStringDataSimple(DelegateHelper.GetAlertQuery),
                     "Query"));
                  break;
            }

            // Additional notification message to send
            if (!string.IsNullOrEmpty(DelegateHelper.GetAlertMessage(serverObject)))
            {
               // GetAlertMessage is called once directly to test for a null or empty message, and
               // again by this column when the table renders; the test keeps an empty cell from
               // being printed.
               description.Columns.Add(
                     new TableColumnDataGenerator<ServerContext, ServerObject>(
                     new TableColumnDataGenerator<ServerContext, ServerObject>.GetStringDataSimple(DelegateHelper.GetAlertMessage),
                     "Additional notification message to sent"));
            }

            // Delay between responses
            if (alert.DelayBetweenResponses > 0)
            {
               // Delay is listed only when strictly positive; zero or a negative value leaves the
               // column out.
               description.Columns.Add(
                     new TableColumnDataGenerator<ServerContext, ServerObject>(
                     new TableColumnDataGenerator<ServerContext, ServerObject>.GetStringDataSimple(DelegateHelper.GetAlertDelay),
                     "Delay between responses"));
            }

            // The job column uses a link generator with GetAlertExecuteJob instead of a plain text
            // column, and it is added only when a job name is present. The Has notifications
            // column that follows is always added, with a width of 150.
            if (!string.IsNullOrEmpty(alert.JobName))
            {
               // Add Execute job column
               description.Columns.Add(
                  new TableColumnLinkServerGenerator<ServerObject>(
                  new TableColumnLinkServerGenerator<ServerObject>.GetLinkedObject(DelegateHelper.GetAlertExecuteJob),
                  "Execute job"));
            }

            // Add Has notification column
            description.Columns.Add(
               new TableColumnYesNoGenerator<ServerContext, ServerObject>(
               new TableColumnYesNoGenerator<ServerContext, ServerObject>.GetBooleanValue(DelegateHelper.GetAlertHasNotification),
               "Has notifications",
               new WidthDescription(150)));
            

            // Create property table
            TableGenerator<ServerContext, ServerObject>.GeneratePropertyTable(
               generator,
               context,
               serverObject,
               description);

            // Increase Partial progress bar
            generator.SetPartialProgressInc();
        }
    }
}

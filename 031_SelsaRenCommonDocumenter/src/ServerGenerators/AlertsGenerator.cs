/*
 * Writes the alerts chapter: a bookmarked heading, a list table of all alerts sorted by name, the
 * server overview, and then one detail section per alert. The list returned by GenerateTable
 * drives both the progress bar maximum and which alerts get detail sections. A single
 * AlertGenerator is reused for each of those alerts.
 */
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal;
using SelsaRen.Common.Documenter.Internal.ColumnGenerators;


namespace SelsaRen.Common.Documenter.ServerGenerators
{
    internal class AlertsGenerator : BaseServerObjectsGenerator
    {
        public AlertsGenerator(ServerContext context) :
            base(context)
        {
        }

        internal override void Generate(DocumentGenerator generator)
        {
            generator.InsertHtml("<h3>Alerts</h3>");
            generator.SetStyle(StyleTypes.Header);
            // The bookmark is keyed by the context and the fixed name "Alerts" rather than by a
            // server object.
            generator.StartBookmark(context, "Alerts");
            generator.WriteLine("List of Alerts");
            generator.EndBookmark();

            // Create table description
            TableDescription<ServerContext, ServerObject> description =
               new TableDescription<ServerContext, ServerObject>();
            description.Header = "Alerts";
            description.OnEmptyList = "No alerts exist";
            description.TableWidth = new WidthDescription(95, true);
            description.CheckObject = null;
            description.ObjectNameForCounter = "alert(s)";
            description.Columns.Add(
               new TableColumnServerObjectNameGenerator());
            
            description.Columns.Add(
               new TableColumnDataGenerator<ServerContext, ServerObject>(
               new TableColumnDataGenerator<ServerContext, ServerObject>.GetStringDataSimple(DelegateHelper.GetAlertType),
               "Type"));

            // Category is added unconditionally here, unlike the per-alert table, which omits it
            // on SQL 2005 compatible servers.
            description.Columns.Add(
               new TableColumnDataGenerator<ServerContext, ServerObject>(
               new TableColumnDataGenerator<ServerContext, ServerObject>.GetStringDataSimple(DelegateHelper.GetAlertCategory),
               "Category"));

            // Generate table
            System.Collections.Generic.List<ServerObject> objects =
               context.Alerts;
            objects.Sort(new ServerObjectComparerByName());
            // The returned list, rather than context.Alerts, sets the progress step count below
            // and the alerts documented in the loop.
            System.Collections.Generic.List<ServerObject> reportNames = TableGenerator<ServerContext, ServerObject>.GenerateTable(
               generator,
               context,
               objects,
               description);

            // Insert the server general information overview
            Generators.Generator.InsertServerOverview(generator, context);

            // Set progress bar settings
            generator.SetPartialProgressMax(
               GeneralHelper.GetCountProgressStepForCollection(
               generator.Options,
               reportNames.Count,
               ObjectType.Alert));

            // Generate reports
            AlertGenerator alertGenerator =
               new AlertGenerator(context);
            foreach (ServerObject alert in reportNames)
            {
               // ServerObject must be reassigned before each Generate call; otherwise the single
               // generator instance would keep documenting the previous alert.
               alertGenerator.ServerObject = alert;
               alertGenerator.Generate(generator);
            }
        }
    }
}

/*
 * Writes the linked servers chapter: an HTML heading, a bookmarked list header, a two-column
 * summary table of the linked servers sorted by name, the server overview, and then one detail
 * section for each listed linked server. A single LinkedServerGenerator is reused for all detail
 * sections by reassigning its ServerObject before each Generate call.
 */
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Generators;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal;
using SelsaRen.Common.Documenter.Internal.ColumnGenerators;
using System.Collections.Generic;

namespace SelsaRen.Common.Documenter.ServerGenerators
{
    internal class LinkedServersGenerator : BaseServerObjectsGenerator
    {
        public LinkedServersGenerator(ServerContext context)
            :base(context)
        {
        }

        internal override void Generate(DocumentGenerator generator)
        {
            generator.InsertHtml("<h3>Linked servers</h3>");
            generator.SetStyle(StyleTypes.Header);
            generator.StartBookmark(context, "Linked Servers");
            generator.WriteLine("List of Linked Servers");
            generator.EndBookmark();

            TableDescription<ServerContext, ServerObject> description = new TableDescription<ServerContext, ServerObject>();

            description.Header = "Linked servers";
            description.OnEmptyList = "No linked servers exist";
            description.TableWidth = new WidthDescription(95, true);
            description.CheckObject = null;
            description.ObjectNameForCounter = "linked server(s)";

            description.Columns.Add(new TableColumnServerObjectNameGenerator());
            description.Columns.Add(new TableColumnDataGenerator<ServerContext, ServerObject>(DelegateHelper.GetLinkedServerProvider, "Provider Name"));


            // Copying context.LinkedServers into a new list lets the sort reorder the copy without
            // changing the context's own collection.
            List<ServerObject> nicelySortedList = new List<ServerObject>(context.LinkedServers);
            nicelySortedList.Sort(new ServerObjectComparerByName());

            // GenerateTable returns the objects it listed, and only those get detail sections
            // below.
            List<ServerObject> lselinkedServers = TableGenerator<ServerContext, ServerObject>.GenerateTable(generator, context, nicelySortedList, description);

            Generators.Generator.InsertServerOverview(generator, context);

            LinkedServerGenerator linkedServerGenerator = new LinkedServerGenerator(context);
            // The progress maximum is set from the count of returned linked servers before the
            // loop, because each LinkedServerGenerator.Generate call adds one increment.
            generator.SetPartialProgressMax(GeneralHelper.GetCountProgressStepForCollection(generator.Options, lselinkedServers.Count, ObjectType.LinkedServer));
            foreach (ServerObject linkedServer in lselinkedServers)
            {
                // Since one generator is reused, each pass overwrites ServerObject, and Generate
                // must run before the next assignment.
                linkedServerGenerator.ServerObject = linkedServer;
                linkedServerGenerator.Generate(generator);
            }
        }
    }
}

/*
 * Writes the detail section for one linked server: a bookmarked header with its qualified name,
 * then a one-row property table in which each column reads one setting through a DelegateHelper
 * getter. LinkedServersGenerator sets ServerObject and calls Generate once for each linked server
 * it lists. Each call adds one step to the partial progress, whose maximum that caller sets before
 * its loop.
 */
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Generators;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal;
using SelsaRen.Common.Documenter.Internal.ColumnGenerators;

namespace SelsaRen.Common.Documenter.ServerGenerators
{
    internal class LinkedServerGenerator : BaseServerObjectGenerator
    {
        public LinkedServerGenerator(ServerContext context)
            :base(context)
        {
        }

        /// <summary>
        /// ServerObject must be set before this is called. The header, the progress text and the
        /// table all read the same serverObject, so one call covers one linked server.
        /// </summary>
        internal override void Generate(DocumentGenerator generator)
        {
            generator.SetStyle(StyleTypes.Header);
            // The bookmark spans only the heading text written before EndBookmark, and the
            // property table falls outside it.
            generator.StartBookmark(context, serverObject);
            generator.Write("Linked Server: ");
            generator.WriteLine(serverObject.GetQualifiedName(generator.Options));
            generator.EndBookmark();
            // The progress text is filled from a resource format with the object kind, the linked
            // server's name and the server's name. It is set after the header is written and
            // before the table is built.
            generator.SetPartialProgressText(Resources.PROGRESS_DOCUMENTING_SERVER_OBJECT, "linked server", serverObject.LinkedServer, context.Server.Server);
            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.WriteLine("Linked Server Properties ");
            // Columns appear in the table in the order they are added. With ShowCount off, no
            // object count is shown, which suits a table about a single object.
            TableDescription<ServerContext, ServerObject> tableDescription = new TableDescription<ServerContext, ServerObject>();
            tableDescription.ShowCount = false;
            tableDescription.Columns.Add(new TableColumnServerObjectNameGenerator(false));
            tableDescription.Columns.Add(new TableColumnDataGenerator<ServerContext, ServerObject>(DelegateHelper.GetLinkedServerId, Resources.COLUMN_ID));
            tableDescription.Columns.Add(new TableColumnDataGenerator<ServerContext, ServerObject>(DelegateHelper.GetLinkedServerLastModifiedDate, "Last modified date"));
            tableDescription.Columns.Add(new TableColumnDataGenerator<ServerContext, ServerObject>(DelegateHelper.GetLinkedServerProvider, "Provider"));
            tableDescription.Columns.Add(new TableColumnDataGenerator<ServerContext, ServerObject>(DelegateHelper.GetLinkedServerProviderName, "Product Name"));
            tableDescription.Columns.Add(new TableColumnDataGenerator<ServerContext, ServerObject>(DelegateHelper.GetLinkedServerDatasource, "Data Source"));
            tableDescription.Columns.Add(new TableColumnDataGenerator<ServerContext, ServerObject>(DelegateHelper.GetLinkedServerProviderString, "Provider String"));
            tableDescription.Columns.Add(new TableColumnDataGenerator<ServerContext, ServerObject>(DelegateHelper.GetLinkedServerLocation, "Location"));
            tableDescription.Columns.Add(new TableColumnDataGenerator<ServerContext, ServerObject>(DelegateHelper.GetLinkedServerCatalog, "Catalog"));
            tableDescription.Columns.Add(new TableColumnDataGenerator<ServerContext, ServerObject>(DelegateHelper.GetLinkedServerCollation, "Collation Name"));
            // Flag columns use TableColumnYesNoGenerator and each gets a fixed width. The data
            // columns get no width here.
            tableDescription.Columns.Add(new TableColumnYesNoGenerator<ServerContext, ServerObject>(DelegateHelper.GetLinkedServerCollationCompatible, "Collation Compatible", new WidthDescription(200)));
            tableDescription.Columns.Add(new TableColumnYesNoGenerator<ServerContext, ServerObject>(DelegateHelper.GetLinkedServerUseRemoteCollation, "Use Remote Collation", new WidthDescription(200)));
            tableDescription.Columns.Add(new TableColumnYesNoGenerator<ServerContext, ServerObject>(DelegateHelper.GetLinkedServerDataAccess, "Data Access", new WidthDescription(100)));
            tableDescription.Columns.Add(new TableColumnYesNoGenerator<ServerContext, ServerObject>(DelegateHelper.GetLinkedServerIsDistributor, "Is Distributor", new WidthDescription(130)));
            tableDescription.Columns.Add(new TableColumnYesNoGenerator<ServerContext, ServerObject>(DelegateHelper.GetLinkedServerIsPublisher, "Is Publisher", new WidthDescription(100)));
            tableDescription.Columns.Add(new TableColumnYesNoGenerator<ServerContext, ServerObject>(DelegateHelper.GetLinkedServerRpc, "Rpc", new WidthDescription(80)));
            tableDescription.Columns.Add(new TableColumnYesNoGenerator<ServerContext, ServerObject>(DelegateHelper.GetLinkedServerRpcOut, "Rpc Out", new WidthDescription(100)));
            tableDescription.Columns.Add(new TableColumnYesNoGenerator<ServerContext, ServerObject>(DelegateHelper.GetLinkedServerIsSubscriber, "Is Subscriber", new WidthDescription(120)));
            // The two timeout columns come after all the flag columns and are written as plain
            // data.
            tableDescription.Columns.Add(new TableColumnDataGenerator<ServerContext, ServerObject>(DelegateHelper.GetLinkedServerConnectionTimeout, "Connection Timeout"));
            tableDescription.Columns.Add(new TableColumnDataGenerator<ServerContext, ServerObject>(DelegateHelper.GetLinkedServerQueryTimeout, "Query Timeout"));
            // GeneratePropertyTable renders the description for the single serverObject, whereas
            // the list generators pass a whole collection to GenerateTable.
            TableGenerator<ServerContext, ServerObject>.GeneratePropertyTable(generator, context, serverObject, tableDescription);
            // This adds one progress increment per linked server. LinkedServersGenerator sizes the
            // maximum from the count of linked servers it lists.
            generator.SetPartialProgressInc();
        }
    }
}

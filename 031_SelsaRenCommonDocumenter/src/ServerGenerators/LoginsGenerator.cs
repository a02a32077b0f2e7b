/*
 * Writes the logins chapter: an HTML heading, a bookmarked list header, and a summary table of the
 * logins sorted by name, showing login type and a default database column. Then it writes the
 * server overview and one ServerLoginGenerator section for each login the table returned. The
 * login generator is created once and reused, with its ServerObject reassigned before each call.
 */
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Generators;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal;
using SelsaRen.Common.Documenter.Internal.ColumnGenerators;
using System.Collections.Generic;

namespace SelsaRen.Common.Documenter.ServerGenerators
{
    internal class LoginsGenerator : BaseServerObjectsGenerator
    {
        public LoginsGenerator(ServerContext context)
            :base(context)
        {
        }

        internal override void Generate(DocumentGenerator generator)
        {
            generator.InsertHtml("<h3>Logins</h3>");
            generator.SetStyle(StyleTypes.Header);
            generator.StartBookmark(context, "Logins");
            generator.WriteLine("List of Logins");
            generator.EndBookmark();

            TableDescription<ServerContext, ServerObject> description = new TableDescription<ServerContext, ServerObject>();

            description.Header = "Logins";
            description.OnEmptyList = "No logins exist";
            description.TableWidth = new WidthDescription(95, true);
            description.CheckObject = null;
            description.ObjectNameForCounter = "login(s)";

            description.Columns.Add(new TableColumnServerObjectNameGenerator());
            description.Columns.Add(new TableColumnDataGenerator<ServerContext, ServerObject>(DelegateHelper.GetLoginType, "Login type"));
            // Default database is built by TableColumnDatabaseLinkGenerator rather than as plain
            // data, unlike the other two columns.
            description.Columns.Add(new TableColumnDatabaseLinkGenerator<ServerObject>(DelegateHelper.GetLoginDefaultDatabase, "Default database"));

            // Sorting a copy leaves the order of context.Logins unchanged.
            List<ServerObject> nicelySortedList = new List<ServerObject>(context.Logins);
            nicelySortedList.Sort(new ServerObjectComparerByName());

            List<ServerObject> lseLogins = TableGenerator<ServerContext, ServerObject>.GenerateTable(generator, context, nicelySortedList, description);

            ServerLoginGenerator loginGenerator = new ServerLoginGenerator(context);
            // Here the progress maximum is set before InsertServerOverview, the reverse of the
            // linked servers chapter. The count passed is that of the logins GenerateTable
            // returned.
            generator.SetPartialProgressMax(GeneralHelper.GetCountProgressStepForCollection(generator.Options, lseLogins.Count, ObjectType.Login));

            Generators.Generator.InsertServerOverview(generator, context);

            foreach (ServerObject login in lseLogins)
            {
                // The same ServerLoginGenerator instance handles every login, so ServerObject must
                // be assigned before each Generate call.
                loginGenerator.ServerObject = login;
                loginGenerator.Generate(generator);
            }
        }
    }
}

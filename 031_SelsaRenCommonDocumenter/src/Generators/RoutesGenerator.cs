/*
 * Writes the routes chapter of a database document: a bookmarked heading, a two-column summary of
 * the routes sorted by name, and then one detail section for each route the table generator
 * returns. The sections are produced by one reused RouteGenerator. The progress maximum is set
 * from that returned count before the loop, and RouteGenerator advances it once per route.
 */
using System.Collections.Generic;
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal;
using SelsaRen.Common.Documenter.Internal.ColumnGenerators;
using SelsaRen.Common.Scripting;


namespace SelsaRen.Common.Documenter.Generators
{
    internal class RoutesGenerator : ObjectsGenerator
    {
        /// <summary>
        /// Active context
        /// </summary>
        public RoutesGenerator(IDatabaseContext<SelsaRen.Common.Documenter.Internal.DataSources.IDatabaseDatasource> context) : base(context)
        {}

        /// <summary>
        /// Generate table description
        /// </summary>
        /// <param name="generator">Generator we are generating to</param>
        internal override void Generate(DocumentGenerator generator)
        {
            // Verbose logging happens only in batch mode, once for the chapter and once for each
            // route.
            if (ConsoleHelper.IsBatchMode)
                ConsoleHelper.WriteVerboseLn(string.Format(Resources.DocumentingRoutes, Database.Name));

            generator.SetStyle(StyleTypes.Header);
            generator.StartBookmark(Context, "Routes");
            generator.WriteLine("List of routes");
            generator.EndBookmark();

            TableDescription<IDatabaseContext<SelsaRen.Common.Documenter.Internal.DataSources.IDatabaseDatasource>, SqlObject> tableDescr = new TableDescription<IDatabaseContext<SelsaRen.Common.Documenter.Internal.DataSources.IDatabaseDatasource>, SqlObject>();

            tableDescr.Header = "Routes";
            tableDescr.OnEmptyList = "No routes exist";
            tableDescr.TableWidth = new WidthDescription(95, true);
            tableDescr.CheckObject = null;
            tableDescr.ObjectNameForCounter = "route(s)";

            tableDescr.Columns.Add(new TableColumnObjectNameGenerator());
            // Unlike the roles summary, this table shows each route's description rather than its
            // type and members.
            tableDescr.Columns.Add(new TableColumnDescriptionGenerator());

            // Sorts the shared Database.Routes in place by Name, which leaves that collection
            // reordered for any later reader.
            Database.Routes.Sort(delegate(SqlObject a, SqlObject b) { return a.Name.CompareTo(b.Name); });

            // Only the returned list goes on to get detail sections and to set the progress count.
            List<SqlObject> list = TableGenerator<IDatabaseContext<SelsaRen.Common.Documenter.Internal.DataSources.IDatabaseDatasource>, SqlObject>.GenerateTable(generator, Context, Database.Routes, tableDescr);
            RouteGenerator routeGenerator = new RouteGenerator(Context);
            generator.SetPartialProgressMax(GeneralHelper.GetCountProgressStepForCollection(generator.Options, list.Count, ObjectType.Route));
            // The foreach casts every returned SqlObject to Sql2005Route, so a list element of any
            // other type throws InvalidCastException.
            foreach (Sql2005Route item in list)
            {
                if (ConsoleHelper.IsBatchMode)
                    ConsoleHelper.WriteVerboseLn(string.Format(Resources.Documenting, item.Owner, item.Name));
                routeGenerator.Route = item;
                routeGenerator.Generate(generator);
            }
        }
    }
}

/*
 * Writes the services chapter for a database. It emits a bookmarked heading, sorts the database's
 * services by name and writes them as a table with name and description columns. Then it sizes the
 * partial progress bar from the returned list and documents each service in turn through a single
 * ServiceGenerator. That instance is reused, and its Service is reassigned before each Generate
 * call.
 */
using System.Collections.Generic;
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal;
using SelsaRen.Common.Documenter.Internal.ColumnGenerators;
using SelsaRen.Common.Documenter.Internal.DataSources;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Documenter.Generators
{
    internal class ServicesGenerator : ObjectsGenerator
    {
        public ServicesGenerator(IDatabaseContext<IDatabaseDatasource> context)
            : base(context)
        {
        }

        internal override void Generate(DocumentGenerator generator)
        {
            // Verbose console output is written only in batch mode, once for the chapter and once
            // per service.
            if (ConsoleHelper.IsBatchMode)
                ConsoleHelper.WriteVerboseLn(string.Format(Resources.DocumentingServices, Database.Name));

            generator.SetStyle(StyleTypes.Header);
            generator.StartBookmark(Context, "Services");
            generator.WriteLine("List of services");
            generator.EndBookmark();
            TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlObject> description =
                new TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlObject>();
            description.Header = "Services";
            description.OnEmptyList = "No services exist";
            description.TableWidth = new WidthDescription(95, true);
            description.CheckObject = null;
            description.ObjectNameForCounter = "Service(s)";
            description.Columns.Add(new TableColumnObjectNameGenerator());
            description.Columns.Add(new TableColumnDescriptionGenerator());
            
            // Orders the collection by Name before the table is built, so the list passed to
            // GenerateTable is in name order.
            Database.Services.Sort(
                delegate(SqlObject a, SqlObject b)
                {
                    return a.Name.CompareTo(b.Name);
                });

            // The list returned here, not Database.Services itself, decides which services get
            // their own sections.
            List<SqlObject> list = TableGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>.GenerateTable(
                generator, Context, Database.Services, description);

            ServiceGenerator serviceGenerator = new ServiceGenerator(Context);
            // Sets the progress maximum from the returned count; each ServiceGenerator.Generate
            // call then adds one increment.
            generator.SetPartialProgressMax(
                GeneralHelper.GetCountProgressStepForCollection(generator.Options, list.Count,
                                                                ObjectType.Service));

            // Each element is cast to Sql2005Service by the foreach, so an element of another type
            // would throw InvalidCastException.
            foreach (Sql2005Service service in list)
            {
                if (ConsoleHelper.IsBatchMode)
                    ConsoleHelper.WriteVerboseLn(string.Format(Resources.Documenting, service.Owner, service.Name));

                // Service has to be assigned before Generate, because that call and DictKey read
                // it.
                serviceGenerator.Service = service;
                serviceGenerator.Generate(generator);
            }
        }
    }
}

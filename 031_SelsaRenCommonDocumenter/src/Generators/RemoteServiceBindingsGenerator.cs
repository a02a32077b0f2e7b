/*
 * Writes the list of remote service bindings of a database, then one detailed section for each
 * binding the list table returns. The bindings are sorted by name in the database's own collection
 * before the table is built. A single RemoteServiceBindingGenerator is reused, with its binding
 * reassigned on each pass. The progress maximum is set from the returned count before the loop.
 */
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal;
using SelsaRen.Common.Documenter.Internal.ColumnGenerators;
using SelsaRen.Common.Documenter.Internal.DataSources;
using SelsaRen.Common.Scripting;
using System.Collections.Generic;

namespace SelsaRen.Common.Documenter.Generators
{
    internal class RemoteServiceBindingsGenerator : ObjectsGenerator
    {
        public RemoteServiceBindingsGenerator(IDatabaseContext<IDatabaseDatasource> context)
            : base(context)
        { }

        internal override void Generate(DocumentGenerator generator)
        {
            // The verbose console message is written only in batch mode.
            if (ConsoleHelper.IsBatchMode)
            {
                ConsoleHelper.WriteVerboseLn(string.Format(Resources.DocumentingRemoteServiceBind, Database.Name));
            }

            generator.SetStyle(StyleTypes.Header);
            generator.StartBookmark(Context, "RemoteServiceBindings");
            generator.WriteLine("List of remote service bindings");
            generator.EndBookmark();

            TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlObject> description = new TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlObject>();
            description.Header = "Remote Service Bindings";
            description.OnEmptyList = "No remote service bindings exist";
            description.TableWidth = new WidthDescription(95, true);
            description.CheckObject = null;
            description.ObjectNameForCounter = "remote service binding(s)";
            description.Columns.Add(new TableColumnObjectNameGenerator());
            description.Columns.Add(new TableColumnDescriptionGenerator());

            // Sorts the database's collection in place with string.CompareTo, which is
            // culture-sensitive, so the new order persists beyond this method.
            Database.RemoteServiceBindings.Sort(delegate(SqlObject a, SqlObject b)
            {
                return a.Name.CompareTo(b.Name);
            });
            // The detail sections below iterate the list GenerateTable returns, not
            // Database.RemoteServiceBindings directly.
            List<SqlObject> bindings = TableGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>.GenerateTable(generator, Context, Database.RemoteServiceBindings, description);
            
            // One instance serves every binding; the loop reassigns its binding before each
            // Generate call.
            RemoteServiceBindingGenerator bindingGenerator = new RemoteServiceBindingGenerator(Context);

            // Sets the maximum from the binding count; each binding's Generate then advances the
            // counter once.
            generator.SetPartialProgressMax(GeneralHelper.GetCountProgressStepForCollection(generator.Options, bindings.Count, ObjectType.RemoteServiceBinding));
            // The foreach casts each item to Sql2005RemoteServiceBinding, so any other SqlObject
            // in the list throws InvalidCastException.
            foreach (Sql2005RemoteServiceBinding binding in bindings)
            {
                if (ConsoleHelper.IsBatchMode)
                {
                    ConsoleHelper.WriteVerboseLn(string.Format(Resources.Documenting, binding.Owner, binding.Name));
                }
                
                bindingGenerator.RemoteServiceBinding = binding;
                bindingGenerator.Generate(generator);
            }
        }
    }
}

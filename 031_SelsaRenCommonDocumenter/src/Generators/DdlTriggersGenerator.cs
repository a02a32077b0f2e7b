/*
 * Writes the DDL triggers chapter, starting with a bookmarked header and a name/description table
 * of the database's triggers sorted by name. A detail section follows for each trigger in the list
 * the table generator returns. The progress maximum is set from that list's count before any
 * details are written. One DdlTriggerGenerator is reused, with its trigger reassigned before each
 * Generate call. In batch mode, verbose console lines report the database being documented and
 * then each trigger.
 */
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal;
using SelsaRen.Common.Documenter.Internal.DataSources;
using SelsaRen.Common.Scripting;
using System.Collections.Generic;

namespace SelsaRen.Common.Documenter.Generators
{
    /// <summary>
    /// Generator dedicated to generating documentation for DDL trigger objects
    /// </summary>
    class DdlTriggersGenerator : ObjectsGenerator
    {
        public DdlTriggersGenerator(Contexts.IDatabaseContext<IDatabaseDatasource> context) : base(context)
        {
        }

        internal override void Generate(DocumentGenerator generator)
        {
            //Inform the user about the currnet generator status
            if (ConsoleHelper.IsBatchMode)
            {
                //output the trigger generator status to the screen in the console mode
                ConsoleHelper.WriteVerboseLn(string.Format(Resources.DocumentingDdlTrigger, Database.Name));
            }

            generator.SetStyle(StyleTypes.Header);
            // The "DDLTriggers" bookmark wraps the chapter header so the list itself can be a
            // bookmark target.
            generator.StartBookmark(Context, "DDLTriggers");
            generator.WriteLine("List of DDL triggers");
            generator.EndBookmark();

            TableDescription<Contexts.IDatabaseContext<IDatabaseDatasource>, SqlObject> description =
                new TableDescription<Contexts.IDatabaseContext<IDatabaseDatasource>, SqlObject>();
            description.Header = "DDL triggers";
            description.OnEmptyList = "No DDL triggers exist";
            description.TableWidth = new WidthDescription(95, true);
            description.CheckObject = null;
            description.ObjectNameForCounter = "ddl trigger(s)";

            description.Columns.Add(new Internal.ColumnGenerators.TableColumnObjectNameGenerator());
            description.Columns.Add(new Internal.ColumnGenerators.TableColumnDescriptionGenerator());

            //Sorting DDL trigger list
            Context.Database.DdlTriggers.Sort(delegate (SqlObject a, SqlObject b)
            {
                // Sorts the database's own collection in place, so the name order persists for
                // anything reading Context.Database.DdlTriggers later; string.CompareTo compares
                // using the current culture.
                return a.Name.CompareTo(b.Name);
            });
            // Details are driven by the returned list rather than the full collection, so only
            // triggers the table generator returns get a section.
            List<SqlObject> list =
                TableGenerator<Contexts.IDatabaseContext<IDatabaseDatasource>, SqlObject>.GenerateTable(generator, Context, Context.Database.DdlTriggers, description);

            // Must precede the loop so each per-trigger SetPartialProgressInc counts against this
            // maximum.
            generator.SetPartialProgressMax(GeneralHelper.GetCountProgressStepForCollection(generator.Options, list.Count, ObjectType.DDLTrigger));

            DdlTriggerGenerator ddlTriggerGenerator = new DdlTriggerGenerator(Context);

            // The foreach casts each SqlObject to Sql2005DDLTrigger; an element of any other type
            // would throw InvalidCastException.
            foreach (Sql2005DDLTrigger ddlTrigger in list)
            {
                //Inform the user about the currnent generator status 
                if (ConsoleHelper.IsBatchMode)
                {
                    //output the trigger generator status to the screen in the console mode
                    ConsoleHelper.WriteVerboseLn(string.Format(Resources.Documenting, ddlTrigger.Owner, ddlTrigger.Name));
                }

                // The setter is the only way the detail generator receives its trigger, so it has
                // to run before each Generate.
                ddlTriggerGenerator.DdlTrigger = ddlTrigger;
                ddlTriggerGenerator.Generate(generator);
            }
        }
    }
}

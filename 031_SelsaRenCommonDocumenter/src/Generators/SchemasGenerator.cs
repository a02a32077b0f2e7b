using System.Collections.Generic;
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Scripting;

using SelsaRen.Common.Documenter.Internal;
using SelsaRen.Common.Documenter.Internal.ColumnGenerators;
using SelsaRen.Common.Documenter.Internal.DataSources;

namespace SelsaRen.Common.Documenter.Generators
{
    /// <summary>
    /// Generates the document for a database schemas
    /// </summary>
    internal class SchemasGenerator : ObjectsGenerator
    {
        /// <summary>
        /// Creates an instance of the schemas generator
        /// </summary>
        /// <param name="context">The documenting context</param>
        public SchemasGenerator(IDatabaseContext<IDatabaseDatasource> context)
            : base(context)
        {
        }

        /// <summary>
        /// Generates the schemas document
        /// </summary>
        /// <param name="generator">The document generator</param>
        internal override void Generate(DocumentGenerator generator)
        {
            // Verbose console output is written only in batch mode.
            if (ConsoleHelper.IsBatchMode)
            {
                ConsoleHelper.WriteVerboseLn(
                    string.Format(global::SelsaRen.Common.Documenter.Resources.DocumentingSchema, Database.Name));
            }
            //set header and bookmark for schemas
            generator.SetStyle(StyleTypes.Header);
            // The bookmark wraps only the heading line and must be ended before the table starts.
            generator.StartBookmark(Context, "Schemas");
            generator.WriteLine("List of schemas");
            generator.EndBookmark();

            //create table description
            TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlObject> description = 
                new TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlObject>();
            //header
            description.Header = "Schemas";
            //description when no objects are available
            description.OnEmptyList = "No schemas exist";
            //table width
            description.TableWidth = new WidthDescription(95d, true);
            //default flag
            description.CheckObject = null;
            //identifier for the counter items
            description.ObjectNameForCounter = "schema(s)";
            //how to document the columns
            description.Columns.Add(new TableColumnObjectNameGenerator());
            // The owner column is rendered as a link produced by GetOwnerObject.
            description.Columns.Add(new TableColumnLinkGenerator<SqlObject>(DelegateHelper.GetOwnerObject, Resources.COLUMN_OWNER));
            description.Columns.Add(new TableColumnDescriptionGenerator());

            //sort the schemas
            Database.Schemas.Sort(delegate (SqlObject a, SqlObject b)
            {
                // Sorting in place reorders Database.Schemas itself, so later readers of that list
                // see it sorted by name. Because CompareTo is culture-sensitive, the order can
                // differ between locales, and a null name throws here.
                return a.Name.CompareTo(b.Name);
            });

            //generate the table
            List<SqlObject> documentedSchemas = TableGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>.GenerateTable(
                generator, Context, Database.Schemas, description);

            //we only need one generator, but we need to create it here
            SchemaGenerator schemaGenerator = new SchemaGenerator(Context);
            // The progress maximum is set from the documented count, not the full schema list. An
            // empty list gives a count of zero.
            generator.SetPartialProgressMax(SelsaRen.Common.Documenter.Helpers.GeneralHelper.GetCountProgressStepForCollection(
                generator.Options, documentedSchemas.Count, ObjectType.Schema));

            // Only schemas returned by the table generator are iterated, so the detail sections
            // match the table rows and come in the same sorted order.
            foreach (SqlObject obj in documentedSchemas)
            {
                if (ConsoleHelper.IsBatchMode)
                {
                    ConsoleHelper.WriteVerboseLn(
                        string.Format(global::SelsaRen.Common.Documenter.Resources.DocumentingOnlyName, obj.Name));
                }

                // Each documented schema is cast to Sql2005Schema, so any other SqlObject type in
                // the list throws an InvalidCastException partway through the section.
                schemaGenerator.Schema = (Sql2005Schema) obj;
                schemaGenerator.Generate(generator);
            }
        }
    }
}

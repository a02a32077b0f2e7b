/*
 * Writes the assemblies part of the document: a bookmarked header, a four-column summary table of
 * the database's assemblies sorted by name, and then a detailed section for each assembly the
 * table step returns. In batch mode it also logs a verbose line for the section and one for each
 * assembly.
 */
using System.Linq;
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal;
using SelsaRen.Common.Documenter.Internal.ColumnGenerators;
using SelsaRen.Common.Documenter.Internal.DataSources;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Documenter.Generators
{
    /// <summary>
    /// A class representing an Assemblies generator
    /// </summary>
    internal class AssembliesGenerator : ObjectsGenerator
    {
        public AssembliesGenerator(IDatabaseContext<IDatabaseDatasource> context) : base(context)
        {
        }

        /// <summary>
        /// Generates Assemblies
        /// </summary>
        /// <param name="generator">Documenter generator</param>
        internal override void Generate(DocumentGenerator generator)
        {
            if (ConsoleHelper.IsBatchMode)
                ConsoleHelper.WriteVerboseLn(
                    string.Format(Resources.DocumentingAssemblies, Database.Name));

            generator.SetStyle(StyleTypes.Header);
            generator.StartBookmark(Context, "Assemblies");
            generator.WriteLine(Resources.LIST_OF_ASSEMBLIES);
            generator.EndBookmark();
            TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlObject> tableDescription = new TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlObject>
            {
                OnEmptyList = "No assemblies exist",
                TableWidth = new WidthDescription(95, true),
                CheckObject = null,
                ObjectNameForCounter = "assembly/assemblies",
                Header = "Assemblies"
            };
            // Four columns: object name, a link to the owner object, description and creation
            // date.
            tableDescription.Columns.Add(new TableColumnObjectNameGenerator());
            tableDescription.Columns.Add(new TableColumnLinkGenerator<SqlObject>(DelegateHelper.GetOwnerObject, Resources.COLUMN_OWNER));
            tableDescription.Columns.Add(new TableColumnDescriptionGenerator());
            tableDescription.Columns.Add(new TableColumnCreationDateGenerator());
            //Sort assemblies by name
            Database.Assemblies.Sort((a, b) => a.Name.CompareTo(b.Name));
            // The collection returned here, not Database.Assemblies, drives both the progress
            // maximum and the per-assembly loop below.
            var assemblies = TableGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>.GenerateTable(
                generator,
                Context,
                Database.Assemblies,
                tableDescription);

            generator.SetPartialProgressMax(
                GeneralHelper.GetCountProgressStepForCollection(
                    generator.Options, assemblies.Count, ObjectType.Assembly));

            // One AssemblyGenerator serves every assembly. SetAssembly must come before each
            // Generate call so that it documents the current assembly.
            AssemblyGenerator generatorSingle = new AssemblyGenerator(Context);
            // foreach casts each returned item to Sql2005Assembly, so an element of any other type
            // throws InvalidCastException.
            foreach (Sql2005Assembly a in assemblies)
            {
                if (ConsoleHelper.IsBatchMode)
                    ConsoleHelper.
                        WriteVerboseLn(
                            string.Format(Resources.Documenting, a.Owner, a.Name));
                generatorSingle.SetAssembly(a);
                generatorSingle.Generate(generator);
            }
        }
    }
}

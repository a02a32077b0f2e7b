/*
 * Writes the partition schemes chapter for the current database. It adds a bookmarked header and a
 * name/description summary table of the schemes, sorted by name. It then writes a detailed section
 * for each scheme that the table generator returns. The progress maximum is set from the count of
 * those schemes. One PartitionSchemeGenerator is reused, and its scheme is reassigned before every
 * Generate call. Verbose console messages appear only in batch mode.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal;
using SelsaRen.Common.Documenter.Internal.DataSources;
using SelsaRen.Common.Documenter.Internal.ColumnGenerators;
using SelsaRen.Common.Scripting;
using Sql2005PartitionScheme = SelsaRen.Common.Scripting.Sql2005PartitionScheme;
namespace SelsaRen.Common.Documenter.Generators
{
    internal class PartitionSchemesGenerator : ObjectsGenerator 
    {
        public PartitionSchemesGenerator(IDatabaseContext<IDatabaseDatasource> context)
            : base(context)
        { }

        internal override void Generate(DocumentGenerator generator)
        {
            if (ConsoleHelper.IsBatchMode)
            {
                ConsoleHelper.WriteVerboseLn(String.Format(Resources.DocumentingPartitionSchema, Database.Name));
            }

            generator.SetStyle(StyleTypes.Header);
            // The "PartitionSchemes" bookmark wraps the header line and serves as the anchor for
            // this chapter.
            generator.StartBookmark(Context, "PartitionSchemes");
            generator.WriteLine("List of partition schemes");
            generator.EndBookmark();
            TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlObject> tableDescription =
                    new TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlObject>();
            tableDescription.Header = "Partition Schemes";
            // OnEmptyList is the text shown when there are no rows, and ObjectNameForCounter
            // labels the row count.
            tableDescription.OnEmptyList = "No partition schemes exist";
            tableDescription.TableWidth = new WidthDescription(95, true);
            tableDescription.CheckObject = null;
            tableDescription.ObjectNameForCounter = "partition scheme(s)";
            tableDescription.Columns.Add(new TableColumnObjectNameGenerator());
            tableDescription.Columns.Add(new TableColumnDescriptionGenerator());
            // Sorts the database's own list in place with string CompareTo, so "ps_b", "ps_a"
            // becomes "ps_a", "ps_b"; the new order also applies to anything that reads the list
            // later.
            Database.PartitionSchemes.Sort((SqlObject a, SqlObject b) => a.Name.CompareTo(b.Name));
            // GenerateTable returns the schemes it kept, and only those get detailed sections
            // below.
            var filteredPartitions = TableGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>.GenerateTable(generator, Context,
                                                                              Database.PartitionSchemes,
                                                                              tableDescription);

            // The maximum comes from the kept count, so the one SetPartialProgressInc call made
            // per scheme adds up to it.
            generator.SetPartialProgressMax(GeneralHelper.GetCountProgressStepForCollection(generator.Options, filteredPartitions.Count, ObjectType.PartitionScheme));

            // One instance serves every scheme; the setter swaps its target on each pass.
            PartitionSchemeGenerator partitionFunctionGenerator = new PartitionSchemeGenerator(Context);
            foreach (Sql2005PartitionScheme partition in filteredPartitions)
            {
                if (ConsoleHelper.IsBatchMode)
                {
                    ConsoleHelper.WriteVerboseLn(String.Format(Resources.Documenting, partition.Owner, partition.Name));
                }

                partitionFunctionGenerator.PartitionScheme = partition;
                partitionFunctionGenerator.Generate(generator);
            }
        }
    }
}

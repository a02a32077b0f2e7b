/*
 * Writes the partitions block for one SSAS table. It writes an h5 heading and a five-column
 * summary with one row per partition, then a detail block per partition from
 * TablePartitionGenerator. The list is taken from the table at construction and iterated twice,
 * first for the summary rows and then for the details, so both appear in the same order.
 */
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Helpers;
using SSASLoader.MetadataModels.Server.Database.Cube.CubeDimension;
using SSASLoader.MetadataModels.Server.Database.Cube.MeasureGroup.Partition;
using System;
using System.Collections.Generic;

namespace SelsaRen.Common.Documenter.SsasGenerators
{
    class TablePartitionsGenerator : ObjectsGenerator
    {
        /// <summary>
        /// Only the constructor that takes a table assigns this; the context-only constructor
        /// leaves it null, so Generate needs an instance built from a table.
        /// </summary>
        private readonly List<PartitionMetadata> m_partitions;

        public TablePartitionsGenerator(SsasDatabaseContext context) : base(context) { }

        public TablePartitionsGenerator(SsasDatabaseContext context, CubeDimensionMetadata table) : base(context)
        {
            m_partitions = table.Partitions;
        }

        internal override void Generate(DocumentGenerator generator)
        {
            // The heading, caption row and EndTable are written unconditionally, so a table with
            // no partitions still gets an empty summary table.
            generator.SetStyle(StyleTypes.Header);
            generator.InsertHtml("<h5>Partitions</h5>");
            generator.WriteLine("List of partitions");

            //create header for keys
            long[] width =
          {
                20,
                20,
                20,
                20,
                20
            };

            generator.SetStyle(StyleTypes.TableCaption);
            // Five columns of 20 sum to 100 within a table width of 95; Array.ConvertAll turns
            // each long into a WidthDescription.
            generator.StartTable(Array.ConvertAll(width, entry => new WidthDescription(entry)), new WidthDescription(95));

            generator.SaveStyle();
            generator.InsertCell();
            generator.RestoreStyle();
            generator.Write("Name");
            generator.InsertCell();
            generator.Write("Storage mode");
            generator.InsertCell();
            generator.Write("Status");
            generator.InsertCell();
            generator.Write("Last schema update");
            generator.InsertCell();
            generator.Write("Date created");
            generator.EndRow();

            //table entries
            generator.SaveStyle();
            generator.SetStyle(StyleTypes.Table);

            foreach (PartitionMetadata partition in m_partitions)
            {
                generator.InsertCell();
                // Only the name goes straight to InsertHyperlink; the other four values go through
                // InsertHyperlinkIfNotNullOrEmpty from the base class.
                generator.InsertHyperlink(partition.Name);
                generator.InsertCell();
                InsertHyperlinkIfNotNullOrEmpty(generator, partition.StorageMode.ToString());
                generator.InsertCell();
                InsertHyperlinkIfNotNullOrEmpty(generator, partition.State);
                generator.InsertCell();
                InsertHyperlinkIfNotNullOrEmpty(generator, partition.LastSchemaUpdate);
                generator.InsertCell();
                InsertHyperlinkIfNotNullOrEmpty(generator, partition.CreatedTimestamp);
                generator.EndRow();
            }

            generator.EndTable();
            //created paragraph after table
            generator.WriteLine(" ");

            // One TablePartitionGenerator is reused for every partition. SetPartition must come
            // before each Generate call so that the detail block describes the current partition.
            TablePartitionGenerator generatorPartition = new TablePartitionGenerator(Context);
            foreach (PartitionMetadata partition in m_partitions)
            {
                //write body for partition attributes
                generatorPartition.SetPartition(partition);
                generatorPartition.Generate(generator);
            }
        }
    }
}

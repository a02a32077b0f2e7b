/*
 * Writes the Tables section of an SSAS database document, treating each dimension of each cube in
 * Context.Database as a table. It writes an h3 heading and a seven-column summary with one row per
 * table. It then walks the same cubes and dimensions again and passes each one to a single reused
 * TableGenerator for its detail block. SelectMany keeps cube order and then dimension order, so
 * summary rows and detail blocks follow the same sequence.
 */
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Logging;
using SSASLoader.MetadataModels.Server.Database.Cube.CubeDimension;
using System;
using System.Globalization;
using System.Linq;

namespace SelsaRen.Common.Documenter.SsasGenerators
{
    class TablesGenerator : ObjectsGenerator
    {
        public TablesGenerator(SsasDatabaseContext context) : base(context) { }

        internal override void Generate(DocumentGenerator generator)
        {
            Logger.Info("Tables generation started");

            generator.SetStyle(StyleTypes.Header);
            generator.InsertHtml("<h3>Tables</h3>");
            generator.WriteLine("List of tables");

            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.WriteLine("Tables");

            //create header for keys
            long[] width =
            {
                30,
                10,
                10,
                10,
                10,
                20,
                10
            };

            generator.SetStyle(StyleTypes.TableCaption);
            // The widths 30+10+10+10+10+20+10 sum to 100 within a table width of 95; the 30 and 20
            // columns hold the name and the description.
            generator.StartTable(Array.ConvertAll(width, entry => new WidthDescription(entry)), new WidthDescription(95));

            generator.SaveStyle();
            generator.InsertCell();
            generator.RestoreStyle();
            generator.Write("Name");
            generator.InsertCell();
            generator.Write("Column count");
            generator.InsertCell();
            generator.Write("Hierarchy count");
            generator.InsertCell();
            generator.Write("Partition count");
            generator.InsertCell();
            generator.Write("Visible");
            generator.InsertCell();
            generator.Write("Description");
            generator.InsertCell();
            generator.Write("Date created");
            generator.EndRow();

            //table entries for overview
            generator.SaveStyle();
            generator.SetStyle(StyleTypes.Table);

            // SelectMany flattens the Dimensions of every cube into one sequence, so a dimension
            // listed under two cubes yields two rows.
            foreach (var table in Context.Database.Cubes.SelectMany(cube => cube.Dimensions))
            {
                generator.InsertCell();
                generator.InsertHyperlink(table.Name);
                generator.InsertCell();
                // The three count columns are the Count values of the table's Attributes,
                // Hierarchies and Partitions collections, written as text.
                generator.InsertHyperlink(table.Attributes.Count.ToString());
                generator.InsertCell();
                generator.InsertHyperlink(table.Hierarchies.Count.ToString());
                generator.InsertCell();
                generator.InsertHyperlink(table.Partitions.Count.ToString());
                generator.InsertCell();
                generator.InsertHyperlink(table.Visible.ToString());
                generator.InsertCell();
                generator.InsertHyperlink(table.Description);
                generator.InsertCell();
                // The date is the table's own database dimension's, as its detail block shows it.
                // InvariantCulture keeps the date text the same on any machine locale.
                generator.InsertHyperlink(table.Dimension.CreatedTimestamp.ToString(CultureInfo.InvariantCulture));
                generator.EndRow();
            }

            // The summary table is closed even when no cube has dimensions, which leaves just the
            // caption row.
            generator.EndTable();
            //created paragraph after table
            generator.WriteLine(" ");

            // One TableGenerator is reused for all tables. SetTable must come before each Generate
            // call so that the detail block reflects the current table.
            TableGenerator tableGenerator = new TableGenerator(Context);
            //Create information about tables
            foreach (var cube in Context.Database.Cubes)
            {
                //get list of tables from context, look in dimensions
                foreach (CubeDimensionMetadata table in cube.Dimensions)
                {
                    //write body for table attributes
                    tableGenerator.SetTable(table);
                    tableGenerator.Generate(generator);
                }
            }
            // This log line is written after every detail block, pairing with the start message at
            // the top.
            Logger.Info("Tables generation finished");
        }
    }
}

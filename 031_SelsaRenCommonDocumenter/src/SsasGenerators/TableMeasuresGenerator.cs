/*
 * Builds the Measures section for one table: a three-column list of its measures, each with a
 * hyperlinked name, its format string and its default-field-set flag, followed by one detail page
 * per measure. The measures come from the table given to the two-argument constructor, and the
 * same list is walked twice, first for the rows and then for the pages. A single
 * TableMeasureGenerator produces every detail page and is re-pointed at each measure in turn.
 */
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Generators;
using SelsaRen.Common.Documenter.Helpers;
using System.Collections.Generic;
using SSASLoader.MetadataModels.Server.Database.Cube.CubeDimension;

namespace SelsaRen.Common.Documenter.SsasGenerators
{
    internal class TableMeasuresGenerator : ObjectsGenerator
    {
        /// <summary>
        /// Set only by the two-argument constructor; both loops in Generate iterate it.
        /// </summary>
        private readonly List<CubeMeasureMetadata> m_measures;

        /// <summary>
        /// Creates measures generator
        /// </summary>
        /// <param name="context">Database context</param>
        public TableMeasuresGenerator(SsasDatabaseContext context)
            : base(context)
        {
        }

        /// <summary>
        /// Creates measures generator for the measures of a table
        /// </summary>
        /// <param name="context">Database context</param>
        /// <param name="table">Cube dimension metadata</param>
        public TableMeasuresGenerator(SsasDatabaseContext context, CubeDimensionMetadata table)
            : base(context)
        {
            m_measures = table.Measures;
        }

        /// <summary>
        /// Generates measures list and a page for each measure
        /// </summary>
        /// <param name="generator">Document generator instance</param>
        internal override void Generate(DocumentGenerator generator)
        {
            generator.SetStyle(StyleTypes.Header);
            generator.InsertHtml("<h5>Measures</h5>");

            generator.WriteLine("List of measures");

            generator.SetStyle(StyleTypes.TableCaption);
            // The column widths 40, 30 and 30 add up to 100, one per header cell written below;
            // the last argument describes the table as a whole.
            generator.StartTable(new WidthDescription[] {
                new WidthDescription(40, true), 
                new WidthDescription(30, true),
                new WidthDescription(30, true) }, new WidthDescription(95, true));

            // The caption style is saved before the first cell is created and restored right after
            // it, before the header text is written.
            generator.SaveStyle();
            generator.InsertCell();
            generator.RestoreStyle();
            generator.Write("Name");
            generator.InsertCell();
            generator.Write("Format string");
            generator.InsertCell();
            generator.Write("In default field set");

            generator.EndRow();
            generator.SaveStyle();

            generator.SetStyle(StyleTypes.Table);
            foreach (var measure in m_measures)
            {
                generator.InsertCell();
                generator.InsertHyperlink(measure.Name);
                generator.InsertCell();
                InsertHyperlinkIfNotNullOrEmpty(generator, measure.FormatString);
                generator.InsertCell();
                InsertHyperlinkIfNotNullOrEmpty(generator, measure.InDefaultFieldSet);

                generator.EndRow();
            }

            generator.EndTable();
            generator.WriteLine(" ");

            // One instance serves every measure: its Generate reads whichever measure was set
            // last, so SetMeasure must come before each Generate call.
            var tableMeasureGenerator = new TableMeasureGenerator(Context);

            foreach (var measure in m_measures)
            {
                tableMeasureGenerator.SetMeasure(measure);
                tableMeasureGenerator.Generate(generator);
            }
        }
    }
}

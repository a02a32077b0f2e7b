/*
 * Writes the documentation for one perspective: an h4 heading with its name, a Tables line, and
 * for each dimension of the perspective a three-column table of attribute name, type and
 * description. The perspective is held in a field set through SetPerspective, so one instance can
 * be reused for several perspectives as long as SetPerspective is called before each Generate.
 * Each dimension's rows come from its Dimension or, when that is null, from its CubeDimension's
 * attributes. A dimension with neither produces nothing.
 */
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Logging;
using SSASLoader.MetadataModels.Server.Database.Cube.CubeDimension;
using SSASLoader.MetadataModels.Server.Database.Cube.MeasureGroup;
using SSASLoader.MetadataModels.Server.Database.Cube.Perspective;
using SSASLoader.MetadataModels.Server.Database.Cube.Perspective.PerspectiveDimension;
using SSASLoader.MetadataModels.Server.Database.Cube.Perspective.PerspectiveDimension.PerspectiveAttribute;
using SSASLoader.MetadataModels.Server.Database.Dimension.DimensionAttribute;

namespace SelsaRen.Common.Documenter.SsasGenerators
{
    /// <summary>
    /// Generates documentation for perspectives.
    /// </summary>
    internal class PerspectiveGenerator : ObjectsGenerator
    {
        /// <summary>
        /// Null until SetPerspective runs, and Generate reads its Name at once, so Generate must
        /// not be called first.
        /// </summary>
        private PerspectiveMetadata m_perspective;


        /// <summary>
        /// Initializes a new instance of the <see cref="SelsaRen.Common.Documenter.SsasGenerators.PerspectiveGenerator"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        public PerspectiveGenerator(SsasDatabaseContext context) : base(context) {}

        /// <summary>
        /// Only forwards to the private Perspective method, which stores the value; the last call
        /// before Generate wins.
        /// </summary>
        public void SetPerspective(PerspectiveMetadata perspective)
        {
            Perspective(perspective);
        }
        /// <summary>
        /// Generates a perspectives document.
        /// </summary>
        internal override void Generate(DocumentGenerator generator)
        {
            Logger.Info("Perspective '{0}' generation started", m_perspective.Name);

            generator.SetStyle(StyleTypes.Header);
            generator.InsertHtml("<h4>" + m_perspective.Name + "</h4>");

            generator.WriteLine("Tables");

            // Tables are written in the order of the perspective's Dimensions. An empty list
            // leaves just the heading and the Tables line.
            foreach (var table in m_perspective.Dimensions)
            {
                GenerateTableColumns(generator, table);
            }

            Logger.Info("Perspective generation finished");
        }

        /// <summary>
        /// Generates properties for each table in the perspective.
        /// </summary>
        /// <param name="generator">The generator.</param>
        /// <param name="table">The table.</param>
        private static void GenerateTableColumns(DocumentGenerator generator, PerspectiveDimensionMetadata table)
        {
            generator.SetStyle(StyleTypes.SecondaryHeader);
            
            // Dimension takes precedence over CubeDimension, and the same order is checked again
            // below to pick the rows, so the heading and rows come from the same source. With both
            // null, the method returns before writing a heading or starting a table.
            if (table.Dimension != null)
                generator.WriteLine(string.Format(Resources.PERSPECTIVE_TABLE_COLUMNS, table.Dimension.Name));
            else if (table.CubeDimension != null)
                generator.WriteLine(string.Format(Resources.PERSPECTIVE_TABLE_COLUMNS, table.CubeDimension.Name));
            else
                return;

            generator.SetStyle(StyleTypes.TableCaption);

            // Widths 40+30+30 add up to 100 inside an overall width of 95.
            generator.StartTable(
                new[]
                {
                    new WidthDescription(40, true),
                    new WidthDescription(30, true), 
                    new WidthDescription(30, true), 
                },
                new WidthDescription(95, true));

            //Caption row
            generator.SaveStyle();
            generator.InsertCell();
            generator.RestoreStyle();
            generator.Write("Name");
            generator.InsertCell();
            generator.Write("Type");
            generator.InsertCell();
            generator.Write("Description");
            generator.EndRow();

            generator.SaveStyle();
            generator.SetStyle(StyleTypes.Table);

            if (table.Dimension != null)
            {
                foreach (var column in table.Dimension.Attributes)
                {
                    generator.InsertCell();
                    // Cells are filled with InsertHyperlink rather than Write, and the type is
                    // shown by its ToString text.
                    generator.InsertHyperlink(column.Name);
                    generator.InsertCell();
                    generator.InsertHyperlink(column.Type.ToString());
                    generator.InsertCell();
                    generator.InsertHyperlink(column.Description);
                    generator.EndRow();
                }

            }
            else if (table.CubeDimension != null)
            {
                // For a cube dimension each entry wraps a dimension attribute, so name, type and
                // description are read through column.Attribute.
                foreach (var column in table.CubeDimension.Attributes)
                {
                    generator.InsertCell();
                    generator.InsertHyperlink(column.Attribute.Name);
                    generator.InsertCell();
                    generator.InsertHyperlink(column.Attribute.Type.ToString());
                    generator.InsertCell();
                    generator.InsertHyperlink(column.Attribute.Description);
                    generator.EndRow();
                }
            }
            else
            {
                return;
            }
            
            // The table is ended here; the blank line separates it from the next table's heading.
            generator.EndTable();
            generator.WriteLine(" ");
        }

        private void Perspective(PerspectiveMetadata perspective)
        {
            m_perspective = perspective;
        }
    }
}

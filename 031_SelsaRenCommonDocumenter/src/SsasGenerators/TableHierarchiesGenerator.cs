/*
 * Writes the Hierarchies section for one dimension. It first writes a summary table with one row
 * per hierarchy, giving its name, level count, processing state and structure type. It then writes
 * a detailed block for each hierarchy in the same order. The hierarchy list is taken from the
 * dimension by the two-argument constructor. The single-argument constructor leaves it null, and
 * foreach then throws a NullReferenceException in Generate.
 */
using System.Collections.Generic;
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Helpers;
using SSASLoader.MetadataModels.Server.Database.Cube.CubeDimension;
using SSASLoader.MetadataModels.Server.Other;

namespace SelsaRen.Common.Documenter.SsasGenerators
{
    internal class TableHierarchiesGenerator : ObjectsGenerator
    {
        /// <summary>
        /// Holds a reference to the dimension's own hierarchy list, not a copy. It is read twice in
        /// Generate, once for the summary rows and once for the detail blocks.
        /// </summary>
        private readonly List<HierarchyMetadata> m_hierarchies;

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="context"></param>
        public TableHierarchiesGenerator(SsasDatabaseContext context) : base(context)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="context">Ssas database context</param>
        /// <param name="table"></param>
        public TableHierarchiesGenerator(SsasDatabaseContext context, CubeDimensionMetadata table) : base(context)
        {
            m_hierarchies = table.Dimension.Hierarchies;
        }
        #endregion //Constructor

        #region Methods
        /// <summary>
        /// Hierarchies header generation
        /// </summary>
        /// <param name="generator"></param>
        internal override void Generate(DocumentGenerator generator)
        {
            //Title
            generator.SetStyle(StyleTypes.Header);
            // An h5 heading places this section one level below the table's h4 heading.
            generator.InsertHtml("<h5>Hierarchies</h5>");

            //List of
            generator.WriteLine("List of hierarchies");

            //Columns header
            generator.SetStyle(StyleTypes.TableCaption);
            // Four equal columns of 25 each, matching the four header cells written below.
            generator.StartTable(new[]
            {
                new WidthDescription(25, true),
                new WidthDescription(25, true),
                new WidthDescription(25, true),
                new WidthDescription(25, true)
            }, new WidthDescription(95, true));

            generator.SaveStyle();
            generator.InsertCell();
            generator.RestoreStyle();
            generator.Write("Name");
            generator.InsertCell();
            generator.Write("Level count");
            generator.InsertCell();
            generator.Write("Processing state");
            generator.InsertCell();
            generator.Write("Structure type");

            generator.EndRow();

            // Columns
            generator.SaveStyle();
            generator.SetStyle(StyleTypes.Table);
            
            // The Name cell is always written directly. The other three cells go through the
            // inherited InsertHyperlinkIfNotNullOrEmpty helper.
            foreach (HierarchyMetadata hierarchy in m_hierarchies)
            {
                //--------- Name ---------
                generator.InsertCell();
                generator.InsertHyperlink(hierarchy.Name);

                //-------- Level count ---------
                generator.InsertCell();
                InsertHyperlinkIfNotNullOrEmpty(generator, hierarchy.Levels.Count);

                //-------- Processing state --------
                generator.InsertCell();
                InsertHyperlinkIfNotNullOrEmpty(generator, hierarchy.ProcessingState);
                
                //-------- Structure type --------
                generator.InsertCell();
                InsertHyperlinkIfNotNullOrEmpty(generator, hierarchy.StructureType);

                generator.EndRow();
            }
            // The overview table is closed before the detail sections begin.
            generator.EndTable();
            generator.WriteLine(" ");

            //Hierarchies generation
            TableHierarchyGenerator generatorColumn = new TableHierarchyGenerator(Context);
            // A single TableHierarchyGenerator is reused for every hierarchy. SetHierarchy must be
            // called before each Generate, because Generate documents whichever hierarchy was set
            // last.
            foreach (HierarchyMetadata hierarchy in m_hierarchies)
            {
                generatorColumn.SetHierarchy(hierarchy);
                generatorColumn.Generate(generator);
            }
        }
        #endregion //Methods
    }
}

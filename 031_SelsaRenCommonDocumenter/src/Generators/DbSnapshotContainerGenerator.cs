/*
 * Writes a "Database snapshots" section: a bookmarked header, an index table with one hyperlink
 * row per selected snapshot, and then full documentation of each snapshot through an offline
 * database context and DatabaseGenerator, reporting progress along the way. SnapshotContainer must
 * be assigned before Generate is called.
 */
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal.DataSources;
using static SelsaRen.Common.Documenter.Classes.StatusReporting;

namespace SelsaRen.Common.Documenter.Generators
{
    internal class DbSnapshotContainerGenerator
        : Generator
    {
        public DbSnapshotContainerDataSource SnapshotContainer { get; set; }

        /// <summary>
        /// Generates metadata artifacts against the target document generator
        /// </summary>
        /// <param name="generator">A generator for document context</param>
        internal override void Generate(DocumentGenerator generator)
        {            
            // With no selected snapshots the whole section is skipped, so no header, bookmark or
            // empty index table is written.
            if (0 == SnapshotContainer.SnapshotSelection.Count)
                return;
            generator.SetStyle(StyleTypes.Header);
            generator.StartBookmark("DbSnapshots");
            generator.WriteLine("Database snapshots");
            generator.EndBookmark();
            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.WriteLine("Database snapshots index");

            generator.StartTable(new[] 
                                     {
                                         new WidthDescription(180),
                                         null,
                                     }, new WidthDescription(95, true));
            generator.SetStyle(StyleTypes.TableCaption);
            generator.InsertCell();
            generator.Write("Snapshot");
            generator.EndRow();
            generator.SetStyle(StyleTypes.Table);

            if (null == SnapshotContainer)
                return;
            foreach (var keyValuePair in SnapshotContainer.SnapshotSelection)
            {
                // The style is saved and restored around the cell insert so the cell takes Table
                // style while the hyperlink is written in the style active before it.
                generator.SaveStyle();
                generator.SetStyle(StyleTypes.Table);
                generator.InsertCell();
                generator.RestoreStyle();
                generator.InsertHyperlink(keyValuePair.Value);
                generator.EndRow();
            }

            generator.EndTable();                        
            // Reserves 38 progress units per snapshot before the per-snapshot documentation runs;
            // for example, 3 snapshots give 114.
            Progress.Status.InitPartial(38 * SnapshotContainer.SnapshotSelection.Count);
            foreach (var keyValuePair in SnapshotContainer.SnapshotSelection)
            {
                // Each selection value serves both as the index hyperlink target above and as the
                // source for that snapshot's offline data source.
                var databaseContext = new OfflineDatabaseContext(SnapshotContainer, new OfflineDatabaseDataSource(SnapshotContainer, keyValuePair.Value)); 
                new DatabaseGenerator(databaseContext).Generate(generator);
            }
            // The overall progress step advances once, after all snapshots are documented.
            Progress.Status.NextOverall("Documented database snapshots");
        }
    }
}

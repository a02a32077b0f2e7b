/*
 * Writes the mining-structure section of an SSAS database document. It starts with a summary table
 * that has one row per structure. Then, for each structure, it writes a property table; for each
 * of that structure's mining models, a property table and a column table; and for each model
 * column, a small property table. The summary reads the context's database. The detail tables
 * instead re-read server metadata, which Generate fetches into a static field at its start, and
 * they find the database, structure and model again by name. Every table follows the same pattern:
 * StartTable, a caption row, data rows built from InsertCell/Write pairs, and EndTable.
 */
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal.DataSources;
using SelsaRen.Common.Logging;
using SSASLoader.MetadataModels.Server;
using SSASLoader.MetadataModels.Server.Database;
using SSASLoader.MetadataModels.Server.Database.MiningStructure;
using SSASLoader.MetadataModels.Server.Database.MiningStructure.MiningModel;
using SSASLoader.MetadataModels.Server.Database.MiningStructure.MiningModel.MiningModelColumn;

namespace SelsaRen.Common.Documenter.SsasGenerators
{
    /// <summary>
    /// Generator for mining structures
    /// </summary>
    internal class MiningStructuresGenerator : ObjectsGenerator
    {
        /// <summary>
        /// Static, so every instance shares it. Generate overwrites it on each call, and the lookup
        /// methods below read it, so Generate must have run before GenerateMiningModels is called
        /// from elsewhere.
        /// </summary>
        public static ServerMetadata m_serverMetadata;

        /// <summary>
        /// Initializes a new instance of the <see cref="MiningStructuresGenerator"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        public MiningStructuresGenerator(Contexts.SsasDatabaseContext context) : base(context) { }

        /// <summary>
        /// Generates the mining structures section for the given database.
        /// </summary>
        internal override void Generate(DocumentGenerator generator)
        {
            // Loaded before anything is written, so the detail tables produced at the end of this
            // method have server metadata to search.
            m_serverMetadata = SsasServerConnection.GetSsasServerMetadata();

            Logger.Info("Mining structures generation started");

            generator.SetStyle(StyleTypes.Header);

            // The section heading is h3, and structures, models and columns below use h4, h5 and
            // h6, so the heading levels show the nesting.
            generator.InsertHtml("<h3>Mining structures</h3>");

            generator.SetStyle(StyleTypes.TableCaption);

            // Six columns whose widths add up to 20+15+15+15+15+20 = 100, inside an overall width
            // of 95.
            generator.StartTable(
                new[]
                {
                    new WidthDescription(20, true),
                    new WidthDescription(15, true),
                    new WidthDescription(15, true),
                    new WidthDescription(15, true),
                    new WidthDescription(15, true),
                    new WidthDescription(20, true)

                },
                new WidthDescription(95, true));

            //Caption row
            generator.SaveStyle();
            // Save style, insert the first cell, then restore style is the caption-row pattern of
            // every table in this file; the remaining header cells are plain InsertCell/Write
            // pairs closed by EndRow.
            generator.InsertCell();
            generator.RestoreStyle();
            generator.Write("Name");
            generator.InsertCell();
            generator.Write("Source");
            generator.InsertCell();
            generator.Write("Column count");
            generator.InsertCell();
            generator.Write("Mining model count");
            generator.InsertCell();
            generator.Write("State");
            generator.InsertCell();
            generator.Write("Description");
            generator.EndRow();

            generator.SetStyle(StyleTypes.Table);

            // Summary rows come from the context's database, not from m_serverMetadata, and the
            // detail tables below are tied to them only by name. An empty collection leaves a
            // table with just the caption row.
            foreach (var miningStructure in Context.Database.MiningStructures)
            {
                generator.SaveStyle();
                generator.SetStyle(StyleTypes.Table);
                generator.InsertCell();
                generator.RestoreStyle();
                generator.InsertHyperlink(miningStructure.Name);
                generator.InsertCell();
                // The Source cell is always written as an empty string.
                generator.InsertHyperlink(string.Empty);
                generator.InsertCell();
                // Counts are the collection sizes; for example, a structure with 4 columns and 2
                // models shows 4 and 2.
                generator.InsertHyperlink(miningStructure.Columns.Count.ToString());
                generator.InsertCell();
                generator.InsertHyperlink(miningStructure.MiningModels.Count.ToString());
                generator.InsertCell();
                generator.InsertHyperlink(miningStructure.State.ToString());
                generator.InsertCell();
                generator.InsertHyperlink(miningStructure.Description);
                generator.EndRow();
            }

            // The summary table is closed before the per-structure tables, which each open their
            // own table.
            generator.EndTable();

            // Detail tables follow the summary table, and this call goes on to the models and
            // columns of each structure.
            GenerateMiningStructuresProperties(generator, Context.Database.Name);

            Logger.Info("Mining structures generation finished");
        }

        /// <summary>
        /// Generates mining models.
        /// </summary>
        /// <param name="generator">The generator.</param>
        internal void GenerateMiningModels(DocumentGenerator generator, string dbName, string miningModelName)
        {
            // Walks the whole server metadata on each call and acts only on databases whose name
            // equals dbName; if several match, each one is written.
            foreach (var database in m_serverMetadata.Databases)
            {
                if (database.Name != dbName)
                    continue;

                foreach (var miningStructure in database.MiningStructures)
                {
                    // miningModelName is compared with the structure's name, so this selects a
                    // structure and then writes every model in it;
                    // GenerateMiningStructuresProperties passes the structure name here.
                    if (miningStructure.Name != miningModelName)
                        continue;

                    foreach (var miningModel in miningStructure.MiningModels)
                    {
                        generator.SetStyle(StyleTypes.TableCaption);

                        // One two-column property table per model, widths 50+50 inside an overall
                        // width of 95.
                        generator.StartTable(
                            new[]
                            {
                                new WidthDescription(50, true),
                                new WidthDescription(50, true),

                            },
                            new WidthDescription(95, true));

                        //Caption row
                        generator.SaveStyle();
                        generator.SetStyle(StyleTypes.Header);
                        // The model heading is written after the table is started and before its first
                        // cell, so it stands above the property table.
                        generator.InsertHtml("<h5>" + miningModel.Name + "</h5>");
                        generator.InsertCell();
                        generator.RestoreStyle();
                        generator.Write("Property");
                        generator.InsertCell();
                        generator.Write("Value");
                        generator.EndRow();

                        generator.SaveStyle();
                        generator.SetStyle(StyleTypes.Table);

                        // Each property is one two-cell row. Values are rendered with ToString,
                        // the language's English name, or ToLongDateString, which uses the current
                        // culture and drops the time.
                        AddPropertyRow(generator, "Algorithm", miningModel.Algorithm);
                        AddPropertyRow(generator, "Allow drill through", miningModel.AllowDrillThrough.ToString());
                        AddPropertyRow(generator, "Collation", miningModel.Collation);
                        AddPropertyRow(generator, "Date created", miningModel.CreatedTimestamp.ToLongDateString());
                        AddPropertyRow(generator, "Is loaded", miningModel.IsLoaded.ToString());
                        AddPropertyRow(generator, "Language", miningModel.Language.EnglishName);
                        AddPropertyRow(generator, "Last processed", miningModel.LastProcessed.ToLongDateString());
                        AddPropertyRow(generator, "Last schema update", miningModel.LastSchemaUpdate.ToLongDateString());

                        generator.EndTable();

                        // The Columns heading and five-column table list every model column in one
                        // row each, before GenerateColumn writes a separate property table per
                        // column.
                        generator.SetStyle(StyleTypes.Header);
                        generator.WriteLine("Columns");
                        generator.SetStyle(StyleTypes.TableCaption);

                        generator.StartTable(
                            new[]
                            {
                                new WidthDescription(20, true),
                                new WidthDescription(20, true),
                                new WidthDescription(20, true),
                                new WidthDescription(20, true),
                                new WidthDescription(20, true),

                            },
                            new WidthDescription(95, true));

                        //Caption row
                        generator.SaveStyle();
                        generator.InsertCell();
                        generator.RestoreStyle();
                        generator.Write("Column");
                        generator.InsertCell();
                        generator.Write("Is nested table");
                        generator.InsertCell();
                        generator.Write("Usage");
                        generator.InsertCell();
                        generator.Write("Filter");
                        generator.InsertCell();
                        generator.Write("Description");
                        generator.EndRow();

                        generator.SetStyle(StyleTypes.Table);

                        // Each row saves the current style, switches to Table for the first cell
                        // and restores it, the same per-row pattern as the summary table.
                        foreach (var column in miningModel.Columns)
                        {
                            generator.SaveStyle();
                            generator.SetStyle(StyleTypes.Table);
                            generator.InsertCell();
                            generator.RestoreStyle();
                            generator.Write(column.Name);
                            generator.InsertCell();
                            generator.Write(column.IsNestedTable.ToString());
                            generator.InsertCell();
                            generator.Write(column.Usage);
                            generator.InsertCell();
                            generator.Write(column.Filter);
                            generator.InsertCell();
                            generator.Write(column.Description);
                            generator.EndRow();
                        }

                        // The column list table is closed before GenerateColumn, which starts its
                        // own tables.
                        generator.EndTable();

                        // Passes names rather than objects, so GenerateColumn searches
                        // m_serverMetadata again from the root to reach this same model.
                        GenerateColumn(generator, database.Name, miningStructure.Name, miningModel.Name);
                    }
                }
            }
        }

        /// <summary>
        /// Writes one finished row of two cells, label then value, so callers must have an open
        /// two-column table.
        /// </summary>
        private static void AddPropertyRow(DocumentGenerator generator, string property, string value)
        {
            generator.InsertCell();
            generator.Write(property);
            generator.InsertCell();
            generator.Write(value);
            generator.EndRow();
        }

        /// <summary>
        /// Generates mining column.
        /// </summary>
        /// <param name="generator">The generator.</param>
        private void GenerateColumn(DocumentGenerator generator, string dbName, string miningStructureName, string miningModelName)
        {
            // Narrows by database, structure and model name in turn. With no match nothing is
            // written, and each column of a matching model gets its own table.
            foreach (var database in m_serverMetadata.Databases)
            {
                if (database.Name != dbName)
                    continue;

                foreach (var miningStructure in database.MiningStructures)
                {
                    if (miningStructure.Name != miningStructureName)
                        continue;

                    foreach (var miningModel in miningStructure.MiningModels)
                    {
                        if (miningModel.Name != miningModelName)
                            continue;

                        foreach (MiningModelColumnMetadata column in miningModel.Columns)
                        {
                            generator.SetStyle(StyleTypes.TableCaption);

                            generator.StartTable(
                                new[]
                                {
                                    new WidthDescription(50, true),
                                    new WidthDescription(50, true),

                                },
                                new WidthDescription(95, true));

                            //Caption row
                            generator.SaveStyle();
                            generator.SetStyle(StyleTypes.Header);
                            // The column name becomes an h6 heading, one level below the h5 model
                            // heading, written inside the just-started table before its first
                            // cell.
                            generator.InsertHtml("<h6>"+column.Name+"</h6>");
                            generator.InsertCell();
                            generator.RestoreStyle();
                            generator.Write("Property");
                            generator.InsertCell();
                            generator.Write("Value");
                            generator.EndRow();

                            generator.SaveStyle();
                            generator.SetStyle(StyleTypes.Table);

                            AddPropertyRow(generator, "Is nested table", column.IsNestedTable.ToString());
                            // The parent names are read through the column's own parent references
                            // rather than the loop variables.
                            AddPropertyRow(generator, "Parent mining model", column.ParentMiningModel.Name);
                            AddPropertyRow(generator, "Parent mining structure", column.ParentMiningStructure.Name);
                            AddPropertyRow(generator, "Usage", column.Usage);
                            

                            // Each column's table is closed inside the loop, so a model with N
                            // columns yields N separate tables.
                            generator.EndTable();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Generates mining structures properties.
        /// </summary>
        /// <param name="generator">The generator.</param>
        /// <param name="dbName">Name of the database.</param>
        private void GenerateMiningStructuresProperties(DocumentGenerator generator, string dbName)
        {
            // Called once from Generate after the summary table. For every database matching
            // dbName, it writes each structure's property table followed by its models.
            foreach (var database in m_serverMetadata.Databases)
            {
                // The braces after the continue run only for a database whose name matches.
                if (database.Name != dbName) continue;
                {
                    generator.SetStyle(StyleTypes.TableCaption);

                    //Caption row
                    generator.SaveStyle();

                    // One table is started and ended for each structure inside the loop.
                    foreach (var miningStructure in database.MiningStructures)
                    {
                        // One table per structure: StartTable, an h4 heading with the structure
                        // name, the caption row, thirteen property rows, EndTable, then that
                        // structure's models.
                        generator.SetStyle(StyleTypes.TableCaption);
                        generator.StartTable(
                            new[]
                            {
                                new WidthDescription(50, true),
                                new WidthDescription(50, true),

                            },
                            new WidthDescription(95, true));

                        generator.SetStyle(StyleTypes.Header);
                        generator.InsertHtml("<h4>" + miningStructure.Name + "</h4>");
                        generator.InsertCell();
                        generator.RestoreStyle();
                        generator.Write("Property");
                        generator.InsertCell();
                        generator.Write("Value");
                        generator.EndRow();

                        generator.SaveStyle();
                        generator.SetStyle(StyleTypes.Table);

                        // Cache mode is written via ToString, while Collation and FilterComponent
                        // are written as they are.
                        AddPropertyRow(generator, "Cache mode", miningStructure.CacheMode.ToString());
                        AddPropertyRow(generator, "Collation", miningStructure.Collation);
                        AddPropertyRow(generator, "Date created", miningStructure.CreatedTimestamp.ToLongDateString());
                        AddPropertyRow(generator, "Filter component", miningStructure.FilterComponent);
                        // Holdout values are written as their plain ToString text, with no
                        // formatting.
                        AddPropertyRow(generator, "Holdout actual size", miningStructure.HoldoutActualSize.ToString());
                        AddPropertyRow(generator, "Holdout max cases", miningStructure.HoldoutMaxCases.ToString());
                        AddPropertyRow(generator, "Holdout max percent", miningStructure.HoldoutMaxPercent.ToString());
                        AddPropertyRow(generator, "Holdout seed", miningStructure.HoldoutSeed.ToString());
                        AddPropertyRow(generator, "Is loaded", miningStructure.IsLoaded.ToString());
                        AddPropertyRow(generator, "Language", miningStructure.Language.EnglishName);
                        AddPropertyRow(generator, "Last processed", miningStructure.LastProcessed.ToLongDateString());
                        AddPropertyRow(generator, "Last schema update", miningStructure.LastSchemaUpdate.ToLongDateString());
                        AddPropertyRow(generator, "Source", string.Empty);

                        generator.EndTable();
                        // Models are written right after their structure's table, so each
                        // structure's models appear under its heading.
                        GenerateMiningModels(generator, database.Name, miningStructure.Name);
                    }
                }
            }
        }
    }
}

/*
 * Writes the Cubes section of an SSAS database document by driving a DocumentGenerator through a
 * fixed sequence of tables. Generate loads server metadata into the static m_serverMetadata,
 * writes a summary row per cube from Context.Database.Cubes, then hands off to
 * GenerateCubesProperties. That method writes a property table per cube and, for each non-empty
 * collection, a subsection for actions, dimensions, KPIs, calculations, measure groups and
 * perspectives. Most subsections write a summary table and then call a detail method, and measure
 * groups nest further into measures and partitions. Every helper finds its database, cube, group,
 * measure or partition again by name inside m_serverMetadata, so that field must be loaded before
 * any helper runs.
 */
using System;
using System.Linq;
using ActiproSoftware.SyntaxEditor;
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Generators;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Logging;
using SSASLoader.MetadataModels.Server;
using SSASLoader.MetadataModels.Server.Database;
using SSASLoader.MetadataModels.Server.Database.Cube;
using SSASLoader.MetadataModels.Server.Database.Cube.CubeDimension;
using SSASLoader.MetadataModels.Server.Database.Cube.Kpi;
using SSASLoader.MetadataModels.Server.Database.Cube.MdxScript;
using SSASLoader.MetadataModels.Server.Database.Cube.MeasureGroup;
using SSASLoader.MetadataModels.Server.Database.Cube.MeasureGroup.Partition;

namespace SelsaRen.Common.Documenter.SsasGenerators
{
    /// <summary>
    /// Derives from ObjectsGenerator, which supplies Context; Generate is the only non-private
    /// method, and the private helpers are all reached from it through GenerateCubesProperties.
    /// </summary>
    internal class CubesGenerator : ObjectsGenerator
    {
        #region Fields
        /// <summary>
        /// Assigned by Generate and read by every private Generate* method. Because it is static,
        /// all instances share it and each Generate call replaces it; before the first call it
        /// holds null, so a helper run earlier would fail on its first Databases access.
        /// </summary>
        public static ServerMetadata m_serverMetadata;
        #endregion

        #region Constructor
        /// <summary>
        /// The context supplies Context.Database, whose Cubes feed the summary table and whose Name
        /// picks the matching database in the server metadata.
        /// </summary>
        public CubesGenerator(SsasDatabaseContext context) : base(context)
        {
        }
        #endregion

        /// <summary>
        /// Writes the h3 heading, a six-column cube summary table and then the per-cube detail
        /// sections. The order matters: m_serverMetadata must be assigned before
        /// GenerateCubesProperties, because every detail helper searches it instead of receiving
        /// objects.
        /// </summary>
        internal override void Generate(DocumentGenerator generator)
        {
            // Start and finish are logged around the whole section, so a failure shows up as a
            // start message with no matching finish message.
            Logger.Info("Cubes generation started");

            // Fetched afresh on each call; the summary table below does not read it, but
            // GenerateCubesProperties and every helper it reaches do.
            m_serverMetadata = SsasServerConnection.GetSsasServerMetadata();

            // The section heading is h3; cube names below use h4, subsections h5 and individual
            // items h6, so the heading levels mirror the nesting of the calls.
            generator.SetStyle(StyleTypes.Header);
            generator.InsertHtml("<h3>Cubes</h3>");
            //CubeMetadata generation
            generator.SetStyle(StyleTypes.TableCaption);
            // Six column widths, 20+20+20+10+10+20 = 100, one per header cell written below; the
            // second argument gives the table an overall width of 95, the same figure every table
            // in this class uses.
            generator.StartTable(new WidthDescription[] { new WidthDescription(20, true), new WidthDescription(20, true), new WidthDescription(20, true), new WidthDescription(10, true), new WidthDescription(10, true), new WidthDescription(20, true) }, new WidthDescription(95, true));
            // Saves the caption style so RestoreStyle can bring it back for the header text after
            // the first cell is opened.
            generator.SaveStyle();
            // Rows here are built by opening a cell with InsertCell and then writing into it, so
            // each row of six values needs six InsertCell calls before EndRow.
            generator.InsertCell();

            generator.RestoreStyle();
            generator.Write("Name");
            generator.InsertCell();
            generator.Write("Data source");
            generator.InsertCell();
            generator.Write("Data source view");
            generator.InsertCell();
            generator.Write("State");
            generator.InsertCell();
            generator.Write("Storage mode");
            generator.InsertCell();
            generator.Write("Last schema update");

            // Closes the header row; the data rows below follow the same open-cell-then-write
            // pattern.
            generator.EndRow();

            generator.SetStyle(StyleTypes.Table);
            // Rows come from Context.Database.Cubes, while the detail sections come from the
            // server metadata database with the same name, so a cube present in only one source
            // appears in only one part of the output.
            foreach (var cube in Context.Database.Cubes)
            {
                // Each row saves the current style, switches to Table for the first cell and then
                // restores, so SaveStyle and RestoreStyle stay matched once per row.
                generator.SaveStyle();
                generator.SetStyle(StyleTypes.Table);

                generator.InsertCell();
                generator.RestoreStyle();
                // Every value in this row, including the state and dates, is written through
                // InsertHyperlink rather than Write.
                generator.InsertHyperlink(cube.Name);
                generator.InsertCell();
                // The null-conditional access yields null for both data source columns when the
                // cube has no data source view, instead of throwing.
                generator.InsertHyperlink(cube.DataSourceView?.DataSourceId);
                generator.InsertCell();
                generator.InsertHyperlink(cube.DataSourceView?.Name);
                generator.InsertCell();
                // State and StorageMode are written through ToString, so the cell shows the
                // value's name as ToString renders it.
                generator.InsertHyperlink(cube.State.ToString());
                generator.InsertCell();
                generator.InsertHyperlink(cube.StorageMode.ToString());
                generator.InsertCell();
                // ToLongDateString uses the current culture's long date pattern and drops the time
                // of day, so two schema updates on the same day print identically.
                generator.InsertHyperlink(cube.LastSchemaUpdate.ToLongDateString());

                generator.EndRow();
            }

            // The summary table is ended before the detail sections start, so the per-cube tables
            // follow it rather than nesting inside it.
            generator.EndTable();

            // Passes the context's database name, which GenerateCubesProperties compares against
            // each server database name; with no match, no per-cube sections are written.
            GenerateCubesProperties(generator, Context.Database.Name);
            Logger.Info("Cubes generation finished");
        }

        #region Private methods

        /// <summary>
        /// Writes one complete two-cell row, label then value, followed by EndRow. Every caller has
        /// a two-column Property/Value table open, starting it before the first call and ending it
        /// after the last.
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
        /// Writes one two-column property table per action of the named cube, each headed by an h6
        /// with the action name. It repeats the database and cube lookup by name instead of taking
        /// the cube object, so it depends only on m_serverMetadata and the two names.
        /// GenerateActions calls it after ending the actions summary table.
        /// </summary>
        private void GenerateAction(DocumentGenerator generator, string name, string dbName)
        {
            foreach (var db in m_serverMetadata.Databases)
            {
                // String != compares ordinally and case-sensitively, so a database whose name
                // differs only in letter case is skipped.
                if (db.Name != dbName)
                {
                    continue;
                }

                // One table is started and ended for each action inside the loop.
                generator.SetStyle(StyleTypes.TableCaption);
                // This single save before the loop pairs with the RestoreStyle in the first
                // iteration; each iteration then restores once and saves once, keeping saves and
                // restores in step from one action to the next.
                generator.SaveStyle();
                foreach (var cube in db.Cubes)
                {
                    // If several cubes in the database shared this name, each would emit its own
                    // set of action tables.
                    if (cube.Name != name)
                    {
                        continue;
                    }

                    foreach (var action in cube.Actions)
                    {
                        // The caption style is set again before each StartTable so every action's
                        // table begins from the same style, whatever the previous table left
                        // behind.
                        generator.SetStyle(StyleTypes.TableCaption);
                        //this starts the 2 column table and sets the width of the table with 50% width for
                        //each column

                        generator.StartTable(new WidthDescription[] { new WidthDescription(50, true), new WidthDescription(50, true) }, new WidthDescription(95, true));
                        generator.SetStyle(StyleTypes.Header);
                        // Header style applies to the h6 title only; the RestoreStyle below
                        // returns to the saved caption style for the Property and Value header
                        // cells.
                        generator.InsertHtml("<h6>" + action.Name + "</h6>");
                        generator.InsertCell();//moves to the next cell (or column in one row)

                        generator.RestoreStyle();
                        generator.Write("Property");
                        generator.InsertCell();
                        generator.Write("Value");
                        generator.EndRow(); // this ends the row
                        // After the header row the current style is saved again and Table style is
                        // applied to the seven property rows that follow.
                        generator.SaveStyle();
                        generator.SetStyle(StyleTypes.Table);

                        AddPropertyRow(generator, "Caption", action.Caption);
                        AddPropertyRow(generator, "Caption Is Mdx", action.CaptionIsMdx.ToString());
                        // A null description is replaced by an empty string before it reaches
                        // AddPropertyRow; Caption and Target are passed as they are.
                        AddPropertyRow(generator, "Description", action.Description ?? string.Empty);
                        AddPropertyRow(generator, "Invocation", action.Invocation.ToString());
                        AddPropertyRow(generator, "Measure group members", action.Target);
                        // Target type is written blank for every action.
                        AddPropertyRow(generator, "Target type", string.Empty);
                        AddPropertyRow(generator, "Type", action.Type.ToString());

                        //End Document Foot Table
                        generator.EndTable();
                    }
                }
            }
        }

        /// <summary>
        /// Writes the Actions summary for the named cube, one Name, Type and Description row per
        /// action, then calls GenerateAction for the per-action tables. GenerateCubesProperties
        /// calls it only when the cube has at least one action.
        /// </summary>
        private void GenerateActions(DocumentGenerator generator, string name, string dbName)
        {
            foreach (var db in m_serverMetadata.Databases)
            {
                if (db.Name != dbName)
                {
                    continue;
                }

                foreach (var cube in db.Cubes)
                {
                    if (cube.Name != name)
                    {
                        continue;
                    }

                    generator.SetStyle(StyleTypes.TableCaption);
                    // Three columns, 30+30+40 = 100, one for each of the Name, Type and
                    // Description headers.
                    generator.StartTable(new WidthDescription[] { new WidthDescription(30, true), new WidthDescription(30, true), new WidthDescription(40, true) }, new WidthDescription(95, true));
                    generator.SaveStyle();
                    generator.SetStyle(StyleTypes.Header);
                    // The h5 title marks this as a subsection under the cube's h4 heading written
                    // by GenerateCubesProperties.
                    generator.InsertHtml("<h5>Actions</h5>");
                    generator.RestoreStyle();
                    // The first cell is opened only after the title and the restored style, so the
                    // title sits ahead of the header row's cells.
                    generator.InsertCell();//moves to the next cell (or column in one row)
                    generator.Write("Name");
                    generator.InsertCell();
                    generator.Write("Type");
                    generator.InsertCell();
                    generator.Write("Description");

                    generator.EndRow();

                    generator.SetStyle(StyleTypes.Table);
                    // One row per action; a cube with no actions never reaches here because the
                    // caller checks Any first.
                    foreach (var action in cube.Actions)
                    {
                        generator.SaveStyle();
                        generator.SetStyle(StyleTypes.Table);
                        generator.InsertCell();
                        generator.RestoreStyle();
                        generator.Write(action.Name);
                        generator.InsertCell();
                        generator.Write(action.Type);
                        generator.InsertCell();
                        generator.Write(action.Description);

                        generator.EndRow();
                    }

                    //End Document Foot Table
                    generator.EndTable();
                    // The detail tables follow only after the summary table is ended, so they
                    // appear below it. db.Name equals dbName at this point, so GenerateAction
                    // finds the same database again.
                    GenerateAction(generator, name, db.Name);
                }
            }
        }

        /// <summary>
        /// For each MDX script of the named cube, writes a Calculations table listing each
        /// calculation reference with its description, then a one-column table holding the script's
        /// first command text. A cube with two scripts therefore gets two Calculations headings and
        /// two script tables.
        /// </summary>
        private void GenerateCalculations(DocumentGenerator generator, string name, string dbName)
        {
            foreach (var db in m_serverMetadata.Databases)
            {
                if (db.Name != dbName)
                {
                    continue;
                }

                foreach (var cube in db.Cubes)
                {
                    if (cube.Name != name)
                    {
                        continue;
                    }

                    // Each script gets its own pair of tables; nothing is merged across scripts.
                    foreach (var script in cube.MdxScripts)
                    {
                        generator.SetStyle(StyleTypes.TableCaption);
                        //this starts the 2 column table and sets the width of the table with 50% width for
                        //each column

                        generator.StartTable(new WidthDescription[] { new WidthDescription(50, true), new WidthDescription(50, true) }, new WidthDescription(95, true));
                        generator.SaveStyle();
                        generator.SetStyle(StyleTypes.Header);
                        generator.InsertHtml("<h5>Calculations</h5>");
                        generator.RestoreStyle();
                        generator.InsertCell();//moves to the next cell (or column in one row)
                        generator.Write("Calculation name");
                        generator.InsertCell();
                        generator.Write("Description");
                        generator.EndRow(); // this ends the row

                        generator.SetStyle(StyleTypes.Table);

                        // One row per calculation property; a script without calculation
                        // properties leaves only the header row.
                        foreach (var calculation in script.CalculationProperties)
                        {
                            generator.SaveStyle();
                            generator.SetStyle(StyleTypes.Table);
                            generator.InsertCell();
                            generator.RestoreStyle();
                            generator.Write(calculation.CalculationReference);
                            generator.InsertCell();
                            generator.Write(calculation.Description);

                            generator.EndRow(); // this ends the row
                        }

                        //End Document Foot Table
                        generator.EndTable();

                        // A single column taking the full 100 of the table width frames the script
                        // text written below.
                        generator.StartTable(new WidthDescription[] { new WidthDescription(100, true) }, new WidthDescription(95, true));
                        generator.SetStyle(StyleTypes.Header);
                        generator.InsertHtml("<h6>MDX script</h6>");
                        generator.InsertCell();
                        // Section style is set before the script so the command text is written in
                        // that style rather than the header style.
                        generator.SetStyle(StyleTypes.Section);

                        // Only Commands[0] is written. The count check runs first so an empty list
                        // is never indexed, and a null first entry is skipped, leaving the cell
                        // empty; later commands in the list are not written.
                        if (script.Commands.Count > 0 && script.Commands[0] != null)
                        {
                            // The text goes to Generator.InsertSqlScript with
                            // HtmlExportType.FlatFile and true as the last argument, the same
                            // arguments used for the KPI expressions.
                            Generator.InsertSqlScript(generator, script.Commands[0].Text, HtmlExportType.FlatFile, true);
                        }

                        generator.EndTable();
                    }
                }
            }
        }

        /// <summary>
        /// Writes an h4-headed property table for every cube in the server database whose name
        /// equals dbName, then each subsection that has content. Unlike the summary in Generate,
        /// the cubes here come from m_serverMetadata rather than Context.Database.
        /// </summary>
        private void GenerateCubesProperties(DocumentGenerator generator, string dbName)
        {
            // Only databases whose name equals dbName are processed; with duplicate names each
            // match would produce a full set of cube sections.
            foreach (var db in m_serverMetadata.Databases)
            {
                if (db.Name != dbName)
                {
                    continue;
                }

                // One table is started and ended for each cube inside the loop.
                generator.SetStyle(StyleTypes.TableCaption);
                // Pairs with the RestoreStyle inside the first cube's table; each later cube
                // restores once and saves once, keeping the two in step.
                generator.SaveStyle();
                foreach (var cube in db.Cubes)
                {
                    // Reset to the caption style for each cube so the previous cube's subsections
                    // do not carry their last style into this table.
                    generator.SetStyle(StyleTypes.TableCaption);
                    //this starts the 2 column table and sets the width of the table with 50% width for
                    //each column

                    generator.StartTable(new WidthDescription[] { new WidthDescription(50, true), new WidthDescription(50, true) }, new WidthDescription(95, true));
                    generator.SetStyle(StyleTypes.Header);
                    // The cube name becomes the h4 heading, the level between the h3 section title
                    // and the h5 subsection titles.
                    generator.InsertHtml("<h4>" + cube.Name + "</h4>");
                    generator.InsertCell(); //moves to the next cell (or column in one row)

                    generator.RestoreStyle();
                    generator.Write("Property");
                    generator.InsertCell();
                    generator.Write("Value");
                    generator.EndRow(); // this ends the row
                    generator.SaveStyle();
                    generator.SetStyle(StyleTypes.Table);

                    // Eleven property rows in a fixed order; the three dates use ToLongDateString,
                    // so only the date part appears, formatted for the current culture.
                    AddPropertyRow(generator, "Collation", cube.Collation);
                    AddPropertyRow(generator, "Date created", cube.CreatedTimestamp.ToLongDateString());
                    AddPropertyRow(generator, "Default measure", cube.DefaultMeasure);
                    AddPropertyRow(generator, "Estimated rows", cube.EstimatedRows.ToString());
                    // The language row shows the NativeName of the cube's Language value.
                    AddPropertyRow(generator, "Language", cube.Language.NativeName);
                    AddPropertyRow(generator, "Last processed", cube.LastProcessed.ToLongDateString());
                    AddPropertyRow(generator, "Last schema update", cube.LastSchemaUpdate.ToLongDateString());
                    AddPropertyRow(generator, "Processing mode", cube.ProcessingMode.ToString());
                    AddPropertyRow(generator, "Processing priority", cube.ProcessingPriority.ToString());
                    AddPropertyRow(generator, "Storage mode", cube.StorageMode.ToString());
                    AddPropertyRow(generator, "Visible", cube.Visible.ToString());

                    //End Document Foot Table
                    generator.EndTable();

                    // Each subsection is written only when the matching collection of this
                    // server-metadata cube has items, so an empty collection leaves no heading;
                    // the order of these checks fixes the order of subsections in the document.
                    if (cube.Actions.Any())
                    {
                        // Each helper receives names, not the cube object, and finds this cube
                        // again by name; Context.Database.Name equals dbName here, since Generate
                        // passes it in.
                        GenerateActions(generator, cube.Name, Context.Database.Name);
                    }

                    if (cube.Dimensions.Any())
                    {
                        GenerateDimensions(generator, cube.Name, Context.Database.Name);
                    }

                    if (cube.Kpis.Any())
                    {
                        GenerateKPIs(generator, cube.Name, Context.Database.Name);
                    }

                    if (cube.MdxScripts.Any())
                    {
                        // Calculations are keyed on MdxScripts, so a cube with scripts but no
                        // calculation properties still gets the table headers and the script text.
                        GenerateCalculations(generator, cube.Name, Context.Database.Name);
                    }

                    if (cube.MeasureGroups.Any())
                    {
                        GenerateMeasureGroups(generator, cube.Name, Context.Database.Name);
                    }

                    if (cube.Perspectives.Any())
                    {
                        GeneratePerspectives(generator, cube.Name, Context.Database.Name);
                    }
                }
            }
        }

        /// <summary>
        /// For each dimension of the named cube, writes a Property/Value table and then a
        /// six-column attributes table. GenerateDimensions calls it after ending its own summary
        /// table.
        /// </summary>
        private void GenerateDimension(DocumentGenerator generator, string name, string dbName)
        {
            foreach (var db in m_serverMetadata.Databases)
            {
                if (db.Name != dbName)
                {
                    continue;
                }

                foreach (var cube in db.Cubes)
                {
                    if (cube.Name != name)
                    {
                        continue;
                    }

                    // Each dimension produces two tables, both ended before the next dimension
                    // starts.
                    foreach (var dimension in cube.Dimensions)
                    {
                        generator.SetStyle(StyleTypes.TableCaption);
                        //this starts the 2 column table and sets the width of the table with 50% width for
                        //each column

                        generator.StartTable(new WidthDescription[] { new WidthDescription(50, true), new WidthDescription(50, true) }, new WidthDescription(95, true));
                        generator.SaveStyle();
                        generator.SetStyle(StyleTypes.Header);
                        generator.InsertHtml("<h6>" + dimension.Name + "</h6>");
                        generator.InsertCell();//moves to the next cell (or column in one row)

                        generator.RestoreStyle();
                        generator.Write("Property");
                        generator.InsertCell();
                        generator.Write("Value");
                        generator.EndRow(); // this ends the row
                        generator.SaveStyle();
                        generator.SetStyle(StyleTypes.Table);

                        // Five property rows; the enum-like and boolean values go through
                        // ToString, while DimensionId is written as given.
                        AddPropertyRow(generator, "All member aggregation usage", dimension.AllMemberAggregationUsage.ToString());
                        AddPropertyRow(generator, "Dimension ID", dimension.DimensionId);
                        AddPropertyRow(generator, "Hierarchy unique name style", dimension.HierarchyUniqueNameStyle.ToString());
                        AddPropertyRow(generator, "Member unique name style", dimension.MemberUniqueNameStyle.ToString());
                        AddPropertyRow(generator, "Visible", dimension.Visible.ToString());

                        //End Document Foot Table
                        generator.EndTable();

                        // Caption style is set again before the attributes table because the
                        // property rows left the style at Table.
                        generator.SetStyle(StyleTypes.TableCaption);

                        // Six columns, 20+15+15+15+15+20 = 100, one for each attribute header
                        // below.
                        generator.StartTable(new WidthDescription[] { new WidthDescription(20, true), new WidthDescription(15, true), new WidthDescription(15, true), new WidthDescription(15, true), new WidthDescription(15, true), new WidthDescription(20, true) }, new WidthDescription(95, true));
                        generator.SaveStyle();
                        generator.SetStyle(StyleTypes.Header);
                        // The Attributes title uses WriteLine rather than an HTML heading, so it
                        // is plain text in Header style, unlike the h5 and h6 titles.
                        generator.WriteLine("Attributes");
                        generator.RestoreStyle();
                        generator.InsertCell();//moves to the next cell (or column in one row)
                        generator.Write("Name");
                        generator.InsertCell();
                        generator.Write("Aggregation usage");
                        generator.InsertCell();
                        generator.Write("Enabled");
                        generator.InsertCell();
                        generator.Write("Visible");
                        generator.InsertCell();
                        generator.Write("Optimized state");
                        generator.InsertCell();
                        generator.Write("Description");
                        generator.EndRow(); // this ends the row
                        generator.SetStyle(StyleTypes.Table);

                        // Each row reads aggregation usage from the cube-level attribute entry and
                        // the name, hierarchy flags and description from its underlying Attribute;
                        // a dimension without attributes leaves only the header row.
                        foreach (var attribute in dimension.Attributes)
                        {
                            generator.SaveStyle();
                            generator.SetStyle(StyleTypes.Table);
                            generator.InsertCell();
                            generator.RestoreStyle();
                            generator.Write(attribute.Attribute.Name);
                            generator.InsertCell();
                            generator.Write(attribute.AggregationUsage.ToString());
                            generator.InsertCell();
                            generator.Write(attribute.Attribute.AttributeHierarchyEnabled.ToString());
                            generator.InsertCell();
                            generator.Write(attribute.Attribute.AttributeHierarchyVisible.ToString());
                            generator.InsertCell();
                            generator.Write(attribute.Attribute.AttributeHierarchyOptimizedState.ToString());
                            generator.InsertCell();
                            generator.Write(attribute.Attribute.Description);

                            generator.EndRow(); // this ends the row
                        }

                        //End Document Foot Table
                        generator.EndTable();
                    }
                }
            }
        }

        /// <summary>
        /// Writes the Dimensions summary for the named cube, one row per cube dimension with counts
        /// and the database dimension name, then calls GenerateDimension for the detail tables. It
        /// runs only when the cube has dimensions.
        /// </summary>
        private void GenerateDimensions(DocumentGenerator generator, string name, string dbName)
        {
            foreach (var db in m_serverMetadata.Databases)
            {
                if (db.Name != dbName)
                {
                    continue;
                }

                foreach (var cube in db.Cubes)
                {
                    if (cube.Name != name)
                    {
                        continue;
                    }

                    generator.SetStyle(StyleTypes.TableCaption);
                    // Five columns, 25+20+20+15+20 = 100, matching the five headers.
                    generator.StartTable(new WidthDescription[] { new WidthDescription(25, true), new WidthDescription(20, true), new WidthDescription(20, true), new WidthDescription(15, true), new WidthDescription(20, true) }, new WidthDescription(95, true));
                    generator.SaveStyle();
                    generator.SetStyle(StyleTypes.Header);
                    generator.InsertHtml("<h5>Dimensions</h5>");
                    generator.RestoreStyle();
                    generator.InsertCell();//moves to the next cell (or column in one row)
                    generator.Write("Name");
                    generator.InsertCell();
                    generator.Write("Attribute count");
                    generator.InsertCell();
                    generator.Write("Hierarchy count");
                    generator.InsertCell();
                    generator.Write("Visible");
                    generator.InsertCell();
                    generator.Write("Database dimension");
                    generator.EndRow(); // this ends the row

                    generator.SetStyle(StyleTypes.Table);
                    foreach (var dimension in cube.Dimensions)
                    {
                        generator.SaveStyle();
                        generator.SetStyle(StyleTypes.Table);
                        generator.InsertCell();
                        generator.RestoreStyle();
                        generator.Write(dimension.Name);
                        generator.InsertCell();
                        // Attribute and hierarchy counts are written as numbers through ToString;
                        // a dimension with 3 attributes and 2 hierarchies shows 3 and 2.
                        generator.Write(dimension.Attributes.Count.ToString());
                        generator.InsertCell();
                        generator.Write(dimension.Hierarchies.Count.ToString());
                        generator.InsertCell();
                        generator.Write(dimension.Visible.ToString());
                        generator.InsertCell();
                        // The last column names the database dimension this cube dimension refers
                        // to, read through dimension.Dimension.
                        generator.Write(dimension.Dimension.Name);

                        generator.EndRow(); // this ends the row
                    }

                    //End Document Foot Table
                    generator.EndTable();

                    // The detail tables come after the summary table has been ended, so they
                    // appear below it.
                    GenerateDimension(generator, name, db.Name);
                }
            }
        }

        /// <summary>
        /// Per KPI, writes a property table with three plain rows and two rows whose values are
        /// script blocks, then four one-column tables for the value, status, goal and trend
        /// expressions. GenerateKPIs calls it after the KPI summary table.
        /// </summary>
        private void GenerateKpi(DocumentGenerator generator, string name, string dbName)
        {
            foreach (var db in m_serverMetadata.Databases)
            {
                if (db.Name != dbName)
                {
                    continue;
                }

                foreach (var cube in db.Cubes)
                {
                    if (cube.Name != name)
                    {
                        continue;
                    }

                    // Each KPI produces five tables in sequence, all ended before the next KPI
                    // starts.
                    foreach (var kpi in cube.Kpis)
                    {
                        generator.SetStyle(StyleTypes.TableCaption);
                        //this starts the 2 column table and sets the width of the table with 50% width for
                        //each column

                        generator.StartTable(new WidthDescription[] { new WidthDescription(50, true), new WidthDescription(50, true) }, new WidthDescription(95, true));
                        generator.SaveStyle();
                        generator.SetStyle(StyleTypes.Header);
                        // The KPI name is the h6 heading, followed by a Properties line still in
                        // Header style.
                        generator.InsertHtml("<h6>" + kpi.Name + "</h6>");
                        generator.WriteLine("Properties");
                        generator.InsertCell();//moves to the next cell (or column in one row) 

                        generator.RestoreStyle();
                        generator.Write("Property");
                        generator.InsertCell();
                        generator.Write("Value");
                        generator.EndRow(); // this ends the row
                        generator.SaveStyle();
                        generator.SetStyle(StyleTypes.Table);

                        // A KPI with no associated measure group gets an empty value instead of a
                        // dereference of null.
                        AddPropertyRow(generator, "Associated measure group", kpi.AssociatedMeasureGroup == null ? string.Empty : kpi.AssociatedMeasureGroup.Name);
                        AddPropertyRow(generator, "Description", kpi.Description ?? string.Empty);
                        AddPropertyRow(generator, "Display folder", kpi.DisplayFolder ?? string.Empty);

                        // These two rows are built by hand rather than with AddPropertyRow because
                        // the value cell switches to Section style and is filled through
                        // InsertSqlScript; Table style is set back before EndRow so the next row
                        // starts in Table style.
                        generator.InsertCell();
                        generator.Write("Status indicator");
                        generator.InsertCell();
                        generator.SetStyle(StyleTypes.Section);
                        // A null status becomes an empty string before it is passed to
                        // InsertSqlScript.
                        Generator.InsertSqlScript(generator, kpi.Status ?? string.Empty, HtmlExportType.FlatFile, true);
                        generator.SetStyle(StyleTypes.Table);
                        generator.EndRow(); // this ends the row

                        generator.InsertCell();
                        generator.Write("Trend indicator");
                        generator.InsertCell();
                        generator.SetStyle(StyleTypes.Section);
                        Generator.InsertSqlScript(generator, kpi.Trend ?? string.Empty, HtmlExportType.FlatFile, true);
                        generator.SetStyle(StyleTypes.Table);
                        generator.EndRow(); // this ends the row

                        generator.EndTable();

                        // Each expression gets its own single-column table: the label is written
                        // in Header style before the first cell is opened, and the script goes
                        // inside it in Section style.
                        generator.StartTable(new WidthDescription[] { new WidthDescription(100, true) }, new WidthDescription(95, true));
                        generator.SetStyle(StyleTypes.Header);
                        generator.Write("Value expression");
                        generator.SetStyle(StyleTypes.Section);
                        generator.InsertCell();
                        Generator.InsertSqlScript(generator, kpi.Value, HtmlExportType.FlatFile, true);
                        generator.EndTable();

                        generator.StartTable(new WidthDescription[] { new WidthDescription(100, true) }, new WidthDescription(95, true));
                        generator.SetStyle(StyleTypes.Header);
                        generator.Write("Status expression");
                        generator.SetStyle(StyleTypes.Section);
                        generator.InsertCell();
                        // The status and trend text appear twice per KPI, once in the indicator
                        // rows above and once in these expression tables, both read from
                        // kpi.Status and kpi.Trend.
                        Generator.InsertSqlScript(generator, kpi.Status ?? string.Empty, HtmlExportType.FlatFile, true);
                        generator.EndTable();

                        generator.StartTable(new WidthDescription[] { new WidthDescription(100, true) }, new WidthDescription(95, true));
                        generator.SetStyle(StyleTypes.Header);
                        generator.Write("Goal expression");
                        generator.SetStyle(StyleTypes.Section);
                        generator.InsertCell();
                        Generator.InsertSqlScript(generator, kpi.Goal, HtmlExportType.FlatFile, true);
                        generator.EndTable();

                        generator.StartTable(new WidthDescription[] { new WidthDescription(100, true) }, new WidthDescription(95, true));
                        generator.SetStyle(StyleTypes.Header);
                        generator.Write("Trend expression");
                        generator.SetStyle(StyleTypes.Section);
                        generator.InsertCell();
                        Generator.InsertSqlScript(generator, kpi.Trend ?? string.Empty, HtmlExportType.FlatFile, true);
                        generator.EndTable();
                    }
                }
            }
        }

        /// <summary>
        /// Writes the KPIs summary for the named cube, one row per KPI, then calls GenerateKpi for
        /// the detail tables. It runs only when the cube has at least one KPI.
        /// </summary>
        private void GenerateKPIs(DocumentGenerator generator, string name, string dbName)
        {
            foreach (var db in m_serverMetadata.Databases)
            {
                if (db.Name != dbName)
                {
                    continue;
                }

                foreach (var cube in db.Cubes)
                {
                    if (cube.Name != name)
                    {
                        continue;
                    }

                    generator.SetStyle(StyleTypes.TableCaption);
                    // Three columns, 20+40+40 = 100, matching the Name, measure group and
                    // Description headers.
                    generator.StartTable(new WidthDescription[] { new WidthDescription(20, true), new WidthDescription(40, true), new WidthDescription(40, true) }, new WidthDescription(95, true));
                    generator.SaveStyle();
                    generator.SetStyle(StyleTypes.Header);
                    generator.InsertHtml("<h5>KPIs</h5>");
                    generator.RestoreStyle();
                    generator.InsertCell();//moves to the next cell (or column in one row)
                    generator.Write("Name");
                    generator.InsertCell();
                    generator.Write("Associate measure group");
                    generator.InsertCell();
                    generator.Write("Description");
                    generator.EndRow(); // this ends the row

                    generator.SetStyle(StyleTypes.Table);

                    foreach (var kpi in cube.Kpis)
                    {
                        generator.SaveStyle();
                        generator.SetStyle(StyleTypes.Table);
                        generator.InsertCell();
                        generator.RestoreStyle();
                        generator.Write(kpi.Name);
                        generator.InsertCell();
                        // A missing associated measure group and a null description both print as
                        // empty cells.
                        generator.Write(kpi.AssociatedMeasureGroup == null ? string.Empty : kpi.AssociatedMeasureGroup.Name);
                        generator.InsertCell();
                        generator.Write(kpi.Description ?? string.Empty);

                        generator.EndRow(); // this ends the row
                    }

                    //End Document Foot Table
                    generator.EndTable();

                    // The detail tables for every KPI follow the summary table once it has been
                    // ended.
                    GenerateKpi(generator, name, db.Name);
                }
            }
        }

        /// <summary>
        /// Writes the property table for one measure, found by cube, group and measure name.
        /// GenerateMeasures calls it once per measure, and each call searches databases, cubes,
        /// groups and measures again, so a group of n measures costs n full searches.
        /// </summary>
        private void GenerateMeasure(DocumentGenerator generator, string name, string groupName, string measureName, string dbName)
        {
            foreach (var db in m_serverMetadata.Databases)
            {
                if (db.Name != dbName)
                {
                    continue;
                }

                foreach (var cube in db.Cubes)
                {
                    if (cube.Name != name)
                    {
                        continue;
                    }

                    foreach (var group in cube.MeasureGroups)
                    {
                        if (group.Name != groupName)
                        {
                            continue;
                        }

                        foreach (var measure in group.Measures)
                        {
                            // Only the measure whose name equals measureName is written; a
                            // duplicate name in the group would produce a second table for each
                            // call.
                            if (measure.Name != measureName)
                            {
                                continue;
                            }

                            generator.SetStyle(StyleTypes.TableCaption);
                            //this starts the 2 column table and sets the width of the table with 50% width for
                            //each column

                            generator.StartTable(new WidthDescription[] { new WidthDescription(50, true), new WidthDescription(50, true) }, new WidthDescription(95, true));
                            generator.SaveStyle();
                            generator.SetStyle(StyleTypes.Header);
                            // The measure name and a Properties line are written with WriteLine in
                            // Header style, not as an HTML heading.
                            generator.WriteLine(measure.Name);
                            generator.WriteLine("Properties");
                            generator.InsertCell();//moves to the next cell (or column in one row)

                            generator.RestoreStyle();
                            generator.Write("Property");
                            generator.InsertCell();
                            generator.Write("Value");
                            generator.EndRow(); // this ends the row
                            generator.SaveStyle();
                            generator.SetStyle(StyleTypes.Table);

                            // Seven property rows; aggregate function, data type and flags go
                            // through ToString, while format string and display folder are passed
                            // as they are.
                            AddPropertyRow(generator, "Aggregate function", measure.AggregateFunction.ToString());
                            AddPropertyRow(generator, "Data type", measure.DataType.ToString());
                            AddPropertyRow(generator, "Format string", measure.FormatString);
                            AddPropertyRow(generator, "Is linked", measure.IsLinked.ToString());
                            AddPropertyRow(generator, "Source", measure.Source.Collation);
                            AddPropertyRow(generator, "Visible", measure.Visible.ToString());
                            AddPropertyRow(generator, "Display folder", measure.DisplayFolder);

                            //End Document Foot Table
                            generator.EndTable();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// For every measure group of the named cube, writes a fourteen-row property table, a
        /// dimension usage table, and then the measures and partitions of that group.
        /// GenerateMeasureGroups calls it after its summary table.
        /// </summary>
        private void GenerateMeasureGroup(DocumentGenerator generator, string name, string dbName)
        {
            foreach (var db in m_serverMetadata.Databases)
            {
                if (db.Name != dbName)
                {
                    continue;
                }

                foreach (var cube in db.Cubes)
                {
                    if (cube.Name != name)
                    {
                        continue;
                    }
                    // Unlike the measure and partition helpers, this walks every measure group of
                    // the cube rather than a single named one.
                    foreach (var group in cube.MeasureGroups)
                    {
                        generator.SetStyle(StyleTypes.TableCaption);
                        //this starts the 2 column table and sets the width of the table with 50% width for
                        //each column

                        generator.StartTable(new WidthDescription[] { new WidthDescription(50, true), new WidthDescription(50, true) }, new WidthDescription(95, true));
                        generator.SaveStyle();
                        generator.SetStyle(StyleTypes.Header);
                        generator.InsertHtml("<h6>" + group.Name + "</h6>");
                        generator.InsertCell();//moves to the next cell (or column in one row)

                        generator.RestoreStyle();
                        generator.Write("Property");
                        generator.InsertCell();
                        generator.Write("Value");
                        generator.EndRow(); // this ends the row
                        generator.SaveStyle();
                        generator.SetStyle(StyleTypes.Table);

                        // Fourteen rows in fixed order; the three dates use ToLongDateString, so
                        // only the date part is shown.
                        AddPropertyRow(generator, "Date created", group.CreatedTimestamp.ToLongDateString());
                        AddPropertyRow(generator, "Data aggregation", group.DataAggregation.ToString());
                        AddPropertyRow(generator, "Estimated rows", group.EstimatedRows.ToString());
                        AddPropertyRow(generator, "Estimated size (KB)", group.EstimatedSize.ToString());
                        AddPropertyRow(generator, "Ignore unrelated dimensions", group.IgnoreUnrelatedDimensions.ToString());
                        AddPropertyRow(generator, "Is linked", group.IsLinked.ToString());
                        AddPropertyRow(generator, "Is loaded", group.IsLoaded.ToString());
                        AddPropertyRow(generator, "Last processed", group.LastProcessed.ToLongDateString());
                        AddPropertyRow(generator, "Last schema update", group.LastSchemaUpdate.ToLongDateString());
                        AddPropertyRow(generator, "Proactive caching enabled", group.ProactiveCaching.ToString());
                        AddPropertyRow(generator, "Processing mode", group.ProcessingMode.ToString());
                        AddPropertyRow(generator, "Processing priority", group.ProcessingPriority.ToString());
                        AddPropertyRow(generator, "Storage mode", group.StorageMode.ToString());
                        AddPropertyRow(generator, "Type", group.Type.ToString());

                        //End Document Foot Table
                        generator.EndTable();

                        generator.SetStyle(StyleTypes.TableCaption);

                        // Four equal columns, 25 x 4 = 100, matching the dimension usage headers.
                        generator.StartTable(new WidthDescription[] { new WidthDescription(25, true), new WidthDescription(25, true), new WidthDescription(25, true), new WidthDescription(25, true) }, new WidthDescription(95, true));
                        generator.SaveStyle();
                        generator.SetStyle(StyleTypes.Header);
                        // The Dimension usage title is plain text in Header style, written before
                        // the first cell opens.
                        generator.WriteLine("Dimension usage");
                        generator.RestoreStyle();
                        generator.InsertCell();//moves to the next cell (or column in one row)
                        generator.Write("Dimension name");
                        generator.InsertCell();
                        generator.Write("Granularity attribute");
                        generator.InsertCell();
                        generator.Write("Last processed");
                        generator.InsertCell();
                        generator.Write("Last schema update");
                        generator.EndRow(); // this ends the row

                        // Any exception raised while writing a dimension usage row is swallowed,
                        // which stops the remaining rows for this group; the table is still ended
                        // below and generation moves on.
                        try
                        {
                            foreach (var dimension in group.Dimensions)
                            {
                                generator.SaveStyle();
                                generator.SetStyle(StyleTypes.Table);
                                generator.InsertCell();
                                generator.Write(dimension.Dimension.Name);
                                generator.InsertCell();
                                // The granularity attribute column is written blank for every
                                // dimension.
                                generator.Write("");
                                generator.InsertCell();
                                generator.Write(dimension.Dimension.Dimension.LastProcessed);
                                generator.InsertCell();
                                generator.Write(dimension.Dimension.LastSchemaUpdate);

                                generator.EndRow(); // this ends the row
                            }
                        }
                        catch
                        {
                            // ignored
                        }

                        // EndTable sits after the catch, so it runs whether or not a row failed,
                        // keeping the table count balanced for the tables that follow.
                        generator.EndTable();

                        // Measures and partitions for this group are written right after its
                        // dimension usage table, before the next group's property table.
                        GenerateMeasures(generator, name, group.Name, db.Name);
                    }
                }
            }
        }

        /// <summary>
        /// Writes the Measure groups summary for the named cube, one row per group, then calls
        /// GenerateMeasureGroup for the detail tables. It runs only when the cube has measure
        /// groups.
        /// </summary>
        private void GenerateMeasureGroups(DocumentGenerator generator, string name, string dbName)
        {
            foreach (var db in m_serverMetadata.Databases)
            {
                if (db.Name != dbName)
                {
                    continue;
                }

                foreach (var cube in db.Cubes)
                {
                    if (cube.Name != name)
                    {
                        continue;
                    }

                    generator.SetStyle(StyleTypes.TableCaption);
                    // Seven columns, 15+15+10+15+15+15+15 = 100, one for each header below.
                    generator.StartTable(new WidthDescription[] { new WidthDescription(15, true), new WidthDescription(15, true), new WidthDescription(10, true), new WidthDescription(15, true), new WidthDescription(15, true), new WidthDescription(15, true), new WidthDescription(15, true) }, new WidthDescription(95, true));
                    generator.SaveStyle();
                    generator.SetStyle(StyleTypes.Header);
                    generator.InsertHtml("<h5>Measure groups</h5>");
                    generator.RestoreStyle();
                    generator.InsertCell();//moves to the next cell (or column in one row)
                    generator.Write("Name");
                    generator.InsertCell();
                    generator.Write("Type");
                    generator.InsertCell();
                    generator.Write("Estimated size (KB)");
                    generator.InsertCell();
                    generator.Write("Estimated rows");
                    generator.InsertCell();
                    generator.Write("State");
                    generator.InsertCell();
                    generator.Write("Last processed");
                    generator.InsertCell();
                    generator.Write("Last schema update");
                    generator.EndRow(); // this ends the row

                    generator.SetStyle(StyleTypes.Table);

                    // One row per measure group, with size and row estimates converted through
                    // ToString and the other values passed to Write as they are.
                    foreach (var group in cube.MeasureGroups)
                    {
                        generator.SaveStyle();
                        generator.SetStyle(StyleTypes.Table);
                        generator.InsertCell();
                        generator.RestoreStyle();
                        generator.Write(group.Name);
                        generator.InsertCell();
                        generator.Write(group.Type);
                        generator.InsertCell();
                        generator.Write(group.EstimatedSize.ToString());
                        generator.InsertCell();
                        generator.Write(group.EstimatedRows.ToString());
                        generator.InsertCell();
                        generator.Write(group.State);
                        generator.InsertCell();
                        generator.Write(group.LastProcessed);
                        generator.InsertCell();
                        generator.Write(group.LastSchemaUpdate);

                        generator.EndRow(); // this ends the row
                    }

                    //End Document Foot Table
                    generator.EndTable();

                    // The detail tables for all groups, including their measures and partitions,
                    // follow the summary table.
                    GenerateMeasureGroup(generator, name, db.Name);
                }
            }
        }

        /// <summary>
        /// For the named measure group, writes a five-column measures table, then a property table
        /// per measure through GenerateMeasure, then the partitions through GeneratePartitions.
        /// GenerateMeasureGroup calls it once per group.
        /// </summary>
        private void GenerateMeasures(DocumentGenerator generator, string name, string group, string dbName)
        {
            foreach (var db in m_serverMetadata.Databases)
            {
                if (db.Name != dbName)
                {
                    continue;
                }

                foreach (var cube in db.Cubes)
                {
                    if (cube.Name != name)
                    {
                        continue;
                    }

                    foreach (var measureGroup in cube.MeasureGroups)
                    {
                        // Only the group whose name equals group is processed; with no match
                        // nothing is written for measures or partitions.
                        if (measureGroup.Name != group)
                        {
                            continue;
                        }

                        generator.SetStyle(StyleTypes.TableCaption);
                        // Five equal columns, 20 x 5 = 100, matching the five measure headers.
                        generator.StartTable(new WidthDescription[] { new WidthDescription(20, true), new WidthDescription(20, true), new WidthDescription(20, true), new WidthDescription(20, true), new WidthDescription(20, true) }, new WidthDescription(95, true));
                        generator.SaveStyle();
                        generator.SetStyle(StyleTypes.Header);
                        generator.WriteLine("Measures");
                        generator.RestoreStyle();
                        generator.InsertCell();//moves to the next cell (or column in one row)
                        generator.Write("Name");
                        generator.InsertCell();
                        generator.Write("Source");
                        generator.InsertCell();
                        generator.Write("Data type");
                        generator.InsertCell();
                        generator.Write("Visible");
                        generator.InsertCell();
                        generator.Write("Description");
                        generator.EndRow(); // this ends the row


                        // One row per measure; a group without measures leaves only the header
                        // row, and no per-measure tables follow.
                        foreach (var measure in measureGroup.Measures)
                        {
                            generator.SaveStyle();
                            generator.SetStyle(StyleTypes.Table);
                            generator.InsertCell();
                            generator.Write(measure.Name);
                            generator.InsertCell();
                            // The Source column is written blank for every measure.
                            generator.Write(string.Empty);
                            generator.InsertCell();
                            generator.Write(measure.DataType.ToString());
                            generator.InsertCell();
                            generator.Write(measure.Visible.ToString());
                            generator.InsertCell();
                            generator.Write(measure.Description);

                            generator.EndRow(); // this ends the row
                        }

                        //End Document Foot Table
                        generator.EndTable();

                        // Each call repeats the full name search for one measure, so the
                        // per-measure tables come out in the order of measureGroup.Measures.
                        foreach (var measure in measureGroup.Measures)
                        {
                            GenerateMeasure(generator, name, group, measure.Name, db.Name);
                        }

                        // Partitions come after all measure tables of the group.
                        GeneratePartitions(generator, name, group, db.Name);
                    }
                }
            }
        }

        /// <summary>
        /// Writes the property table for one partition, found by cube, group and partition name.
        /// GeneratePartitions calls it once per partition, and each call repeats the whole search.
        /// </summary>
        private void GeneratePartition(DocumentGenerator generator, string name, string groupName, string partitionName, string dbName)
        {
            foreach (var db in m_serverMetadata.Databases)
            {
                if (db.Name != dbName)
                {
                    continue;
                }

                foreach (var cube in db.Cubes)
                {
                    if (cube.Name != name)
                    {
                        continue;
                    }

                    foreach (var group in cube.MeasureGroups)
                    {
                        if (group.Name != groupName)
                        {
                            continue;
                        }

                        foreach (var partition in group.Partitions)
                        {
                            // Only the partition whose name equals partitionName is written.
                            if (partition.Name != partitionName)
                            {
                                continue;
                            }

                            generator.SetStyle(StyleTypes.TableCaption);
                            //this starts the 2 column table and sets the width of the table with 50% width for
                            //each column

                            generator.StartTable(new WidthDescription[] { new WidthDescription(50, true), new WidthDescription(50, true) }, new WidthDescription(95, true));
                            generator.SaveStyle();
                            generator.SetStyle(StyleTypes.Header);
                            // The partition name and a Properties line are written as plain text
                            // in Header style.
                            generator.WriteLine(partition.Name);
                            generator.WriteLine("Properties");
                            generator.InsertCell();//moves to the next cell (or column in one row)

                            generator.RestoreStyle();
                            generator.Write("Property");
                            generator.InsertCell();
                            generator.Write("Value");
                            generator.EndRow(); // this ends the row
                            generator.SaveStyle();
                            generator.SetStyle(StyleTypes.Table);

                            // Binding type is written blank in this table.
                            AddPropertyRow(generator, "Binding type", string.Empty);
                            // The null-conditional access passes null for the data source name
                            // when the partition has no data source.
                            AddPropertyRow(generator, "Data source", partition.DataSource?.Name);
                            AddPropertyRow(generator, "Date created", partition.CreatedTimestamp.ToLongDateString());
                            AddPropertyRow(generator, "Estimated rows", partition.EstimatedRows.ToString());
                            AddPropertyRow(generator, "Estimated size (Bytes)", partition.EstimatedSize.ToString());
                            AddPropertyRow(generator, "Is loaded", partition.IsLoaded.ToString());
                            AddPropertyRow(generator, "Last schema update", partition.LastSchemaUpdate.ToLongDateString());
                            // The caching row reads Enabled from the partition's ProactiveCaching
                            // value, whereas the measure group table writes its ProactiveCaching
                            // value through ToString.
                            AddPropertyRow(generator, "Proactive caching enabled", partition.ProactiveCaching.Enabled.ToString());
                            AddPropertyRow(generator, "Processing mode", partition.ProcessingMode.ToString());
                            AddPropertyRow(generator, "Processing priority", partition.ProcessingPriority.ToString());
                            AddPropertyRow(generator, "Storage mode", partition.StorageMode.ToString());
                            AddPropertyRow(generator, "Type", partition.Type.ToString());

                            //End Document Foot Table
                            generator.EndTable();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// For the named measure group, writes an eight-column partitions table and then a property
        /// table per partition through GeneratePartition. GenerateMeasures calls it after the
        /// measure tables.
        /// </summary>
        private void GeneratePartitions(DocumentGenerator generator, string name, string group, string dbName)
        {
            foreach (var db in m_serverMetadata.Databases)
            {
                if (db.Name != dbName)
                {
                    continue;
                }

                foreach (var cube in db.Cubes)
                {
                    if (cube.Name != name)
                    {
                        continue;
                    }

                    foreach (var measureGroup in cube.MeasureGroups)
                    {
                        if (measureGroup.Name != group)
                        {
                            continue;
                        }

                        generator.SetStyle(StyleTypes.TableCaption);
                        // Eight columns, seven of 13 and one of 9, so 13 x 7 + 9 = 100, matching
                        // the eight headers.
                        generator.StartTable(new WidthDescription[] { new WidthDescription(13, true), new WidthDescription(13, true), new WidthDescription(13, true), new WidthDescription(9, true), new WidthDescription(13, true), new WidthDescription(13, true), new WidthDescription(13, true), new WidthDescription(13, true) }, new WidthDescription(95, true));
                        generator.SaveStyle();
                        generator.SetStyle(StyleTypes.Header);
                        generator.WriteLine("Partitions");
                        generator.RestoreStyle();
                        generator.InsertCell();//moves to the next cell (or column in one row)
                        generator.Write("Name");
                        generator.InsertCell();
                        generator.Write("Binding type");
                        generator.InsertCell();
                        generator.Write("Estimated size (KB)");
                        generator.InsertCell();
                        generator.Write("Estimated rows");
                        generator.InsertCell();
                        generator.Write("Storage mode");
                        generator.InsertCell();
                        generator.Write("Status");
                        generator.InsertCell();
                        generator.Write("Last schema update");
                        generator.InsertCell();
                        generator.Write("Date created");
                        generator.EndRow(); // this ends the row

                        // One row per partition; a group with no partitions leaves only the header
                        // row and no per-partition tables follow.
                        foreach (var partition in measureGroup.Partitions)
                        {
                            generator.SaveStyle();
                            generator.SetStyle(StyleTypes.Table);
                            generator.InsertCell();
                            generator.Write(partition.Name);
                            generator.InsertCell();
                            // The Binding type column is filled from partition.Type through
                            // ToString.
                            generator.Write(partition.Type.ToString());
                            generator.InsertCell();
                            generator.Write(partition.EstimatedSize.ToString());
                            generator.InsertCell();
                            generator.Write(partition.EstimatedRows.ToString());
                            generator.InsertCell();
                            generator.Write(partition.StorageMode.ToString());
                            generator.InsertCell();
                            generator.Write(partition.State.ToString());
                            generator.InsertCell();
                            generator.Write(partition.LastSchemaUpdate);
                            generator.InsertCell();
                            generator.Write(partition.CreatedTimestamp);

                            generator.EndRow(); // this ends the row
                        }

                        //End Document Foot Table
                        generator.EndTable();

                        // Detail tables follow the summary table in the order of
                        // measureGroup.Partitions.
                        foreach (var partition in measureGroup.Partitions)
                        {
                            GeneratePartition(generator, name, group, partition.Name, db.Name);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes the Perspectives summary for the named cube, one nine-column row per perspective.
        /// There is no per-perspective detail method, so this table is the whole subsection. It
        /// runs only when the cube has perspectives.
        /// </summary>
        private void GeneratePerspectives(DocumentGenerator generator, string name, string dbName)
        {
            foreach (var db in m_serverMetadata.Databases)
            {
                if (db.Name != dbName)
                {
                    continue;
                }

                foreach (var cube in db.Cubes)
                {
                    if (cube.Name != name)
                    {
                        continue;
                    }

                    generator.SetStyle(StyleTypes.TableCaption);
                    // Nine columns, 16+10+10+12+10+10+12+10+10 = 100, matching the nine headers.
                    generator.StartTable(new WidthDescription[] { new WidthDescription(16, true), new WidthDescription(10, true), new WidthDescription(10, true), new WidthDescription(12, true), new WidthDescription(10, true), new WidthDescription(10, true), new WidthDescription(12, true), new WidthDescription(10, true), new WidthDescription(10, true) }, new WidthDescription(95, true));
                    generator.SaveStyle();
                    generator.SetStyle(StyleTypes.Header);
                    generator.InsertHtml("<h5>Perspectives</h5>");
                    generator.RestoreStyle();
                    generator.InsertCell();//moves to the next cell (or column in one row)
                    generator.Write("Name");
                    generator.InsertCell();
                    generator.Write("Default measure");
                    generator.InsertCell();
                    generator.Write("Measure group count");
                    generator.InsertCell();
                    generator.Write("Dimensions count");
                    generator.InsertCell();
                    generator.Write("KPI count");
                    generator.InsertCell();
                    generator.Write("Action count");
                    generator.InsertCell();
                    generator.Write("Calculation count");
                    generator.InsertCell();
                    generator.Write("Is loaded");
                    generator.InsertCell();
                    generator.Write("Last schema update");
                    generator.EndRow(); // this ends the row

                    // One row per perspective, with the collection counts written as numbers and
                    // the name, default measure and dates passed to Write directly.
                    foreach (var perspective in cube.Perspectives)
                    {
                        generator.SaveStyle();
                        generator.SetStyle(StyleTypes.Table);
                        generator.InsertCell();
                        generator.Write(perspective.Name);
                        generator.InsertCell();
                        generator.Write(perspective.DefaultMeasure);
                        generator.InsertCell();
                        generator.Write(perspective.MeasureGroups);
                        generator.InsertCell();
                        generator.Write(perspective.Dimensions.Count);
                        generator.InsertCell();
                        generator.Write(perspective.Kpis.Count);
                        generator.InsertCell();
                        generator.Write(perspective.Actions.Count.ToString());
                        generator.InsertCell();
                        generator.Write(perspective.Calculations.Count);
                        generator.InsertCell();
                        generator.Write(perspective.IsLoaded.ToString());
                        generator.InsertCell();
                        generator.Write(perspective.LastSchemaUpdate);

                        generator.EndRow(); // this ends the row
                    }

                    //End Document Foot Table
                    generator.EndTable();
                }
            }
        }
        #endregion
    }
}

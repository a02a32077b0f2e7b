/*
 * Documents the data source views of one database as tables of styled output. Generate lists the
 * views of the context database, then loads server metadata into a static field that the three
 * private helpers search by database name and view name. For each matching view, a property table
 * is written, then GenerateTables writes a summary of the view's tables. GenerateTables calls
 * GenerateTable, which writes each table's details: properties, parent relations, child relations
 * and columns. Every table follows the same order: set the caption style, StartTable, a header
 * row, rows switched to the table style, then EndTable.
 */
using System.Data;
using System.Linq;
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Generators;
using SelsaRen.Common.Logging;
using SSASLoader.Extensions;
using SSASLoader.MetadataModels.Server;

namespace SelsaRen.Common.Documenter.SsasGenerators
{
    internal class DataSourceViewsGenerator : ObjectsGenerator
    {
        #region Constructors
        public DataSourceViewsGenerator(SsasDatabaseContext context) : base(context)
        {
           
        }
        #endregion
        #region Fields
        /// <summary>
        /// Static, so every instance shares it; Generate fills it, and the helpers read it without
        /// checking it, so they need Generate to have run first.
        /// </summary>
        public static ServerMetadata m_serverMetadata = null;
        #endregion

        #region Methods

        /// <summary>
        /// Output order is the heading, the view summary table, and then the per-view details,
        /// because the detail call comes after EndTable.
        /// </summary>
        internal override void Generate(DocumentGenerator generator)
        {
            Logger.Info("Data source views generation started"); 
            // Reloaded on each Generate call, overwriting the value any earlier call left in the
            // shared field.
            m_serverMetadata = SsasServerConnection.GetSsasServerMetadata();
            generator.SetStyle(StyleTypes.Header);
            generator.InsertHtml("<h3>Data source views</h3>");
            generator.SetStyle(StyleTypes.TableCaption);
            // Four column widths that sum to 100 (20+30+25+25), inside an overall width of 95.
            generator.StartTable(new WidthDescription[] { new WidthDescription(20, true), new WidthDescription(30, true),
                new WidthDescription(25, true), new WidthDescription(25, true)
            }, new WidthDescription(95, true));

            // The style saved here is the caption style set just before StartTable, so restoring
            // it after the first cell writes the header labels in caption style.
            generator.SaveStyle();
            generator.InsertCell();
            generator.RestoreStyle();
            generator.Write("Name");
            generator.InsertCell();
            generator.Write("Data source");
            generator.InsertCell();
            generator.Write("Last schema update");
            generator.InsertCell();
            generator.Write("Date created");
            generator.EndRow();

            // Rows after the header use the table style; inside the loop it is saved and set again
            // so each first cell is opened under it.
            generator.SetStyle(StyleTypes.Table);
            // This list comes from the context database, while the detail sections come from the
            // server metadata, so a view is listed here even if no detail section is written for
            // it.
            foreach (var dsv in Context.Database.DataSourceViews)
            {                
                generator.SaveStyle();
                generator.SetStyle(StyleTypes.Table);
                generator.InsertCell();
                generator.RestoreStyle();
                generator.InsertHyperlink(dsv.Name);
                generator.InsertCell();
                generator.InsertHyperlink(dsv.DataSourceId);
                generator.InsertCell();
                // ToLongDateString keeps only the date part, formatted by the current culture, so
                // two updates on the same day show the same text.
                generator.InsertHyperlink(dsv.LastSchemaUpdate.ToLongDateString());
                generator.InsertCell();
                generator.InsertHyperlink(dsv.CreatedTimestamp.ToLongDateString());

                generator.EndRow();
            }

            generator.EndTable();
            // Passes the context database's name, which is the key used to find the matching
            // database in the server metadata.
            GenerateDataSourceViewsProperties(generator, Context.Database.Name);

            Logger.Info("Data source views generation finished"); 
        }       
        /// <summary>
        /// Writes one two-cell row and ends it; the caller must already have an open table and the
        /// style it wants for both cells.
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
        /// Opens one two-column table per view and ends it after that view's property rows.
        /// </summary>
        private void GenerateDataSourceViewsProperties(DocumentGenerator generator, string dbName)
        {
            // The caption style is saved once here, and each RestoreStyle in the loop returns to
            // it for that view's header labels.
            generator.SetStyle(StyleTypes.TableCaption);
            generator.SaveStyle();
            foreach (var server in m_serverMetadata.Databases)
            {
                // Databases in the metadata whose name differs from dbName are skipped, so only
                // the database that matches the context is documented.
                if (server.Name != dbName) continue;
                {
                    foreach (var dsv in server.DataSourceViews)
                    {
                        // Each view gets its own two-column table (50/50) with an h4 heading that
                        // holds the view name.
                        generator.SetStyle(StyleTypes.TableCaption);
                        generator.StartTable(new WidthDescription[] { new WidthDescription(50, true),
                            new WidthDescription(50, true) }, new WidthDescription(95, true));
                        generator.SetStyle(StyleTypes.Header);
                        generator.InsertHtml("<h4>" + dsv.Name + "</h4>");
                        generator.InsertCell();
                        // The header style is set for the heading and the first cell, then dropped
                        // so the "Property" and "Value" labels use the saved caption style.
                        generator.RestoreStyle();
                        generator.Write("Property");
                        generator.InsertCell();
                        generator.Write("Value");
                        generator.EndRow();

                        // Saves the caption style again before switching to the table style for
                        // the four property rows.
                        generator.SaveStyle();
                        generator.SetStyle(StyleTypes.Table);
                        
                        AddPropertyRow(generator, "Data source", dsv.DataSourceId);
                        AddPropertyRow(generator, "Date created", dsv.CreatedTimestamp.ToLongDateString());
                        // Boolean.ToString gives "True" or "False".
                        AddPropertyRow(generator, "Is loaded", dsv.IsLoaded.ToString());
                        AddPropertyRow(generator, "Last schema update", dsv.LastSchemaUpdate.ToLongDateString());
                        generator.EndTable();

                        // The view's table summary and its table details follow right after its
                        // property table, before the next view starts.
                        GenerateTables(generator, dsv.Name, server.Name);
                    }
                }
            }
        }

        /// <summary>
        /// Searches the metadata again for the database and view with the given names, and for each
        /// DataTable in that view's schema writes four tables in turn: properties, parent
        /// relations, child relations and columns.
        /// </summary>
        private void GenerateTable(DocumentGenerator generator, string name, string dbName)
        {
           
            foreach (var server in m_serverMetadata.Databases)
            {
                if (server.Name != dbName) continue;
                foreach (var dsv in server.DataSourceViews)
                {
                    // Only the view whose name matches is expanded; any other view is skipped.
                    if (dsv.Name != name) continue;
                    {
                        // Each DataTable's extended properties carry the database names and the
                        // table type; any of them may be absent and then reads as null.
                        foreach (var dt in dsv.Schema.ToDataTableList())
                        {
                            var databaseTableName = dt.ExtendedProperties["DbTableName"];
                            var dbSchemaName = dt.ExtendedProperties["DbSchemaName"];
                            var friendlyName = dt.ExtendedProperties["FriendlyName"];                            
                            var tableType = dt.ExtendedProperties["TableType"];
                            // The heading prefers the DbTableName property, falling back to the
                            // DataTable's own name when that property is absent.
                            var tableName = databaseTableName != null ? databaseTableName.ToString() : dt.TableName;
                            
                            generator.SetStyle(StyleTypes.TableCaption);
                            
                            generator.StartTable(new WidthDescription[] { new WidthDescription(50, true),
                                new WidthDescription(50, true) }, new WidthDescription(95, true));
                            generator.SaveStyle();
                            generator.SetStyle(StyleTypes.Header);
                            generator.InsertHtml("<h5>" + tableName + "</h5>");
                            generator.RestoreStyle();
                            generator.InsertCell();
                            generator.Write("Property");
                            generator.InsertCell();
                            generator.Write("Value");
                            generator.EndRow();

                            generator.SetStyle(StyleTypes.Table);

                            // Missing extended properties become empty strings, so every property
                            // row is always written even when the value is unknown.
                            AddPropertyRow(generator, "Database schema name", dbSchemaName != null ? dbSchemaName.ToString() : string.Empty);
                            AddPropertyRow(generator, "Database table name", databaseTableName != null ? databaseTableName.ToString() : string.Empty);
                            AddPropertyRow(generator, "Friendly name", friendlyName != null ? friendlyName.ToString() : string.Empty);
                            AddPropertyRow(generator, "Table name", dt.TableName);
                            // A DataTable without a TableType property is shown as "Named query",
                            // the same fallback used in the summary table.
                            AddPropertyRow(generator, "Table type", tableType!=null ? tableType.ToString() : "Named query");
                            
                            generator.EndTable();

                            generator.SetStyle(StyleTypes.TableCaption);
                            // Five columns of 20 each, used by both relation tables.
                            generator.StartTable(new WidthDescription[] { new WidthDescription(20, true),
                                new WidthDescription(20, true), new WidthDescription(20, true), new WidthDescription(20, true), new WidthDescription(20, true) }, new WidthDescription(95, true));
                            generator.SaveStyle();
                            generator.SetStyle(StyleTypes.Header);
                            generator.WriteLine("Parent relations");
                            // When the table has parent relations, a header row and one row per
                            // relation are written; otherwise a single "No relationships exist"
                            // cell is written and the table ends with no EndRow.
                            if (dt.ParentRelations.ToDataRelationList().Any())
                            {
                                generator.RestoreStyle();
                                generator.InsertCell();
                                generator.Write("Relation name");
                                generator.InsertCell();
                                generator.Write("Child (foreign key) columns");
                                generator.InsertCell();
                                generator.Write("Parent name");
                                generator.InsertCell();
                                generator.Write("Parent type");
                                generator.InsertCell();
                                generator.Write("Parent (primary key) columns");
                                generator.EndRow();

                                generator.SetStyle(StyleTypes.Table);

                                // Only the first child and first parent column of each relation is
                                // written, so a relation over several columns shows one column
                                // from each side.
                                foreach (var dr in dt.ParentRelations.ToDataRelationList())
                                {
                                    generator.InsertCell();
                                    generator.Write(dr.RelationName);
                                    generator.InsertCell();
                                    generator.Write(dr.ChildColumns[0]);
                                    generator.InsertCell();
                                    generator.Write(dr.ParentTable);
                                    generator.InsertCell();
                                    // This is the type of the parent table.
                                    generator.Write(dsv.Schema[dr.ParentTable].ExtendedProperties["TableType"]?.ToString() ?? string.Empty);
                                    generator.InsertCell();
                                    generator.Write(dr.ParentColumns[0]);
                                    generator.EndRow();
                                }
                                generator.EndTable();
                            }
                            else
                            {
                                // The single message cell is closed by EndTable alone; no header
                                // row is written in this branch.
                                generator.InsertCell();
                                generator.Write("No relationships exist");
                                generator.EndTable();
                            }

                            generator.SetStyle(StyleTypes.TableCaption);
                            generator.StartTable(new WidthDescription[] { new WidthDescription(20, true),
                                new WidthDescription(20, true), new WidthDescription(20, true), new WidthDescription(20, true), new WidthDescription(20, true) }, new WidthDescription(95, true));
                            generator.SaveStyle();
                            generator.SetStyle(StyleTypes.Header);
                            generator.WriteLine("Child relations");
                            // Mirrors the parent relation table, with the parent's key column
                            // first and the child's table, type and foreign key column after it.
                            if (dt.ChildRelations.ToDataRelationList().Any())
                            {
                                generator.RestoreStyle();
                                generator.InsertCell();
                                generator.Write("Relation name");
                                generator.InsertCell();
                                generator.Write("Parent (primary key) columns");
                                generator.InsertCell();
                                generator.Write("Child name");
                                generator.InsertCell();
                                generator.Write("Child type");
                                generator.InsertCell();
                                generator.Write("Child (foreign key) columns");
                                generator.EndRow();

                                generator.SetStyle(StyleTypes.Table);

                                foreach (var dr in dt.ChildRelations.ToDataRelationList())
                                {
                                    generator.InsertCell();
                                    generator.Write(dr.RelationName);
                                    generator.InsertCell();
                                    // As in the parent section, only index 0 of each column
                                    // collection is written.
                                    generator.Write(dr.ParentColumns[0]);
                                    generator.InsertCell();
                                    generator.Write(dr.ChildTable);
                                    generator.InsertCell();
                                    // As in the parent table, this shows the related table's type,
                                    // here the child table's.
                                    generator.Write(dsv.Schema[dr.ChildTable].ExtendedProperties["TableType"]?.ToString() ?? string.Empty);
                                    generator.InsertCell();
                                    generator.Write(dr.ChildColumns[0]);
                                    generator.EndRow();
                                }
                                generator.EndTable();
                            }
                            else
                            {
                                // Same single-cell message used when the table has no parent
                                // relations.
                                generator.InsertCell(); 
                                generator.Write("No relationships exist");
                                generator.EndTable();
                            }

                            generator.SetStyle(StyleTypes.TableCaption);
                            // Three columns (40/15/45) for name, data type and computed
                            // expression.
                            generator.StartTable(new WidthDescription[]
                                {
                                    new WidthDescription(40, true), new WidthDescription(15, true),
                                    new WidthDescription(45, true)
                                },
                                new WidthDescription(95, true));
                            generator.SaveStyle();
                            generator.SetStyle(StyleTypes.Header);
                            generator.WriteLine("Columns");
                            generator.RestoreStyle();
                            generator.InsertCell();
                            generator.Write("Name");
                            generator.InsertCell();
                            generator.Write("Data type");
                            generator.InsertCell();
                            generator.Write("Computed column expression");
                            generator.EndRow();

                            generator.SetStyle(StyleTypes.Table);

                            // One row per column of the DataTable, in the order given by
                            // ToDataColumnList.
                            foreach (DataColumn dc in dt.Columns.ToDataColumnList())
                            {
                                var computedColumnExpression = dc.ExtendedProperties["ComputedColumnExpression"];
                                generator.InsertCell();
                                generator.Write(dc.ColumnName);
                                generator.InsertCell();
                                // Writes the column's DataType as given, which is a Type object
                                // and not a string.
                                generator.Write(dc.DataType);
                                generator.InsertCell();
                                // Writes the expression through the SQL script helper with
                                // inline-style HTML export; a column without a
                                // ComputedColumnExpression property gets an empty script.
                                Generator.InsertSqlScript(generator,
                                    computedColumnExpression != null ? computedColumnExpression.ToString() : string.Empty, ActiproSoftware.SyntaxEditor.HtmlExportType.InlineStyles, true);
                                generator.EndRow();
                            }
                            generator.EndTable();
                        }
                    }
                }
            }
         }

        /// <summary>
        /// Writes a four-column summary of the view's DataTables, then hands the same view and
        /// database names to GenerateTable for the per-table detail.
        /// </summary>
        private void GenerateTables(DocumentGenerator generator, string name, string dbName)
        {
            generator.SetStyle(StyleTypes.TableCaption);
            // The table is started before the search loops, so the caption style saved next is the
            // one restored for the header row.
            generator.StartTable(new WidthDescription[] { new WidthDescription(30, true),
                new WidthDescription(30, true), new WidthDescription(20, true), new WidthDescription(20, true) }, new WidthDescription(95, true));
            generator.SaveStyle();
            foreach (var server in m_serverMetadata.Databases)
            {
                if (server.Name != dbName) continue;
                foreach (var dsv in server.DataSourceViews)
                {
                    // For the matching view, the "Tables" line is written in header style inside
                    // the table already started above.
                    if (dsv.Name != name) continue;
                    generator.SetStyle(StyleTypes.Header);
                    generator.WriteLine("Tables");

                    generator.RestoreStyle();
                    generator.InsertCell();
                    generator.Write("Name");
                    generator.InsertCell();
                    generator.Write("Type");
                    generator.InsertCell();
                    generator.Write("Parent relation count");
                    generator.InsertCell();
                    generator.Write("Child relation count");
                    generator.EndRow();

                    generator.SetStyle(StyleTypes.Table);

                    // Each DataTable becomes one row, named from DbTableName when present and
                    // otherwise from TableName, the same rule GenerateTable uses for its heading.
                    foreach (var dt in dsv.Schema.ToDataTableList())
                    {
                        var databaseTableName = dt.ExtendedProperties["DbTableName"];
                        var tableType = dt.ExtendedProperties["TableType"];
                        
                        generator.SaveStyle();
                        generator.SetStyle(StyleTypes.Table);


                        generator.InsertCell();
                        generator.RestoreStyle();
                        generator.Write(databaseTableName != null ? databaseTableName.ToString() : dt.TableName);//name of table
                        generator.InsertCell();
                        // The Type column shows the TableType property, with "Named query" when
                        // it is missing; this matches the TableType rule used in the detail
                        // table.
                        generator.Write(tableType != null ? tableType.ToString() : "Named query");
                        generator.InsertCell();
                        // These counts match the number of rows GenerateTable writes in the parent
                        // and child relation tables for the same DataTable.
                        generator.Write(dt.ParentRelations.Count.ToString());
                        generator.InsertCell();
                        generator.Write(dt.ChildRelations.Count.ToString());
                        generator.EndRow();
                    }
                    generator.EndTable();

                    // The detail sections for every table of this view come after the summary
                    // table ends.
                    GenerateTable(generator, name, server.Name);
                }
            }
        }
        #endregion        
    }
}

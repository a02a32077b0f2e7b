/*
 * Builds the Projects section of a generated document from the Tableau site data that the base
 * class exposes as Site. Generate writes one summary table of all projects and then hands off to
 * GenerateProjectProperties. For each project, that method writes a property table and, depending
 * on the TableauOptions flags, goes on to data sources (with revisions, tables and columns) and
 * workbooks (with preview images and views). Each nested step receives only names and finds its
 * object again by scanning Site.Projects, so the output order follows the order of those
 * collections. All output goes through the one DocumentGenerator passed in, and each step sets its
 * style before it writes.
 */
using System.Net;
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Logging;
using SelsaRen.Common.TableauLoader.AppLogic;

namespace SelsaRen.Common.Documenter.TableauGenerators
{
    /// <summary>
    /// Each Generate call writes the whole section in one pass; the only state kept between calls
    /// is the static metadata field.
    /// </summary>
    internal class ProjectGenerator : ObjectsGenerator
    {
        /// <summary>
        /// Static, so one value is shared by every ProjectGenerator and is replaced at the start of
        /// each Generate call with the metadata returned by TableauServerConnection.
        /// </summary>
        public static TableauMetadataLoader m_serverMetadata;

        public ProjectGenerator(TableauServerContex context) : base(context)
        {
        }

        /// <summary>
        /// Writes the heading and the project summary table, then the per-project detail sections;
        /// the summary is closed with EndTable before GenerateProjectProperties starts its own
        /// tables.
        /// </summary>
        internal override void Generate(DocumentGenerator generator)
        {
            Logger.Info("Project generation started");

            // Fetched before anything is written, so if this call throws, no part of the section
            // is started.
            m_serverMetadata = TableauServerConnection.GetTableauServerMetadata();

            generator.SetStyle(StyleTypes.Header);
            generator.InsertHtml("<h3>Projects</h3>");

            generator.SetStyle(StyleTypes.TableCaption);
            // The four width entries match the four InsertCell calls in the caption row and in
            // every data row, so a new column needs a width entry and a cell in both places.
            generator.StartTable(new WidthDescription[]
                {
                    new WidthDescription(20, true),
                    new WidthDescription(20, true),
                    new WidthDescription(20, true),
                    new WidthDescription(20, true)
                }
                , new WidthDescription(95, true));
            // The first cell is opened between SaveStyle and RestoreStyle while the caption style
            // set before StartTable is current; the same bracket opens the first cell of every
            // table in this file.
            generator.SaveStyle();
            generator.InsertCell();
            generator.RestoreStyle();
            generator.Write("Project name");
            generator.InsertCell();
            generator.Write("Description");
            generator.InsertCell();
            generator.Write("Data source count");
            generator.InsertCell();
            generator.Write("Workbook count");
            generator.EndRow();

            // Switches to the table style for the data rows; each row still repeats the
            // SaveStyle/SetStyle/RestoreStyle bracket around its first cell.
            generator.SetStyle(StyleTypes.Table);

            // One row per project in Site.Projects order; with no projects the table holds only
            // the caption row.
            foreach (TableauLoader.DataModels.Project project in Site.Projects)
            {
                generator.SaveStyle();
                generator.SetStyle(StyleTypes.Table);
                generator.InsertCell();
                generator.RestoreStyle();
                // The name, description and both counts are passed to InsertHyperlink as they are;
                // the detail sections further down are headed by the same names.
                generator.InsertHyperlink(project.Name);
                generator.InsertCell();
                generator.InsertHyperlink(project.Description);
                generator.InsertCell();
                generator.InsertHyperlink(project.DataSourceCount);
                generator.InsertCell();
                generator.InsertHyperlink(project.WorkbookCount);
                generator.EndRow();
            }

            generator.EndTable();

            // Runs after EndTable so the detail tables follow the summary instead of being written
            // inside it.
            GenerateProjectProperties(generator);
            Logger.Info("Project generation finished");
        }

        /// <summary>
        /// Writes one two-cell row, label then value, into whatever table is open; callers must
        /// have called StartTable and set the row style first. Every value parameter is a string,
        /// so each count, id or date passed in elsewhere must be a string or convert to one.
        /// </summary>
        private static void AddPropertyRow(
            DocumentGenerator generator,
            string property,
            string value)
        {
            generator.InsertCell();
            generator.Write(property);
            generator.InsertCell();
            generator.Write(value);
            generator.EndRow();
        }

        /// <summary>
        /// Writes the data-source section for every project whose name equals projectName. That
        /// section is a summary table of its data sources, then, for each data source, a property
        /// table, a revisions table if it has revisions and a tables section if the option allows.
        /// Because the lookup is by name, if two projects are both named "X", the call made for
        /// either one writes the data sources of both.
        /// </summary>
        private void GenerateDatasources(DocumentGenerator generator, string projectName)
        {
            foreach (TableauLoader.DataModels.Project project in Site.Projects)
            {
                if (project.Name != projectName) continue;

                generator.SetStyle(StyleTypes.Header);
                generator.InsertHtml("<h5>Data sources</h5>");

                generator.SetStyle(StyleTypes.TableCaption);
                // Three widths for the Name, Type and Owner cells opened in each row.
                generator.StartTable(new WidthDescription[]
                    {
                        new WidthDescription(20, true),
                        new WidthDescription(20, true),
                        new WidthDescription(20, true)
                    }
                    , new WidthDescription(95, true));
                generator.SaveStyle();
                generator.InsertCell();
                generator.RestoreStyle();
                generator.Write("Name");
                generator.InsertCell();
                generator.Write("Type");
                generator.InsertCell();
                generator.Write("Owner");
                generator.EndRow();

                generator.SetStyle(StyleTypes.Table);

                foreach (TableauLoader.DataModels.DataSource datasource in project.DataSources)
                {
                    generator.SaveStyle();
                    generator.SetStyle(StyleTypes.Table);
                    generator.InsertCell();
                    generator.RestoreStyle();
                    generator.InsertHyperlink(datasource.Name);
                    generator.InsertCell();
                    generator.InsertHyperlink(datasource.Type);
                    generator.InsertCell();
                    generator.InsertHyperlink(datasource.OwnerName);
                    generator.EndRow();
                }

                // Closes the summary table before the per-data-source property tables start.
                generator.EndTable();

                // Second pass over the same list, after the summary table is closed, so each data
                // source's detail tables come after the whole summary.
                foreach (TableauLoader.DataModels.DataSource datasource in project.DataSources)
                {
                    generator.SetStyle(StyleTypes.TableCaption);
                    generator.StartTable(new WidthDescription[]
                        {
                            new WidthDescription(50, true),
                            new WidthDescription(50, true)
                        }
                        , new WidthDescription(95, true));
                    generator.SaveStyle();
                    generator.SetStyle(StyleTypes.Header);
                    // HtmlEncode turns markup characters in the name into entities, so a name such
                    // as "A&B" is written as "A&amp;B" and shows as text in the heading rather
                    // than being read as HTML.
                    generator.InsertHtml("<h6>" + WebUtility.HtmlEncode(datasource.Name) + "</h6>");
                    generator.InsertCell();
                    generator.RestoreStyle();
                    generator.Write("Property");
                    generator.InsertCell();
                    generator.Write("Value");
                    generator.EndRow();
                    // The property rows below are written in table style into the two-column table
                    // opened above.
                    generator.SaveStyle();
                    generator.SetStyle(StyleTypes.Table);
                    AddPropertyRow(generator, "Name", datasource.Name);
                    AddPropertyRow(generator, "Type", datasource.Type);
                    AddPropertyRow(generator, "Content url", datasource.ContentUrl);
                    AddPropertyRow(generator, "Project name", datasource.ProjectName);
                    AddPropertyRow(generator, "Project id", datasource.ProjectId);
                    AddPropertyRow(generator, "Owner", datasource.OwnerName);
                    AddPropertyRow(generator, "Owner id", datasource.OwnerId);
                    AddPropertyRow(generator, "Table count", datasource.TableCount);
                    AddPropertyRow(generator, "Date created", datasource.CreatedAt);
                    AddPropertyRow(generator, "Last update", datasource.UpdatedAt);
                    generator.EndTable();

                    // Revisions are written whenever the data source has any; unlike the tables
                    // below, no option flag controls them.
                    if (datasource.Revisions.Count > 0)
                    {
                        // Passes names, not the object; GenerateRevisions looks the data source up
                        // again by project name and data source name.
                        GenerateRevisions(generator, projectName, datasource.Name);
                    }

                    // Needs both the DataSourceTables option and at least one table; with the
                    // option on and no tables, nothing is written.
                    if (generator.Options.TableauOptions.DataSourceTables && datasource.Tables.Count > 0)
                    {
                        GenerateTables(generator, projectName, datasource.Name);
                    }
                }
            }
        }

        /// <summary>
        /// For each project in Site order, writes a two-column Property/Value table headed by the
        /// project name, then the optional data source and workbook sections for that project.
        /// Called only from Generate, after the summary table has been closed.
        /// </summary>
        private void GenerateProjectProperties(DocumentGenerator generator)
        {
            foreach (TableauLoader.DataModels.Project project in Site.Projects)
            {
                generator.SetStyle(StyleTypes.TableCaption);
                generator.StartTable(new WidthDescription[]
                    {
                        new WidthDescription(50, true),
                        new WidthDescription(50, true)
                    }
                    , new WidthDescription(95, true));
                generator.SaveStyle();
                generator.SetStyle(StyleTypes.Header);
                // The heading is inserted after StartTable and before the first cell, while the
                // Header style is set; it uses h4, one level below the section's h3.
                generator.InsertHtml("<h4>" + WebUtility.HtmlEncode(project.Name) + "</h4>");
                generator.InsertCell();
                generator.RestoreStyle();
                generator.Write("Property");
                generator.InsertCell();
                generator.Write("Value");
                generator.EndRow();
                generator.SaveStyle();
                generator.SetStyle(StyleTypes.Table);
                AddPropertyRow(generator, "Project name", project.Name);
                AddPropertyRow(generator, "Owner", project.Owner);
                AddPropertyRow(generator, "ID", project.Id);
                AddPropertyRow(generator, "Description", project.Description);
                generator.EndTable();

                // The count check uses the current project object, while GenerateDatasources then
                // finds projects again by name.
                if (generator.Options.TableauOptions.DataSources && project.DataSources.Count > 0)
                {
                    GenerateDatasources(generator, project.Name);
                }

                // Workbooks follow the data sources of the same project, so each project's detail
                // reads properties, then data sources, then workbooks.
                if (generator.Options.TableauOptions.Workbooks && project.Workbooks.Count > 0)
                {
                    GenerateWorkbooks(generator, project.Name);
                }
            }
        }

        /// <summary>
        /// Writes the revisions table for each data source named dataSourceName inside each project
        /// named projectName. It is reached only from GenerateDatasources when the data source has
        /// at least one revision.
        /// </summary>
        private void GenerateRevisions(
            DocumentGenerator generator,
            string projectName,
            string dataSourceName)
        {
            foreach (TableauLoader.DataModels.Project project in Site.Projects)
            {
                if (project.Name != projectName) continue;

                foreach (TableauLoader.DataModels.DataSource dataSource in project.DataSources)
                {
                    if (dataSource.Name != dataSourceName) continue;

                    generator.SetStyle(StyleTypes.Header);
                    generator.InsertHtml("<h7>Revisions</h7>");

                    generator.SetStyle(StyleTypes.TableCaption);
                    // Six widths for the six cells opened in the caption row and in each revision
                    // row; unlike the other tables here, they are not all equal.
                    generator.StartTable(new WidthDescription[]
                        {
                            new WidthDescription(5, true),
                            new WidthDescription(10, true),
                            new WidthDescription(15, true),
                            new WidthDescription(10, true),
                            new WidthDescription(15, true),
                            new WidthDescription(10, true)
                        }
                        , new WidthDescription(95, true));
                    generator.SaveStyle();
                    generator.InsertCell();
                    generator.RestoreStyle();
                    generator.Write("Revision number");
                    generator.InsertCell();
                    generator.Write("Deleted");
                    generator.InsertCell();
                    generator.Write("Current");
                    generator.InsertCell();
                    generator.Write("Size (in bytes)");
                    generator.InsertCell();
                    generator.Write("Published");
                    generator.InsertCell();
                    generator.Write("Publisher");
                    generator.EndRow();

                    generator.SetStyle(StyleTypes.Table);

                    // One row per revision, in the order the Revisions collection holds them.
                    foreach (TableauLoader.DataModels.DataSourceRevision dataSourceRevision
                             in dataSource.Revisions)
                    {
                        generator.SaveStyle();
                        generator.SetStyle(StyleTypes.Table);
                        generator.InsertCell();
                        generator.RestoreStyle();
                        generator.InsertHyperlink(dataSourceRevision.RevisionNumber);
                        generator.InsertCell();
                        generator.InsertHyperlink(dataSourceRevision.Deleted);
                        generator.InsertCell();
                        generator.InsertHyperlink(dataSourceRevision.Current);
                        generator.InsertCell();
                        generator.InsertHyperlink(dataSourceRevision.SizeInBytes);
                        generator.InsertCell();
                        generator.InsertHyperlink(dataSourceRevision.PublishedAt);
                        generator.InsertCell();
                        generator.InsertHyperlink(dataSourceRevision.Username);
                        generator.EndRow();
                    }

                    // Each matching data source's table is ended here, so one project with two data
                    // sources of the same name gets two whole tables.
                    generator.EndTable();
                }
            }
        }

        /// <summary>
        /// Writes the tables section for each data source named dataSourceName inside each project
        /// named projectName. That section is a summary of the tables, then, for each table, a
        /// property table and, if the DataSourceTableColumns option is set, a column table. Reached
        /// from GenerateDatasources only when the DataSourceTables option is on and the data source
        /// has tables.
        /// </summary>
        private void GenerateTables(
            DocumentGenerator generator,
            string projectName,
            string dataSourceName)
        {
            foreach (TableauLoader.DataModels.Project project in Site.Projects)
            {
                if (project.Name != projectName) continue;

                foreach (TableauLoader.DataModels.DataSource datasource in project.DataSources)
                {
                    if (datasource.Name != dataSourceName) continue;

                    // Each matching data source gets its own Tables heading, summary and detail
                    // tables.
                    generator.SetStyle(StyleTypes.Header);
                    generator.InsertHtml("<h7>Tables</h7>");

                    generator.SetStyle(StyleTypes.TableCaption);
                    generator.StartTable(new WidthDescription[]
                        {
                            new WidthDescription(20, true),
                            new WidthDescription(20, true),
                            new WidthDescription(20, true)
                        }
                        , new WidthDescription(95, true));
                    generator.SaveStyle();
                    generator.InsertCell();
                    generator.RestoreStyle();
                    generator.Write("Table name");
                    generator.InsertCell();
                    generator.Write("Schema name");
                    generator.InsertCell();
                    generator.Write("Table column count");
                    generator.EndRow();

                    generator.SetStyle(StyleTypes.Table);

                    // One row per table, in the order of datasource.Tables.
                    foreach (TableauLoader.DataModels.Table table in datasource.Tables)
                    {
                        generator.SaveStyle();
                        generator.SetStyle(StyleTypes.Table);
                        generator.InsertCell();
                        generator.RestoreStyle();
                        generator.InsertHyperlink(table.Name);
                        generator.InsertCell();
                        generator.InsertHyperlink(table.SchemaName);
                        generator.InsertCell();
                        generator.InsertHyperlink(table.ColumnCount);
                        generator.EndRow();
                    }

                    generator.EndTable();

                    // Second pass so that every table's property and column tables come after the
                    // closed summary table.
                    foreach (TableauLoader.DataModels.Table table in datasource.Tables)
                    {
                        generator.SetStyle(StyleTypes.TableCaption);
                        generator.StartTable(new WidthDescription[]
                            {
                                new WidthDescription(50, true),
                                new WidthDescription(50, true)
                            }
                            , new WidthDescription(95, true));
                        generator.SaveStyle();
                        generator.SetStyle(StyleTypes.Header);
                        // Table names are encoded the same way as data source names before they go
                        // into the heading.
                        generator.InsertHtml("<h8>" + WebUtility.HtmlEncode(table.Name) + "</h8>");
                        generator.InsertCell();
                        generator.RestoreStyle();
                        generator.Write("Property");
                        generator.InsertCell();
                        generator.Write("Value");
                        generator.EndRow();
                        generator.SaveStyle();
                        generator.SetStyle(StyleTypes.Table);
                        AddPropertyRow(generator, "Name", table.Name);
                        AddPropertyRow(generator, "Data source id", table.DataSourceId);
                        AddPropertyRow(generator, "Data source name", table.DataSourceName);
                        AddPropertyRow(generator, "Project id", table.ProjectId);
                        AddPropertyRow(generator, "Project name", table.ProjectName);
                        AddPropertyRow(generator, "Column count", table.ColumnCount);
                        AddPropertyRow(generator, "Schema name", table.SchemaName);
                        generator.EndTable();

                        // Unlike tables and revisions, no count check guards this block, so a
                        // table with no columns still gets the heading and a caption-only column
                        // table.
                        if (generator.Options.TableauOptions.DataSourceTableColumns)
                        {
                            generator.SetStyle(StyleTypes.Header);
                            generator.InsertHtml("<h9>Columns</h>");

                            generator.SetStyle(StyleTypes.TableCaption);
                            // Two widths for the Column name and Data type cells.
                            generator.StartTable(new WidthDescription[]
                                {
                                    new WidthDescription(20, true),
                                    new WidthDescription(20, true)
                                }
                                , new WidthDescription(95, true));
                            generator.SaveStyle();
                            generator.InsertCell();
                            generator.RestoreStyle();
                            generator.Write("Column name");
                            generator.InsertCell();
                            generator.Write("Data type");
                            generator.EndRow();

                            generator.SetStyle(StyleTypes.Table);

                            // One row per column, in the order of table.Columns.
                            foreach (TableauLoader.DataModels.Column column in table.Columns)
                            {
                                generator.SaveStyle();
                                generator.SetStyle(StyleTypes.Table);
                                generator.InsertCell();
                                generator.RestoreStyle();
                                generator.InsertHyperlink(column.Name);
                                generator.InsertCell();
                                generator.InsertHyperlink(column.DataType);
                                generator.EndRow();
                            }

                            generator.EndTable();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes the views section of each workbook named workbookName inside each project named
        /// projectName. That section is a summary of its views, then, for each view, a property
        /// table and a one-column preview image table. The workbook name comes before the project
        /// name here, the reverse of the other lookup methods, so callers must keep that order.
        /// </summary>
        private void GenerateViews(
            DocumentGenerator generator,
            string workbookName,
            string projectName)
        {
            foreach (TableauLoader.DataModels.Project project in Site.Projects)
            {
                if (project.Name != projectName) continue;

                foreach (TableauLoader.DataModels.Workbook workbook in project.Workbooks)
                {
                    if (workbook.Name != workbookName) continue;

                    generator.SetStyle(StyleTypes.Header);
                    generator.InsertHtml("<h7>Views</h7>");

                    generator.SetStyle(StyleTypes.TableCaption);
                    generator.StartTable(new WidthDescription[]
                        {
                            new WidthDescription(20, true),
                            new WidthDescription(20, true)
                        }
                        , new WidthDescription(95, true));
                    generator.SaveStyle();
                    generator.InsertCell();
                    generator.RestoreStyle();
                    generator.Write("Name");
                    generator.InsertCell();
                    generator.Write("Total view count");
                    generator.EndRow();

                    generator.SetStyle(StyleTypes.Table);

                    foreach (TableauLoader.DataModels.View view in workbook.Views)
                    {
                        generator.SaveStyle();
                        generator.SetStyle(StyleTypes.Table);
                        generator.InsertCell();
                        generator.RestoreStyle();
                        generator.InsertHyperlink(view.Name);
                        generator.InsertCell();
                        generator.InsertHyperlink(view.TotalViewCount);
                        generator.EndRow();
                    }

                    generator.EndTable();

                    // Second pass, after the summary is closed, giving each view its own property
                    // and preview tables.
                    foreach (TableauLoader.DataModels.View view in workbook.Views)
                    {
                        generator.SetStyle(StyleTypes.TableCaption);
                        generator.StartTable(new WidthDescription[]
                            {
                                new WidthDescription(50, true),
                                new WidthDescription(50, true)
                            }
                            , new WidthDescription(95, true));
                        generator.SaveStyle();
                        generator.SetStyle(StyleTypes.Header);
                        generator.InsertHtml("<h8>" + WebUtility.HtmlEncode(view.Name) + "</h8>");
                        generator.InsertCell();
                        generator.RestoreStyle();
                        generator.Write("Property");
                        generator.InsertCell();
                        generator.Write("Value");
                        generator.EndRow();
                        generator.SaveStyle();
                        generator.SetStyle(StyleTypes.Table);
                        AddPropertyRow(generator, "Name", view.Name);
                        AddPropertyRow(generator, "ID", view.Id);
                        AddPropertyRow(generator, "Total view count", view.TotalViewCount);
                        AddPropertyRow(generator, "Workbook id", view.WorkbookId);
                        AddPropertyRow(generator, "Workbook name", view.WorkbookName);
                        AddPropertyRow(generator, "Project id", view.ProjectId);
                        AddPropertyRow(generator, "Project name", view.ProjectName);
                        AddPropertyRow(generator, "Owner id", view.OwnerId);
                        AddPropertyRow(generator, "Owner name", view.OwnerName);
                        AddPropertyRow(generator, "Content url", view.ContentUrl);
                        AddPropertyRow(generator, "Tags", view.Tags);
                        generator.EndTable();

                        // A separate one-column table holds the preview: a line break, a caption
                        // row reading "Preview image", then the image in its own row, closed with
                        // EndRow before EndTable.
                        generator.StartTable(new WidthDescription[]
                            {
                                new WidthDescription(99, true)
                            }
                            , new WidthDescription(95, true));
                        generator.InsertLineBreak();
                        generator.InsertCell();
                        generator.Write("Preview image");
                        generator.EndRow();
                        generator.InsertSimpleImage(view.PreviewImage);
                        generator.EndRow();
                        generator.EndTable();
                    }
                }
            }
        }

        /// <summary>
        /// Writes the workbook section for each project named projectName. That section is a
        /// summary table of its workbooks, then, for each workbook, a short property table (owner
        /// and name), a preview image table and, if the Views option is set, its views. Called from
        /// GenerateProjectProperties only when the Workbooks option is on and the project has
        /// workbooks.
        /// </summary>
        private void GenerateWorkbooks(DocumentGenerator generator, string projectName)
        {
            foreach (TableauLoader.DataModels.Project project in Site.Projects)
            {
                if (project.Name != projectName)
                {
                    continue;
                }

                generator.SetStyle(StyleTypes.Header);
                generator.InsertHtml("<h5>Workbooks</h5>");

                generator.SetStyle(StyleTypes.TableCaption);
                // Four widths for the Name, Description, View count and Connection count cells of
                // each row.
                generator.StartTable(new WidthDescription[]
                    {
                        new WidthDescription(20, true),
                        new WidthDescription(20, true),
                        new WidthDescription(20, true),
                        new WidthDescription(20, true)
                    }
                    , new WidthDescription(95, true));
                generator.SaveStyle();
                generator.InsertCell();
                generator.RestoreStyle();
                generator.Write("Name");
                generator.InsertCell();
                generator.Write("Description");
                generator.InsertCell();
                generator.Write("View count");
                generator.InsertCell();
                generator.Write("Connection count");
                generator.EndRow();

                generator.SetStyle(StyleTypes.Table);

                foreach (TableauLoader.DataModels.Workbook workbook in project.Workbooks)
                {
                    generator.SaveStyle();
                    generator.SetStyle(StyleTypes.Table);
                    generator.InsertCell();
                    generator.RestoreStyle();
                    generator.InsertHyperlink(workbook.Name);
                    generator.InsertCell();
                    generator.InsertHyperlink(workbook.Description);
                    generator.InsertCell();
                    generator.InsertHyperlink(workbook.ViewCount);
                    generator.InsertCell();
                    // ConnectionCount is converted with ToString before being passed, unlike the
                    // other three values in this row.
                    generator.InsertHyperlink(workbook.ConnectionCount.ToString());
                    generator.EndRow();
                }

                generator.EndTable();

                // Second pass over the workbooks so each one's detail follows the closed summary
                // table.
                foreach (TableauLoader.DataModels.Workbook workbook in project.Workbooks)
                {
                    generator.SetStyle(StyleTypes.TableCaption);
                    generator.StartTable(new WidthDescription[]
                        {
                            new WidthDescription(50, true),
                            new WidthDescription(50, true)
                        }
                        , new WidthDescription(95, true));
                    generator.SaveStyle();
                    generator.SetStyle(StyleTypes.Header);
                    generator.InsertHtml("<h6>" + WebUtility.HtmlEncode(workbook.Name) + "</h6>");
                    generator.InsertCell();
                    generator.RestoreStyle();
                    generator.Write("Property");
                    generator.InsertCell();
                    generator.Write("Value");
                    generator.EndRow();
                    generator.SaveStyle();
                    generator.SetStyle(StyleTypes.Table);
                    AddPropertyRow(generator, "Owner", workbook.OwnerName);
                    AddPropertyRow(generator, "Name", workbook.Name);
                    generator.EndTable();

                    // Same one-column preview layout as for views: caption row, then the image in
                    // a row of its own.
                    generator.StartTable(new WidthDescription[]
                        {
                            new WidthDescription(99, true)
                        }
                        , new WidthDescription(95, true));
                    generator.InsertLineBreak();
                    generator.InsertCell();
                    generator.Write("Preview image");
                    generator.EndRow();
                    generator.InsertSimpleImage(workbook.PreviewImage);
                    generator.EndRow();
                    generator.EndTable();

                    // The extra line break separates the preview table from the views section or
                    // from the next workbook.
                    generator.InsertLineBreak();

                    // Views need both the Views option and at least one view; the call passes the
                    // workbook name first and the project name second, matching GenerateViews'
                    // parameter order.
                    if (generator.Options.TableauOptions.Views && workbook.Views.Count > 0)
                    {
                        GenerateViews(generator, workbook.Name, projectName);
                    }
                }
            }
        }
    }
}

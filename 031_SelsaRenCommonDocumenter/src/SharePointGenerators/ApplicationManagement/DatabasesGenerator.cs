/*
 * Writes the databases section of a SharePoint farm document through a DocumentGenerator, reading
 * database metadata from FarmHelper collections. Generate emits an h3 heading and then three h4
 * groups in a fixed order: all databases, content databases and other databases. Each group first
 * writes a three-column summary table of name, SQL server and status. It then writes one
 * two-column property table per database under an h5 heading. In the all-databases group, each
 * property table is followed by a seven-column files table under an h6 heading. Every table
 * follows the same call order on the shared generator: caption style, StartTable, SaveStyle,
 * header cells, EndRow, Table style for data rows, EndTable.
 */
using SelsaRen.Common.Documenter.Generators;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Properties;
using SelsaRen.Common.Logging;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Database;

namespace SelsaRen.Common.Documenter.SharePointGenerators.ApplicationManagement
{
    /// <summary>
    /// Holds no fields; all state lives in the DocumentGenerator passed to every method and in the
    /// FarmHelper collections it reads. Each call therefore continues from the style and table
    /// position left by the previous one.
    /// </summary>
    class DatabasesGenerator : Generator
    {
        #region Methods

        /// <summary>
        /// Adds Property Row to the SharePoint databases html template
        /// </summary>
        /// <param name="generator"><see cref="DocumentGenerator"/></param>
        /// <param name="property">Property of the SharePoint database</param>
        /// <param name="value">Property value of the SharePoint database</param>
        static void AddPropertyRow(DocumentGenerator generator, string property, string value)
        {
            // Expects a table to be open with its header row already ended. The two cells and
            // EndRow give exactly one row per call, label in the first column and value in the
            // second.
            generator.InsertCell();
            generator.Write(property);
            generator.InsertCell();
            generator.Write(value);
            generator.EndRow();
        }

        ///<inheritdoc/>
        internal override void Generate(DocumentGenerator generator)
        {
            // The finished message is logged only if all three groups complete without throwing.
            Logger.Info("SharePoint databases generation started");

            //Heading1
            generator.SetStyle(StyleTypes.Header);
            // The section heading is h3, the groups below use h4, single databases h5 and file
            // lists h6, which gives the document its nesting.
            generator.InsertHtml("<h3>" + SharePointStrings.DATABASES + "</h3>");

            // This order fixes the order of the groups in the output. Each call writes its own h4
            // heading and closes every table it starts.
            GenerateDatabases(generator);
            GenerateContentDatabases(generator);
            GenerateOtherDatabases(generator);

            Logger.Info("SharePoint databases generation finished");
        }

        /// <summary>
        /// Generates SharePoint content database properties
        /// </summary>
        /// <param name="generator"><see cref="DocumentGenerator"/></param>
        void GenerateContentDatabase(DocumentGenerator generator)
        {
            // Detail tables come from ContentDatabasesWithTopology, a separate collection from the
            // ContentDatabases listed in the summary. They use the ContentDatabase type for extra
            // fields such as web application, site counts and failover server.
            foreach (ContentDatabase database in FarmHelper.ContentDatabasesWithTopology)
            {
                //Property value table
                generator.SetStyle(StyleTypes.TableCaption);
                // Two equal columns of 50 for property and value, inside a table width of 95.
                generator.StartTable(new[]
                {
                    new WidthDescription(50, true),
                    new WidthDescription(50, true),
                }, new WidthDescription(95, true));
                // Keeps the caption style so RestoreStyle can bring it back for the header row
                // after the h5 heading switches to the Header style.
                generator.SaveStyle();

                generator.SetStyle(StyleTypes.Header);
                // The heading is written after StartTable and before the first cell, so each
                // database's name precedes its own table.
                generator.InsertHtml("<h5>" + database.DisplayName + "</h5>");

                // Opens the first header cell; each later InsertCell opens the next column in
                // order.
                generator.InsertCell();

                //Table headers
                generator.RestoreStyle();
                generator.Write(SharePointStrings.PROPERTY);
                generator.InsertCell();
                generator.Write(SharePointStrings.VALUE);

                generator.EndRow();

                // Data rows switch to the Table style only after the header row has ended, so the
                // header keeps the caption style.
                generator.SaveStyle();
                generator.SetStyle(StyleTypes.Table);

                // Twelve rows in fixed order. Numbers and enums go through ToString, so a
                // TotalSizeMB of 512 is shown as the text 512.
                AddPropertyRow(generator, SharePointStrings.DATABASE, database.DisplayName);
                AddPropertyRow(generator, SharePointStrings.SQL_SERVER, database.ServerName);
                // WebApplication is read directly, so every entry must carry one. Otherwise the
                // loop throws and the rest of the section is not written.
                AddPropertyRow(generator, SharePointStrings.WEB_APPLICATION, database.WebApplication.Name);
                AddPropertyRow(generator, SharePointStrings.STATUS, database.Status.ToString());
                AddPropertyRow(generator, SharePointStrings.CURRENT_SITE_COUNT, database.CurrentSiteCount.ToString());
                AddPropertyRow(generator, SharePointStrings.WARNING_SITE_COUNT, database.WarningSiteCount.ToString());
                AddPropertyRow(generator, SharePointStrings.MAXIMUM_SITE_COUNT, database.MaximumSiteCount.ToString());
                AddPropertyRow(generator, SharePointStrings.FAILOVER_SQL_SERVER, database.FailoverServerName);
                AddPropertyRow(generator, SharePointStrings.AUTH_TYPE, database.AuthenticationMode.ToString());
                AddPropertyRow(generator, SharePointStrings.READ_ONLY, database.IsReadOnly.ToString());
                AddPropertyRow(generator, SharePointStrings.RECOVERY_MODEL, database.RecoveryModel.ToString());
                AddPropertyRow(generator, SharePointStrings.TOTAL_SIZE_MB, database.TotalSizeMB.ToString());

                // Closes this database's table before the next loop pass starts a new one.
                generator.EndTable();
            }
        }

        /// <summary>
        /// Generates SharePoint content databases
        /// </summary>
        /// <param name="generator"><see cref="DocumentGenerator"/></param>
        void GenerateContentDatabases(DocumentGenerator generator)
        {
            //Content databases header
            generator.SetStyle(StyleTypes.Header);
            // Group heading at h4, below the section's h3.
            generator.InsertHtml("<h4>" + SharePointStrings.CONTENT_DATABASES + "</h4>");

            //Secondary heading
            generator.SetStyle(StyleTypes.SecondaryHeader);

            //All content databases table
            generator.SetStyle(StyleTypes.TableCaption);
            // Three columns of 40, 40 and 20, summing to 100, for name, server and status.
            generator.StartTable(new[]
            {
                new WidthDescription(40, true),
                new WidthDescription(40, true),
                new WidthDescription(20, true),
            }, new WidthDescription(95, true));
            generator.SaveStyle();

            // Opens the first header cell; the caption style saved above is restored before its
            // text is written.
            generator.InsertCell();

            //Table headers
            generator.RestoreStyle();
            generator.Write(SharePointStrings.DATABASE);
            generator.InsertCell();
            generator.Write(SharePointStrings.SQL_SERVER);
            generator.InsertCell();
            generator.Write(SharePointStrings.STATUS);
            generator.EndRow();

            //Table rows
            generator.SetStyle(StyleTypes.Table);
            // The summary reads ContentDatabases as DatabaseMetadata, so only the fields shared
            // with the other groups are shown.
            foreach (DatabaseMetadata database in FarmHelper.ContentDatabases)
            {
                // The Table style is set before each row's first cell so every row opens in it.
                // RestoreStyle then returns to the style saved just before for the cell text.
                generator.SaveStyle();
                generator.SetStyle(StyleTypes.Table);

                generator.InsertCell();
                generator.RestoreStyle();
                // Every summary cell is written through InsertHyperlink with its text alone;
                // Status appears in its ToString form.
                generator.InsertHyperlink(database.DisplayName);
                generator.InsertCell();
                generator.InsertHyperlink(database.ServerName);
                generator.InsertCell();
                generator.InsertHyperlink(database.Status.ToString());

                generator.EndRow();
            }
            // The summary table is closed before the per-database detail tables are written below
            // it.
            generator.EndTable();

            // Detail tables follow the summary, so the group lists all names first and then one
            // table per database.
            GenerateContentDatabase(generator);
        }

        /// <summary>
        /// Generates SharePoint databases properties
        /// </summary>
        /// <param name="generator"><see cref="DocumentGenerator"/></param>
        void GenerateDatabase(DocumentGenerator generator)
        {
            // Detail tables use the same Databases collection, and so the same order, as the
            // summary table.
            foreach (DatabaseMetadata database in FarmHelper.Databases)
            {
                //Property value table
                generator.SetStyle(StyleTypes.TableCaption);
                generator.StartTable(new[]
                {
                    new WidthDescription(50, true),
                    new WidthDescription(50, true),
                }, new WidthDescription(95, true));
                generator.SaveStyle();

                generator.SetStyle(StyleTypes.Header);
                generator.InsertHtml("<h5>" + database.DisplayName + "</h5>");

                generator.InsertCell();

                //Table headers
                generator.RestoreStyle();
                generator.Write(SharePointStrings.PROPERTY);
                generator.InsertCell();
                generator.Write(SharePointStrings.VALUE);

                generator.EndRow();

                generator.SaveStyle();
                generator.SetStyle(StyleTypes.Table);

                AddPropertyRow(generator, SharePointStrings.DATABASE, database.DisplayName);
                AddPropertyRow(generator, SharePointStrings.SQL_SERVER, database.ServerName);
                // Uses StatusStr here, whereas the summary row shows Status.ToString().
                AddPropertyRow(generator, SharePointStrings.STATUS, database.StatusStr);

                // The property table is ended before GenerateFiles starts its own table, since
                // tables are written one after another rather than nested.
                generator.EndTable();

                // Passes the display name rather than the entry, so GenerateFiles must find the
                // entry again by name.
                GenerateFiles(generator, database.DisplayName);
            }
        }

        /// <summary>
        /// Generates SharePoint databases
        /// </summary>
        /// <param name="generator"><see cref="DocumentGenerator"/></param>
        void GenerateDatabases(DocumentGenerator generator)
        {
            //Databases header
            generator.SetStyle(StyleTypes.Header);
            // Group heading at h4; the same label as the section's h3 is reused here.
            generator.InsertHtml("<h4>" + SharePointStrings.DATABASES + "</h4>");

            //Secondary heading
            generator.SetStyle(StyleTypes.SecondaryHeader);

            //All databases table
            generator.SetStyle(StyleTypes.TableCaption);
            // Three columns of 40, 40 and 20, summing to 100, for name, server and status.
            generator.StartTable(new[]
            {
                new WidthDescription(40, true),
                new WidthDescription(40, true),
                new WidthDescription(20, true),
            }, new WidthDescription(95, true));
            generator.SaveStyle();

            generator.InsertCell();

            //Table headers
            generator.RestoreStyle();
            generator.Write(SharePointStrings.DATABASE);
            generator.InsertCell();
            generator.Write(SharePointStrings.SQL_SERVER);
            generator.InsertCell();
            generator.Write(SharePointStrings.STATUS);
            generator.EndRow();

            //Table rows
            generator.SetStyle(StyleTypes.Table);
            // One summary row per entry in Databases, written in collection order.
            foreach (DatabaseMetadata database in FarmHelper.Databases)
            {
                generator.SaveStyle();
                generator.SetStyle(StyleTypes.Table);

                generator.InsertCell();
                generator.RestoreStyle();
                generator.InsertHyperlink(database.DisplayName);
                generator.InsertCell();
                generator.InsertHyperlink(database.ServerName);
                generator.InsertCell();
                generator.InsertHyperlink(database.Status.ToString());

                generator.EndRow();
            }
            generator.EndTable();

            // Writes each database's property table, and after it that database's files table.
            GenerateDatabase(generator);
        }

        /// <summary>
        /// Genrates properties of files owned by the SharePoint database
        /// </summary>
        /// <param name="generator"><see cref="DocumentGenerator"/></param>
        /// <param name="dbDisplayName">Database display name</param>
        void GenerateFiles(DocumentGenerator generator, string dbDisplayName)
        {
            // Scans the whole Databases collection for each call, so with n databases
            // GenerateDatabase causes n × n comparisons, e.g. 9 for 3 databases.
            foreach (DatabaseMetadata database in FarmHelper.Databases)
            {
                // The string != operator compares ordinally and case-sensitively. A name matching
                // no entry writes nothing, while a name shared by two entries writes one files
                // table for each of them.
                if (database.DisplayName != dbDisplayName)
                    continue;

                generator.SetStyle(StyleTypes.Header);
                // The files heading is h6, one level below the h5 database heading it follows.
                generator.InsertHtml("<h6>" + SharePointStrings.FILES + "</h6>");

                //Secondary heading
                generator.SetStyle(StyleTypes.SecondaryHeader);

                //All files table
                generator.SetStyle(StyleTypes.TableCaption);
                // Seven equal columns of 14.28, together 99.96, inside a table width of 95.
                generator.StartTable(new[]
                {
                    new WidthDescription(14.28, true),
                    new WidthDescription(14.28, true),
                    new WidthDescription(14.28, true),
                    new WidthDescription(14.28, true),
                    new WidthDescription(14.28, true),
                    new WidthDescription(14.28, true),
                    new WidthDescription(14.28, true),
                }, new WidthDescription(95, true));
                generator.SaveStyle();

                // Opens the first of seven header cells, which must match the seven cells written
                // in each data row below.
                generator.InsertCell();

                //Table headers
                generator.RestoreStyle();
                generator.Write(SharePointStrings.FILE_TYPE);
                generator.InsertCell();
                generator.Write(SharePointStrings.ONLINE);
                generator.InsertCell();
                generator.Write(SharePointStrings.FILE_GROWTH);
                generator.InsertCell();
                generator.Write(SharePointStrings.FILE_GROWTH_VALUE);
                generator.InsertCell();
                generator.Write(SharePointStrings.FILE_SIZE_MB);
                generator.InsertCell();
                generator.Write(SharePointStrings.MAX_FILE_SIZE);
                generator.InsertCell();
                generator.Write(SharePointStrings.FILE_PATH);

                generator.EndRow();

                //Table rows
                generator.SetStyle(StyleTypes.Table);
                // One row per DatabaseFile; an empty Files collection leaves a table holding only
                // the header row.
                foreach (DatabaseFile file in database.Files)
                {
                    generator.SaveStyle();
                    generator.SetStyle(StyleTypes.Table);

                    generator.InsertCell();
                    generator.RestoreStyle();
                    // Text fields are written directly, while Growth, Size and MaxSize go through
                    // ToString; the column order matches the header row above.
                    generator.InsertHyperlink(file.TypeDesc);
                    generator.InsertCell();
                    generator.InsertHyperlink(file.StateDesc);
                    generator.InsertCell();
                    generator.InsertHyperlink(file.GrowthType);
                    generator.InsertCell();
                    generator.InsertHyperlink(file.Growth.ToString());
                    generator.InsertCell();
                    generator.InsertHyperlink(file.Size.ToString());
                    generator.InsertCell();
                    generator.InsertHyperlink(file.MaxSize.ToString());
                    generator.InsertCell();
                    generator.InsertHyperlink(file.PhysicalName);

                    generator.EndRow();
                }
                // Closed inside the loop, so each matching database gets its own complete files
                // table.
                generator.EndTable();
            }
        }

        /// <summary>
        /// Generates properites of SharePoint database which is not content database
        /// </summary>
        /// <param name="generator"><see cref="DocumentGenerator"/></param>
        void GenerateOtherDatabase(DocumentGenerator generator)
        {
            // Unlike the content group, the detail tables use the same OtherDatabases collection
            // as the summary.
            foreach (DatabaseMetadata database in FarmHelper.OtherDatabases)
            {
                //Property value table
                generator.SetStyle(StyleTypes.TableCaption);
                generator.StartTable(new[]
                {
                    new WidthDescription(50, true),
                    new WidthDescription(50, true),
                }, new WidthDescription(95, true));
                generator.SaveStyle();

                generator.SetStyle(StyleTypes.Header);
                generator.InsertHtml("<h5>" + database.DisplayName + "</h5>");

                generator.InsertCell();

                //Table headers
                generator.RestoreStyle();
                generator.Write(SharePointStrings.PROPERTY);
                generator.InsertCell();
                generator.Write(SharePointStrings.VALUE);

                generator.EndRow();

                generator.SaveStyle();
                generator.SetStyle(StyleTypes.Table);

                AddPropertyRow(generator, SharePointStrings.DATABASE, database.DisplayName);
                // Only this group's detail table shows the database Type, in its ToString form.
                AddPropertyRow(generator, SharePointStrings.TYPE, database.Type.ToString());
                AddPropertyRow(generator, SharePointStrings.SQL_SERVER, database.ServerName);
                AddPropertyRow(generator, SharePointStrings.STATUS, database.StatusStr);
                AddPropertyRow(generator, SharePointStrings.RECOVERY_MODEL, database.RecoveryModel.ToString());
                // Six rows in all; unlike the all-databases group, no files table follows.
                AddPropertyRow(generator, SharePointStrings.TOTAL_SIZE_MB, database.TotalSizeMB.ToString());

                generator.EndTable();
            }
        }

        /// <summary>
        /// Generates SharePoint databases which are not content databases
        /// </summary>
        /// <param name="generator"><see cref="DocumentGenerator"/></param>
        void GenerateOtherDatabases(DocumentGenerator generator)
        {
            //Other databases header
            generator.SetStyle(StyleTypes.Header);
            // Group heading at h4, the third and last group in the section.
            generator.InsertHtml("<h4>" + SharePointStrings.OTHER_DATABASES + "</h4>");

            //Secondary heading
            generator.SetStyle(StyleTypes.SecondaryHeader);

            //All other databases table
            generator.SetStyle(StyleTypes.TableCaption);
            // Same three-column layout of 40, 40 and 20 as the other summary tables.
            generator.StartTable(new[]
            {
                new WidthDescription(40, true),
                new WidthDescription(40, true),
                new WidthDescription(20, true),
            }, new WidthDescription(95, true));
            generator.SaveStyle();

            generator.InsertCell();

            //Table headers
            generator.RestoreStyle();
            generator.Write(SharePointStrings.DATABASE);
            generator.InsertCell();
            generator.Write(SharePointStrings.SQL_SERVER);
            generator.InsertCell();
            generator.Write(SharePointStrings.STATUS);
            generator.EndRow();

            //Table rows
            generator.SetStyle(StyleTypes.Table);
            // One summary row per entry in OtherDatabases, written in collection order.
            foreach (DatabaseMetadata database in FarmHelper.OtherDatabases)
            {
                generator.SaveStyle();
                generator.SetStyle(StyleTypes.Table);

                generator.InsertCell();
                generator.RestoreStyle();
                generator.InsertHyperlink(database.DisplayName);
                generator.InsertCell();
                generator.InsertHyperlink(database.ServerName);
                generator.InsertCell();
                generator.InsertHyperlink(database.Status.ToString());

                generator.EndRow();
            }
            generator.EndTable();

            // Detail tables follow the closed summary table, ending the databases section.
            GenerateOtherDatabase(generator);
        }

        #endregion

    }
}

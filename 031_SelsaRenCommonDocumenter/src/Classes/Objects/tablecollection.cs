/*
 * Builds the tables section of the generated documentation and reloads each table's metadata from
 * the server. Documenting goes through the analyzable tables in owner and name order. For each one
 * it adds an HTML row to the summary list, lets the table write its own pages, and adds a
 * table-of-contents node with optional child groups for triggers, indexes, statistics and
 * relationships. It then fills the summary template and writes it out. The three Page methods
 * render a ready table-of-contents subtree into the plain tables template under a file name
 * carrying an "fg", "owner" or "ps" suffix. ReloadMetadata runs the base reload first and then
 * fills each table's space figures, column statistics and index entries.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Documenter.Classes.SqlServerObjects;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Properties;
using SelsaRen.Common.Documenter.Controls.Classes;
using SelsaRen.Common.Documenter.UIElements.HTML;
using SelsaRen.Common.MsSQL.Db;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.Logging;

namespace SelsaRen.Common.Documenter.Classes.Objects
{
    /// <summary>
    /// Collection of Table items. It adds table-specific page output and metadata loading on top of
    /// the shared scripting collection.
    /// </summary>
    public class TableCollection : ScriptingBaseCollection<Table>
    {
        /// <summary>
        /// Hands the database snapshot to the base collection and adds no state of its own.
        /// </summary>
        public TableCollection(DbSnapshots.BaseDocDatabase db) : base(db) { }

        #region ScriptingBaseCollection overrides

        /// <summary>
        /// Progress text shown while documenting, passed through DocCommon.UpdateStrings before
        /// use.
        /// </summary>
        public override string DocumentingString => DocCommon.UpdateStrings(strings.DocumentingTables);

        /// <summary>
        /// True here, which pairs with PageByFileGroup below for pages grouped by filegroup.
        /// </summary>
        public override bool GroupedByFg => true;

        /// <summary>
        /// True here, which pairs with PageByPartitionScheme below for pages grouped by partition
        /// scheme.
        /// </summary>
        public override bool GroupedByPs => true;

        /// <summary>
        /// True because tables belong to an owner or schema, the value used for the second column
        /// of each row and for PageByOwner.
        /// </summary>
        public override bool IsSchemaBased => true;

        public override string ReloadingString => DocCommon.UpdateStrings(strings.ReloadingTables);

        public override SqlVersion StartCompatibility => SqlVersion.SqlAzureV12;

        public override ObjectType Type => ObjectType.Table;

        #endregion ScriptingBaseCollection overrides

        /// <summary>
        /// Writes the tables summary page and builds the table-of-contents subtree for tables. Rows
        /// are gathered in resultRows and only placed into the template after the loop. totalRows
        /// counts the tables actually emitted, so it can differ from Count when some tables are not
        /// analyzable.
        /// </summary>
        public override void Documenting(Options.DocOptions options, DocFiles files, StatusReporting status, ChmToc toc, ChmIndex index, Glossary glossary)
        {
            Logger.Info("Documenting TableCollection started.");
            var totalRows = 0;
            var resultRows = new StringBuilder();
            var rowRows = new StringBuilder();

            StringBuilder templateTot;
            // The extra-attributes template has three more columns. They must line up with the
            // data size, index size and create date cells appended below under the same option.
            if (options.DbOptions.PerformanceIntensive.ExtraAttributes)
                templateTot = new StringBuilder(Templates.Instance["tables_extra_attributes.htm"]);
            else
                templateTot = new StringBuilder(Templates.Instance["tables.htm"]);

            // Image directory placeholders are swapped for the real paths that the options give.
            templateTot.Replace(HtmlHelper.TemplateImageDir32, HtmlHelper.GetImageDir32(options));
            templateTot.Replace(HtmlHelper.TemplateImageDir, HtmlHelper.GetImageDir(options));
            // Only analyzable tables are counted, because the loop skips the others before calling
            // NextPartial, so the progress total matches the steps reported.
            var nTablesCount = this.Cast<Table>().Count(tbl => tbl.Analyzable);

            status.InitPartial(nTablesCount);
            // The column header reads "Schema" or "Owner", the same choice that decides below
            // whether the owner cell links to a schema or a user object.
            templateTot.Replace("<!--OWNERNAME-->", Database.UseSchema ? "Schema" : "Owner");

            // Ordering by owner and then by name sets both the row order on the summary page and
            // the order of the table-of-contents entries.
            foreach (Table tbl in this.Cast<Table>().OrderBy(s1 => s1.Owner).ThenBy(s1 => s1.Name))
            {
                if (!tbl.Analyzable) continue;

                // The underlying SQL table supplies the column count, storage, indexes, statistics
                // and foreign keys used in the rest of this pass.
                var objTable = tbl.Obj as SqlTable;

                // Progress is reported before the stop check, so a cancelled run has already shown
                // the name of the table it stopped on.
                status.NextPartial(false, SqlDatabaseObject.ObjectName(tbl.Owner, tbl.Name, options.DbOptions.OptionalItems.ShowDefaultOwner));

                // Throwing leaves the loop at once, so nothing has been written to the summary
                // file or given a table-of-contents root yet.
                if (status.StopProcess) throw new UserBrokenProcessException();

                // rowRows is reused for each table and reset here. It must hold only this table's
                // row, because it is appended to resultRows and also passed as the row text of the
                // table-of-contents entry.
                rowRows.Length = 0;
                rowRows.Append("<TR>\n");
                // The first cell links to the table's own page, labelled with the table name
                // shaped by the ShowDefaultOwner option.
                rowRows.Append(HtmlHelper.TableCell(HtmlHelper.MakeObjectHref(tbl, options.DbOptions.OptionalItems.ShowDefaultOwner, SqlDatabaseObject.ObjectName(tbl.Name, options.DbOptions.OptionalItems.ShowDefaultOwner))));

                if (Database.UseSchema)
                    rowRows.Append(HtmlHelper.TableCell(HtmlHelper.MakeObjectHrefByName(tbl.Owner, ObjectType.Schema, Database.Objects, Database.ObjectCollections[ObjectType.Schema])));
                else
                    rowRows.Append(HtmlHelper.TableCell(HtmlHelper.MakeObjectHrefByName(tbl.Owner, ObjectType.User, Database.Objects, Database.ObjectCollections[ObjectType.User])));

                // Reads the extended property whose name the options give; its value becomes the
                // description cell.
                var extProp = tbl.GetExtPropSqlObject(options.DbOptions.ExtPropName);

                rowRows.Append(HtmlHelper.TableCell(extProp));

                if (options.DbOptions.PerformanceIntensive.ExtraAttributes)
                {
                    // These three cells appear only in extended mode, matching the template chosen
                    // above.
                    rowRows.Append(HtmlHelper.TableCell(tbl.DataSize));
                    rowRows.Append(HtmlHelper.TableCell(tbl.IndexSize));
                    rowRows.Append(HtmlHelper.TableCell(DocAppOptions.Instance.FormatDate(tbl.Obj.CreateDate) + "&nbsp;"));
                }
                
                // The column count uses the invariant culture, so the number looks the same
                // whatever the user's locale.
                rowRows.Append(HtmlHelper.TableCell(objTable.Columns.Count.ToString(CultureInfo.InvariantCulture)));
                rowRows.Append(HtmlHelper.TableCell(tbl.Rows));
                rowRows.Append("</TR>\n");
                resultRows.Append(rowRows);

                // tbl.Documenting is wrapped in Enter and Leave on the shared relations object, so
                // the table's own pages are written within that bracket.
                HtmlFilesRelations.Instance.Enter();
                tbl.Documenting(options, files, index, glossary);
                HtmlFilesRelations.Instance.Leave();

                // fileGroup holds a filegroup name and partitionScheme a partition scheme name;
                // only one of them is set for each object.
                var fileGroup = string.Empty;
                var partitionScheme = string.Empty;

                // A null filegroup becomes an empty name. The storage name goes to the partition
                // scheme slot when IsPartitionScheme finds it among the database's schemes, and to
                // the filegroup slot otherwise.
                if (Table.IsPartitionScheme(objTable.FileGroup?.Name ?? string.Empty, Database))
                {
                    partitionScheme = objTable.FileGroup?.Name ?? string.Empty;
                }
                else
                {
                    fileGroup = objTable.FileGroup?.Name ?? string.Empty;
                }

                // The returned key identifies this table's node and is the parent for each child
                // group opened below.
                var res = toc.AddObject(tbl.Name, tbl.Path, fileGroup, partitionScheme, tbl.Owner, ObjectType.Table, rowRows.ToString());

                // Passed to MakeObjectPath for every child entry created under this table.
                const bool bExplicit = true;
                //----insert triggers
                if (options.DbOptions.TableOptions.Triggers && options.DbOptions.TableOptions.ExplicitTriggers &&
                    options.DbObjectTypeSelection.IsAnalyzableType[ObjectType.Trigger]
                    && Database.ObjectCollections[ObjectType.Trigger].Cast<Trigger>().Select(objTrigger => new
                    {
                        objTrigger,
                        parObj = Database.DbScripting.GetParentObjectBySubObjectId(objTrigger.Id)
                    }).Select(a => a.parObj).Any(parObj => parObj != null && parObj.Id == tbl.Id))
                {
                    // The trigger group is built only when the trigger options are on, triggers
                    // are analyzable, and some trigger's parent object has this table's Id. Each
                    // group opens a child level under the table and another under the group node,
                    // and the two AddLastChild calls at the end close both levels, so the calls
                    // must stay paired.
                    toc.AddStartChild(ObjectType.Table, res);
                    // The group node links to a per-table page whose name embeds the table Id; Id
                    // 42 gives "Tables/triggers_42.htm".
                    var groupKey = toc.AddObject("Triggers", files.GetDbUrl("Tables/triggers_" + tbl.Id + ".htm"), string.Empty, string.Empty, string.Empty, ObjectType.Table);
                    toc.AddStartChild(ObjectType.Table, groupKey);

                    // Parents are looked up again here, and only analyzable triggers are listed. A
                    // table whose matching triggers are all non-analyzable still gets the group
                    // node, but with no children.
                    foreach (var objTrigger in Database.ObjectCollections[ObjectType.Trigger].Cast<Trigger>().Select(objTrigger =>
                        new
                        {
                            objTrigger,
                            parObj = Database.DbScripting.GetParentObjectBySubObjectId(objTrigger.Id)
                        }).Where(a =>
                          a.parObj != null && a.parObj.Id == tbl.Id && a.objTrigger.Analyzable).Select(a => a.objTrigger))
                    {
                        toc.AddObject(objTrigger.Name, objTrigger.Url, string.Empty, string.Empty,
                            objTrigger.Owner, ObjectType.Table);
                    }

                    // Closes the group level and then the table's child level opened at the start
                    // of this block.
                    toc.AddLastChild(ObjectType.Table);
                    toc.AddLastChild(ObjectType.Table);
                }
                //----insert indexes
                if (options.DbOptions.TableOptions.Indexes && options.DbOptions.TableOptions.ExplicitIndexes &&
                    (objTable.Indexes.Count > 0 || objTable.Uniques.Count > 0 || objTable.PrimaryKey != null))
                {
                    // The index group opens when there is a primary key, a unique constraint or an
                    // index. XML and full-text indexes alone do not open it.
                    toc.AddStartChild(ObjectType.Table, res);
                    var groupKey = toc.AddObject("Indexes", files.GetDbUrl("Tables/indexes_on_" + tbl.Id + ".htm"), string.Empty, string.Empty, string.Empty, ObjectType.Table);
                    toc.AddStartChild(ObjectType.Table, groupKey);
                    if (objTable.PrimaryKey != null)
                    {
                        // fileGroup and partitionScheme are not cleared between objects, so a value
                        // set for an earlier object can carry over to a later entry whose storage is
                        // of the other kind.
                        if (Table.IsPartitionScheme(objTable.PrimaryKey.FileGroup?.Name ?? string.Empty, Database))
                        {
                            partitionScheme = objTable.PrimaryKey.FileGroup?.Name ?? string.Empty;
                        }
                        else
                        {
                            fileGroup = objTable.PrimaryKey.FileGroup?.Name ?? string.Empty;
                        }

                        // Entries follow a fixed order: primary key, then unique constraints,
                        // indexes, XML indexes and the full-text index.
                        toc.AddObject(objTable.PrimaryKey.Name, HtmlHelper.MakeObjectPath(objTable.PrimaryKey, bExplicit, files), fileGroup, partitionScheme, tbl.Owner, ObjectType.Table);
                    }
                    // Unique constraints get the same split of their storage name into the
                    // filegroup or partition scheme slot.
                    foreach (SqlUnique c in objTable.Uniques.Cast<SqlUnique>())
                    {
                        if (Table.IsPartitionScheme(c.FileGroup?.Name ?? string.Empty, Database))
                        {
                            partitionScheme = c.FileGroup?.Name ?? string.Empty;
                        }
                        else
                        {
                            fileGroup = c.FileGroup?.Name ?? string.Empty;
                        }
                        toc.AddObject(c.Name, HtmlHelper.MakeObjectPath(c, bExplicit, files), fileGroup, partitionScheme, tbl.Owner, ObjectType.Table);
                    }
                    // Regular indexes are handled the same way as unique constraints.
                    foreach (SqlIndex i in objTable.Indexes.Cast<SqlIndex>())
                    {
                        if (Table.IsPartitionScheme(i.FileGroup?.Name ?? string.Empty, Database))
                        {
                            partitionScheme = i.FileGroup?.Name ?? string.Empty;
                        }
                        else
                        {
                            fileGroup = i.FileGroup?.Name ?? string.Empty;
                        }
                        toc.AddObject(i.Name, HtmlHelper.MakeObjectPath(i, bExplicit, files), fileGroup, partitionScheme, tbl.Owner, ObjectType.Table);
                    }
                    //----insert XML indexes
                    var tbl200 = objTable as Sql2005Table;
                    // Only a Sql2005Table exposes XML and full-text indexes, so other table kinds
                    // skip this part.
                    if (tbl200 != null)
                    {
                        foreach (var indexx in tbl200.XmlIndexes.Cast<Sql2005XmlIndex>())
                        {
                            if (Table.IsPartitionScheme(indexx.FileGroup?.Name ?? string.Empty, Database))
                            {
                                partitionScheme = indexx.FileGroup?.Name ?? string.Empty;
                            }
                            else
                            {
                                fileGroup = indexx.FileGroup?.Name ?? string.Empty;
                            }
                            toc.AddObject(indexx.Name, HtmlHelper.MakeObjectPath(indexx, bExplicit, files), fileGroup, partitionScheme, tbl.Owner, ObjectType.Table);
                        }
                        if (tbl200.FulltextIndex != null)
                        {
                            if (Table.IsPartitionScheme(tbl200.FulltextIndex.FileGroup?.Name ?? string.Empty, Database))
                            {
                                partitionScheme = tbl200.FulltextIndex.FileGroup?.Name ?? string.Empty;
                            }
                            else
                            {
                                fileGroup = tbl200.FulltextIndex.FileGroup?.Name ?? string.Empty;
                            }
                            // The display name comes from Utilities.GetFullTextIndexName, while
                            // ReloadMetadata keys the same index with
                            // DocCreator.GetFullTextIndexName.
                            toc.AddObject(Utilities.GetFullTextIndexName(tbl200.FulltextIndex), HtmlHelper.MakeObjectPath(tbl200.FulltextIndex, bExplicit, files), fileGroup, partitionScheme, tbl.Owner, ObjectType.Table);
                        }
                    }
                    // Closes the index group and the table's child level.
                    toc.AddLastChild(ObjectType.Table);
                    toc.AddLastChild(ObjectType.Table);
                }
                // The statistics group appears only when both statistics options are on and the
                // table has at least one statistics object.
                if (options.DbOptions.TableOptions.Statistics && options.DbOptions.TableOptions.ExplicitStatistics && objTable.Statistics.Count > 0)
                {
                    toc.AddStartChild(ObjectType.Table, res);
                    var groupKey = toc.AddObject("Statistics", files.GetDbUrl("Tables/statistics_on_" + tbl.Id + ".htm"), string.Empty, string.Empty, string.Empty, ObjectType.Table);
                    toc.AddStartChild(ObjectType.Table, groupKey);
                    
                    // Each statistics object's storage name goes into the filegroup or partition
                    // scheme slot, like the indexes.
                    foreach (var statistic in objTable.Statistics.Cast<SqlStatistics>())
                    {
                        if (Table.IsPartitionScheme(statistic.FileGroup?.Name ?? string.Empty, Database))
                        {
                            partitionScheme = statistic.FileGroup?.Name ?? string.Empty;
                        }
                        else
                        {
                            fileGroup = statistic.FileGroup?.Name ?? string.Empty;
                        }
                        toc.AddObject(statistic.Name, HtmlHelper.MakeObjectPath(statistic, bExplicit, files), fileGroup, partitionScheme, tbl.Owner, ObjectType.Table);
                    }

                    // Closes the statistics group and the table's child level.
                    toc.AddLastChild(ObjectType.Table);
                    toc.AddLastChild(ObjectType.Table);
                }

                //--- add relationship
                if (objTable.ForeignKeys.Count > 0 && options.DbOptions.TableOptions.Relationships && options.DbOptions.TableOptions.ExplicitRelationships)
                {
                    // Foreign keys carry no storage name here, so their entries pass empty
                    // filegroup and partition scheme values.
                    toc.AddStartChild(ObjectType.Table, res);
                    var groupKey = toc.AddObject("Relationships", files.GetDbUrl("Tables/relationships_on_" + tbl.Id + ".htm"), string.Empty, string.Empty, string.Empty, ObjectType.Table);
                    toc.AddStartChild(ObjectType.Table, groupKey);
                    foreach (SqlForeignKey c in objTable.ForeignKeys.Cast<SqlForeignKey>())
                    {
                        toc.AddObject(c.Name, HtmlHelper.MakeObjectPath(c, bExplicit, files), string.Empty, string.Empty, tbl.Owner, ObjectType.Table);
                    }

                    // Closes the relationships group and the table's child level.
                    toc.AddLastChild(ObjectType.Table);
                    toc.AddLastChild(ObjectType.Table);
                }


                // Counted only after the table is fully emitted, so skipped tables never add to
                // the total.
                totalRows++;
            } //for tables;

            // The root is made after every table has been added under the Table object type.
            toc.MakeRoot("Tables", "2000Tables", files.GetDbUrl("tables.htm"), ObjectType.Table);
            // SelectBlock gets whether the list is empty. DisableBlock is applied as well only
            // when empty sections are not to be shown.
            HtmlHelper.SelectBlock(templateTot, "TABLES", totalRows == 0);
            if (!options.ShowEmptySections)
                HtmlHelper.DisableBlock(templateTot, "TABLES", totalRows == 0);
            templateTot.Replace(HtmlHelper.TemplateImageDir32, HtmlHelper.GetImageDir32(options));
            templateTot.Replace(HtmlHelper.TemplateImageDir, HtmlHelper.GetImageDir(options));
            // The row HTML gathered in the loop goes into the template's row list placeholder.
            templateTot.Replace(HtmlHelper.TemplateRowList, resultRows.ToString());
            // The total uses the current culture, unlike the invariant column counts in each row.
            templateTot.Replace(HtmlHelper.TemplateTotalRows, totalRows.ToString(CultureInfo.CurrentCulture));

            // The statistics summary link is filled only when statistical analysis is on.
            // Otherwise its placeholder is not replaced here.
            if(options.DbOptions.PerformanceIntensive.StatisticalDataAnalysis)
                templateTot.Replace(HtmlHelper.TemplateHrefTablesStatisticsSummary, HtmlHelper.MakeOptionalHref(HtmlHelper.TablesStatisticsFileName, "Table Statistics Summary", options));
            templateTot.Replace(HtmlHelper.TemplateHrefDbOverview, HtmlHelper.MakeOptionalHref(HtmlHelper.DboverviewFile, "Database overview", options));
            var templteBottomTop = new TopBottomContent(Database.DatabaseInfo.ServerName, Database.DatabaseInfo.DatabaseName, SqlObjectUtil.GetObjectTypeString(ObjectType.Table), string.Empty, string.Empty);
            // Written under the database output path with a header and footer naming server,
            // database and object type.
            files.WriteResultFile(files.GetDbPath(HtmlHelper.TablesFile), templateTot.ToString(), templteBottomTop);

            Logger.Info("Documenting TableCollection finished successfully.");
        }

        /// <summary>
        /// Renders a tables page from a prepared subtree for one filegroup grouping. It uses the
        /// plain template, so no extra-attribute columns appear. It returns the file name rather
        /// than the full path, presumably for the caller to link to.
        /// </summary>
        public override string PageByFileGroup(ChmTocNode tree, string owner, DocOptions options, DocFiles files)
        {
            var template = new StringBuilder(Templates.Instance["tables.htm"]);

            template.Replace(HtmlHelper.TemplateImageDir32, HtmlHelper.GetImageDir32(options));
            template.Replace(HtmlHelper.TemplateImageDir, HtmlHelper.GetImageDir(options));
            // Uses the TemplateOwnerName constant, while Documenting replaces a literal marker for
            // the same header.
            template.Replace(HtmlHelper.TemplateOwnerName, Database.UseSchema ? "Schema" : "Owner");
            // The row content comes from the given tree through MakeContentTable rather than from
            // this collection's tables.
            Utilities.MakeContentTable(template, tree, "TABLES");
            // The statistics summary link is filled here whatever the statistical analysis option
            // says.
            template.Replace(HtmlHelper.TemplateHrefTablesStatisticsSummary, HtmlHelper.MakeOptionalHref(HtmlHelper.TablesStatisticsFileName, "Table statistics summary", options));
            template.Replace(HtmlHelper.TemplateHrefDbOverview, HtmlHelper.MakeOptionalHref(HtmlHelper.DboverviewFile, "Database overview", options));
            // The "fg" suffix keeps this file apart from the owner and partition scheme pages
            // built from the same base name and owner.
            var fileName = Utilities.GetFileName(HtmlHelper.TablesFile, owner, "fg");
            var path = files.GetDbPath(fileName);
            var templteBottomTop = new TopBottomContent(Database.DatabaseInfo.ServerName, Database.DatabaseInfo.DatabaseName, SqlObjectUtil.GetObjectTypeString(ObjectType.Table), string.Empty, string.Empty);
            files.WriteResultFile(path, template.ToString(), templteBottomTop);

            return fileName;
        }

        /// <summary>
        /// Same output as PageByFileGroup, with the "owner" suffix for pages grouped by owner or
        /// schema.
        /// </summary>
        public override string PageByOwner(ChmTocNode tree, string owner, DocOptions options, DocFiles files)
        {
            var template = new StringBuilder(Templates.Instance["tables.htm"]);

            template.Replace(HtmlHelper.TemplateImageDir32, HtmlHelper.GetImageDir32(options));
            template.Replace(HtmlHelper.TemplateImageDir, HtmlHelper.GetImageDir(options));
            template.Replace(HtmlHelper.TemplateOwnerName, Database.UseSchema ? "Schema" : "Owner");
            Utilities.MakeContentTable(template, tree, "TABLES");
            template.Replace(HtmlHelper.TemplateHrefTablesStatisticsSummary, HtmlHelper.MakeOptionalHref(HtmlHelper.TablesStatisticsFileName, "Table statistics summary", options));
            template.Replace(HtmlHelper.TemplateHrefDbOverview, HtmlHelper.MakeOptionalHref(HtmlHelper.DboverviewFile, "Database overview", options));
            // The "owner" suffix separates this page from the filegroup and partition scheme
            // variants.
            var fileName = Utilities.GetFileName(HtmlHelper.TablesFile, owner, "owner");
            var path = files.GetDbPath(fileName);
            var templteBottomTop = new TopBottomContent(Database.DatabaseInfo.ServerName, Database.DatabaseInfo.DatabaseName, SqlObjectUtil.GetObjectTypeString(ObjectType.Table), string.Empty, string.Empty);
            files.WriteResultFile(path, template.ToString(), templteBottomTop);

            return fileName;
        }

        /// <summary>
        /// Same output as the other two Page methods, with the "ps" suffix for partition scheme
        /// grouping.
        /// </summary>
        public override string PageByPartitionScheme(ChmTocNode tree, string owner, DocOptions options, DocFiles files)
        {
            var template = new StringBuilder(Templates.Instance["tables.htm"]);
            template.Replace(HtmlHelper.TemplateOwnerName, Database.UseSchema ? "Schema" : "Owner");
            template.Replace(HtmlHelper.TemplateImageDir32, HtmlHelper.GetImageDir32(options));
            template.Replace(HtmlHelper.TemplateImageDir, HtmlHelper.GetImageDir(options));
            Utilities.MakeContentTable(template, tree, "TABLES");
            template.Replace(HtmlHelper.TemplateHrefTablesStatisticsSummary, HtmlHelper.MakeOptionalHref(HtmlHelper.TablesStatisticsFileName, "Table statistics summary", options));
            template.Replace(HtmlHelper.TemplateHrefDbOverview, HtmlHelper.MakeOptionalHref(HtmlHelper.DboverviewFile, "Database overview", options));
            // The "ps" suffix separates this page from the filegroup and owner variants.
            var fileName = Utilities.GetFileName(HtmlHelper.TablesFile, owner, "ps");
            var path = files.GetDbPath(fileName);
            var templteBottomTop = new TopBottomContent(Database.DatabaseInfo.ServerName, Database.DatabaseInfo.DatabaseName, SqlObjectUtil.GetObjectTypeString(ObjectType.Table), string.Empty, string.Empty);
            files.WriteResultFile(path, template.ToString(), templteBottomTop);

            return fileName;
        }
        #region LOADER

        /// <summary>
        /// Refreshes per-table data after the base reload. It fills row and size figures, rebuilds
        /// column statistics when enabled, and rebuilds tbl.Indexes from keys, indexes and
        /// statistics before updating each entry.
        /// </summary>
        public override void ReloadMetadata(MsSQLConnection db, ObjectSelection objects, StatusReporting status)
        {
            Logger.Info("Loading TableCollection metadata started.");
            // The base reload runs first, so Count and the loop below see the reloaded members.
            base.ReloadMetadata(db, objects, status);
            // Progress covers every table here, not just the analyzable ones that Documenting
            // counts.
            status.InitPartial(Count);
            foreach (Table tbl in this)
            {
                var msg = string.Format(CultureInfo.CurrentCulture, strings.ReloadingObject, SqlDatabaseObject.ObjectName(tbl.Owner, tbl.Name, Database.CommonOptions.DbOptions.OptionalItems.ShowDefaultOwner));

                status.NextPartial(true, msg);
                if (status.StopProcess) throw new UserBrokenProcessException();

                var objTable = tbl.Obj as SqlTable;

                #region  Cleaning for table
                // Space figures are queried only for a live database; otherwise Rows, DataSize and
                // IndexSize keep whatever they held before.
                if (Database is LiveDatabase)
                    try
                    {
                        // Single quotes in owner and table names are doubled so they stay inside
                        // the N'...' literal; an owner o'x becomes o''x.
                        var sql = string.Format(System.Globalization.CultureInfo.InvariantCulture, "exec sp_spaceused " + " @objname = N'[{0}].[{1}]'", tbl.Owner.Replace("'", "''"), tbl.Name.Replace("'", "''"));

                        // The query runs while holding DbMutex.Mutex, so it does not overlap other
                        // code that locks the same object.
                        lock (DbMutex.Mutex)
                            using (var t = db.ExecuteQuery(sql))
                            {
                                // An empty result is turned into an exception so it falls into the
                                // same N/A path as a failed query.
                                if (t.Rows.Count == 0) throw new InvalidOperationException(string.Empty);

                                var r = t.Rows[0];
                                // The figures are kept as the text sp_spaceused returns, with
                                // units included, rather than parsed into numbers.
                                tbl.Rows = r["rows"].ToString();
                                tbl.DataSize = r["data"].ToString();
                                tbl.IndexSize = r["index_size"].ToString();
                            }
                    }
                    catch (Exception ex)
                    {
                        // Any failure sets all three figures to "N/A" instead of stopping the
                        // reload.
                        tbl.Rows = "N/A";
                        tbl.DataSize = "N/A";
                        tbl.IndexSize = "N/A";
                        
                        // Failures for table names containing either of these two strings are
                        // still set to N/A but are not logged.
                        if (!tbl.Name.Contains("trace_xe_event_map") && !tbl.Name.Contains("trace_xe_action_map"))
                        {
                            Logger.Error("Loading TableCollection metadata failed:");
                            Logger.Exception(ex);
                        }
                    }

                // Cleared on every reload, so column statistics from an earlier run do not remain
                // once statistical analysis is switched off.
                tbl.ObjColumnStatistics.Clear();
                if (Database.CommonOptions.DbOptions.PerformanceIntensive.StatisticalDataAnalysis)
                {
                    foreach (SqlColumn c in objTable.Columns)
                    {
                        // One statistics query per column, stored under the column's name.
                        tbl.ObjColumnStatistics.Add(c.Name, Table.ColumnStatistic(tbl.Owner, tbl.Name, c.Name, db));
                    }
                    try
                    {
                        // A failure here is logged and leaves Stat as it was, while the column
                        // statistics gathered above are kept.
                        tbl.Stat = tbl.TableStatistic(db);
                    }
                    catch (Exception ex)
                    {
                        Logger.Error("Loading TableCollection metadata failed with setting Table.Stat:");
                        Logger.Exception(ex);
                    }
                }
                #endregion
                #region  Collection indexes
                // tbl.Indexes is rebuilt from scratch. It holds keys, indexes, XML and full-text
                // indexes and also statistics, all keyed by name.
                tbl.Indexes.Clear();
                if (Database.CommonOptions.DbOptions.TableOptions.Indexes)
                {
                    var objPK = objTable.PrimaryKey;
                    if (Database.CommonOptions.DbOptions.TableOptions.Indexes && objPK != null)
                    {
                        tbl.Indexes.Add(objPK.Name, new Index(objPK, tbl));
                    }
                    foreach (SqlUnique index in objTable.Uniques.Cast<SqlUnique>().Where(index => Database.CommonOptions.DbOptions.TableOptions.Indexes && index != null))
                    {
                        tbl.Indexes.Add(index.Name, new Index(index, tbl));
                    }
                    foreach (SqlIndex index in objTable.Indexes.Cast<SqlIndex>().Where(index => Database.CommonOptions.DbOptions.TableOptions.Indexes && index != null))
                    {
                        tbl.Indexes.Add(index.Name, new Index(index, tbl));
                    }
                    //--add XML and full-text indexes
                    var tbl200 = objTable as Sql2005Table;
                    if (tbl200 != null && Database.CommonOptions.DbOptions.TableOptions.Indexes)
                    {
                        foreach (Sql2005XmlIndex indexx in tbl200.XmlIndexes)
                        {
                            tbl.Indexes.Add(indexx.Name, new Index(indexx, tbl));
                        }
                        if (tbl200.FulltextIndex != null)
                            tbl.Indexes.Add(DocCreator.GetFullTextIndexName(tbl200.FulltextIndex), new Index(tbl200.FulltextIndex, tbl));
                    }
                }
                #endregion
                #region  Collection statistics
                // Statistics are added under their own option, even when the index option is off.
                if (Database.CommonOptions.DbOptions.TableOptions.Statistics)
                    foreach (SqlStatistics objSt in objTable.Statistics)
                        if (Database.CommonOptions.DbOptions.TableOptions.Statistics && objSt != null)
                            tbl.Indexes.Add(objSt.Name, new Index(objSt, tbl));
                #endregion

                // Every entry, statistics included, gets its description refreshed. Size and
                // statistic figures are refreshed only when the database is live.
                foreach (Index index in tbl.Indexes.Values)
                {
                    if (Database.IsLive())
                    {
                        index.UpdateIndexSize(db);
                        index.UpdateIndexStatistic(db);
                    }
                    index.UpdateDescription(db, Database.CommonOptions.DbOptions.ExtPropName);
                }
            } // for tables
            Logger.Info("Loading TableCollection metadata finished successfully.");
        }

        #endregion LOADER
    }
}

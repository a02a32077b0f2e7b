/*
 * Generates the SQL that brings a destination table in line with its source table, as part of the
 * partial CatalogTable class. SyncLightCase drives the work: it fills three in-memory streams (a
 * before part, an after part and a foreign-key part) in a fixed order. Dependent members are
 * dropped into the before part and the column changes are scripted by ScriptSyncColumns. The
 * members are then recreated into the after and FK parts. SyncColumnSets builds the paired column
 * lists used to copy data, and SyncFileTableLightCase scripts FileTable settings; neither is
 * called by SyncLightCase. All methods read the shared MatchedColumns, Diff and CurrentProject
 * state, and add to CurrentProject's warnings and options-driven output.
 */
using SelsaRen.Common.Dependency;
using SelsaRen.Common.MsSQL;
using SelsaRen.Common.Scripting;
using SelsaRen.Diff.Engine.Comments;
using SelsaRen.Diff.Engine.Helper;
using Microsoft.SqlServer.Management.Smo;
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;

namespace SelsaRen.Diff.Engine.Db.CatalogObjects
{
    /// <summary>
    /// represents table member of the catalog
    /// </summary>
    public sealed partial class CatalogTable : CatalogObject
    {
        /// <summary>
        /// toolkit routines - iterates through the columns of the table catalog that are
        /// sources of the this class
        /// and compares columns
        /// produces the synchronization scripts for columns
        /// </summary>
        /// <param name="scriptBefore">before fk's script</param>
        /// <param name="scriptAfter">after fk's script</param>
        private void ScriptSyncColumns(StreamWriter scriptBefore,
                                       StreamWriter scriptAfter)
        {
            // Each list collects the columns for one stage of the output. TypeOfChanging is a set
            // of bits tested one by one, so a single column can land in several lists, for example
            // both renamed and altered.
            List<MatchedColumns> dropped = new List<MatchedColumns>();
            List<MatchedColumns> removedgroupCols = new List<MatchedColumns>();
            List<MatchedColumns> renamed = new List<MatchedColumns>();
            List<MatchedColumns> doubleRenamed = new List<MatchedColumns>();
            List<MatchedColumns> altered = new List<MatchedColumns>();
            List<MatchedColumns> changeUsertWithPreserveData = new List<MatchedColumns>();
            List<MatchedColumns> createdLocal = new List<MatchedColumns>();
            List<MatchedColumns> created = new List<MatchedColumns>();
            // Keyed by the source ColumnId, so added columns are scripted in source column order:
            // ids 7, 3 and 5 come out as 3, 5, 7. SortedList.Add throws if two created columns
            // share a ColumnId.
            SortedList<int, MatchedColumns> sortedList = new SortedList<int, MatchedColumns>();

            // get dropped and altered
            foreach (MatchedColumns mtc in MatchedColumns.Values)
            {
                TypeOfChange changeType = mtc.TypeOfChanging;

                // close all that can be dropped
                if (mtc.InDestination &&
                    SqlHelper.CheckBit(changeType,
                                       TypeOfChange.Drop))
                {
                    dropped.Add(mtc);
                }



                // do not drop but creates must be placed later
                if ((SqlHelper.CheckBit(changeType, TypeOfChange.Rename)))
                {
                    // Renames are not drops; the rename statements go to the after part, below the
                    // alters and creates that follow in that stream.
                    renamed.Add(mtc);
                }

                // close all that can be changed
                if ((SqlHelper.CheckBit(changeType, TypeOfChange.Alter)))
                {
                    // Warnings for every altered column are raised here, before the column is
                    // split into the user-type case or the ordinary alter case.
                    ProduceWarningsForAlteringColumn(mtc);
                    // This covers the case where the destination column uses a user-defined type
                    // and the source does not. It is scripted into the before part with extra
                    // summary handling, rather than with the ordinary alters.
                    if (!mtc.ColumnSource.HasUserType && mtc.ColumnDestination.HasUserType)
                    {
                        changeUsertWithPreserveData.Add(mtc);
                    }
                    else
                    {
                        altered.Add(mtc);
                    }
                }

                // do not drop but creates must be placed later
                if (SqlHelper.CheckBit(changeType, TypeOfChange.RenameTwice))
                {
                    doubleRenamed.Add(mtc);
                }

                // Plain creates need the Create bit without the Computed bit, and the column must
                // exist in the source because its source ColumnId becomes the sort key.
                if (SqlHelper.CheckBit(changeType, TypeOfChange.Create) &&
                    !SqlHelper.CheckBit(mtc.TypeOfChanging,
                                        TypeOfChange.Computed)
                    && mtc.InSource)
                {
                    sortedList.Add(mtc.ColumnSource.ColumnId, mtc);
                }
                if (SqlHelper.CheckBit(changeType, TypeOfChange.Rowguid))
                {
                    // A rowguid change puts the same column in both lists: it is dropped in the
                    // before part and recreated in the after part.
                    removedgroupCols.Add(mtc);
                    created.Add(mtc);
                }
                // Computed columns that must be created raise an AlteringComputed warning. They
                // are kept apart so they are added only after every plain column exists.
                if (SqlHelper.CheckBit(changeType, TypeOfChange.Create) &&
                    SqlHelper.CheckBit(mtc.TypeOfChanging,
                                       TypeOfChange.Computed))
                {
                    CurrentProject.Warnings.Add(WarningType.AlteringComputed,
                                                mtc.ColumnSource.Name,
                                                TableDestination.QualifiedName,
                                                TableDestination);
                    createdLocal.Add(mtc);
                }
            }

            // drop must be performed first
            foreach (MatchedColumns mtc in
                                           dropped.OrderBy(
                                               c =>
                                               !c.ColumnDestination.
                                                   IsComputed))
            {
                // Every dropped column reports ColumnDataLoss against the destination table before
                // its drop statement is written.
                CurrentProject.Warnings.Add(
                    WarningType.ColumnDataLoss,
                    TableDestination.Name,
                    mtc.ColumnDestination.Name,
                    TableDestination);
                scriptBefore.Write(ColumnsAlterHelper.SyncScriptDrop(this.TableDestination,
                                                                    mtc.ColumnDestination));
            }

            // Each stage ends with a flush so the StreamWriter buffer reaches the MemoryStream in
            // the order the stages were written.
            scriptBefore.Flush();

            // now let us change type to the ones that needed in preserving state=we are altering user data types
            foreach (MatchedColumns mtc in changeUsertWithPreserveData)
            {
                // The returned string is the script text, despite the variable name. This call
                // uses the overload without the ProcessDatasourcesAsNotEmpty option that the
                // ordinary alters pass.
                string warning = ColumnsAlterHelper.SyncScriptAlterColumn(this, this.
                                                                                TableDestination,
                                                                          mtc.
                                                                              ColumnSource,
                                                                          mtc.
                                                                              ColumnDestination);

                scriptBefore.Write(warning);
                Summary lastSummry = null;
                // Summaries is enumerated as plain objects, so the last one is found by walking
                // the whole collection; it stays null when the collection is empty.
                foreach (object myObj in CurrentProject.Summaries)
                {
                    lastSummry = (Summary)myObj;
                }
                // The last summary is changed only when it is an Insert action for this same
                // source column.
                if (lastSummry != null &&
                    lastSummry.ActionType == ScriptActionType.Insert &&
                    lastSummry.SubObject == mtc.ColumnSource)
                {
                    // Positive orders are negated, so 5 becomes -5. Zero and values that are
                    // already negative are left unchanged.
                    if (lastSummry.TopOrder > 0)
                    {
                        lastSummry.TopOrder *= -1;
                    }

                    if (lastSummry.SubOrder > 0)
                    {
                        lastSummry.SubOrder *= -1;
                    }
                }
            }
            scriptBefore.Flush();

            //
            // must drop rowguid columns prior to the any alter column statement
            //
            foreach (MatchedColumns mtc in removedgroupCols)
            {
                // Rowguid drops go to the before part, so they come ahead of every rename, alter
                // and create, all of which are written to the after part.
                scriptBefore.Write(ColumnsAlterHelper.SyncScriptDropRowguid(this.TableDestination,
                                                                   mtc.ColumnSource,
                                                                   mtc.
                                                                       ColumnDestination));
            }
            scriptBefore.Flush();

            // no data loss operations must be executed prior to the
            // deletes
            foreach (MatchedColumns mtc in renamed)
            {
                // Renames are the first statements of the after part, ahead of that part's alters
                // and adds.
                scriptAfter.Write(
                    ColumnsAlterHelper.SyncScriptRenameColumn(TableDestination,
                                                              mtc.ColumnSource,
                                                              mtc.
                                                                  ColumnDestination));
            }
            scriptAfter.Flush();

            // no data loss operations must be executed prior to the
            // deletes
            foreach (MatchedColumns mtc in doubleRenamed)
            {
                // Columns flagged RenameTwice get a separate two-step rename script, written after
                // all single renames.
                scriptAfter.Write(ColumnsAlterHelper.SyncScriptRenameColumnTwice(
                                                        TableDestination,
                                                        mtc.ColumnSource,
                                                        mtc.ColumnDestination));
            }
            scriptAfter.Flush();

            // column alter must be performed first
            foreach (MatchedColumns mtc in altered)
            {
                // Ordinary alters run after all renames and pass the project's
                // ProcessDatasourcesAsNotEmpty option through to the alter helper.
                scriptAfter.Write(ColumnsAlterHelper.SyncScriptAlterColumn(this,this.TableDestination,
                                                                          mtc.ColumnSource,
                                                                          mtc.
                                                                              ColumnDestination,CurrentProject.Options.ProcessDatasourcesAsNotEmpty));
            }
            scriptAfter.Flush();

            // creates must be performed after the alter
            foreach (int key in sortedList.Keys)
            {
                // Plain adds are iterated by ascending source ColumnId, which preserves the source
                // column order.
                scriptAfter.Write(
                    ColumnsAlterHelper.SyncScriptAdd(TableDestination,
                                                     sortedList[key].
                                                         ColumnSource,
                                                     this));
            }
            scriptAfter.Flush();

            // Rowguid columns are recreated only when the compatibility level is not Azure.
            if (CurrentProject.SynchronizeCompatibilityLevel != ScriptCompatibility.Azure)
            {
                foreach (MatchedColumns mtc in created)
                {
                    scriptAfter.Write(
                        ColumnsAlterHelper.SyncScriptCreateRowguid(this.TableDestination,
                                                          mtc.ColumnSource));
                }
            }
            scriptAfter.Flush();

            // no data loss operations must be executed prior to the
            // deletes
            foreach (MatchedColumns mtc in createdLocal)
            {
                // Computed columns are added last, so any column they reference was already
                // renamed, altered or added above.
                scriptAfter.Write(
                    ColumnsAlterHelper.SyncScriptAdd(TableDestination,
                                                     mtc.ColumnSource,
                                                     this));
            }
            scriptAfter.Flush();
        }

        /// <summary>
        /// toolkit routine
        /// produces the column sets for the data sync set or for the select statement
        /// </summary>
        /// <param name="ForSelect">true if output sets should be for select statement</param>		 
        /// <param name="ColumnSetSource">output param is the source column set for the select which equals to the end set</param>
        /// <param name="ColumnSetDestination">output param is the destination column set that equals to the start set</param>
        /// <param name="insertNotNullWithDefault">insert not null columns with default value</param>
        /// <param name="generateWarnings">Generate warnings</param>
        private int SyncColumnSets(bool ForSelect, out string ColumnSetSource,
                                    out string ColumnSetDestination,bool insertNotNullWithDefault,bool generateWarnings=true)
        {
            // Counts the pairs written to both sorted lists and is the method's return value.
            // Not-null columns appended with defaults are not counted.
            int matched = 0;
            // Both lists are keyed by the destination ColumnId. The two joined strings therefore
            // list columns in destination order and line up position by position. A repeated key
            // would make SortedList.Add throw.
            SortedList sourceList = new SortedList();
            SortedList destinationList = new SortedList();
            // Holds columns that need a default value supplied; they are appended after the paired
            // columns.
            List<MatchedColumns> columnsToInsert = new List<MatchedColumns>();
            #region main cycle


            foreach (MatchedColumns mtc in this.MatchedColumns.Values)
            {
                //
                // if it is definatly a sync internaly we do not want insert
                // not null default values,we do want them if it is only
                // a standard data sync
                //
                bool processed = false;
                // Only columns present on both sides and computed on neither side can be copied
                // directly.
                if (mtc.InBoth &&
                    !mtc.Column1.IsComputed &&
                    !mtc.Column2.IsComputed)
                {
                    bool columnSet = false;
                    // Only a Sql2008Column can be a column set; any other column type keeps
                    // columnSet false.
                    Sql2008Column col2008ForColumnSet = mtc.ColumnSource as Sql2008Column;
                    if (col2008ForColumnSet != null)
                        columnSet = col2008ForColumnSet.IsColumnSet;


                    // Timestamp columns on either side and column sets are skipped. They are never
                    // written to either list and never counted.
                    if ((mtc.Column1.NativeTypeName != "timestamp" && mtc.Column2.NativeTypeName != "timestamp") &&
                        columnSet == false)
                    {
                        // A typed XML source column, meaning one with a schema collection name, is
                        // cast to the source type when building a select. The XML warning can be
                        // suppressed through generateWarnings.
                        Sql2005Column sql2005col = mtc.ColumnSource as Sql2005Column;
                        // check if source is XML type and is typed or not, in other words has schema collection set or not and that for select statement
                        if (sql2005col != null &&
                            !string.IsNullOrEmpty(sql2005col.XmlCollectionName) &&
                            ForSelect)
                        {

                            // The destination column name is cast to the source column's full type
                            // statement. The result is the expression placed at that column's
                            // position in the destination set.
                            destinationList.Add(
                                        mtc.ColumnDestination.ColumnId,
                                        string.Format(CultureInfo.InvariantCulture,
                                                        "CAST({0} AS {1})",
                                                        SqlHelper.
                                                            SquareQuoted(
                                                                mtc.ColumnDestination.
                                                                    Name),
                                                        sql2005col.TypeStatement));
                            if (generateWarnings)
                            {
                                CurrentProject.Warnings.Add(
                                WarningType.ChangingXmlCanCauseTableDataLoss,
                                mtc.ColumnDestination.Definition,
                                mtc.ColumnSource.Definition,
                                sql2005col.Parent.QualifiedName,
                                sql2005col.Parent as SqlObject);
                            }
                        }
                        else if (NeedToCastColumn(mtc) && ForSelect)
                        {
                            // A CAST is emitted whenever NeedToCastColumn says so. The
                            // DataCopyWhilePreservingMayFail warning is added only when the native
                            // type ids are not castable and warnings are on.
                            if (generateWarnings && !CastableDataTypes.AreCastableDataTypes(mtc.ColumnDestination.NativeTypeId,
                                                              mtc.ColumnSource.NativeTypeId))
                            {
                                CurrentProject.Warnings.Add(
                                WarningType.DataCopyWhilePreservingMayFail,
                                mtc.ColumnDestination.Name,
                                TableDestination.QualifiedName,
                                TableDestination);
                            }

                            destinationList.Add(
                                mtc.ColumnDestination.ColumnId,
                                string.Format(CultureInfo.InvariantCulture,
                                                "CAST({0} AS {1})",
                                                SqlHelper.
                                                    SquareQuoted(
                                                        mtc.ColumnDestination.
                                                            Name),
                                                mtc.ColumnSource.TypeStatement));

                        }
                        else
                        {
                            // Columns needing no cast, or any column when ForSelect is false,
                            // appear as their quoted destination name.
                            destinationList.Add(
                                mtc.ColumnDestination.ColumnId,
                                SqlHelper.
                                    SquareQuoted(
                                        mtc.ColumnDestination.Name));
                        }
                        // The source name is stored under the destination's ColumnId, which keeps
                        // it aligned with the destination entry just added.
                        sourceList.Add(
                            mtc.ColumnDestination.ColumnId,
                            SqlHelper.SquareQuoted(mtc.ColumnSource.Name));
                        matched++;
                        processed = true;

                    }
                }
                //
                // add not null columns exclusively in source if insertNotNull is true
                //
                if (insertNotNullWithDefault && !processed)
                {
                    // A column that is computed in the destination but a plain non-nullable column
                    // in the source cannot be copied from the destination. It is filled with a
                    // default instead.
                    if (mtc.InBoth && mtc.ColumnDestination.IsComputed && !mtc.ColumnSource.IsComputed
                        && !mtc.ColumnSource.IsNullable)
                    {
                        columnsToInsert.Add(mtc);
                    }

                    // A non-nullable, non-computed column found only in the source needs a value.
                    // It is added only when it has neither a bound default nor a default
                    // constraint.
                    if (mtc.InSourceOnly && !mtc.ColumnSource.IsComputed
                        && !mtc.ColumnSource.IsNullable && mtc.ColumnSource.Default == null &&
                        mtc.ColumnSource.DefaultConstraint == null)
                    {
                        columnsToInsert.Add(mtc);
                    }
                }
            }

            #endregion

            #region pack results

            // The sorted values are joined with ", ", so entries keyed 4:q2 and 1:q1 give "q1,
            // q2".
            StringBuilder csSource = new StringBuilder("");
            foreach (string item in sourceList.Values)
            {
                if (csSource.Length > 0)
                    csSource.Append(", ");
                csSource.Append(item);
            }

            StringBuilder csDestination = new StringBuilder("");
            foreach (string item in destinationList.Values)
            {
                if (csDestination.Length > 0)
                    csDestination.Append(", ");
                csDestination.Append(item);
            }
            //
            // add not null
            //
            if (insertNotNullWithDefault)
            {
                // Default-filled columns follow the paired ones in both strings, with the source
                // name in one and GetDefaultValue's text at the same position in the other. Pairs
                // "a, b" plus column c give "a, b, c" and "a', b', d(c)".
                foreach (MatchedColumns matchedColumns in columnsToInsert)
                {
                    // Only columns that exist in the source are appended, because both the source
                    // name and the default come from ColumnSource.
                    if (matchedColumns.InSource)
                    {
                        if (csSource.Length > 0)
                            csSource.Append(", ");
                        csSource.Append(
                            SqlHelper.SquareQuoted(matchedColumns.ColumnSource.Name));
                        if (csDestination.Length > 0)
                            csDestination.Append(", ");
                        csDestination.Append(ColumnsAlterHelper.GetDefaultValue(matchedColumns.ColumnSource));
                    }
                }
            }

            //
            // finilize output parameters
            //
            ColumnSetSource = csSource.ToString();
            ColumnSetDestination = csDestination.ToString();

            #endregion

            // The caller gets the number of directly copied pairs, so zero means no column could
            // be matched.
            return matched;
        }

        /// <summary>
        /// toolkit routine
        /// handle scripting for the filetableness
        /// </summary>
        /// <param name="scriptAfter">script after fk part</param>
        /// <param name="dropFK">drop fk part</param>
        /// <param name="createFK">create fk part</param>
        /// <returns>true if applicable</returns>
        private bool SyncFileTableLightCase(StreamWriter scriptAfter,
                                            ScriptActionsList dropFK,
                                            ScriptActionsList createFK)
        {
            // This method only handles FileTables, which require Sql2012Table instances on both
            // sides.
            Sql2012Table source = this.TableSource as Sql2012Table;
            Sql2012Table destination = this.TableDestination as Sql2012Table;

            // If either side is not a Sql2012Table or is not a FileTable, nothing is written. The
            // false result tells the caller this case does not apply.
            if ((source == null) || (destination == null)
                || !source.IsFileTable || !destination.IsFileTable)
            {
                return false;
            }

            //
            // table in source only
            //
            if (this.InSourceOnly)
            {
                // When the table exists only in the source, the table is created first and its
                // extended properties are added to the createFK list.
                this.TableSource.ScriptCreate(scriptAfter);
                CreateTablesMember(CheckExtendedProperty,
                                   CurrentProject.Options.
                                       IgnoreExtendedProperties,
                                   MatchedExProperties, createFK);
            }
            //
            // table in destination only
            //
            else if (this.InTargetOnly)
            {
                // When the table exists only in the target, its extended properties are dropped
                // through dropFK before the drop statement is written to scriptAfter.
                this.DropTablesMember(null,
                                      CurrentProject.Options.
                                          IgnoreExtendedProperties,
                                      MatchedExProperties, dropFK);
                this.TableSource.ScriptDrop(scriptAfter);
            }
            //
            // table in both so check filetable namespace writing
            //
            else
            {
                // When the table exists on both sides, each FileTable setting flagged in Diff
                // produces its own ALTER TABLE statement followed by the formatter's delimiter.
                if (this.Diff.Get(DiffCode.FileTableNameSpace))
                {
                    // This Write overload formats its arguments into the string. The namespace is
                    // switched to match the source's IsFiletableEnabled flag.
                    scriptAfter.
                        Write(
                            @"ALTER TABLE {0} {1} FILETABLE_NAMESPACE"
                            , source.QualifiedName
                            , source.IsFiletableEnabled ? "ENABLE" : "DISABLE");

                    scriptAfter.Write(source.Formater.Delimiter);
                }

                if (this.Diff.Get(DiffCode.FileTableDirectory))
                {
                    // Single quotes in the directory are doubled so the value stays inside the SQL
                    // string literal: a'b becomes a''b. A null directory formats as an empty
                    // string.
                    scriptAfter.
                        Write(
                            @"ALTER TABLE {0} SET (FILETABLE_DIRECTORY = '{1}')"
                            , source.QualifiedName
                            , source.FiletableDirectory?.Replace("'", "''"));
                    scriptAfter.Write(source.Formater.Delimiter);
                }

                if (this.Diff.Get(DiffCode.FileTableCollation))
                {
                    // The collation name is escaped the same way as the directory before being
                    // written inside quotes.
                    scriptAfter.
                        Write(
                            @"ALTER TABLE {0} SET (FILETABLE_COLLATE_FILENAME = '{1}')"
                            , source.QualifiedName
                            , source.FiletableCollation?.Replace("'", "''"));

                    scriptAfter.Write(source.Formater.Delimiter);
                }
            }

            // True means the FileTable path handled the table, whichever of the three branches
            // ran.
            return true;
        }

        /// <summary>
        /// toolkit routine
        /// synchronize permissions
        /// </summary>
        /// <param name="scriptBefore"></param>
        /// <param name="scriptAfter"></param>
        private void SynchronizePermissions(StreamWriter scriptBefore, StreamWriter scriptAfter)
        {
            // Differing permissions are revoked in the before part and granted in the after part,
            // so they bracket the structural changes.
            DropDifferentPermission(scriptBefore);
            CreateDifferentPermission(scriptAfter);
        }

        /// <summary>
        /// toolkit routine
        /// sync lightcase
        /// </summary>
        /// <param name="before">out parameter</param>
        /// <param name="after">out parameter</param>
        /// <param name="fkPart">fk part of script</param>
        private void SyncLightCase(out string before, out string after, out string fkPart)
        {
            // The outputs start empty so every out parameter is assigned even before the streams
            // are read.
            before = "";
            after = "";
            fkPart = "";

            // Three separate in-memory writers collect the before part, the after part and the
            // foreign-key part. They are read back into strings at the end.
            MemoryStream scriptBeforeStream = new MemoryStream();
            StreamWriter scriptBefore = new StreamWriter(scriptBeforeStream);

            MemoryStream scriptAfterStream = new MemoryStream();
            StreamWriter scriptAfter = new StreamWriter(scriptAfterStream);
			
			MemoryStream scriptAfterFKStream = new MemoryStream();
            StreamWriter scriptAfterFK = new StreamWriter(scriptAfterFKStream);	
			
            // Permissions are synchronized only when the project does not ignore them and this
            // table has permission differences.
            if (!CurrentProject.Options.IgnorePermissions &&
                DiffPermissions)
            {
                SynchronizePermissions(scriptBefore, scriptAfter);
            }

            scriptBefore.Flush();
            scriptAfter.Flush();

            #region FK part

            // ScriptReferences may write to the before stream and also sets the initial
            // foreign-key text. FK creations gathered below are appended to that text.
            ScriptReferences(scriptBefore, ref fkPart);

            #endregion

            
            #region Extended Properties

            // Everything from here up to the column changes is a drop into the before part.
            // Members that depend on columns are removed before the columns are dropped, renamed
            // or altered.
            DropTablesMember(null,
                             CurrentProject.Options.
                                 IgnoreExtendedProperties,
                             MatchedExProperties, scriptBefore);

            #endregion

            #region Depricated CLR Indexes
            //
            //Must be called because of the scripting of CLR on one hand we must drop
            // it but then we must not script it again on the other hand
            //
            DropTablesMember(checkIndexedConstraint,
                             CurrentProject.Options.
                                 IgnoreIndexes,
                             MatchedXmlIndexes, scriptBefore);
            #endregion

            #region References
            // Foreign keys are dropped ahead of the checks, defaults and indexes they may depend
            // on.
            DropTablesMember(checkReference,
                             CurrentProject.Options.
                                 IgnoreForeignKeys,
                             MatchedForeignKeys, scriptBefore);
            #endregion

            #region Drop Constraints

            // Checks and defaults are dropped with the same column-constraint filter.
            DropTablesMember(checkColumnConstraint,
                             CurrentProject.Options.
                                 IgnoreChecks,
                             MatchedChecks, scriptBefore);

            DropTablesMember(checkColumnConstraint,
                             CurrentProject.Options.
                                 IgnoreDefaults,
                             MatchedDefaults, scriptBefore);

            #endregion

            #region Drop Indexes

            // Regular indexes are dropped before the bound objects, statistics and unique
            // constraints.
            DropTablesMember(checkIndexedConstraint,
                             CurrentProject.Options.
                                 IgnoreIndexes,
                             MatchedIndexes, scriptBefore);

            #endregion

            #region Drop Bound Objects

            // Bound defaults and bound rules are each skipped when their Ignore option is set.
            DropTablesMember(checkBoundObject,
                             CurrentProject.Options.
                                 IgnoreBoundDefaults,
                             MatchedBoundDefaults, scriptBefore);

            DropTablesMember(checkBoundObject,
                             CurrentProject.Options.
                                 IgnoreBoundRules,
                             MatchedBoundRules, scriptBefore);
            #endregion

            #region Drop allother indexes

            DropTablesMember(checkIndexedConstraint,
                             CurrentProject.Options.
                                 IgnoreStatistics,
                             MatchedStatistics, scriptBefore);

            DropTablesMember(checkIndexedConstraint,
                             CurrentProject.Options.
                                 IgnoreUniques,
                             MatchedUniques, scriptBefore);

            #endregion

            #region Change tracking

            // Change tracking on the destination is disabled before the primary key is dropped.
            // This happens only when the destination is a Sql2008Table whose compatibility value
            // is at least 105 and the option is not ignored.
            Sql2008Table destinationCheckChangeTracking = this.TableDestination as Sql2008Table;
            if (destinationCheckChangeTracking != null && (int)destinationCheckChangeTracking.Formater.Options.ScriptCompatibility >= 105 && destinationCheckChangeTracking.ChangeTrackingEnabled &&
                !CurrentProject.Options.IgnoreChangeTracking)
            {
                DisableChangeTracking(scriptBefore, destinationCheckChangeTracking);
            }

            #endregion

            #region Drop Primary key
            // The primary key is dropped last among the drops, directly before the column changes.
            DropPrimaryKey(scriptBefore);
            #endregion

            #region Columns
            // Column changes write to both streams. Drops, user-type alters and rowguid drops go
            // to the before part; renames, alters and adds go to the after part.
            ScriptSyncColumns(scriptBefore, scriptAfter);
            #endregion

            #region Change authorization
            // Ownership changes apply only when the source is a Sql2005Table. They are written to
            // the after part.
            Sql2005Table sourceCheckNonEmpty = TableSource as Sql2005Table;
            if (sourceCheckNonEmpty != null)
                sourceCheckNonEmpty.AlterAuthorization(this.TableDestination, scriptAfter);
            #endregion

            #region Lock Escalation
            Sql2008Table sourceSql2008CheckLockEscalation = TableSource as Sql2008Table;
            // Lock escalation is set only when the source is a Sql2008Table with a compatibility
            // value of at least 105, Diff flags the difference, and the source value is not empty.
            if (sourceSql2008CheckLockEscalation != null && 
                (int)sourceSql2008CheckLockEscalation.Formater.Options.ScriptCompatibility >= 105 && this.Diff.Get(DiffCode.LockEscalation) && !string.IsNullOrEmpty(sourceSql2008CheckLockEscalation.LockEscalation))
            {
                scriptAfter.Write("ALTER TABLE {0} SET (LOCK_ESCALATION = {1})",
                        sourceSql2008CheckLockEscalation.QualifiedName,
                        sourceSql2008CheckLockEscalation.LockEscalation);

                scriptAfter.Write(sourceSql2008CheckLockEscalation.Formater.Delimiter);
            }
            #endregion

            #region Add Primary key
            // The primary key is recreated after the column changes, so it can use columns that
            // were just added or altered.
            CreatePrimaryKey(scriptAfter);
            #endregion

            #region Change tracking
            // Change tracking is enabled after the primary key exists. This requires Sql2008Table
            // on both sides, a compatibility value of at least 105, and tracking enabled in the
            // source.
            if (sourceSql2008CheckLockEscalation != null && destinationCheckChangeTracking != null && (int)sourceSql2008CheckLockEscalation.Formater.Options.ScriptCompatibility >= 105 && sourceSql2008CheckLockEscalation.ChangeTrackingEnabled)
            {
                EnableChangeTracking(scriptAfter, sourceSql2008CheckLockEscalation, destinationCheckChangeTracking);
            }
            #endregion

            #region Create All indexes

            // Unique constraints are created before foreign keys, checks, defaults and indexes.
            CreateTablesMember(checkIndexedConstraint,
                               CurrentProject.Options
                                   .IgnoreUniques,
                               MatchedUniques, scriptAfter);
            #endregion

            #region Create references

            // Foreign-key creations go to the separate FK stream, not the after part, so they end
            // up in fkPart.
            CreateTablesMember(checkReference,
                               CurrentProject.Options.
                                   IgnoreForeignKeys,
                               MatchedForeignKeys, scriptAfterFK);

            #endregion

            #region Add Constraints

            CreateTablesMember(checkColumnConstraint,
                               CurrentProject.Options
                                   .IgnoreChecks,
                               MatchedChecks, scriptAfter);

            // Defaults are recreated with the default-constraint filter after the checks.
            CreateTablesMember(checkDefaultConstraint,
                               CurrentProject.Options
                                   .IgnoreDefaults,
                               MatchedDefaults, scriptAfter);

            #endregion

            #region Create All indexes

            CreateTablesMember(checkIndexedConstraint,
                               CurrentProject.Options
                                   .IgnoreIndexes,
                               MatchedIndexes, scriptAfter);

            #endregion

            #region End Creating Bound Objects

            CreateTablesMember(checkBoundObject,
                               CurrentProject.Options.
                                   IgnoreBoundDefaults,
                               MatchedBoundDefaults, scriptAfter);

            CreateTablesMember(checkBoundObject,
                               CurrentProject.Options.
                                   IgnoreBoundRules,
                               MatchedBoundRules, scriptAfter);
            #endregion

            #region Xml Indexes

            //
            //Must be called because of the scripting of CLR on one hand we must drop
            // it but then we must not script it again on the other hand
            //        
            CreateTablesMember(checkIndexedConstraint,
                               CurrentProject.Options.
                                   IgnoreIndexes,
                               MatchedXmlIndexes, scriptAfter);
            #endregion

            #region Create All other indexes

            CreateTablesMember(checkIndexedConstraint,
                               CurrentProject.Options.
                                   IgnoreStatistics,
                               MatchedStatistics, scriptAfter);

            #endregion

            #region Extended Properties

            // Extended properties are written to the FK stream, so they come after the foreign
            // keys in fkPart.
            CreateTablesMember(null,
                               CurrentProject.Options.
                                   IgnoreExtendedProperties,
                               MatchedExProperties, scriptAfterFK);

            #endregion

            #region Get sql and close steams
            // Each stream is flushed and rewound to position zero before it is read, so the whole
            // content is converted. Closing the StreamWriter also closes its MemoryStream.
            scriptBefore.Flush();
            scriptBeforeStream.Seek(0, SeekOrigin.Begin);
            ScriptFormatProvider.MemoryStreamToString(scriptBeforeStream, out before);
            scriptBefore.Close();

            scriptAfter.Flush();
            scriptAfterStream.Seek(0, SeekOrigin.Begin);
            ScriptFormatProvider.MemoryStreamToString(scriptAfterStream, out after);
            scriptAfter.Close();
			
			string fkAfter = "";
			scriptAfterFK.Flush();
			scriptAfterFKStream.Seek(0, SeekOrigin.Begin);
			ScriptFormatProvider.MemoryStreamToString(scriptAfterFKStream, out fkAfter);
            scriptAfterFK.Close();
			// The FK stream's content is appended to whatever ScriptReferences already placed in
			// fkPart.
			fkPart += fkAfter;
            #endregion

        }
    }
}

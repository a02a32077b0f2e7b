/*
 * Builds the SQL Server script pieces for a compared table that has to be rebuilt, and queues the
 * drop and create actions for its constraints and related objects. FullRecreateTable writes two
 * buffers: one with drops, and one that creates the source definition, copies matching columns
 * back from the preserved data and drops the temporary table. It returns them as strings together
 * with fkPart, the constraints to apply later. The Drop* helpers read TableDestination and act
 * only when InDestination; the Create* helpers read TableSource and act only when InSource. Each
 * adds actions to the ScriptActionsList it is given. The rename helpers emit sp_rename calls for
 * index names, and FullRecreateFileTable handles the case where both sides are FileTables.
 */
using System;
using System.Collections;
using System.Text;
using System.Globalization;
using System.Windows.Forms;
using System.IO;

using SelsaRen.Common.Scripting;
using SelsaRen.Common.Dependency;

using SelsaRen.Diff.Engine.Comments;
using SelsaRen.Diff.Properties;
using SelsaRen.Diff.Engine.Helper;

namespace SelsaRen.Diff.Engine.Db.CatalogObjects
{
    /// <summary>
    /// Represents a catalog table.
    /// </summary>
    public sealed partial class CatalogTable : CatalogObject
    {
        #region Full recreate table.
        /// <summary>
        /// Builds the scripts to fully recreate the table.
        /// </summary>
        /// <param name="before">The string that will hold the part of the script that has to run before the main part.</param>
        /// <param name="after">The string that will hold the part of the script that has to run after the main part.</param>
        /// <param name="fkPart">Represents the constraints that need to be re-created after the main part.</param>
        /// <param name="useRename">Indicates whether to RENAME the table instead of storing in a temporary one.</param>
        private void FullRecreateTable(out string before, out string after, out string fkPart, bool useRename)
        {
            // The out values are set to empty first; fkPart is then overwritten by ScriptCreate
            // below and afterwards extended with the destination's references.
            fkPart = string.Empty;
            before = string.Empty;
            after = string.Empty;

            // Two buffers are kept so that drops land in 'before' and creation, data copy and
            // cleanup land in 'after'; the caller receives them as separate strings.
            MemoryStream newStreamBefore = new MemoryStream();
            StreamWriter beforeScript = new StreamWriter(newStreamBefore);

            MemoryStream newStream = new MemoryStream();
            StreamWriter script = new StreamWriter(newStream);

            UpdateTriggerObjectsActionForRecreateTable();

            ProduceWarningForFullRecreating();

            // The temporary name comes from the destination table's Id, so Id 42 gives "temp42";
            // tempTableName is that name after the owner passed through SquareQuoted. The bare
            // name is used as the sp_rename target and in the OBJECT_ID guard.
            string tableName = string.Format(CultureInfo.InvariantCulture, "temp{0}", TableDestination.Id);
            string tempTableName = string.Format(CultureInfo.InvariantCulture, "{0}.{1}", TableDestination.Formater.SquareQuoted(TableDestination.Owner), tableName);
            string newTableName = string.Format(CultureInfo.InvariantCulture, "{0}.{1}", TableDestination.Formater.SquareQuoted(TableDestination.Owner), TableDestination.Formater.SquareQuoted(TableDestination.Name));
            Summary summary = null;

            // Without rename, the rows are copied with SELECT INTO before anything is dropped, and
            // the original table is then dropped on the next lines. With rename, the table
            // survives the drops and is renamed later in the 'after' script.
            if (!useRename)
            {
                string comment2 = string.Format(CultureInfo.InvariantCulture, GuiStrings.SummaryPreserveDataEx, newTableName, tempTableName);
                summary = new Summary(comment2, GuiStrings.SummaryPreserveData, TableDestination);
                CurrentProject.Summaries.Add(summary);
                // The preserve-data summary gets SubOrder -1, while the summary for dropping the
                // temporary table gets SubOrder 2 below.
                summary.SubOrder = -1;

                beforeScript.Write(CommentsHelper.GetComment(CurrentProject.Options, comment2));
                // Each statement ends with a GO separator so that it runs as its own batch.
                beforeScript.Write("SELECT * INTO {0} FROM {1}{2}", tempTableName, newTableName, "\r\nGO\r\n\r\n");
            }

            // The drops are written in a fixed order: references first, then the table itself
            // (copy mode only), then extended properties, XML indexes, foreign keys, checks,
            // defaults, indexes, bound defaults and rules, statistics, uniques and the primary
            // key.
            TableDestination.ScriptDropReferences(beforeScript);
            if (!useRename)
                TableDestination.ScriptDrop(beforeScript);
            TableDestination.DropExProperties(beforeScript);
            // XML indexes are dropped only when the script targets SQL Server 2005 or later.
            if (CurrentProject.Options.ScriptCompatibility >= ScriptCompatibilityLevel.Sql2005)
            {
                (TableDestination as Sql2005Table).ScriptDropXmlIndexes(beforeScript);
            }
            TableDestination.ScriptDropForeignKeys(beforeScript);
            TableDestination.ScriptDropChecks(beforeScript);
            TableDestination.ScriptDropDefaults(beforeScript);
            TableDestination.ScriptDropIndexes(beforeScript);

            TableDestination.ScriptDropBoundDefaults(beforeScript);
            TableDestination.ScriptDropBoundRules(beforeScript);
            TableDestination.ScriptDropStatistics(beforeScript);
            TableDestination.ScriptDropUniques(beforeScript);
            TableDestination.ScriptDropPrimaryKey(beforeScript);

            // In rename mode the old table keeps its data under the temporary name. Its
            // constraints were already dropped above, and SQL Server constraint names are unique
            // per schema, so those names are free when the new table is created.
            if (useRename)
            {
                string comment2 = string.Format(CultureInfo.InvariantCulture, GuiStrings.SummaryPreserveDataEx, newTableName, tableName);
                summary = new Summary(comment2, GuiStrings.SummaryPreserveData, TableDestination);
                CurrentProject.Summaries.Add(summary);
                summary.SubOrder = -1;

                script.Write(CommentsHelper.GetComment(CurrentProject.Options, comment2));
                script.Write("EXEC sp_rename @objname = N{0}, @newname = N{1}, @objtype = 'OBJECT'{2}", SqlHelper.SqlQuoted(newTableName), SqlHelper.SqlQuoted(tableName), "\r\nGO\r\n\r\n");
            }

            string scriptFKs = string.Empty;
            // ScriptCreate writes the source table's definition into the main buffer. It returns
            // fkPart, which is deferred to the caller, and scriptFKs, which is written right after
            // the definition.
            TableSource.ScriptCreate(script, out fkPart, out scriptFKs);
            script.Write(scriptFKs);

            string columnsIntoString;
            string columnsFromString = string.Empty;
            // SyncColumnSets returns how many columns match and fills the INSERT and SELECT column
            // lists. A count of zero skips the data copy entirely.
            if (SyncColumnSets(true, out columnsIntoString, out columnsFromString, true, true) > 0)
            {
                script.Write(CommentsHelper.GetComment(CurrentProject.Options, "Disable constraints"));
                // Constraint checking is switched off while the old rows are inserted and switched
                // back on after the copy.
                script.Write("ALTER TABLE {0} NOCHECK CONSTRAINT ALL{1}", TableSource.QualifiedName, "\r\nGO\r\n\r\n");

                StringBuilder queryScript = new StringBuilder("\r\n");
                // When identity values must be preserved, IDENTITY_INSERT ON and OFF are placed
                // inside the same dynamic batch as the INSERT, so they wrap exactly that
                // statement.
                bool needIdentityInsert = NeedIdentityInsert;
                if (needIdentityInsert)
                {
                    queryScript.AppendFormat("SET IDENTITY_INSERT {0} ON{1}", TableSource.QualifiedName, "\r\n");
                }

                queryScript.AppendFormat("INSERT INTO {0} ({1}){2}", TableSource.QualifiedName, columnsIntoString, "\r\n");
                queryScript.AppendFormat("   SELECT {0} FROM {1}{2}", columnsFromString, tempTableName, "\r\n");

                if (needIdentityInsert)
                {
                    queryScript.AppendFormat("SET IDENTITY_INSERT {0} OFF{1}", TableSource.QualifiedName, "\r\n");
                }

                script.Write(CommentsHelper.GetComment(CurrentProject.Options, "Restore data"));
                // The copy runs only if the temporary object exists. The batch text goes through
                // SqlQuoted and is prefixed with N to form a Unicode literal for sp_executesql.
                script.Write("IF OBJECT_ID('{0}') IS NOT NULL{1}", tableName, "\r\n");
                script.Write("EXEC sp_executesql N{0}{1}", SqlHelper.SqlQuoted(queryScript.ToString()), TableSource.Formater.Delimiter);

                script.Write(CommentsHelper.GetComment(CurrentProject.Options, "Enable backward constraints"));
                script.Write("ALTER TABLE {0} CHECK CONSTRAINT ALL{1}", TableSource.QualifiedName, "\r\nGO\r\n\r\n");
            }
            else
            {
                // With no matching columns, a PRINT message is written and a project warning is
                // recorded. No rows are inserted, and the drop of the temporary table below still
                // runs.
                script.Write(CommentsHelper.GetPrint(CurrentProject.Options, String.Format(GuiStrings.TableDoesnotHaveMatchedColumns, TableSource.QualifiedName, TableDestination?.QualifiedName)) + "GO\r\n");
                CurrentProject.Warnings.Add(WarningType.TableHaveNoMatchedColumns, TableSource.QualifiedName, TableSource);
            }

            string comment = string.Format(CultureInfo.InvariantCulture, GuiStrings.SummaryDropTemporaryTable, tableName);
            Summary summary1 = new Summary(comment, GuiStrings.SummaryDropTemporary, TableSource);
            summary1.SubOrder = 2;
            CurrentProject.Summaries.Add(summary1, 1);
            // A negative TopOrder is flipped to its positive value, so -3 becomes 3, while a value
            // such as 5 stays 5.
            summary1.TopOrder = (summary1.TopOrder < 0) ? (summary1.TopOrder * -1) : summary1.TopOrder; // This statement has toware the final script creation will be run after dependent with current table objects, but we are need it at the end of script
            script.Write(CommentsHelper.GetComment(CurrentProject.Options, comment));
            // The OBJECT_ID guard turns this DROP into a no-op when the temporary table was never
            // created.
            script.Write("IF OBJECT_ID('{0}') IS NOT NULL DROP TABLE {0}{1}", tempTableName, "\r\nGO\r\n\r\n");

            // The destination's references are scripted into their own buffer and appended to
            // fkPart, so they are re-created together with the deferred constraints.
            MemoryStream newStream2 = new MemoryStream();
            StreamWriter script2 = new StreamWriter(newStream2);

            TableDestination.ScriptCreateReferences(script2);
            script2.Flush();
            newStream2.Seek(0, SeekOrigin.Begin);
            StreamReader streamReader = new StreamReader(newStream2);
            fkPart = fkPart + streamReader.ReadToEnd();

            // Each writer is flushed before its stream is rewound, because buffered text would
            // otherwise be missing from the string. Close comes last because it also closes the
            // underlying MemoryStream.
            beforeScript.Flush();
            newStreamBefore.Seek(0, SeekOrigin.Begin);
            ScriptFormatProvider.MemoryStreamToString(newStreamBefore, out before);
            beforeScript.Close();

            script.Flush();
            newStream.Seek(0, SeekOrigin.Begin);
            ScriptFormatProvider.MemoryStreamToString(newStream, out after);
            script.Close();
        }
        #endregion

        #region Checks.
        /// <summary>
        /// Drops all checks.
        /// </summary>
        /// <param name="dropFK">The actions.</param>
        private void DropAllChecks(ScriptActionsList dropFK)
        {
            // A table that is absent from the destination has no existing checks to drop.
            if (!InDestination)
            {
                return;
            }

            // One Drop action is queued for each check constraint of the destination table.
            foreach (SqlCheckConstraint check in TableDestination.Checks)
            {
                dropFK.AddScriptAction(this, TableDestination, check, ScriptActionType.Drop, false);
            }
        }
        #endregion

        #region Foreign Keys.
        /// <summary>
        /// Drops all FKs.
        /// </summary>
        /// <param name="dropFK">The actions.</param>
        private void DropAllForeignKeys(ScriptActionsList dropFK)
        {
            if (!InDestination)
            {
                return;
            }

            // Every destination foreign key is queued for dropping, whatever table it references.
            foreach (SqlForeignKey fk in TableDestination.ForeignKeys)
            {
                dropFK.AddScriptAction(this, TableDestination, fk, ScriptActionType.Drop, false);
            }
        }

        /// <summary>
        /// Drops just the ForeignKeys that reference to a dependent (compared) table.
        /// </summary>
        /// <param name="dropFK">The actions.</param>
        private void DropDependentForeignKeys(ScriptActionsList dropFK)
        {
            if (!InDestination)
            {
                return;
            }

            // Only foreign keys that point to another compared catalog table are dropped, and only
            // when that table is in the sync script, differs, or must be dropped. Self-references
            // and referenced tables that are not found or not compared are skipped.
            foreach (SqlForeignKey fk in TableDestination.ForeignKeys)
            {
                CatalogTable reftb = GetObjectBySqlObject((SqlObject)fk.RefTable, false) as CatalogTable;
                if (reftb != null && reftb != this && reftb.Compared)
                {
                    if (reftb.IncludeInSyncScript || !reftb.Equal || reftb.EnforceDrop)
                        dropFK.AddScriptAction(this, TableDestination, fk, ScriptActionType.Drop, false);
                }
            }
        }

        /// <summary>
        /// Creates the FKs.
        /// </summary>
        /// <param name="createFK">The actions.</param>
        private void CreateForeignKeys(ScriptActionsList createFK)
        {
            if (!InSource)
            {
                return;
            }

            // One Create action is queued for each foreign key of the source table.
            foreach (SqlForeignKey fk in TableSource.ForeignKeys)
            {
                createFK.AddScriptAction(this, TableSource, fk, ScriptActionType.Create, true);
            }
        }
        #endregion

        #region Checks.
        /// <summary>
        /// Creates the checks.
        /// </summary>
        /// <param name="createFK">The actions.</param>
        private void CreateChecks(ScriptActionsList createFK)
        {
            if (!InSource)
            {
                return;
            }

            // Checks already present in createdSqlConstraints, compared with ==, are skipped so
            // they are not queued a second time. The search is a linear scan for each check.
            foreach (SqlCheckConstraint chk in TableSource.Checks)
            {
                bool found = false;
                foreach (SqlSubObject ck in createdSqlConstraints)
                {
                    if (chk == ck)
                    {
                        found = true;
                        break;
                    }
                }

                if (!found)
                {
                    createFK.AddScriptAction(this, TableSource, chk, ScriptActionType.Create, true);
                }
            }
        }
        #endregion

        #region curent ex properties
        /// <summary>
        /// Drops the current extended properties.
        /// </summary>
        /// <param name="dropFK">The actions.</param>
        private void DropExProperties(ScriptActionsList dropFK)
        {
            if (!InDestination)
            {
                return;
            }

            // Extended properties of the destination table are queued for dropping one by one.
            foreach (SqlExProperty exProperty in TableDestination.ExProperties)
            {
                dropFK.AddScriptAction(this, TableDestination, exProperty, ScriptActionType.Drop, false);
            }
        }

        /// <summary>
        /// Creates the current extended properties.
        /// </summary>
        /// <param name="createFK">The actions.</param>
        private void CreateExProperties(ScriptActionsList createFK)
        {
            if (!InSource)
            {
                return;
            }

            // Extended properties of the source table are queued for creation one by one.
            foreach (SqlExProperty exProperty in TableSource.ExProperties)
            {
                createFK.AddScriptAction(this, TableSource, exProperty, ScriptActionType.Create, true);
            }
        }
        #endregion

        #region References.
        /// <summary>
        /// Drops the references.
        /// </summary>
        /// <param name="dropFK">The actions.</param>
        private void DropReferences(ScriptActionsList dropFK)
        {
            if (!InDestination)
            {
                return;
            }

            // Each destination reference is queued as a Drop action.
            foreach (SqlReference reference in TableDestination.References)
            {
                dropFK.AddScriptAction(this, TableDestination, reference, ScriptActionType.Drop, false);
            }
        }

        /// <summary>
        /// Creates the references.
        /// </summary>
        /// <param name="createFK">The actions.</param>
        private void CreateReferences(ScriptActionsList createFK)
        {
            if (!InSource)
            {
                return;
            }

            foreach (SqlReference reference in TableSource.References)
            {
                // The catalog object for the table that owns the referencing foreign key is looked
                // up. References whose table is not found are skipped.
                CatalogObject referenceTable = GetObjectBySqlObject((SqlObject)reference.FKTable, true);
                if (referenceTable != null)
                {
                    // This condition reduces to: the table is included in the sync script, or it
                    // does not exist only in the source.
                    if (referenceTable.IncludeInSyncScript || (!referenceTable.IncludeInSyncScript && !referenceTable.InSourceOnly))
                    {
                        // Any earlier actions for this reference are removed first, so it ends up
                        // queued exactly once.
                        createFK.RemoveActionsByObject(reference);
                        createFK.AddScriptAction(this, TableSource, reference, ScriptActionType.Create, false);

                        // The reference's Id serves as the key into the referencing table's
                        // ForeignKeysById. The matching foreign key's extended properties are
                        // queued against that table, so they follow the re-created reference.
                        int reffkInx = reference.Id;
                        if (reference.FKTable != null)
                        {
                            SqlTable table = reference.FKTable as SqlTable;
                            if (table != null && table.ForeignKeysById.Contains(reffkInx))
                            {
                                SqlForeignKey fk = table.ForeignKeysById[reffkInx] as SqlForeignKey;
                                if (fk != null && fk.ExProperties.Count > 0)
                                {
                                    foreach (SqlExProperty exProperty in fk.ExProperties)
                                    {
                                        createFK.AddScriptAction(this, table, exProperty, ScriptActionType.Create, false);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        #endregion

        #region Uniques
        /// <summary>
        /// Builds the script to rename the current UNIQUEs.
        /// </summary>
        /// <param name="script">The script.</param>
        /// <param name="tempTableName">Name of the temporary table name.</param>
        private void ScriptRenameUniques(StreamWriter script, string tempTableName)
        {
            // Unique keys are first collected into a list and then renamed from last to first.
            // Each new name is the old name plus "_" plus tempTableName, so UQ_A with "temp42"
            // becomes "UQ_A_temp42".
            ArrayList destKys = new ArrayList(TableDestination.Uniques.Count);
            foreach (object destKey in TableDestination.Uniques.AsIDictionary.Keys)
            {
                IScriptableObject destKy = TableDestination.Uniques[destKey] as IScriptableObject;
                if (destKy != null)
                {
                    destKys.Add(destKy);
                }
            }

            for (int i = destKys.Count - 1; i >= 0; i--)
            {
                IScriptableObject obj = destKys[i] as IScriptableObject;
                if (obj != null)
                {
                    script.Write("EXEC sp_rename @objname = N{0}, @newname = N{1}, @objtype = 'INDEX'{2}", SqlHelper.SqlQuoted(TableDestination.QualifiedName + "." + (obj as SqlUnique).QualifiedName), SqlHelper.SqlQuoted((obj as SqlUnique).Name + "_" + tempTableName), "\r\nGO\r\n\r\n");
                }
            }
        }
        #endregion

        #region Primary Key.
        /// <summary>
        /// Builds the script to rename the current PrimaryKeys.
        /// </summary>
        /// <param name="script">The script.</param>
        /// <param name="tempTableName">Name of the temporary table name.</param>
        private void ScriptRenamePrimaryKey(StreamWriter script, string tempTableName)
        {
            // Primary keys are renamed the same way as uniques: collected first, then walked in
            // reverse, each one renamed to its name plus "_" plus tempTableName.
            ArrayList destKys = new ArrayList(TableDestination.PrimaryKeys.Count);
            foreach (object destKey in TableDestination.PrimaryKeys.AsIDictionary.Keys)
            {
                IScriptableObject destKy = TableDestination.PrimaryKeys[destKey] as IScriptableObject;
                if (destKy != null)
                {
                    destKys.Add(destKy);
                }
            }

            for (int i = destKys.Count - 1; i >= 0; i--)
            {
                IScriptableObject obj = destKys[i] as IScriptableObject;
                if (obj != null)
                {
                    script.Write("EXEC sp_rename @objname = N{0}, @newname = N{1}, @objtype = 'INDEX'{2}", SqlHelper.SqlQuoted(TableDestination.QualifiedName + "." + (obj as Sql2005PrimaryKey).QualifiedName), SqlHelper.SqlQuoted((obj as Sql2005PrimaryKey).Name + "_" + tempTableName), "\r\nGO\r\n\r\n");
                }
            }
        }
        #endregion

        /// <summary>
        /// Full recreate of FileTable creates file tables as a system tables, which creation isn't allowed from script.
        /// </summary>
        /// <param name="scriptBefore">The script before.</param>
        /// <param name="scriptAfter">The script after.</param>
        /// <param name="dropFK">The actions.</param>
        /// <param name="createFK">The actions.</param>
        private bool FullRecreateFileTable(StreamWriter scriptBefore, StreamWriter scriptAfter, ScriptActionsList dropFK, ScriptActionsList createFK)
        {
            // The method returns false unless both sides are SQL Server 2012 tables.
            Sql2012Table sqlTableSource = TableSource as Sql2012Table;
            Sql2012Table sqlTableDestination = TableDestination as Sql2012Table;
            if (sqlTableSource == null || sqlTableDestination == null)
            {
                return false;
            }

            // When both sides are FileTables, the 'after' script gets a plain DROP TABLE followed
            // by the source's CREATE, and true is returned. In every other case false is returned
            // and nothing is written.
            if (sqlTableSource.IsFileTable && sqlTableDestination.IsFileTable)
            {
                scriptAfter.Write("DROP TABLE {0}{1}", TableSource.QualifiedName, "\r\nGO\r\n\r\n");
                TableSource.ScriptCreate(scriptAfter);
                return true;
            }

            return false;
        }
    }
}

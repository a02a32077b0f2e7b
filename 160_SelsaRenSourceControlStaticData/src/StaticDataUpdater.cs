/*
 * Replaces the contents of database tables with rows stored in the repository as compressed binary
 * files. For each tuple, the public UpdateStaticData builds a StaticObjectInfo, opens a new
 * DataTableSqlAdapter on that table and calls the internal overload. The overload loads the live
 * table inside a serializable transaction, unzips and deserializes the repository rows into a
 * second DataTable, deletes every live row, bulk-copies the repository rows in and commits. Table
 * triggers are disabled around the write, and any exception rolls back and is rethrown. The
 * adapter field is shared state used by every helper, and InitializeProgressStep must be called
 * first whenever a progress bar is passed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Text;
using System.Linq;
using System.Reflection;
using Microsoft.SqlServer.Types;

namespace SelsaRen.SourceControl.StaticData
{
    /// <summary>
    /// Delegate for communicating status
    /// </summary>
    /// <param name="message">Message</param>
    /// <param name="ex">Exception</param>
    public delegate void LogMessageHandler(string message, Exception ex);

    /// <summary>
    /// Raised after the bulk copy and before commit; the handler receives the updater itself, so it
    /// can reach members such as RollbackTransaction.
    /// </summary>
    public delegate void CheckIfCanceledHandler(IStaticDataUpdater helper);

    /// <summary>
    /// Static data repository update helper
    /// </summary>
    public class StaticDataUpdater : IStaticDataUpdater
    {
        /// <summary>
        /// Receives progress messages with a null exception, and failures with the caught exception
        /// just before it is rethrown.
        /// </summary>
        public event LogMessageHandler Logging;
        public event CheckIfCanceledHandler CheckIfCancel;

        ///<summary>
        /// Connection from static data repository
        ///</summary>
        private IDataTableSqlAdapter m_dataTableSqlAdapter;

        /// <summary>
        /// List of static objects 
        /// </summary>
        private readonly IEnumerable<Tuple<string, string, string>> m_staticObjectsCollection;

        ///<summary>
        /// Contains step name. Makes it easier to set progress while updating database data.
        ///</summary>
        private ProgressStepInit m_initProgressStep;


        /// <summary>
        /// Holds the outer step title that StartStepProgress passes to every progress phase it
        /// starts.
        /// </summary>
        private class ProgressStepInit
        {
            public ProgressStepInit(string stepName)
            {
                StepName = stepName;
            }

            public string StepName { get; }
        }

        /// <summary>
        /// Constructs static data helper
        /// </summary>
        /// <param name="staticObjectsCollection">List of static objects</param>
        public StaticDataUpdater(IEnumerable<Tuple<string, string, string>> staticObjectsCollection)
        {
            // Each tuple holds the object name with a ' [Data]' suffix, the repository root and
            // the file path relative to that root; see CreateStaticObjectInfo.
            m_staticObjectsCollection = staticObjectsCollection;
        }

        /// <summary>
        /// The public UpdateStaticData replaces this adapter for every table, so an adapter set
        /// here is used only when the internal overload is called directly.
        /// </summary>
        internal void SetTableSqlAdapter(IDataTableSqlAdapter adapter)
        {
            m_dataTableSqlAdapter = adapter;
        }

        /// <summary>
        /// Must run before UpdateStaticData when a progress bar is given, otherwise
        /// StartStepProgress throws InvalidOperationException.
        /// </summary>
        public void InitializeProgressStep(string stepName)
        {
            m_initProgressStep = new ProgressStepInit(stepName);
        }

        /// <summary>
        /// Update static data
        /// </summary>
        /// <param name="connectionString">Connection string</param>
        /// <param name="progressBar">Progress bar</param>
        public void UpdateStaticData(string connectionString, ISetProgress progressBar)
        {
            var zipOperations = new ZipOperations();

            // Tables run one after another, each with its own adapter, connection and transaction;
            // an exception from one table leaves the loop, so earlier tables stay committed and
            // later ones are not touched.
            foreach (var obj in m_staticObjectsCollection)
            {
                IStaticObjectInfo staticObject = CreateStaticObjectInfo(obj);
                // The adapter gets the name before the '@' replacement done in the internal
                // overload, so it must already be in schema.table form.
                m_dataTableSqlAdapter = new DataTableSqlAdapter(connectionString, staticObject.TableName);
                
                IXmlOperations serialization = new StaticDataSerialization(staticObject);

                UpdateStaticData(staticObject, progressBar, zipOperations, serialization);   
            }
        }

        /// <summary>
        /// Rollbacks transaction
        /// </summary>
        public void RollbackTransaction()
        {
            // Acts on the adapter of the table currently being processed, which lets a
            // CheckIfCancel handler abort the running table.
            m_dataTableSqlAdapter.RollbackTransaction();
        }

        private IStaticObjectInfo CreateStaticObjectInfo(Tuple<string, string, string> obj)
        {
            // Item1 must contain ' [Data]'; otherwise IndexOf returns -1 and Substring throws
            // ArgumentOutOfRangeException. Example: 'dbo.Country [Data]' gives 'dbo.Country'.
            int firstIndexOfSubstring = obj.Item1.IndexOf(" [Data]", StringComparison.Ordinal);
            var tblName = obj.Item1.Substring(0, firstIndexOfSubstring);
            // Replaces the last three characters with 'xml', so
            // 'Tables\StaticData\dbo.Country.sql' becomes 'Tables\StaticData\dbo.Country.xml'.
            var xmlPath = obj.Item3.Substring(0, obj.Item3.Length - 3) + "xml";
            return new StaticObjectInfo(tblName, obj.Item2, obj.Item3, xmlPath);
        }

        /// <summary>
        /// Escapes a value placed inside a quoted sql string literal
        /// </summary>
        /// <param name="value">Value</param>
        /// <returns>Escaped value</returns>
        private static string EscapeLiteral(string value)
        {
            // Doubling single quotes keeps the value from ending the literal early; null passes
            // through as null.
            return value?.Replace("'", "''");
        }

        /// <summary>
        /// Escapes a value placed inside a bracketed sql identifier
        /// </summary>
        /// <param name="value">Value</param>
        /// <returns>Escaped value</returns>
        private static string EscapeIdentifier(string value)
        {
            // Doubling closing brackets keeps the value one bracketed name, so 'a]b' becomes
            // 'a]]b'; null passes through.
            return value?.Replace("]", "]]");
        }

        /// <summary>
        /// Updates static data in destination database
        /// </summary>
        /// <param name="staticObjectInfo">Information about particular object</param>
        /// <param name="progressBar">Progress bar</param>
        /// <param name="zipOperations">Operations for zipping</param>
        /// <param name="serialization">Searializaton</param>
        internal void UpdateStaticData(IStaticObjectInfo staticObjectInfo, ISetProgress progressBar, IZipOperations zipOperations, IXmlOperations serialization)
        {
            // The '@' to backslash replacement only changes the name used for logging and for
            // locating the file; the adapter already holds the unmodified name.
            var tableName = staticObjectInfo.TableName;

            if (staticObjectInfo.TableName.Contains("@"))
            {
                tableName = tableName.Replace("@","\\");
            }

            Logging?.Invoke("TableName:" + tableName + "; ObjPath:" + staticObjectInfo.LocalPath, null);

            var dtPrimary = new DataTable();

            // Opens the connection and starts the serializable transaction that every later step
            // shares, so it must come before any other adapter call.
            m_dataTableSqlAdapter.LoadOriginalDataTable();

            staticObjectInfo.FindXmlFileForTable(tableName);

            // The compressed file is expected at the .xml path with 'xml' replaced by 'zip';
            // decompression writes the .xml that Deserialize then reads.
            var zippedPath = staticObjectInfo.RepoPath + "\\" + staticObjectInfo.XmlPath.Replace("xml", "zip");

            zipOperations.DecompressStaticDataFile(zippedPath);

            LoadRowsFromRepoScript(staticObjectInfo, serialization, progressBar, dtPrimary);

            Logging?.Invoke("Comparing rows started.", null);

            // Copies the live table's primary key onto the repository table, picking each key
            // column by name only where the repository table has it.
            var k = new DataColumn[m_dataTableSqlAdapter.OriginalTable.PrimaryKey.Length];
            int l = 0;
            foreach (var dc in m_dataTableSqlAdapter.OriginalTable.PrimaryKey)
            {
                if (dtPrimary.Columns.Contains(dc.ColumnName))
                {
                    k[l] = dtPrimary.Columns[dc.ColumnName];
                    l++;
                }
            }

            dtPrimary.PrimaryKey = k;

            try
            {
                // Returns the triggers it disabled so the same ones are re-enabled later; the
                // statements run inside the same transaction as the data change.
                var tblTriggers = DisableTableTriggers();

                //Update data
                var computedColumns = GetComputedColumns().ToList();

                // Deletes every live row in the database and moves the repository rows into
                // OriginalTable, which BulkCopy then writes while skipping computed columns the
                // server derives itself.
                ManualDataMerge(progressBar, dtPrimary);

                m_dataTableSqlAdapter.BulkCopy(computedColumns);

                // A handler that throws lands in the catch block, which rolls back both the
                // deletes and the bulk copy.
                CheckIfCancel?.Invoke(this);

                EnableTableTriggers(tblTriggers);

                //Transaction commit 
                m_dataTableSqlAdapter.CommitTransaction();
            }
            catch (Exception exception)
            {
                Logging?.Invoke("UpdateStaticData::Updating table failed", exception);

                //Transaction rollback
                m_dataTableSqlAdapter.RollbackTransaction();
                throw;
            }
            finally
            {
                // Runs on success and on failure; Dispose closes the connection, so this adapter
                // cannot be reused for another table.
                Logging?.Invoke("Comparing rows done", null);

                //Close connection
                m_dataTableSqlAdapter.Dispose();
            }
        }

        private IEnumerable<String> GetComputedColumns()
        {
            // Names are bracket-escaped first and quote-escaped second because they sit inside
            // brackets inside a string literal, so schema "a]b'" becomes "a]]b''".
            var computedColumnsQuery = "SELECT name FROM sys.computed_columns WHERE object_id = OBJECT_ID('[" +
                                        EscapeLiteral(EscapeIdentifier(m_dataTableSqlAdapter.SchemaName)) + "].["  + EscapeLiteral(EscapeIdentifier(m_dataTableSqlAdapter.OriginalTable.TableName)) + "]')";

            var table = m_dataTableSqlAdapter.GetTable(computedColumnsQuery);
            // Gives an empty list when the table has no computed columns.
            return table.Rows.Cast<DataRow>().Select(row => row["name"].ToString()).ToList();
        }

        private void ManualDataMerge(ISetProgress progressBar, DataTable dtPrimary)
        {
            // Clears the in-memory constraints and marks every loaded row deleted, so Update sends
            // a DELETE for each row inside the transaction and the repository rows can be added
            // without key checks.
            var constraints = RemoveConstraints();

            // Because AcceptChangesDuringUpdate is set, the deleted rows leave OriginalTable once
            // written, so only the rows added below remain for BulkCopy.
            m_dataTableSqlAdapter.Update();

            using (var reader = new DataTableReader(dtPrimary))
            {
                var rIndex = 0;
                var autoIncrementColumns = new List<int>();

                StartStepProgress(progressBar, dtPrimary.Rows.Count, "Updating table...");

                while (reader.Read())
                {
                    var values = new object[reader.FieldCount];
                    reader.GetValues(values);

                    if (m_dataTableSqlAdapter.OriginalTable.Columns.Count > rIndex && m_dataTableSqlAdapter.OriginalTable.Columns[rIndex].ReadOnly)
                    {
                        m_dataTableSqlAdapter.OriginalTable.Columns[rIndex].ReadOnly = false;
                        autoIncrementColumns.Add(rIndex);
                    }

                    // Rows.Add with an object array assigns values by column position, so the
                    // repository column order must match the live table's; LoadRowsFromRepoScript
                    // checks only the column count.
                    m_dataTableSqlAdapter.OriginalTable.Rows.Add(values);

                    progressBar?.IncrementSubStep();
                    rIndex++;
                }

                foreach (var i in autoIncrementColumns)
                {
                    m_dataTableSqlAdapter.OriginalTable.Columns[i].ReadOnly = true;
                }
            }

            // Re-adding the constraints checks the merged rows; a primary key or unique constraint
            // whose columns now hold duplicates makes this throw, and the caller then rolls back.
            RestoreConstraints(constraints);
        }

        private DataTable DisableTableTriggers()
        {
            // find all table's triggers:
            var tblTriggers = "select name from sys.triggers where parent_id = OBJECT_ID('" + EscapeLiteral(m_dataTableSqlAdapter.SchemaName) + "."  + EscapeLiteral(m_dataTableSqlAdapter.OriginalTable.TableName) + "') and type = 'TR'";

            var dt = m_dataTableSqlAdapter.GetTable(tblTriggers);

            // With no triggers an empty table is returned, which EnableTableTriggers treats as
            // nothing to do.
            if (dt.Rows.Count <= 0)
            {
                return new DataTable("Empty");
            }

            var scTriggers = new StringBuilder();

            foreach (DataRow row in dt.Rows)
            {
                // One DISABLE TRIGGER statement per trigger, all sent as a single batch.
                scTriggers.AppendLine(string.Format("DISABLE TRIGGER [{0}] ON [{1}].[{2}];", EscapeIdentifier(row["name"].ToString()), EscapeIdentifier(m_dataTableSqlAdapter.SchemaName), EscapeIdentifier(m_dataTableSqlAdapter.OriginalTable.TableName)));
            }

            m_dataTableSqlAdapter.ExecuteNonQuery(scTriggers.ToString());

            return dt;
        }

        private void EnableTableTriggers(DataTable dt)
        {
            // enable triggers
            if (dt.Rows.Count <= 0)
            {
                return;
            }

            var scTriggers = new StringBuilder();

            foreach (DataRow row in dt.Rows)
            {
                scTriggers.AppendLine(string.Format("ENABLE TRIGGER [{0}] ON [{1}].[{2}];", EscapeIdentifier(row["name"].ToString()), EscapeIdentifier(m_dataTableSqlAdapter.SchemaName), EscapeIdentifier(m_dataTableSqlAdapter.OriginalTable.TableName)));
            }

            // Re-enables exactly the triggers listed by DisableTableTriggers, in one batch within
            // the open transaction.
            m_dataTableSqlAdapter.ExecuteNonQuery(scTriggers.ToString());
        }

        private IEnumerable<Constraint> RemoveConstraints()
        {
            // The constraints are copied to a list before Clear, and RestoreConstraints re-adds
            // that list.
            var constraints = m_dataTableSqlAdapter.OriginalTable.Constraints.Cast<Constraint>().ToList();

            m_dataTableSqlAdapter.OriginalTable.Constraints.Clear();

            foreach (DataRow row in m_dataTableSqlAdapter.OriginalTable.Rows)
            {
                // Delete only marks each row; the DELETE statements are issued later by the
                // adapter's Update.
                row.Delete();
            }

            return constraints;
        }

        private IEnumerable<ForeignKeyConstraintHelper> RemoveForeignKeyConstraints()
        {
            var selectedfkResults =
                    string.Format(new StreamReader(
                        Assembly.GetExecutingAssembly()
                            .GetManifestResourceStream("SelsaRen.SourceControl.StaticData.Scripts.FKResults.sql"))
                        .ReadToEnd(),  m_dataTableSqlAdapter.SchemaName, m_dataTableSqlAdapter.OriginalTable.TableName);
            var fkResults = m_dataTableSqlAdapter.GetTable(selectedfkResults);

            //Select all foreign key constraints referencing current table
            var selectRefIntegrity = @"SELECT 
				-- add these two columns:
				[Schema] = OBJECT_SCHEMA_NAME(pt.parent_object_id),
				[Table] = OBJECT_NAME(pt.parent_object_id),
				FK = OBJECT_NAME(pt.constraint_object_id),
				Referencing_col = pc.name, 
				Referenced_col = rc.name
				FROM sys.foreign_key_columns AS pt
				INNER JOIN sys.columns AS pc
				ON pt.parent_object_id = pc.[object_id]
				AND pt.parent_column_id = pc.column_id
				INNER JOIN sys.columns AS rc
				ON pt.referenced_column_id = rc.column_id
				AND pt.referenced_object_id = rc.[object_id]
				WHERE pt.referenced_object_id = OBJECT_ID('" + EscapeLiteral(m_dataTableSqlAdapter.SchemaName) + "."  + EscapeLiteral(m_dataTableSqlAdapter.OriginalTable.TableName) + @"');";

            var tableRefIntegrity = m_dataTableSqlAdapter.GetTable(selectRefIntegrity);
            var foreignKeyConstraintList = new List<ForeignKeyConstraintHelper>();
            var scriptFkResults = new StringBuilder();

            for (int i = 0; i < fkResults.Rows.Count; i++)
            {
                var fkConstr = new ForeignKeyConstraintHelper(fkResults.Rows[i]["ForeignKeyConstraintTableSchema"].ToString(),
                                                              fkResults.Rows[i]["ForeignKeyConstraintTableName"].ToString(),
                                                              fkResults.Rows[i]["ForeignKeyConstraintName"].ToString());

                foreignKeyConstraintList.Add(fkConstr);
                scriptFkResults.AppendLine("ALTER TABLE [" + EscapeIdentifier(fkConstr.Schema) + "].[" + EscapeIdentifier(fkConstr.TableName) + @"]
									NOCHECK CONSTRAINT [" + EscapeIdentifier(fkConstr.FkName) + "]");
            }

            for (int i = 0; i < tableRefIntegrity.Rows.Count; i++)
            {
                var fkConstraint = new ForeignKeyConstraintHelper(tableRefIntegrity.Rows[i]["Schema"].ToString(),
                                                                      tableRefIntegrity.Rows[i]["Table"].ToString(),
                                                                      tableRefIntegrity.Rows[i]["FK"].ToString());

                foreignKeyConstraintList.Add(fkConstraint);
                scriptFkResults.AppendLine(string.Format(@"ALTER TABLE [{0}].
						[{1}] NOCHECK CONSTRAINT [{2}]", EscapeIdentifier(fkConstraint.Schema),
                                                                                               EscapeIdentifier(fkConstraint.TableName),
                                                                                               EscapeIdentifier(fkConstraint.FkName)));
            }

            if (tableRefIntegrity.Rows.Count <= 0)
            {
                return foreignKeyConstraintList;
            }

            m_dataTableSqlAdapter.ExecuteNonQuery(scriptFkResults.ToString());

            return foreignKeyConstraintList;
        }

        private void RestoreConstraints(IEnumerable<Constraint> constraints)
        {
            foreach (var c in constraints)
            {
                m_dataTableSqlAdapter.OriginalTable.Constraints.Add(c);
            }
        }

        private void RestoreForeignKeyConstraints(IEnumerable<ForeignKeyConstraintHelper> dt)
        {
            var dataTables = dt as IList<ForeignKeyConstraintHelper> ?? dt.ToList();

            if (!dataTables.Any())
            {
                return;
            }

            StringBuilder failedConstraints = new StringBuilder();

            foreach (ForeignKeyConstraintHelper t in dataTables)
            {
                //recreating constraint relations
                failedConstraints.AppendLine("ALTER TABLE [" + EscapeIdentifier(t.Schema) + "].[" + EscapeIdentifier(t.TableName) + "] WITH CHECK CHECK CONSTRAINT [" + EscapeIdentifier(t.FkName) + "]");
            }

            m_dataTableSqlAdapter.ExecuteNonQuery(failedConstraints.ToString());
        }

        private void LoadRowsFromRepoScript(IStaticObjectInfo staticObjectInfo, IXmlOperations serialization, ISetProgress progressBar, DataTable dtPrimary)
        {
            try
            {
                // Reads the .xml that DecompressStaticDataFile wrote; each entry maps a column
                // name to a pair of stored value and column type.
                var rowsFromXml = serialization.Deserialize();

                // Only the first row's column count is compared with the live table; an empty file
                // skips the check and leaves dtPrimary with no columns or rows.
                if (rowsFromXml.Count > 0 && m_dataTableSqlAdapter.OriginalTable.Columns.Count != rowsFromXml[0].Keys.Count)
                {
                    throw new StaticDataException("Apply DDL changes from the appropriate changeset before applying the static data");
                }

                var columnsAdded = new List<DataColumn>();

                var stepName = "Loading rows from Source Control script...";
                StartStepProgress(progressBar, rowsFromXml.Count, stepName);

                Logging?.Invoke("Loading rows from Source Control script", null);

                foreach (var dataRow in rowsFromXml)
                {
                    //Creates new row
                    var t = dtPrimary.NewRow();

                    //Goes through all columns by passing new row as a parameter
                    foreach (var row in dataRow)
                    {
                        // Columns are created lazily from the row keys and stored types; the
                        // indexer yields null for a missing column, so Contains is false and the
                        // column is added.
                        if (!columnsAdded.Contains(dtPrimary.Columns[row.Key]))
                        {
                            var dc = dtPrimary.Columns.Add(row.Key, (Type)row.Value[1]);
                            columnsAdded.Add(dc);
                        }

                        // The text 'NULL' in any letter case becomes DBNull.
                        if (row.Value[0].ToString().Equals("NULL", StringComparison.InvariantCultureIgnoreCase))
                        {
                            t[row.Key] = DBNull.Value;
                        }
                        else
                        {
                            try
                            {
                                // hierarchyid values were stored as text, so parsing restores
                                // them; values that fail to parse keep their stored object.
                                t[row.Key] = SqlHierarchyId.Parse(row.Value[0].ToString());
                            }
                            catch(HierarchyIdException)
                            {
                               t[row.Key] = row.Value[0];
                            }
                        }
                    }

                    progressBar?.IncrementSubStep();

                    dtPrimary.Rows.Add(t);
                }

                Logging?.Invoke("Done loading rows", null);
            }
            catch (StaticDataException)
            {
                // Configuration errors and the progress-step InvalidOperationException are
                // rethrown without logging; any other failure is logged first.
                throw;
            }
            catch (InvalidOperationException)
            {
                throw;
            }
            catch (Exception ex)
            {
                Logging?.Invoke("Loading rows failed. ", ex);
                throw;
            }
            finally
            {
                // Deletes the decompressed .xml whether loading succeeded or not, leaving only the
                // compressed file.
                serialization.FileOperations.DeleteFile(staticObjectInfo.RepoPath + "\\" + staticObjectInfo.XmlPath);
            }
        }

        /// <summary>
        /// Sets progress step with needed properties
        /// </summary>
        /// <param name="progressBar">Progress bar</param>
        /// <param name="count">Total steps count</param>
        /// <param name="stepName">Name of progress step</param>
        private void StartStepProgress(ISetProgress progressBar, int count, string stepName)
        {
            // Without a progress bar nothing is reported and InitializeProgressStep is not
            // required.
            if (progressBar == null)
            {
                return;
            }

            if (m_initProgressStep == null)
            {
                throw new InvalidOperationException("Initialize progress step by calling instance InitializeProgressStep method");
            }

            // Each phase restarts the bar with the shared outer title and its own count, then sets
            // the phase name.
            progressBar.StartStepProgress(m_initProgressStep.StepName, count, false);
            progressBar.SetStepProgress(stepName);
        }
    }
}

/*
 * Builds the script that brings a destination table in line with its source by altering it in
 * place, and flags the table's triggers for re-creation when the table is dropped or recreated.
 * SyncLightCase gathers statements in three in-memory streams: one for statements that run before
 * (drops, column changes, history-table rename) and one for statements that run after (creates,
 * data update, table settings). Foreign key drops and creates go into the two ScriptActionsList
 * arguments the caller passes in. Drops follow a fixed order ahead of the primary key and column
 * changes, and creates follow in mostly mirrored order. The streams are read back into the out
 * strings at the end.
 */
namespace SelsaRen.Diff.Engine.Db.CatalogObjects
{
	using SelsaRen.Common.Scripting;
	using Engine;
	using Engine.Db;
	using Helper;
	using Microsoft.Data.SqlClient;
	using Newtonsoft.Json;
	using System;
	using System.Collections.Generic;
	using System.Globalization;
	using System.IO;
	using Properties;

	/// <summary>
	/// Represents a table on catalog
	/// </summary>
	public sealed partial class CatalogTable : CatalogObject
	{
		#region Delegates

		/// <summary>
		/// Represents a central logic with which the framework
		/// additionally extends the basic column mapping algorithm
		/// </summary>
		public delegate bool DelegateAdditionalColumnsMapping(SqlColumn sqlColumn1, SqlColumn sqlColumn2);

		/// <summary>
		/// Represents a central logic with which the frameworks
		/// supports additional diff checks, when comparing tables
		/// </summary>
		internal delegate bool DelegateAdditionalDiffCheck(SqlSubObject obj);

		/// <summary>
		/// Represents the additional logic, that user can use for mapping a column mapping, conversion
		/// </summary>
		public delegate void DelegateAdditionalTableProcessing(CatalogTable table, CoreProject coreProject);

		#endregion

		#region Methods
		/// <summary>
		/// Synchronizes difference between the tables
		/// </summary>
		/// <param name="before">Script that executes before</param>
		/// <param name="after">Script that executes after</param>
		/// <param name="fkPart">Script containing FK synchronization</param>
		private void SyncLightCase(out string before, out string after, out string fkPart, ScriptActionsList dropFK, ScriptActionsList createFK)
		{

			// Every out value starts empty; fkPart is appended to at the end, so it needs a value
			// first.
			before = "";
			after = "";
			fkPart = "";
			using (MemoryStream ms = new MemoryStream())
			using (MemoryStream msA = new MemoryStream())
			using (MemoryStream msF = new MemoryStream())
			using (StreamWriter swB = new StreamWriter(ms))
			using (StreamWriter swA = new StreamWriter(msA))
			using (StreamWriter swF = new StreamWriter(msF))
			{

				// Permissions are scripted only when the options do not ignore them and
				// DiffPermissions is set; the call can write to both the before and after writers.
				if (!CurrentProject.Options.IgnorePermissions && DiffPermissions)
				{
					SynchronizePermissions(swB, swA);
				}

				swB.Flush();
				swA.Flush();

				// A reusable buffer: it first collects check constraint drops for the before
				// script, then is cleared and reused for check constraint creates in the after
				// script.
				ScriptActionsList dropIdxList = new ScriptActionsList();

				string tempValue;
				// When this returns true it has already handled the table and written to the after
				// script and the FK lists, so only extended properties are dropped and created and
				// the rest of the sequence is skipped.
				if (SyncFileTableLightCase(swA, dropFK, createFK))
				{
					DropTablesMember(null, CurrentProject.Options.IgnoreExtendedProperties, MatchedExProperties, dropFK);
					CreateTablesMember(CheckExtendedProperty, CurrentProject.Options.IgnoreExtendedProperties, MatchedExProperties, createFK);
				}
				else
				{
					var isHistoryTable = false;
					ScriptReferences(dropFK, createFK);
					// These as-casts give null for tables of an older type, which skips the
					// version-specific blocks below.
					var tableSource = TableSource as Sql2016Table;
					var tableDestination = TableDestination as Sql2016Table;
					var tableDestination2008 = TableDestination as Sql2008Table;

					if (tableSource != null && tableDestination != null)
					{
						// If either side is a history table, the regular index drop and create
						// steps are skipped.
						isHistoryTable = tableDestination.IsHistoryTable || tableSource.IsHistoryTable;
					}

					// System Versioning related
					if (tableSource != null && tableDestination != null
						&& tableSource.Formater.Options.ScriptCompatibility >= CompatibilityMode.Sql130
						&& Diff.Get(DiffCode.SystemVersioning))
					{
						// A destination that is versioned while the source is not has versioning
						// disabled in the after script; when both sides have history tables, it is
						// disabled in the before script, ahead of the history-table rename written
						// later to the same writer.
						if (tableDestination.IsSystemVersioned && !tableSource.IsSystemVersioned)
						{
							DisableHistory(swA, tableDestination2008);
						}
						else if (tableSource.HistoryTable != null
							&& tableDestination.HistoryTable != null)
						{
							DisableHistory(swB, tableDestination2008);
						}

						// The summary is added whenever the SystemVersioning difference is
						// flagged, even if neither branch wrote anything.
						CurrentProject.Summaries.Add(
							string.Format(
								CultureInfo.InvariantCulture,
								GuiStrings.SummarySetSystemVersioningFor,
								tableSource.QualifiedName),
							ScriptActionType.Change,
							tableSource);
					}

					// This call still uses the caller's extended property option, before that
					// option is forced on just below.
					DropTablesMember(null, CurrentProject.Options.IgnoreExtendedProperties, MatchedExProperties, dropFK);
					//drop extended properties
					bool tmpExProperties = CurrentProject.Options.IgnoreExtendedProperties;
					// While this is true, the member drops and creates below leave extended
					// properties alone; the saved value is restored before extended properties are
					// created.
					CurrentProject.Options.IgnoreExtendedProperties = true;
					DropTablesMember(checkIndexedConstraint, CurrentProject.Options.IgnoreIndexes,
						MatchedXmlIndexes, swB);
					DropTablesMember(checkReference, CurrentProject.Options.IgnoreForeignKeys,
							MatchedForeignKeys, dropFK);
					DropTablesMember(checkColumnConstraint, CurrentProject.Options.IgnoreChecks,
						MatchedChecks, dropIdxList);
					// Check constraint drops are written as one block, after the foreign key drops
					// have been queued.
					dropIdxList.Script(swB);
					DropTablesMember(checkColumnConstraint, CurrentProject.Options.IgnoreDefaults,
						MatchedDefaults, swB);

					if (!isHistoryTable)
					{
						DropTablesMember(checkIndexedConstraint, CurrentProject.Options.IgnoreIndexes,
							MatchedIndexes, swB);
					}

					DropTablesMember(checkBoundObject, CurrentProject.Options.IgnoreBoundDefaults,
						MatchedBoundDefaults, swB);
					DropTablesMember(checkBoundObject, CurrentProject.Options.IgnoreBoundRules, MatchedBoundRules, swB);
					DropTablesMember(checkIndexedConstraint, CurrentProject.Options.IgnoreStatistics,
						MatchedStatistics, swB);
					DropTablesMember(checkIndexedConstraint, CurrentProject.Options.IgnoreUniques,
						MatchedUniques, swB);

					if (tableDestination2008 != null
						&& tableDestination2008.Formater.Options.ScriptCompatibility >= CompatibilityMode.Sql105
						&& tableDestination2008.ChangeTrackingEnabled
						&& !CurrentProject.Options.IgnoreChangeTracking)
					{
						// Change tracking is turned off before the primary key is dropped; it is
						// turned back on further down.
						DisableChangeTracking(swB, tableDestination2008);
					}

					// The result decides whether a partition rebuild is considered before the key
					// is recreated.
					bool primaryKeyDropped = DropPrimaryKey(swB);

					// Columns change only after dependent constraints, indexes and the primary key
					// have been dropped.
					ScriptSyncColumns(swB, swA);

					swA.Write(CurrentProject.UpdateTableData(TableSource, false));

					var sqlTable = TableSource as Sql2005Table;
					sqlTable?.AlterAuthorization(TableDestination, swA);

					// Data compression related
					bool skipCreatingPrimaryKey = true;
					bool rebuildPartitions = false;

					Sql2008Table tableSource2008 = TableSource as Sql2008Table;
					if (tableSource2008 != null
						&& tableSource2008.Formater.Options.ScriptCompatibility >= CompatibilityMode.Sql105)
					{
						// Written only when the difference is flagged and the source value is
						// non-empty, e.g. ALTER TABLE [dbo].[T] SET (LOCK_ESCALATION = TABLE)
						// followed by the delimiter.
						if (Diff.Get(DiffCode.LockEscalation))
						{
							if (!string.IsNullOrEmpty(tableSource2008.LockEscalation))
							{
								swA.Write("ALTER TABLE {0} SET (LOCK_ESCALATION = {1})",
								tableSource2008.QualifiedName, tableSource2008.LockEscalation);
								swA.Write(tableSource2008.Formater.Delimiter);
							}
						}

						if (tableSource2008.PrimaryKey != null
							&& tableSource2008.PrimaryKey.IsClustered)
						{
							Sql2008PrimaryKey pk = tableSource2008.PrimaryKey as Sql2008PrimaryKey;
							if (pk != null && pk.PartitionColumn != null)
							{
								foreach (Sql2008Partition partition in pk.PhysicalPartitions)
								{
									if (!string.Equals(
											partition.DataCompression,
											"none",
											StringComparison.OrdinalIgnoreCase))
									{
										skipCreatingPrimaryKey = false;
										break;
									}
								}
							}
						}
					}

					if (tableDestination2008 != null && tableSource2008 != null
						&& tableSource2008.Formater.Options.ScriptCompatibility >= CompatibilityMode.Sql105)
					{
						// A rebuild is needed only when the primary key was actually dropped and
						// the destination's partitioned key had a compressed partition.
						if (primaryKeyDropped && tableDestination2008.PrimaryKey != null)
						{
							Sql2008PrimaryKey primaryKeyDestination = tableDestination2008.PrimaryKey as Sql2008PrimaryKey;
							if (primaryKeyDestination != null && primaryKeyDestination.PartitionColumn != null)
							{
								foreach (Sql2008Partition partition in primaryKeyDestination.PhysicalPartitions)
								{
									if (!string.Equals(
											partition.DataCompression,
											"none",
											StringComparison.OrdinalIgnoreCase))
									{
										rebuildPartitions = true;
										break;
									}
								}
							}
						}
					}

					// Example: the destination key had a PAGE-compressed partition and every
					// source partition is "none", so both flags are true and the table is rebuilt
					// without compression before the key is recreated; one compressed source
					// partition makes skipCreatingPrimaryKey false and no rebuild is written.
					if (rebuildPartitions && skipCreatingPrimaryKey && tableDestination2008 != null)
					{
						string statementText = string.Format(
							CultureInfo.InvariantCulture,
							GuiStrings.SummaryRebuildPartitionsFor,
							tableDestination2008.QualifiedName);

						var comment = tableDestination2008.Formater.GetComment(statementText);
						var print = tableDestination2008.Formater.GetPrint(statementText);

						// Comment and print are joined, trailing CR/LF is trimmed, and the line
						// ends with Go when a print exists, otherwise with Cr.
						if (!string.IsNullOrEmpty(comment)
							|| !string.IsNullOrEmpty(print))
						{
							var printAndComment =
								string.Format(
									CultureInfo.InvariantCulture,
									"{0}{1}",
									comment,
									print);

							swA.Write(
								string.Format(
									CultureInfo.InvariantCulture,
									"{0}{1}",
									printAndComment.TrimEnd("\r\n".ToCharArray()),
									string.IsNullOrEmpty(print)
										? tableDestination2008.Formater.Cr
										: tableDestination2008.Formater.Go));
						}

						// The delimiter comes from the source formatter, although the statement
						// names the destination table.
						swA.Write(
							"ALTER TABLE {0} REBUILD PARTITION = ALL WITH (DATA_COMPRESSION = NONE){1}",
							tableDestination2008.QualifiedName,
							tableSource2008.Formater.Delimiter);
						CurrentProject.Summaries.Add(
							statementText,
							ScriptActionType.Change,
							tableDestination2008);
					}

					// The key is recreated only after any rebuild, so the rebuild applies to the
					// table without its key.
					CreatePrimaryKey(swA);

					if (tableDestination2008 != null
						&& tableSource2008 != null
						&& tableSource2008.Formater.Options.ScriptCompatibility >= CompatibilityMode.Sql105)
					{
						// With the difference flagged, tracking follows the source; without it,
						// the else branch still re-enables tracking on a source that has it, which
						// covers tracking turned off before the key drop.
						if (Diff.Get(DiffCode.ChangeTracking) && !CurrentProject.Options.IgnoreChangeTracking)
						{
							if (!tableSource2008.ChangeTrackingEnabled)
							{
								DisableChangeTracking(swA, tableDestination2008);
							}
							else
							{
								EnableChangeTracking(swA, tableSource2008, tableDestination2008);
								CurrentProject.Warnings.Add(
									Engine.Comments.WarningType.ChangeTrackingIsNotEnabled,
									tableDestination2008.QualifiedName,
									tableDestination2008);
							}
						}
						else if (!CurrentProject.Options.IgnoreChangeTracking
							 && tableSource2008.ChangeTrackingEnabled)
						{
							EnableChangeTracking(swA, tableSource2008, tableDestination2008);
							CurrentProject.Warnings.Add(
								Engine.Comments.WarningType.ChangeTrackingIsNotEnabled,
								tableDestination2008.QualifiedName,
								tableDestination2008);
						}
					}

					// System Versioning related
					if (tableSource != null && tableDestination != null
						&& tableSource.Formater.Options.ScriptCompatibility >= CompatibilityMode.Sql130
						&& Diff.Get(DiffCode.SystemVersioning))
					{
						// Skips only the case where the destination is versioned and the source is
						// not.
						if (!tableDestination.IsSystemVersioned || tableSource.IsSystemVersioned)
						{
							if (tableSource.HistoryTable != null
								&& tableDestination.HistoryTable != null)
							{
								// The destination history table takes the source history table's
								// name; the text ends with a literal GO separator.
								swB.Write(
									"EXEC sp_rename @objname = N{0}, @newname = N{1}, @objtype = 'OBJECT'{2}",
									SqlHelper.SqlQuoted(tableDestination.HistoryTable.QualifiedName),
									SqlHelper.SqlQuoted(tableSource.HistoryTable.Name),
									"\r\nGO\r\n\r\n");
							}
						}
					}

					CreateTablesMember(checkIndexedConstraint, CurrentProject.Options.IgnoreUniques,
						MatchedUniques, swA);
					CreateTablesMember(checkReference, CurrentProject.Options.IgnoreForeignKeys,
							MatchedForeignKeys, createFK);
					dropIdxList.List.Clear();
					CreateTablesMember(checkColumnConstraint, CurrentProject.Options.IgnoreChecks,
						MatchedChecks, dropIdxList);
					dropIdxList.Script(swA);
					// Defaults are created with checkDefaultConstraint, while their drop used
					// checkColumnConstraint.
					CreateTablesMember(checkDefaultConstraint, CurrentProject.Options.IgnoreDefaults,
						MatchedDefaults, swA);

					if (!isHistoryTable)
					{
						CreateTablesMember(checkIndexedConstraint, CurrentProject.Options.IgnoreIndexes,
							MatchedIndexes, swA);
					}

					CreateTablesMember(checkBoundObject, CurrentProject.Options.IgnoreBoundDefaults,
						MatchedBoundDefaults, swA);
					CreateTablesMember(checkBoundObject, CurrentProject.Options.IgnoreBoundRules,
						MatchedBoundRules, swA);
					// XML indexes are created after regular ones and, unlike them, regardless of
					// isHistoryTable.
					CreateTablesMember(checkIndexedConstraint, CurrentProject.Options.IgnoreIndexes,
						MatchedXmlIndexes, swA);
					CreateTablesMember(checkIndexedConstraint, CurrentProject.Options.IgnoreStatistics,
						MatchedStatistics, swA);
					CurrentProject.Options.IgnoreExtendedProperties = tmpExProperties;
					CreateTablesMember(CheckExtendedProperty, CurrentProject.Options.IgnoreExtendedProperties,
						MatchedExProperties, createFK);
				}

				// Each writer is flushed before its stream is rewound and read, otherwise buffered
				// text would be missing from the result.
				swB.Flush();

				ms.Seek(0, SeekOrigin.Begin);
				ScriptFormatProvider.MemoryStreamToString(ms, out before);
				swB.Close();
				swA.Flush();

				msA.Seek(0, SeekOrigin.Begin);
				ScriptFormatProvider.MemoryStreamToString(msA, out after);
				swA.Close();
				swF.Flush();

				msF.Seek(0, SeekOrigin.Begin);
				ScriptFormatProvider.MemoryStreamToString(msF, out tempValue);
				swF.Close();

				// The third stream's contents are appended to fkPart.
				fkPart += tempValue;
			}
		}

		/// <summary>
		/// Updates actions for triggers defined along with the table
		/// </summary>
		private void UpdateTriggerObjectsActionForDropTable()
		{
			// Runs only for a table that exists only in the destination. Each trigger is looked up
			// by a key built from the trigger class, owner and name, and entries that are missing
			// or not CatalogObject are skipped.
			if (InDestinationOnly)
			{
				foreach (SqlTrigger trigger in TableDestination.Triggers)
				{
					CatalogObject co =
						CurrentProject.Catalog.Objects[
							MatchedObjectsCollection.BuildCollectionKey(SqlObjClass.Trigger, trigger.Owner, trigger.Name)]
							as CatalogObject;
					// Compared is tested first because Different throws when the object has not
					// been compared.
					if (co != null && co.Compared && co.InBoth && co.Different)
					{
						// Forcing both actions makes the script drop and create the trigger rather
						// than alter it.
						co.EnforceCreate = true;
						co.EnforceDrop = true;
					}
				}
			}
		}

		/// <summary>
		/// Updates actions for triggers defined along with the table
		/// </summary>
		private void UpdateTriggerObjectsActionForRecreateTable()
		{
			// The same trigger update, applied when the table exists on both sides and is being
			// recreated.
			if (InBoth)
			{
				foreach (SqlTrigger trigger in TableDestination.Triggers)
				{
					CatalogObject co =
						CurrentProject.Catalog.Objects[MatchedObjectsCollection.BuildCollectionKey(
							SqlObjClass.Trigger, trigger.Owner, trigger.Name)] as CatalogObject;
					if (co != null && co.Compared && co.InBoth && co.Different)
					{
						co.EnforceCreate = true;
						co.EnforceDrop = true;
					}
				}
			}
		}
		#endregion
	}
}

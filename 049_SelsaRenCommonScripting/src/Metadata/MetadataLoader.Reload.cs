/*
 * Copies SQL Server catalog metadata from the DbDataReader result sets that m_metadataSource
 * supplies into the objects held by m_scripting. Most Reload methods first check FormatProvider
 * options, then start progress and walk the reader rows, calling CheckCancel and IncrementProgress
 * for each row. Each row is matched to a loaded object by id, or used to build a new object, and
 * its properties are set from fixed ordinals. Errors are traced and rethrown, and the reader is
 * closed in finally. AddObject and ReloadObjectScript refresh a single object: they override
 * loading options and the light-loading flag, clear collections through ClearSubObjects, rerun the
 * list metadata pass and load the script, then restore the shared state (m_addObjects,
 * m_createSqlObjectHandler, m_reloadObjectListOptions) in finally.
 */
using SelsaRen.Common.Logging;
using SelsaRen.Common.Scripting.Properties;
using System;
using System.Data.Common;
using System.Globalization;
namespace SelsaRen.Common.Scripting.Metadata
{
	/// <summary>
	/// Provides methods for reloading/retrieving objects metadata from the database for different versions of SQL Server.
	/// </summary>
	public partial class MetadataLoader
	{
		#region Fulltext Indexes
		/// <summary>
		/// Reloads the fulltext indexes 2012.
		/// </summary>
		internal void ReloadFulltextIndexes2012()
		{
			// && binds tighter than ||, so this returns when neither tables nor views are to be
			// loaded, or whenever light loading without script is on, whatever the other two
			// options say.
			if(!FormatProvider.Options.LoadTables && !FormatProvider.Options.LoadViews || FormatProvider.Options.LightLoadingWithoutScript)
			{
				return;
			}

			InitProgress(Resources.RELOADFULLTEXTINDEXES, 1, 20, true);
			DbDataReader Reader = null;

			// First pass, one row per fulltext index: each row builds a Sql2012FulltextIndex and
			// attaches it to the object whose id is in column 0; rows whose object is not loaded,
			// or does not implement both IIndexedObject and IFulltextIndexedObject, are skipped.
			try
			{
				Reader = m_metadataSource.FullTextIndexes;

				while(Reader.Read())
				{
					CheckCancel();
					IncrementProgress(string.Empty);

					int TableId = (int)Reader[0];
					SqlObject TableObject = m_scripting.GetTopObjectById(TableId);
					IIndexedObject IndexedObject = TableObject as IIndexedObject;
					IFulltextIndexedObject FulltextObject = TableObject as IFulltextIndexedObject;

					if(TableObject != null && IndexedObject != null && FulltextObject != null)
					{
						Sql2012FulltextIndex FullsockIndex = new Sql2012FulltextIndex();
						// The index is reached through its parent's FulltextIndex property, and
						// its own Id and Name are left at 0 and empty.
						FullsockIndex.Id = 0;
						FullsockIndex.Name = string.Empty;
						FullsockIndex.Formater = FormatProvider;
						FullsockIndex.Parent = TableObject;

						int CatalogId = (int)Reader[2];
						FullsockIndex.FulltextCatalog = m_scripting.GetObject(SqlObjClass.FulltextCatalog, CatalogId) as Sql2008FulltextCatalog;
						FullsockIndex.FulltextCatalogId = CatalogId;

						// When the catalog is not among the loaded objects, the name from column 9
						// is kept so the index can still refer to it; the same fallback is used
						// below for the file group (column 10), stop list (column 11) and search
						// property list (column 12).
						if(FullsockIndex.FulltextCatalog == null)
						{
							FullsockIndex.FulltextCatalogName = Reader[9] as string;
						}

						FullsockIndex.IsEnabled = (bool)Reader[3];
						FullsockIndex.ChangeTrackingState = Reader[4] as string;
						FullsockIndex.CrawlType = Reader[5] as string;
						// Column 1 holds the id of the key index, resolved among the parent's
						// indexed members; a member that is not an ISql2008IndexedConstraint
						// yields null through the as cast.
						FullsockIndex.UniqueIndex = IndexedObject.GetIndexedMemberById((int)Reader[1]) as ISql2008IndexedConstraint;
						FullsockIndex.FileGroupId = (int)Reader[6];
						FullsockIndex.FileGroup = m_scripting.GetFileGroupById(FullsockIndex.FileGroupId);

						if(FullsockIndex.FileGroup == null)
						{
							FullsockIndex.FileGroupName = Reader[10] as string;
						}

						FullsockIndex.StopListId = (int)Reader[7];
						FullsockIndex.StopList = m_scripting.GetObject(SqlObjClass.FulltextStopList, FullsockIndex.StopListId) as Sql2008FullTextStopList;

						if(FullsockIndex.StopList == null)
						{
							FullsockIndex.StopListName = Reader[11] as string;
						}

						FullsockIndex.SearchPropertyListId = (int)Reader[8];
						FullsockIndex.SearchPropertyList = m_scripting.GetObject(SqlObjClass.SearchPropertyList, FullsockIndex.SearchPropertyListId) as Sql2012SearchPropertyList;

						if(FullsockIndex.SearchPropertyList == null)
						{
							FullsockIndex.SearchPropertyListName = Reader[12] as string;
						}

						// Assigning replaces any fulltext index the object already had, so a later
						// row for the same object wins.
						FulltextObject.FulltextIndex = FullsockIndex;
					}
				}
			}
			catch(Exception e)
			{
				// The tag names the method and pass, and throw; rethrows the original exception
				// with its stack trace; each reader loop in this file follows this pattern.
				Logger.Trace("ReloadFulltextIndexes2012");
				Logger.Trace(e.Message);
				Logger.Trace(e.StackTrace);
				throw;
			}
			finally
			{
				if(Reader != null)
				{
					Reader.Close();
				}
			}

			// Second pass, one row per indexed column: it must run after the first, because a
			// column is added only when the object's FulltextIndex is already set, and rows for
			// objects without one are dropped.
			try
			{
				Reader = m_metadataSource.FullTextIndexesColumns;

				while(Reader.Read())
				{
					CheckCancel();
					IncrementProgress(string.Empty);
					int ObjectId = (int)Reader[0];
					SqlObject Object = m_scripting.GetTopObjectById(ObjectId);

					if(Object != null && Object is IFulltextIndexedObject && Object is ITabledObject)
					{
						ITabledObject TabledObject = Object as ITabledObject;
						IFulltextIndexedObject FTObject = Object as IFulltextIndexedObject;

						if(FTObject.FulltextIndex != null)
						{
							Sql2012FulltextIndexColumn C = new Sql2012FulltextIndexColumn();
							C.ColumnId = (int)Reader[1];
							C.KeyNo = C.ColumnId;

							SqlColumn column = TabledObject.GetColumnById(C.ColumnId);
							// A row whose column id is not among the object's columns is skipped
							// entirely; if the type column id from column 2 cannot be resolved,
							// TypeColumnName stays unset while the rest is still filled in.
							if(column != null)
							{
								C.Name = column.Name;

								C.TypeColumnId = (int)Reader[2];
								column = TabledObject.GetColumnById(C.TypeColumnId);

								if(column != null)
								{
									C.TypeColumnName = column.Name;
								}

								C.LanguageId = (int)Reader[3];
								C.StatisticalSemantics = (bool)Reader[4];
								C.Formater = FormatProvider;

								FTObject.FulltextIndex.AddColumn(C);
							}
						}
					}
				}
			}
			catch(Exception e)
			{
				Logger.Trace("ReloadFulltextIndexes2012 2");
				Logger.Trace(e.Message);
				Logger.Trace(e.StackTrace);
				throw;
			}
			finally
			{
				if(Reader != null)
				{
					Reader.Close();
				}
			}
		}
		#endregion Fulltext Indexes

		#region Tables Metadata

		#region Table
		/// <summary>
		/// Reloads the tables metadata.
		/// </summary>
		internal void ReloadTablesMetadata2012_2014_2016()
		{
			if(!FormatProvider.Options.LoadTables)
			{
				return;
			}

			InitProgress(Resources.RELOADTABLESMETADATA, 1, 20, true);
			DbDataReader Reader = null;

			try
			{
				// Rows update tables already present in m_scripting; the ordinals are fixed
				// positions in the Tables result set, and from 28 onward their meaning depends on
				// the server flags.
				Reader = m_metadataSource.Tables;
				while(Reader.Read())
				{
					CheckCancel();
					IncrementProgress(string.Empty);
					int ObjectId = (int)Reader[0];

					// The pattern match both filters and casts: only Sql2012Table instances are
					// updated, and the version blocks below cast the same object further to
					// Sql2014Table, Sql2016Table or Sql2017Table.
					if(m_scripting.GetTopObjectById(ObjectId) is Sql2012Table Table)
					{
						Table.IsAnsiPaddingOn = ((int)Reader[12] == 1);
						Table.IdentIncr = (decimal)Reader[4];
						Table.IdentSeed = (decimal)Reader[3];
						int FileGroupId = (int)Reader[1];
						Table.FileGroupId = FileGroupId;
						Table.FileGroup = m_scripting.GetFileGroupById(FileGroupId);
						// The id from column 1 is used both as a file group id and as a partition
						// scheme id; the as cast leaves PartitionScheme null when the object found
						// is not a Sql2005PartitionScheme.
						Table.PartitionScheme = m_scripting.GetObject(SqlObjClass.PartitionScheme, FileGroupId) as Sql2005PartitionScheme;
						Table.FileGroupImageId = (int)Reader[2];
						Table.FileGroupImage = m_scripting.GetFileGroupById(Table.FileGroupImageId);
						Table.FileStreamGroup = m_scripting.GetFileGroupById((int)Reader[5]);
						Table.FileGroupName = Reader[19] as string;
						Table.FileGroupIsDefault = (bool)Reader[20];
						// Column 21 decides how the name in column 19 is read: when true it is
						// also the partition scheme name and the image file group name is empty;
						// when false the scheme name is empty and the image name comes from column
						// 22. E.g. true with column 19 "PS1" gives PartitionSchemaName "PS1" and
						// FileGroupImageName "".
						bool PartitionSchemaWithoutFilegroups = (bool)Reader[21];
						Table.PartitionSchemaName = PartitionSchemaWithoutFilegroups ? Table.FileGroupName : string.Empty;
						Table.FileGroupImageName = !PartitionSchemaWithoutFilegroups ? Reader[22] as string : string.Empty;
						Table.FileStreamGroupName = Reader[23] as string;
						Table.RowCount = 0;
						Table.LockOnBulkLoad = (bool)Reader[6];
						Table.IsReplicated = (bool)Reader[7];
						Table.HasReplicationFilter = (bool)Reader[8];
						Table.IsMergePublished = (bool)Reader[9];
						Table.IsSyncTranSubscribed = (bool)Reader[10];
						Table.TextInRowLimit = (int)Reader[11];
						Table.LargeValueTypesOutOfRow = (bool)Reader[13];
						Table.RowCount = (long)(Reader[14]);

						// Lock escalation is left untouched when the format options say to ignore
						// it.
						if(!Table.Formater.Options.IgnoreLockEscalation)
						{
							Table.LockEscalation = Reader[15] as string;
						}

						Table.ChangeTrackingEnabled = (bool)Reader[16];
						Table.TrackColumnsUpdatedEnabled = (bool)Reader[17];
						Table.IsCDCEnabled = (bool)Reader[18];

						if(Reader[24] != null)
						{
							Table.IsFileTable = (bool)Reader[24];
						}
						else
						{
							Table.IsFileTable = false;
						}

						// Directory, collation and enabled flag (columns 25 to 27) are read only
						// for FileTables; other tables keep the values they already had.
						if(Table.IsFileTable)
						{
							if(Reader[25] != null)
							{
								Table.FiletableDirectory = (string)Reader[25];
							}
							else
							{
								Table.FiletableDirectory = null;
							}

							if(Reader[26] != null)
							{
								Table.FiletableCollation = (string)Reader[26];
							}
							else
							{
								Table.FiletableCollation = null;
							}

							if(Reader[27] != null)
							{
								Table.IsFiletableEnabled = (bool)Reader[27];
							}
							else
							{
								Table.IsFiletableEnabled = false;
							}
						}

						// For 2014-compatible servers columns 28 and 29 are the memory-optimized
						// flag and durability, while the Azure V12 block below reads node and edge
						// flags from the same ordinals.
						if(IsSql2014Compatible)
						{
							Sql2014Table sql2014Table = Table as Sql2014Table;
							((Sql2014Table)Table).IsMemoryOptimized = Reader[28] != null ? (bool)Reader[28] : false;
							sql2014Table.Durability = Reader[29] as string;
						}

						if(IsSql2016Compatible)
						{
							Sql2016Table sql2016Table = Table as Sql2016Table;
							// The external flag arrives either as bool or as int; a nonzero int
							// counts as true, and a null or any other type leaves IsExternal
							// unchanged.
							var isExternalValue = Reader[36];
							if(isExternalValue != null)
							{
								if(isExternalValue is bool b)
								{
									sql2016Table.IsExternal = b;
								}
								else if(isExternalValue is int i)
								{
									sql2016Table.IsExternal = (i == 0) ? false : true;
								}
							}

							// External table settings in columns 37 to 46 are read only for
							// external tables; the data source and file format are resolved by id,
							// and their names are copied only when the lookup returns an object.
							if(sql2016Table.IsExternal)
							{
								sql2016Table.DataSourceId = (int)Reader[37];
								sql2016Table.DataSource = m_scripting.GetExternalDataSourceById(sql2016Table.DataSourceId);

								if(sql2016Table.DataSource != null)
								{
									sql2016Table.DataSourceName = sql2016Table.DataSource.Name;
								}

								sql2016Table.FileFormatId = (int)Reader[38];
								sql2016Table.FileFormat = m_scripting.GetExternalFileFormatById(sql2016Table.FileFormatId);

								if(sql2016Table.FileFormat != null)
								{
									sql2016Table.FileFormatName = sql2016Table.FileFormat.Name;
								}

								sql2016Table.Location = Reader[39] != null ? (string)Reader[39] : null;
								sql2016Table.RejectType = Reader[40] != null ? (string)Reader[40] : null;
								sql2016Table.RejectValue = Reader[41] != null ? (string)Reader[41] : null;
								sql2016Table.RejectSampleValue = Reader[42] != null ? (string)Reader[42] : null;
								sql2016Table.DistributionType = Reader[43] != null ? (string)Reader[43] : null;
								sql2016Table.ShardingColumnId = Reader[44] != null ? (int)Reader[44] : 0;
								sql2016Table.RemoteSchemaName = Reader[45] != null ? (string)Reader[45] : null;
								sql2016Table.RemoteObjectName = Reader[46] != null ? (string)Reader[46] : null;
							}

							// Temporal type text is taken only when column 31 is not DBNull; the
							// history table id in column 32 is matched by a linear scan of
							// m_scripting.Tables, and when no table has that id, HistoryTable and
							// HistoryTableId keep their previous values.
							sql2016Table.TemporalTypeDesc = Reader[31] != null && !Reader.IsDBNull(31) ? (string)Reader[31] : null;
							sql2016Table.TemporalType = Reader[30] != null ? (byte)Reader[30] : (byte)0;
							int historyTableId = 0;

							if(Reader[32] != null && Reader[32] != DBNull.Value)
							{
								historyTableId = (int)Reader[32];
								foreach(SqlTable table in m_scripting.Tables)
								{
									if(table.Id == historyTableId)
									{
										sql2016Table.HistoryTable = table as Sql2016Table;
										sql2016Table.HistoryTableId = historyTableId;
									}
								}
							}

							sql2016Table.IsRemoteDataArchiveEnabled = Reader.SafeGetBool(33);

							// Filter predicate, migration direction and pause state are read only
							// when Remote Data Archive is enabled.
							if(sql2016Table.IsRemoteDataArchiveEnabled)
							{
								sql2016Table.FilterPredicate = Reader.SafeGetString(35);
								sql2016Table.MigrationDirection = (byte)Reader[34];
								sql2016Table.IsMigrationPaused = Reader.SafeGetBool(47);
							}

							// Graph node and edge flags sit at ordinals 48 and 49 for
							// 2017-compatible servers.
							if(IsSql2017Compatible)
							{
								((Sql2017Table)Table).IsNode = Reader.SafeGetBool(48);
								((Sql2017Table)Table).IsEdge = Reader.SafeGetBool(49);
							}
						}

						// Azure V12 reads node and edge from 28 and 29, and repeats the 2016
						// temporal and history-table handling with the same ordinals 30 to 32.
						if(IsAzureV12)
						{
							Sql2017Table sql2017Table = Table as Sql2017Table;
							sql2017Table.IsNode = Reader.SafeGetBool(28);
							sql2017Table.IsEdge = Reader.SafeGetBool(29);
							sql2017Table.TemporalTypeDesc = Reader[31] != null && !Reader.IsDBNull(31) ? (string)Reader[31] : null;
							sql2017Table.TemporalType = Reader[30] != null ? (byte)Reader[30] : (byte)0;
							int historyTableId = 0;

							if(Reader[32] != null && Reader[32] != DBNull.Value)
							{
								historyTableId = (int)Reader[32];
								foreach(SqlTable table in m_scripting.Tables)
								{
									if(table.Id == historyTableId)
									{
										sql2017Table.HistoryTable = table as Sql2016Table;
										sql2017Table.HistoryTableId = historyTableId;
									}
								}
							}
						}
					}
				}
			}
			catch(Exception e)
			{
				Logger.Trace("ReloadTablesMetadata2012_2014_2016");
				Logger.Trace(e.Message);
				Logger.Trace(e.StackTrace);
				throw;
			}
			finally
			{
				if(Reader != null)
				{
					Reader.Close();
				}
			}
		}
		#endregion Table
		#endregion Tables Metadata

		#region FileTablesList2012
		/// <summary>
		/// Reloads the file tables list 2012.
		/// </summary>
		/// <returns>True if operation succeeded, otherwise, false</returns>
		internal bool ReloadFileTablesList2012()
		{
			// Unlike the fulltext loader, this runs only when tables are loaded and light loading
			// without script is on; otherwise it does nothing and reports true. It returns true on
			// every path that does not throw.
			if(!FormatProvider.Options.LoadTables || !FormatProvider.Options.LightLoadingWithoutScript)
			{
				return true;
			}

			InitProgress(Resources.RELOAD_ENCRYPTED_OBJECTS_LIST, 1, 50, true);
			DbDataReader Reader = null;

			try
			{
				Reader = m_metadataSource.FileTablesList;

				while(Reader.Read())
				{
					CheckCancel();
					IncrementProgress(string.Empty);
					int ObjectId = (int)Reader[FileTablesList2012.OBJECT_ID];
					Sql2012Table table = m_scripting.GetTopObjectById(ObjectId) as Sql2012Table;

					if(table != null)
					{
						// Listed tables are only ever set to true here; tables missing from the
						// list are not reset.
						table.IsFileTable = true;
					}
				}
			}
			catch(Exception e)
			{
				Logger.Trace("ReloadFileTablesList2012");
				Logger.Trace(e.Message);
				Logger.Trace(e.StackTrace);
				throw;
			}
			finally
			{
				if(Reader != null)
				{
					Reader.Close();
				}
			}

			return true;
		}
		#endregion FileTablesList2012

		#region Memory optimized tables list 2014
		/// <summary>
		/// Reloads the memory optimized tables list 2014
		/// </summary>
		/// <returns>True if operation reloaded properly, otherwise false</returns>
		internal bool ReloadMemoryOptimizedTablesList2014()
		{
			// Gated like ReloadFileTablesList2012: matching Sql2014Table objects are marked
			// memory-optimized and given their durability, and tables not in the list are left as
			// they are.
			if(!FormatProvider.Options.LoadTables || !FormatProvider.Options.LightLoadingWithoutScript)
			{
				return true;
			}

			InitProgress(Resources.RELOAD_MEMORY_OPTIMIZED_TABLES, 1, 50, true);
			DbDataReader Reader = null;

			try
			{
				Reader = m_metadataSource.MemoryOptimizedTablesList;

				while(Reader.Read())
				{
					CheckCancel();
					IncrementProgress(string.Empty);
					int ObjectId = (int)Reader[MemoryOptimizedTablesList2014.OBJECT_ID];
					Sql2014Table table = m_scripting.GetTopObjectById(ObjectId) as Sql2014Table;

					if(table != null)
					{
						table.IsMemoryOptimized = true;
						table.Durability = Reader[MemoryOptimizedTablesList2014.DURABILITY] as string;
					}
				}
			}
			catch(Exception e)
			{
				Logger.Trace("ReloadMemoryOptimizedTablesList2014");
				Logger.Trace(e.Message);
				Logger.Trace(e.StackTrace);
				throw;
			}
			finally
			{
				if(Reader != null)
				{
					Reader.Close();
				}
			}

			return true;
		}
		#endregion Memory optimized tables list 2014

		#region External Data Sources

		internal bool ReloadExternalDataSources2016()
		{
			// Gated per object class through Load; unlike the table loaders, each row builds a new
			// object instead of updating an existing one.
			if(!FormatProvider.Options.Load[SqlObjClass.ExternalDataSource])
			{
				return true;
			}

			InitProgress(Resources.RELOAD_EXTERNAL_DATA_SOURCES, 1, 50, true);
			DbDataReader Reader = null;

			try
			{
				Reader = m_metadataSource.ExternalDataSources;

				while(Reader.Read())
				{
					CheckCancel();
					IncrementProgress(string.Empty);
					Sql2016ExternalDataSource source = CreateExternalDataSource2016();

					source.Id = (int)Reader[ExternalDataSources2016.DATA_SOURCE_ID];
					source.Name = Reader[ExternalDataSources2016.NAME] as string;
					source.Location = Reader[ExternalDataSources2016.LOCATION] as string;
					source.TypeName = Reader[ExternalDataSources2016.TYPE_DESC] as string;
					source.ResourceManagerLocation = Reader[ExternalDataSources2016.RESOURCE_MANAGER_LOCATION] as string;
					_ = (int)Reader[ExternalDataSources2016.CREDENTIAL_ID];
					source.CredentialName = Reader[ExternalDataSources2016.CREDENTIAL_NAME] as string;
					source.DatabaseName = Reader[ExternalDataSources2016.DATABASE_NAME] as string;
					source.ShardMapName = Reader[ExternalDataSources2016.SHARD_MAP_NAME] as string;

					// New sources are registered only while m_addObjects is true;
					// ReloadObjectScript turns it off during its metadata pass and restores it in
					// finally. System objects go to the system-object list and reach the main list
					// only when LoadSystemObjects is set.
					if(m_addObjects)
					{
						if(source.IsSystemObject)
						{
							m_scripting.AddSystemObjects(source);
							if(FormatProvider.Options.LoadSystemObjects)
							{
								m_scripting.AddExternalDataSource(source);
							}
						}
						else
						{
							m_scripting.AddExternalDataSource(source);
						}
					}
				}
			}
			catch(Exception e)
			{
				Logger.Trace("ReloadExternalDataSources2016");
				Logger.Trace(e.Message);
				Logger.Trace(e.StackTrace);
				throw;
			}
			finally
			{
				if(Reader != null)
				{
					Reader.Close();
				}
			}

			return true;
		}

		#endregion External Data Sources

		#region External File Formats

		internal bool ReloadExternalFileFormats2016()
		{
			if(!FormatProvider.Options.Load[SqlObjClass.ExternalFileFormat])
			{
				return true;
			}

			InitProgress(Resources.RELOAD_EXTERNAL_FILE_FORMATS, 1, 50, true);
			DbDataReader Reader = null;

			try
			{
				Reader = m_metadataSource.ExternalFileFormats;

				while(Reader.Read())
				{
					CheckCancel();
					IncrementProgress(string.Empty);
					Sql2016ExternalFileFormat V = CreateExternalFileFormat2016();

					V.Id = (int)Reader[ExternalFileFormats2016.FILE_FORMAT_ID];
					V.Name = Reader[ExternalFileFormats2016.NAME] as string;
					V.FormatType = Reader[ExternalFileFormats2016.FORMAT_TYPE] as string;
					V.FieldTerminator = Reader[ExternalFileFormats2016.FIELD_TERMINATOR] as string;
					V.StringDelimiter = Reader[ExternalFileFormats2016.STRING_DELIMITER] as string;
					V.DateFormat = Reader[ExternalFileFormats2016.DATE_FORMAT] as string;

					// The flag may come back as bool or byte: a byte of 1 gives true and any other
					// byte false, while any other type, DBNull included, leaves UseTypeDefault at
					// the new object's default.
					object useDefault = Reader[ExternalFileFormats2016.USE_TYPE_DEFAULT];
					if(useDefault is bool)
					{
						V.UseTypeDefault = (bool)useDefault;
					}
					if(useDefault is byte)
					{
						V.UseTypeDefault = (byte)useDefault == 1 ? true : false;
					}

					V.SerdeMethod = Reader[ExternalFileFormats2016.SERDE_METHOD] as string;
					V.RowTerminator = Reader[ExternalFileFormats2016.ROW_TERMINATOR] as string;
					V.Encoding = Reader[ExternalFileFormats2016.ENCODING] as string;
					V.DataCompression = Reader[ExternalFileFormats2016.DATA_COMPRESSION] as string;

					// Registration follows the same m_addObjects and system-object rules as for
					// external data sources.
					if(m_addObjects)
					{
						if(V.IsSystemObject)
						{
							m_scripting.AddSystemObjects(V);
							if(FormatProvider.Options.LoadSystemObjects)
							{
								m_scripting.AddExternalFileFormat(V);
							}
						}
						else
						{
							m_scripting.AddExternalFileFormat(V);
						}
					}
				}
			}
			catch(Exception e)
			{
				Logger.Trace("ReloadExternalFileFormats2016");
				Logger.Trace(e.Message);
				Logger.Trace(e.StackTrace);
				throw;
			}
			finally
			{
				if(Reader != null)
				{
					Reader.Close();
				}
			}

			return true;
		}

		#endregion External File Formats

		#region Helper Methods

		/// <summary>
		/// Clears any collections wich contains objects for 
		/// the specified ISqlObject instance.
		/// </summary>
		/// <param name="inSqlObject">SqlObject to reload.</param>
		private void ClearSubObjects(ISqlObject inSqlObject, SqlObjectDescription sqlObjectDescription)
		{
			// Each description flag selects a group of collections to empty; most steps cast with
			// as and skip when the object is not of that type, so a flag that does not fit the
			// runtime type clears nothing.
			SqlObject sqlObject = inSqlObject as SqlObject;

			if(sqlObjectDescription.IsTrigger)
			{
				ISql2005TriggerWithEvents trigger = sqlObject as ISql2005TriggerWithEvents;
				if(trigger != null)
				{
					trigger.EventTypes.Clear();
				}
			}

			if(sqlObject != null)
			{
				sqlObject.ExProperties.Clear();
			}

			if(sqlObjectDescription.IsTabledObject)
			{
				ITabledObject tabledObject = sqlObject as ITabledObject;
				if(tabledObject != null)
				{
					tabledObject.ClearColumns();
				}
			}

			// The three casts are independent, so an object that is more than one of these types
			// has every matching group cleared, and its FulltextIndex is reset to null.
			if(sqlObjectDescription.IsTable)
			{
				Sql2008Table tableObject = sqlObject as Sql2008Table;
				if(tableObject != null)
				{
					tableObject.CDCInformations.Clear();
					tableObject.PhysicalPartitions.Clear();
				}

				Sql2005Table sql2005Table = sqlObject as Sql2005Table;
				if(sql2005Table != null)
				{
					sql2005Table.XmlIndexes.Clear();
					sql2005Table.XmlIndexesById.Clear();
					sql2005Table.FulltextIndex = null;
				}

				SqlTable table = sqlObject as SqlTable;
				if(table != null)
				{
					table.PrimaryKeys.Clear();
					table.Statistics.Clear();
					table.ForeignKeys.Clear();
					table.ForeignKeysById.Clear();
					table.Checks.Clear();
					table.ChecksById.Clear();
					table.Defaults.Clear();
					table.DefaultsById.Clear();
					table.IndexesById.Clear();
					table.Uniques.Clear();
					table.UniquesById.Clear();
					table.BoundRules.Clear();
					table.BoundRulesById.Clear();
					table.BoundDefaults.Clear();
					table.BoundDefaultsById.Clear();
				}

			}

			if(sqlObjectDescription.IsView)
			{
				Sql2005View view = sqlObject as Sql2005View;
				if(view != null)
				{
					view.FulltextIndex = null;
				}

				SqlView view2 = sqlObject as SqlView;
				if(view2 != null)
				{
					view2.Statistics.Clear();
					view2.IndexesById.Clear();
				}
			}

			if(sqlObjectDescription.IsIndexedObject)
			{
				IIndexedObject indexedObject = sqlObject as IIndexedObject;
				if(indexedObject != null)
				{
					indexedObject.Indexes.Clear();
					indexedObject.IndexedById.Clear();
				}
			}

			if(sqlObjectDescription.IsObjectWithParameter)
			{
				SqlCommentedObject commentedObj = sqlObject as SqlCommentedObject;
				if(commentedObj != null)
				{
					commentedObj.ClearParameters();
				}
			}

			if(sqlObjectDescription.IsCommentedObject)
			{
				SqlCommentedObject cmtObj = sqlObject as SqlCommentedObject;
				if(cmtObj != null)
				{
					cmtObj.Bodies.Clear();
				}
			}

			if(sqlObjectDescription.IsClrObject && sqlObject.ObjectClass == SqlObjClass.Function)
			{
				Sql2008CLRFunction clrFunc = sqlObject as Sql2008CLRFunction;
				if(clrFunc != null)
				{
					clrFunc.OrderColumns.Clear();
				}
			}

			// For a table type, the backing table-type object is resolved by TypeTableObjectId
			// when not yet linked, then cleared recursively with a description built for that
			// object.
			if(sqlObjectDescription.IsTableType)
			{
				Sql2008Type sqlObj = sqlObject as Sql2008Type;

				if(sqlObj.TableTypeObject == null)
				{
					sqlObj.TableTypeObject = m_scripting.GetTopObjectById(sqlObj.TypeTableObjectId) as Sql2008TableTypeObject;
				}

				if(sqlObj.TableTypeObject != null)
				{
					ClearSubObjects(sqlObj.TableTypeObject, new SqlObjectDescription(sqlObj.TableTypeObject));
				}
			}

			if(sqlObjectDescription.IsAssembly)
			{
				Sql2005Assembly assembly = sqlObject as Sql2005Assembly;
				if(assembly != null)
				{
					assembly.Files.Clear();
				}
			}

			if(sqlObjectDescription.IsFullTextStopList)
			{
				Sql2008FullTextStopList stopList = sqlObject as Sql2008FullTextStopList;
				if(stopList != null)
				{
					stopList.StopWords.Clear();
				}
			}

			if(sqlObjectDescription.IsPartitionSchema)
			{
				Sql2005PartitionScheme partScheme = sqlObject as Sql2005PartitionScheme;
				if(partScheme != null)
				{
					partScheme.FileGroupIds.Clear();
					partScheme.FileGroupNames.Clear();
					partScheme.FileGroups.Clear();
				}
			}

			if(sqlObjectDescription.IsRole)
			{
				SqlRole roleObj = sqlObject as SqlRole;
				if(roleObj != null)
				{
					roleObj.ClearMembers();
				}
			}

			// A CLR module is removed from its assembly's module list before the reload.
			if(sqlObjectDescription.IsClrObject)
			{
				ISql2005AssemblyModule CLRobj = sqlObject as ISql2005AssemblyModule;
				if(CLRobj != null && CLRobj.Assembly != null)
				{
					CLRobj.Assembly.RemoveModule(CLRobj);
				}
			}

			if(sqlObjectDescription.IsEventNotification)
			{
				Sql2005EventNotification sql2005EventNotification = sqlObject as Sql2005EventNotification;
				if(sql2005EventNotification != null)
				{
					sql2005EventNotification.EventTypes.Clear();
				}
			}

			if(sqlObjectDescription.IsContract)
			{
				Sql2005Contract sql2005Contract = sqlObject as Sql2005Contract;
				if(sql2005Contract != null)
				{
					sql2005Contract.MessageTypes.Clear();
				}
			}

			if(sqlObjectDescription.IsService)
			{
				Sql2005Service sql2005Service = sqlObject as Sql2005Service;
				if(sql2005Service != null)
				{
					sql2005Service.Contracts.Clear();
				}
			}

			if(sqlObjectDescription.IsPartitionFunction)
			{
				Sql2005PartitionFunction sql2005PartitionFunction = sqlObject as Sql2005PartitionFunction;
				if(sql2005PartitionFunction != null)
				{
					sql2005PartitionFunction.BoundaryValues.Clear();
				}
			}

			if(sqlObjectDescription.IsSearchPropertyList)
			{
				Sql2012SearchPropertyList sql2012SearchPropertyList = sqlObject as Sql2012SearchPropertyList;
				if(sql2012SearchPropertyList != null)
				{
					sql2012SearchPropertyList.SearchProperties.Clear();
				}
			}
		}

		/// <summary>
		/// Returns true if we need to reload metadata for object.
		/// </summary>
		internal bool NeedReloadObjectMetadata(ISqlObject sqlObject)
		{
			// Anything that is not a SqlObject is reported as needing a reload; a SqlObject needs
			// one only while IsMetadataLoaded is false.
			SqlObject sObj = sqlObject as SqlObject;
			if(sObj == null || !sObj.IsMetadataLoaded)
			{
				return true;
			}
			return false;
		}

		#endregion

		#region Reload Object

		/// <summary>
		/// Loads the specified object from the database and adds it to the object list.
		/// </summary>
		/// <returns>The loaded object, or null if it could not be found.</returns>
		internal ISqlObject AddObject(SqlObjClass objectClass, string schema, string name, ISqlObject parent)
		{
			// Returns null, with no options changed, when the source is not a SqlMetadataSource or
			// cannot connect.
			SqlMetadataSource SMS = m_metadataSource as SqlMetadataSource;
			if(SMS == null || !m_metadataSource.TryConnect())
			{
				return null;
			}

			// The parent's qualified name, or an empty string without a parent, is part of the
			// lookup that yields the id string passed to FillObjectsList.
			string objectId = GetObjectId(SMS, objectClass, schema, name, parent != null ? parent.QualifiedName : string.Empty);
			PushLoadingOptions();
			SetLoadingOption(objectClass);
			bool lightLoadingWithoutScript = m_scripting.FormatProvider.Options.LightLoadingWithoutScript;

			try
			{
				// Light loading is turned off for this call so the added object is loaded with its
				// script; the caller's setting is put back before returning. As in
				// ReloadObjectScript, this restore and PopLoadingOptions are in a finally block.
				m_scripting.FormatProvider.Options.LightLoadingWithoutScript = false;
				SMS.FillObjectsList(objectId, false);
				// The first metadata pass runs with DataTypes list options; a table type then
				// needs a second pass with TableTypeObjects to load its backing object by
				// TypeTableObjectId.
				m_reloadObjectListOptions = ReloadObjectListOptions.DataTypes;
				ReloadObjectListMetadata();

				ISqlObject sqlObject = m_scripting.FindObject(objectClass, schema, name, parent);
				Sql2008Type type = sqlObject as Sql2008Type;

				if(type != null && type.IsTableType)
				{
					m_reloadObjectListOptions = ReloadObjectListOptions.TableTypeObjects;
					SMS.FillObjectsList(type.TypeTableObjectId.ToString(CultureInfo.InvariantCulture), false);
					ReloadObjectListMetadata();
				}

				// Options go back to All before the script reload, and again in finally in case an
				// exception skips this line.
				m_reloadObjectListOptions = ReloadObjectListOptions.All;

				if(sqlObject != null)
				{
					// The script is loaded only when the object is found after the passes;
					// otherwise null is returned.
					ReloadObjectScript(SMS, sqlObject, new SqlObjectDescription(sqlObject));
				}

				return sqlObject;
			}
			finally
			{
				m_reloadObjectListOptions = ReloadObjectListOptions.All;
				m_scripting.FormatProvider.Options.LightLoadingWithoutScript = lightLoadingWithoutScript;
				PopLoadingOptions();
			}
		}

		/// <summary>
		/// Reloads the metadata and script of the specified object.
		/// </summary>
		internal void ReloadObjectScript(ISqlObject sqlObject)
		{
			SqlMetadataSource SMS = m_metadataSource as SqlMetadataSource;
			if(SMS == null || !m_metadataSource.TryConnect())
			{
				return;
			}

			bool lightLoadingWithoutScript = m_scripting.FormatProvider.Options.LightLoadingWithoutScript;

			try
			{
				PushLoadingOptions();
				SetLoadingOption(sqlObject.ObjectClass);
				m_scripting.FormatProvider.Options.LightLoadingWithoutScript = false;

				SqlObjectDescription sqlObjectDescription = new SqlObjectDescription(sqlObject);
				// Collections are emptied before reloading so the passes below refill them rather
				// than add to the old entries.
				ClearSubObjects(sqlObject, sqlObjectDescription);

				if(sqlObjectDescription.IsObject)
				{
					m_scripting.RemoveRowSubObjects(sqlObject.Id);
				}

				if(!sqlObjectDescription.IsTableTypeObject)
				{
					Sql2005EventNotification eventNotification = sqlObject as Sql2005EventNotification;
					string objectId = GetObjectId(SMS, sqlObject.ObjectClass, sqlObject.Owner, sqlObject.Name, eventNotification != null ? eventNotification.ParentQualifiedName : string.Empty);

					// The id looked up by class, owner and name must equal the object's current
					// Id; if the name now resolves to another id or to none, a
					// ReloadingErrorException is thrown before the list metadata pass. E.g. an
					// object with Id 1234 whose name now maps to "5678" is rejected.
					if(!string.Equals(objectId, sqlObject.Id.ToString(CultureInfo.InvariantCulture)))
					{
						throw new ReloadingErrorException(string.Format(CultureInfo.InvariantCulture, Resources.RELOAD_RENAMED_OBJECT_SCRIPT, sqlObject.QualifiedName));
					}

					if(!sqlObjectDescription.IsObject)
					{
						// For objects that are not of the IsObject kind, the list pass runs with
						// adding turned off and object creation routed through a helper built
						// around the existing object; a helper Count of 0 afterwards is raised as
						// an error.
						m_addObjects = false;
						SMS.FillObjectsList(objectId, false);
						ReloadObjectScriptHelper helper = new ReloadObjectScriptHelper(sqlObject as SqlObject);
						m_createSqlObjectHandler = new CreateSqlObject(helper.GetObject);
						ReloadObjectListMetadata();
						m_createSqlObjectHandler = null;

						if(helper.Count == 0)
						{
							throw new ReloadingErrorException(string.Format(CultureInfo.InvariantCulture, Resources.ERROR_UPDATE_OBJECT_LIST_METADATA, "0"));
						}
					}
				}

				ReloadObjectScript(SMS, sqlObject, sqlObjectDescription);
			}
			finally
			{
				// Restores the caller's light-loading flag and loading options, turns adding back
				// on and removes the handler, even when the reload threw.
				m_scripting.FormatProvider.Options.LightLoadingWithoutScript = lightLoadingWithoutScript;
				PopLoadingOptions();
				m_addObjects = true;
				m_createSqlObjectHandler = null;
			}
		}

		#endregion // Reload Object

		#region Reload Members

		#region Reload Constraints

		/// <summary>
		/// Reloads the indexes.
		/// </summary>
		internal void ReloadIndexes()
		{
			// Does nothing unless the source is a SqlMetadataSource that connects; the version
			// flags are tested in order, the first match picks the loader, and a server matching
			// none gets no reload.
			if(!(m_metadataSource is SqlMetadataSource) || !m_metadataSource.TryConnect())
			{
				return;
			}

			if(IsSql2K || IsSql70)
			{
				ReloadIndexesLight2000();
			}
			else if(IsSql2005)
			{
				ReloadIndexesLight2005();
			}
			else if(IsSql2008 || IsSql2012 || IsSql2014 || IsSql2016 || IsSql2017 || IsSql2019 || IsAzure)
			{
				ReloadIndexesLight2008();
			}
		}

		#endregion // Reload Constraints

		#region Reload Columns

		/// <summary>
		/// Reloads the columns2000.
		/// </summary>
		internal void ReloadColumns()
		{
			if(!(m_metadataSource is SqlMetadataSource SMS) || !m_metadataSource.TryConnect())
			{
				return;
			}

			// SQL 7.0 and 2000 use the 2000 loader; 2005, each later version listed and Azure
			// share the 2005 loader, and any other server gets nothing.
			if(IsSql2K || IsSql70)
			{
				ReloadIndependentTablesColumns2000();
			}
			else if(IsSql2005 || IsSql2008 || IsSql2012 || IsSql2014 || IsSql2016 || IsSql2017 || IsSql2019 || IsAzure)
			{
				ReloadIndependentTablesColumns2005();
			}
		}

		/// <summary>
		/// Reloads the independent tables columns2000.
		/// </summary>
		internal void ReloadIndependentTablesColumns2000()
		{
			// Returns when neither tables nor views are selected for loading.
			if(!FormatProvider.Options.Load[SqlObjClass.Table] && !FormatProvider.Options.Load[SqlObjClass.View])
			{
				return;
			}

			InitProgress(Resources.RELOADTABLESCOLUMNS, 1, 50, true);
			DbDataReader Reader = null;
			SqlMetadataSource SMS = m_metadataSource as SqlMetadataSource;

			try
			{
				Reader = SMS.LightTablesColumns;
				// cObjId holds the last object that received a column, which lets later rows for
				// that object keep adding.
				int cObjId = 0;

				while(Reader.Read())
				{
					CheckCancel();
					IncrementProgress(string.Empty);
					int ObjectId = (int)Reader[0];

					if(!(m_scripting.GetTopObjectById(ObjectId) is ITabledObject i_TabledObject))
					{
						continue;
					}

					// Columns are added only to an object that had none when its rows began, or
					// that received the previous column, so rows for one object must arrive
					// together. E.g. object 5 with no columns gets its first column and cObjId 5,
					// so its next row passes although Count is now 1; object 7, which already had
					// columns, is skipped.
					if(i_TabledObject.Columns.Count <= 0 || ObjectId == cObjId)
					{
						cObjId = ObjectId;
						// AlwaysCreate2005Objects chooses the column class; either way the column
						// is marked as light-loaded.
						SqlColumn Column = FormatProvider.Options.AlwaysCreate2005Objects ? new Sql2005Column() : new SqlColumn();
						Column.LightLoading = true;

						Column.Parent = i_TabledObject;
						Column.Formater = FormatProvider;

						Column.ColumnId = (short)Reader[1];
						Column.Name = Reader[3] as string;
						Column.UserTypeId = (short)Reader[4];
						Column.NativeTypeId = (byte)Reader[7];
						Column.HasUserType = ((int)Reader[6] == 1);

						string tmpUnqualifiedUserTypeName = Reader[5] as string;
						// The name is square-quoted here, which is why the sysname test below
						// compares against the bracketed uppercase form.
						Column.UnqualifiedUserTypeName = FormatProvider.SquareQuoted(tmpUnqualifiedUserTypeName);

						ISqlObject UserType = m_scripting.types[Column.UserTypeId] as ISqlObject;

						// A user type found in m_scripting.types by id supplies its qualified
						// name, except for sysname, which keeps the bracketed unqualified name; a
						// type that is not found falls back to the unqualified name as well.
						if(UserType != null && Column.UnqualifiedUserTypeName.ToUpper(CultureInfo.InvariantCulture) != "[SYSNAME]")
						{
							Column.UserTypeName = UserType.QualifiedName;
						}
						else
						{
							Column.UserTypeName = Column.UnqualifiedUserTypeName;
						}

						Column.NativeTypeName = Reader[8] as string;

						// An empty native type name falls back to the raw, unquoted user type name
						// from column 5.
						if(string.IsNullOrEmpty(Column.NativeTypeName))
						{
							Column.NativeTypeName = tmpUnqualifiedUserTypeName;
						}

						Column.Precision = (short)Reader[9];
						Column.Scale = (int)Reader[10];
						// The timestamp flag is derived from the native type id rather than read
						// from a column.
						Column.IsTimestamp = Column.NativeTypeId == (int)SqlNativeType.TimeStamp;
						Column.Length = (short)Reader[11];

						AddColumn(i_TabledObject, Column);
						ProcessExPropertiesOfColumn(Column, i_TabledObject as SqlObject);
					}
				}
			}
			catch(Exception e)
			{
				Logger.Trace("ReloadIndependentTablesColumns2000");
				Logger.Trace(e.Message);
				Logger.Trace(e.StackTrace);
				throw;
			}
			finally
			{
				if(Reader != null)
				{
					Reader.Close();
				}
			}
		}
		#endregion // Reload Columns

		#endregion // Reload Members	
	}
}

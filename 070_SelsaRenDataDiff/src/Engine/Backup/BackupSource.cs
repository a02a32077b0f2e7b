/*
 * Opens a set of backup files as an offline database and reads table rows from it for comparison.
 * Connect must run first and sets Version. InitBackupInternalTablesList then indexes the
 * non-system tables by id. GetDataReader relies on that index and on ReadToDataCache for tables
 * without a clustered key. A second, separate offline database can be built for scripting through
 * InitBackupMetadataSource and released with FreeBackupMetadata.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using SelsaRen.Common.BackupMetadata;
using SelsaRen.Common.MsSQL.Db;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.Scripting.Metadata;
using SelsaRen.DataDiff.Common;
using SelsaRen.DataDiff.Engine.Data;
using SelsaRen.DataDiff.Engine.Data.CatalogObjects;
using SelsaRen.DataDiff.Engine.Data.DataStores;
using SelsaRen.DataDiff.Engine.Model;
using SelsaRen.DataDiff.Engine.SourceControls;
using SelsaRen.DataDiff.Properties;
using SelsaRen.Engine;
using SelsaRen.Common.Logging;

namespace SelsaRen.DataDiff.Engine.Backup
{
	class BackupSource
	{
		#region Properties

		/// <summary>
		/// Gets the SQLServer instance
		/// </summary>
		internal OfflineDatabase OfflineDatabase { get; private set; }

		#endregion


		#region Methods

		#region Public

		/// <summary>
		/// Connects to backup sources and gets backup engine instance
		/// </summary>
		public void Connect(DiffBackupFileCollection backupInfo)
		{
			// Any previously opened database is disposed before a new one replaces it.
			if (OfflineDatabase != null) OfflineDatabase.Dispose();
			try
			{
				OfflineDatabase = CoreEngineer.CreateOfflineDatabase(new ReadOnlyCollection<IBackup>(backupInfo.GetBackupsAsList()));
			}
			catch (EngineException)
			{
				// On an EngineException it forces a full collection and waits for pending
				// finalizers, then retries once; a second failure propagates to the caller.
				GC.Collect();
				GC.WaitForPendingFinalizers();
				OfflineDatabase = CoreEngineer.CreateOfflineDatabase(new ReadOnlyCollection<IBackup>(backupInfo.GetBackupsAsList()));
			}
			// Maps the server version enum to its numeric form, e.g. Version105 becomes 105; any
			// other version throws.
			switch (OfflineDatabase.Version)
			{
				case MsSQLServerVersion.Version80:
					Version = 80;
					break;
				case MsSQLServerVersion.Version90:
					Version = 90;
					break;
				case MsSQLServerVersion.Version100:
					Version = 100;
					break;
				case MsSQLServerVersion.Version105:
					Version = 105;
					break;
				case MsSQLServerVersion.Version110:
					Version = 110;
					break;
				case MsSQLServerVersion.Version120:
					Version = 120;
					break;
				case MsSQLServerVersion.Version130:
					Version = 130;
					break;
				case MsSQLServerVersion.Version140:
					Version = 140;
					break;
				case MsSQLServerVersion.Version150:
					Version = 150;
					break;
				default:
					throw new ApplicationException(strings.UnsupportedBackupFileFormat);
			}
		}

		/// <summary>
		/// Frees resources
		/// </summary>
		public void Free()
		{
			if (m_internalBackupTables != null)
			{
				m_internalBackupTables.Clear();
			}
			if (OfflineDatabase != null)
			{
				OfflineDatabase.Dispose();
			}
		}

		/// <summary>
		/// Non-system tables keyed by table id; null until InitBackupInternalTablesList runs.
		/// </summary>
		SortedList<int, SelsaRen.Engine.Table> m_internalBackupTables;

		public void FreeBackupMetadata()
		{
			if (bms != null) bms.Dispose();
		}

		BackupMetadataSource bms;

		/// <summary>
		/// Gets table data from source table
		/// </summary>
		/// <returns>IDataReader with table records</returns>
		public IDataReader GetDataReader(ConnectionIndex dbIndex, ITabledObject dataContainer, CatalogDataObject co, CatalogDataColumn[] keyColumns, CatalogDataColumn[] dataColumns)
		{
			SelsaRen.Engine.Table table;
			bool isSource = dbIndex == ConnectionIndex.Master;
			// Returns null when the object's id is not among the indexed backup tables. The index
			// must already be built, or this line fails.
			if (m_internalBackupTables.TryGetValue(dataContainer.Id, out table))
			{
				var reader = new BackupReader(OfflineDatabase, table);
				reader.RemapColumns(isSource, keyColumns, dataColumns);
				if (!DataCatalog.IsTableWithClusteredKey(dataContainer))
				{
					// Cache file path is TempPath\<current process id>\<random name>.
					var tempFile = Path.Combine(ProjectCoordinator.TempPath, Process.GetCurrentProcess().Id.ToString(), Path.GetRandomFileName());
					ReadToDataCache(co, isSource, tempFile, reader);

					// The caller reads the cached copy from the file, not the live backup reader.
					return new CacheFileReader(tempFile, co, dataContainer, keyColumns, dataColumns);
				}
				return reader;
			}
			return null;
		}

		public void InitBackupMetadataSource(IScripting scripter, DiffBackupFileCollection coll)
		{
			// Uses its own offline database, not OfflineDatabase, and clears every load option
			// before the scripter is initialized on it.
			bms = new BackupMetadataSource(CoreEngineer.CreateOfflineDatabase(Array.AsReadOnly(coll.GetBackups())));
			scripter.FormatProvider.Options.Load.UncheckAll();
			scripter.Init(bms);
		}
		#endregion

		#region Private, internal

		public void ReadToDataCache(CatalogDataObject co, bool isSource, string file, BackupReader reader)
		{
			var storage = new Dictionary<int, BigValueStorage>();
			var allDataColumns = co.GetCompareColumns(true);
			// Type codes are laid out as all comparison-key columns first, then data columns,
			// matching the order of allCols and dataRow below.
			var allTypeCodes = new TypeCode[co.Key.ComparisonKeyColumns.Length + allDataColumns.Length];
			int tci = 0;
			foreach (var column in co.Key.ComparisonKeyColumns)
			{
				Type t;
				TypeCode tc;
				// The serialization map decides the type where it can; otherwise the type code
				// comes from the column's mapped CLR type.
				if (!SerializationMap.GetDataType(isSource ? column.Column1 : column.Column2, out t, out tc))
				{
					tc = Type.GetTypeCode(DataFileReader.GetMappedType(isSource ? column.Column1 : column.Column2));
				}

				allTypeCodes[tci++] = tc;
			}
			foreach (var column in allDataColumns)
			{
				Type t;
				TypeCode tc;
				if (!SerializationMap.GetDataType(isSource ? column.Column1 : column.Column2, out t, out tc))
				{
					tc = Type.GetTypeCode(DataFileReader.GetMappedType(isSource ? column.Column1 : column.Column2));
				}

				allTypeCodes[tci++] = tc;
			}

			var serializer = new DataSerializerSort(file, co.Key.ComparisonKeyColumns, co.CurrentProject);

			serializer.Init(allTypeCodes);
			int c = 0;
			serializer.BeginWrite();

			var allCols =
				co.Key.ComparisonKeyColumns.Concat(allDataColumns).ToArray();
			var dataRow = new object[allCols.Length];

			// Each column's reader for the chosen side is bound to its ordinal in the backup
			// reader; a column that fails is logged and left as it is.
			foreach (var column in allCols)
			{
				try
				{
					if (isSource)
					{
						column.MasterDataReader.Initialize(reader, column.MasterColumn, reader.GetOrdinal(column.MasterColumn.Name), co.Store.MasterRow, co.MasterEncodings);
					}
					else
					{
						column.TargetDataReader.Initialize(reader, column.TargetColumn, reader.GetOrdinal(column.TargetColumn.Name), co.Store.TargetRow, co.TargetEncodings);
					}
				}
				catch (Exception ex)
				{
					Logger.Exception(ex);
				}

			}
			// Each row is read into the shared dataRow buffer and written at once, and c counts
			// the rows written.
			while (reader.Read())
			{
				++c;

				co.ReadDataRow(isSource, reader, new CatalogDataColumn[0], allCols, dataRow);
				serializer.Write(dataRow);
			}
			foreach (BigValueStorage bv in storage.Values)
			{
				bv.Close();
			}
			storage.Clear();
			storage = null;
			serializer.EndWrite();

			serializer.Close();

			// The counted rows become the object's row count for the source or target side.
			co.UpdateRowCount(c, isSource);
		}


		/// <summary>
		/// Returns code page assosiated with given column collation
		/// </summary>
		/// <param name="column">Column</param>        
		internal int GetCodePageBackup(ISqlTabledObjectColumn column)
		{
			// Finds the table by the column's parent id, then the column by ColumnId, and maps
			// that column's collation id to a code page; a missing table id throws
			// KeyNotFoundException.
			return OfflineDatabase.SystemProperties.GetCollationCodePage(m_internalBackupTables[column.Parent.Id][column.ColumnId].CollationId);
		}


		/// <summary>
		/// Gets the version of MsSQL Server
		/// </summary>
		public int Version { get; private set; }

		internal void InitBackupInternalTablesList()
		{
			if (m_internalBackupTables != null)
			{
				m_internalBackupTables.Clear();
			}
			else
			{
				m_internalBackupTables = new SortedList<int, SelsaRen.Engine.Table>();
			}
			// A table whose id already exists replaces the earlier entry, so the last one
			// enumerated wins.
			foreach (SelsaRen.Engine.Table tab in OfflineDatabase.TablesCollection)
			{
				if (!tab.IsSystemTable)
				{
					if (m_internalBackupTables.ContainsKey(tab.Id))
					{
						m_internalBackupTables[tab.Id] = tab;
					}
					else
					{
						m_internalBackupTables.Add(tab.Id, tab);
					}
				}
			}
		}

		#endregion
		#endregion
	}
}

/*
 * Gives data-source access to one or more backups. The static factories build it from backup
 * objects or from file paths, and the List and array overloads are kept only as obsolete forms.
 * System properties come from Backup.SystemProperties, and GetTableReader returns a
 * TableDataReader bound to this database. Disposal releases the base data source first and then
 * the private implementation object.
 */
#region Using Directives

using System;
using System.Data.SqlTypes;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using SelsaRen.Engine;

#endregion

namespace SelsaRen.Backup
{
	/// <summary>
	/// Represents the collection of offline instances
	/// </summary>
	public sealed partial class OfflineDatabase : DataSource, IOfflineDataSource
	{
		#region Public properties

		/// <summary>
		/// SystemProperties.Instance() constructs a new object on every call, so separate reads do
		/// not return the same instance.
		/// </summary>
		public override SelsaRen.Engine.ISystemProperties SystemProperties
		{
			get { return SelsaRen.Backup.SystemProperties.Instance(); }
		}

		#endregion

		#region Public methods
		
		/// <summary>
		/// Gets table data reader via table <see cref="Engine.Table"/> name so user can iterate the rows.
		/// </summary>
		/// <param name="table">ITable to get data reader for.</param>
		/// <returns>Readed table records.</returns>
		public SelsaRen.Engine.ITableDataReader GetTableReader(SelsaRen.Engine.ITable table)
		{
			// Each call creates a new reader that keeps a reference to this database and the given
			// table.
			return new TableDataReader(this, table);
		}

		#endregion

		internal static OfflineDatabase CreateOfflineDatabase(ReadOnlyCollection<IBackup> backups)
		{
			return new OfflineDatabase(backups);
		}

		internal static OfflineDatabase CreateOfflineDatabase(ReadOnlyCollection<string> backups)
		{
			return new OfflineDatabase(backups);
		}

		[Obsolete("This method is obsolete and will be removed in future versions of API. Please use the method accepting ReadOnlyCollection instead.")]
		internal static OfflineDatabase CreateOfflineDatabase(List<IBackup> backups)
		{
			return new OfflineDatabase(backups);
		}

		[Obsolete("This method is obsolete and will be removed in future versions of API. Please use the method accepting ReadOnlyCollection instead.")]
		internal static OfflineDatabase CreateOfflineDatabase(String[] backupFiles)
		{
			return new OfflineDatabase(backupFiles);
		}

        public void Destruct() 
        { 
        }

		/// <summary>
		/// On explicit disposal, the nested finally blocks make m_pImpl.Dispose run even if
		/// base.Dispose(true) throws. The finalizer path only calls base.Dispose(false) and leaves
		/// m_pImpl alone, because other managed objects must not be touched during finalization.
		/// </summary>
		protected override sealed void Dispose(bool disposing)
		{
			if (disposing)
			{
				try
				{
					// release resources
				}
				finally
				{
					try
					{
						base.Dispose(true);
					}
					finally
					{
						m_pImpl.Dispose();
					}
				}
			}
			else
			{
				// release resources
				base.Dispose(false);
			}
		}

		/// <summary>
		/// Implementation object owned by this database and released only on the disposing path.
		/// </summary>
		private readonly OfflineDatabaseImpl m_pImpl;
	}
}

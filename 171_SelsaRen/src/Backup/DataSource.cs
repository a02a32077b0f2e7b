/*
 * Defines the abstract source that provides tables, and the serializable Table built on it.
 * DataSource declares the metadata that a concrete source must supply. It also keeps a
 * lock-guarded map from table ids to weak references, and a Table removes its own entry from that
 * map when disposed. Table exposes fixed metadata and columns keyed by column id, and asks its
 * source for the row count each time.
 */
namespace SelsaRen.Backup
{
	using System;
	using System.Collections.Generic;
    using SelsaRen.Common;
	using SelsaRen.Engine;

	#region Data Source

    public abstract class DataSource : IDataSource
    {
		#region Variables

	    /// <summary>
	    /// Tracks tables by id through WeakReference, so the map itself does not keep a table
	    /// alive; RemoveExistingObject removes the entries.
	    /// </summary>
	    private Dictionary<int, WeakReference> m_existingTables = new Dictionary<int, WeakReference>();
	    /// <summary>
	    /// Lock object guarding every access to m_existingTables in this class.
	    /// </summary>
	    private object m_monitor = new object();
		
        #endregion Variables

		#region Interface Member Functions

        /// <summary>
        /// Returns what SystemProperties.Instance() provides, unless a subclass overrides it.
        /// </summary>
        public virtual SelsaRen.Engine.ISystemProperties SystemProperties
        {
            get
            {
                return SelsaRen.Backup.SystemProperties.Instance();
            }
        }

        public abstract List<SelsaRen.Engine.ITable> Tables { get; }

        public abstract SelsaRen.Engine.SqlServerVersion Version { get; }
        
        public abstract short Id { get; }

        public abstract string Name { get; }

        public abstract int Collation { get; }

        public abstract DateTime DateCreated { get; }

        public abstract Guid FamilyGuid { get; }

        internal abstract unsafe CoreDataSource* GetDataSourceInterface(CoreDataSource* p0);
		
		#endregion Interface Member Functions

        #region Destruction

        /// <summary>
        /// Called from Table.Dispose. Removing an id that is absent has no effect, because
        /// Dictionary.Remove then just returns false.
        /// </summary>
        internal void RemoveExistingObject(int id)
        {
            lock (m_monitor)
            {
                m_existingTables.Remove(id);
            }
        }

        /// <summary>
        /// Empty hook for subclasses; the base class itself releases nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
        }
		
        public void Dispose()
        {
            // Perform actual destruction
            Dispose(true);

            // Suppress member destruction since they are now done
            GC.SuppressFinalize(this);
        }

		#endregion Destruction

        /// <summary>
        /// The internal constructor limits subclasses of DataSource to this assembly.
        /// </summary>
        internal DataSource()
		{
		}
	}

    #endregion Data Source

    #region Table

    [Serializable]
    public sealed class Table : ITable, IDisposable
    {
        #region Variables

        static private string UNKNOWN_SCHEMA_NAME = "UNKNOWN";
        
        /// <summary>
        /// Excluded from serialization, so a deserialized Table has a null source, and Dispose then
        /// skips the removal step.
        /// </summary>
        [NonSerialized]
        private DataSource m_dataSource;
        
        private string m_schemaName;
        
        private string m_name;
        
        private string m_fullName;
		
        private int m_id;
		
        private Boolean m_isSystemTable;
        
        private Boolean m_isKnown;
		
        private Boolean m_isSelsaRenApplicationTable;

        /// <summary>
        /// Columns keyed by column id; this dictionary backs Columns, ColumnIds and the indexer.
        /// </summary>
        private Dictionary<int, IColumn> m_columns;

        #endregion Variables

		#region Interface Member Functions

        public sealed override string ToString()
        {
            return m_fullName;
        }

        public int Id
        {
            get
            {
                return m_id;
            }
        }


        public string FullName
        {
            get
            {
                return m_fullName;
            }
        }

        public Dictionary<int, IColumn>.ValueCollection Columns
        {
            get
            {
                return m_columns.Values;
            }
        }

        /// <summary>
        /// An unknown id throws IndexOutOfRangeException instead of returning null, unlike Row's
        /// integer indexer.
        /// </summary>
        public IColumn this[int colid]
        {
            get
            {
                if (m_columns.ContainsKey(colid))
                {
                    return m_columns[colid];
                }

                throw new IndexOutOfRangeException(string.Format("Column {0} is out of range.", colid));
            }
        }

        public Boolean IsSystemTable
        {
            get
            {
                return m_isSystemTable;
            }
        }

        public string SchemaName
        {
            get
            {
                return m_schemaName;
            }
        }

        public string Name
        {
            get
            {
                return m_name;
            }
        }

        public Boolean IsKnown
        {
            get
            {
                return m_isKnown;
            }
        }

        public Boolean IsSelsaRenApplicationTable
        {
            get
            {
                return m_isSelsaRenApplicationTable;
            }
        }
        [Obsolete("This property will be removed in future versions of SelsaRen Log API. Use IsSelsaRenApplicationTable property instead.")]
        public bool IsApplicationTable
        {
            get
            {
                return IsSelsaRenApplicationTable;
            }
        }

        /// <summary>
        /// The source must implement IOfflineDataSource. Each read asks the source again, and
        /// nothing is cached here.
        /// </summary>
        public ulong RowCount
        {
            get
            {
                IOfflineDataSource offlineDataSource = (m_dataSource as IOfflineDataSource);
                return offlineDataSource.GetTableRowCount(this);
            }
        }

        public Dictionary<int, IColumn>.KeyCollection ColumnIds
        {
            get
            {
                return m_columns.Keys;
            }
        }

        internal DataSource DataSource
        {
            get
            {
                return m_dataSource;
            }
        }

		#endregion Interface Member Functions

        #region Dispose Pattern Implementation

        /// <summary>
        /// Only the table's entry in its source's map is released. m_dataSource is read once into a
        /// local, so the null check and the call use the same value.
        /// </summary>
        protected void Dispose(bool disposing)
        {
            if (disposing)
            {
                DataSource dataSource = m_dataSource;

                if (dataSource != null)
                {
                    dataSource.RemoveExistingObject(m_id);
                }
            }
        }

        public void Dispose()
        {
            // Perform actual destruction
            Dispose(true);

            // Suppress member destruction since they are now done
            GC.SuppressFinalize(this);
        }
        #endregion Dispose Pattern Implementation
    }

    #endregion Table
}

using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Cor = SelsaRen.EngineCore;
using Com = SelsaRen.Common;

namespace SelsaRen.Engine
{
    [Serializable]
    public sealed partial class Table : ITable, ISerializable, IDisposable
    {
        /// <summary>
        /// Not serialized, so a deserialized Table has no data source, and RowCount on it throws
        /// EngineException.
        /// </summary>
        [NonSerialized]
        private DataSource m_dataSource = null;
        private System.Collections.Generic.Dictionary<int, IColumn> m_columns = null;
        private object m_monitor = null;
        private volatile bool m_initialized = false;
        private TableName m_tableName;
        private bool m_isKnown = false;

        private bool m_hasClusteredIndex = false;  // Has this Table object, in case of a real table, a clustered index
        private bool m_hasPrimaryKey = false;  // Has this Table object, in case of a real table, a column considered primary key
        private bool m_hasIdentityColumn = false;  // Has this Table object, in case of a real table, an IDENTITY column

        private void DisposeManagedResources()
        {
        }


        #region Public API
        /// <exclude/>

        public override string ToString()
        {
            return m_tableName.FullName;
        }

        /// <summary>
        /// The system id of the table object.
        /// </summary>
        public int Id
        {
            get { return m_tableName.Id; }
        }
        /// <summary>
        /// Returns three part name of the table object.
        /// </summary>
        public string FullName
        {
            get { return m_tableName.FullName; }
        }
        /// <summary>
        /// Returns list of the columns.
        /// </summary>
        public System.Collections.Generic.Dictionary<int, IColumn>.ValueCollection Columns
        {
            get
            {
                // m_columns starts null, so LazyInitialization must run before it is read.
                LazyInitialization();

                return m_columns.Values;
            }
        }
        /// <summary>
        /// Returns column with specified id.
        /// </summary>
        /// <param name="colid">Columns identifier.</param>
        public IColumn this[int colid]
        {
            get
            {
                LazyInitialization();

                // An unknown column id gives null rather than an exception.
                return m_columns.ContainsKey(colid) ? m_columns[colid] : null;
            }
        }
        /// <summary>
        /// System table flag.
        /// </summary>
        public bool IsSystemTable
        {
            get { return m_tableName.IsSystem; }
        }
        /// <summary>
        /// Returns table owner.
        /// </summary>
        public string SchemaName
        {
            get { return m_tableName.Schema; }
        }
        /// <summary>
        /// Returns local name of the table.
        /// </summary>
        public string Name
        {
            get { return m_tableName.Name; }
        }
        /// <summary>
        /// Available only after initialization.
        /// </summary>
        public bool IsKnown
        {
            // Unlike the other flags, this does not call LazyInitialization, so it stays false
            // until some other member has triggered initialization.
            get { return m_isKnown; }
        }
        /// <summary>
        /// Available only after initialization
        /// </summary>
        public bool HasClusteredIndex
        {
            get
            {
                LazyInitialization();

                return m_hasClusteredIndex;
            }
        }

        /// <summary>
        /// Available only after initialization
        /// </summary>
        public bool HasPrimaryKey
        {
            get
            {
                LazyInitialization();

                return m_hasPrimaryKey;
            }
        }

        /// <summary>
        /// Available only after initialization
        /// </summary>
        public bool HasIdentityColumn
        {
            get
            {
                LazyInitialization();

                return m_hasIdentityColumn;
            }
        }

        /// <summary>
        /// Virtual table flag (views).
        /// </summary>
        public bool IsVirtual
        {
            get { return m_tableName.IsView; }
        }

        /// <summary>
        /// Number of rows in this table.
        /// </summary>
        public ulong RowCount
        {
            get
            {
                // Row counts come only from an offline data source. Any other source, or none at
                // all, throws.
                IOfflineDataSource iods = m_dataSource as IOfflineDataSource;

                if (iods == null)
                    throw new EngineException("Internal error: type of object is incorrect (4)");

                return iods.GetTableRowCount(this);
            }
        }

        /// <summary>
        /// Identifiers of all columns.
        /// </summary>
        public System.Collections.Generic.Dictionary<int, IColumn>.KeyCollection ColumnIds
        {
            get
            {
                LazyInitialization();
                return m_columns.Keys;
            }
        }

        /// <exclude/>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Lazily loaded members are filled before they are written, so the serialized form
            // carries the columns and key flags and not their unloaded state.
            LazyInitialization();
            EngineUtility.SerializeAllMembers(this, info, context);
        }

        #endregion

        #region Other

        internal DataSource DataSource
        {
            get { return m_dataSource; }
        }

        /// <exclude/>
        public Table(SerializationInfo info, StreamingContext context)
        {
            EngineUtility.DeserializeAllMembers(this, info, context);
        }

        #endregion


        #region IDisposable implementation

        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions()]
        protected void Dispose(bool isDisposing)
        {
            if (isDisposing)
            {
                {
                    DisposeManagedResources();
                }
            }
        }

        /// <summary>
        /// Releases all unmanaged resources and performs other
        /// cleanup operations before the object is reclaimed by
        /// garbage collection.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }
        #endregion
    }
}

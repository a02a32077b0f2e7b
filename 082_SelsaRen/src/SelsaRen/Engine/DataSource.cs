using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace SelsaRen.Engine
{
    /// <summary>
    /// Defines the data containers
    /// </summary>
    public abstract unsafe partial class DataSource : IDataSource
    {
        #region Fields
        object m_monitor = new object();
        /// <summary>
        /// Keyed by TableName.Id, so a table added under an id already present replaces the earlier
        /// entry.
        /// </summary>
        Dictionary<int, Table> m_existingTables = new Dictionary<int, Table>();

        ReadOnlyCollection<TableName> m_userTableNames = null;
        ReadOnlyCollection<TableName> m_systemTableNames = null;
        ReadOnlyCollection<ITable> m_tablesColection = null;
        /// <summary>
        /// Volatile so a thread reads the latest value another thread wrote, without taking a lock.
        /// </summary>
        volatile bool m_tablesInitialized = false;
        #endregion

        #region Properties
        /// <summary>
        /// It returns database version
        /// </summary>
        public abstract Common.MsSQL.Db.MsSQLServerVersion Version { get; }

        /// <summary>
        /// Unique id of the data source in the current database
        /// </summary>
        /// <returns>Database id</returns>
        public abstract short Id { get; }

        /// <summary>
        /// Database name
        /// </summary>
        /// <returns>Database name</returns>
        public abstract string Name { get; }

        /// <summary>
        /// Collation used by data source
        /// </summary>
        public abstract int Collation { get; }

        /// <summary>
        /// It returns database creation date
        /// </summary>
        public abstract DateTime DateCreated { get; }

        /// <summary>
        /// Database family in which this database belongs to
        /// </summary>
        /// <returns>Database family</returns>
        public abstract Guid FamilyGuid { get; }

        internal abstract NativeLayouts.NativeBlock16_32* GetCoreDataSource(NativeLayouts.NativeBlock16_32* block);
        internal abstract NativeLayouts.NativeBlock16_34* GetDatabaseConnection(NativeLayouts.NativeBlock16_34* block);

        /// <summary>
        /// Gets entire table list
        /// </summary>
        public virtual List<ITable> Tables
        {
            get
            {
                // Copies the cached collection into a new list on each call, so callers can change
                // the result without touching the cache.
                List<ITable> list = new List<ITable>(TablesCollection);
                return list;
            }
        }

        static string UNKNOWN_SCHEMA_NAME = "UNKNOWN";

        /// <summary>
        /// Returns collection of tables per schema
        /// </summary>
        /// <param name="schemaName">Name of the schema</param>
        [global::System.Runtime.CompilerServices.IndexerName("SchemaTables")]
        public Dictionary<string, Table> this[string schemaName]
        {
            get
            {
                InitializeTables();

                // A new dictionary is built on every call; changing it does not change the stored
                // tables.
                Dictionary<string, Table> result = new Dictionary<string, Table>();
                foreach (Table t in m_existingTables.Values)
                {
                    // string.Equals is ordinal and case-sensitive. A null or unmatched schema name
                    // gives an empty dictionary. If two tables in the schema share a name, the one
                    // enumerated later wins.
                    if (t.SchemaName.Equals(schemaName))
                        result[t.Name] = t;
                }

                return result;
            }
        }

        /// <summary>
        /// Returns reference to the global properties for the system being represented by this Engine instance.
        /// </summary>
        public virtual ISystemProperties SystemProperties
        {
            get { return SelsaRen.Engine.SystemProperties.Instance(); }
        }

        /// <summary>
        /// Returns collection of tables and associated columns, constraints, and indexes defined in the logical source.
        /// </summary>
        public virtual ReadOnlyCollection<ITable> TablesCollection
        {
            get
            {
                // This accessor and the two below run InitializeTables before returning their
                // field, because each field starts as null.
                InitializeTables();
                return m_tablesColection;
            }
        }

        /// <summary>
        /// Returns names of user tables defined in the logical source.
        /// </summary>
        public ReadOnlyCollection<TableName> UserTableNames
        {
            get
            {
                InitializeTables();
                return m_userTableNames;
            }
        }

        /// <summary>
        /// Returns names of system tables defined in the logical source.
        /// </summary>
        public ReadOnlyCollection<TableName> SystemTableNames
        {
            get
            {
                InitializeTables();
                return m_systemTableNames;
            }
        }

        #endregion

        internal DataSource()
        {

        }
        #region Methods

        private Table CreateAndAddTable(TableName tableName)
        {
            Table newTable = new Table(this, tableName);
            // Replaces any table already stored under the same id, with no error on duplicates.
            m_existingTables[tableName.Id] = newTable;
            return newTable;
        }

        /// <summary>
        /// Releases the resources used by this data source.
        /// </summary>
        protected virtual void Dispose([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
        }

        /// <summary>
        /// Releases the resources used by this data source.
        /// </summary>
        public void Dispose()
        {
            // Finalization is suppressed only after cleanup has run, so the object is not
            // finalized again.
            Dispose(true);
            global::System.GC.SuppressFinalize(this);
        }
        #endregion
    }
}

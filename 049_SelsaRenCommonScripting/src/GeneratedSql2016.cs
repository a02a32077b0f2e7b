using System;
using System.Xml.Serialization;
using System.IO;

namespace SelsaRen.Common.Scripting
{
    /// <summary>
    /// Defines the SQL Server 2016 table
    /// <para>SQL Server 2016 defines the types:
    /// UserTable
    /// SystemTable
    /// View
    /// Internal
    /// TableType
    /// History
    /// FileTable
    /// StretchTable
    /// 
    /// For SQL Server 2012: derived from ISql2012SchemaScopedObject
    /// For SQL Server 2008: derived from ISql2008IndexedConstraint
    /// For SQL Server 2005: derived from ISql2005SchemaScopedObject, ISql2005CommentedObject</para>
    /// </summary>
    public class Sql2016Table : Sql2014Table, ISql2016SchemaScopedObject
    {
        #region generated table properties
        /// <summary>
        /// Only the members marked XmlSerializable are written by the serializer; the
        /// external-table and data-source fields below carry no such mark.
        /// </summary>
        private bool isExternal;
        private int dataSourceId;
        private string dataSourceName;
        private Sql2016ExternalDataSource dataSource;
        private int fileFormatId;
        private string fileFormatName;
        private Sql2016ExternalFileFormat fileFormat;
        private string location;
        private string rejectType;
        private string rejectValue;
        private string rejectSampleValue;
        private string distributionType;
        private int shardingColumnId;
        private string shardingColumnName;
        private string remoteSchemaName;
        private string remoteObjectName;
        private string temporalTypeDesc;
        private int temporalType;
        /// <summary>
        /// The history table is held both as an object and as an id; nothing here keeps the two in
        /// step, so a loader must set both.
        /// </summary>
        private Sql2016Table historyTable;
        private int historyTableId;
        private bool isDataConsistencyCheck;
        private bool isRemoteDataArchiveEnabled;
        private string filterPredicate;
        private byte migrationDirection;
        /// <summary>
        /// The field starts true, so a table built here reports its migration as paused until a
        /// loaded value overrides it.
        /// </summary>
        private bool isMigrationPaused = true;


        /// <summary>
        ///  Indicates if table is external table.
        /// </summary>
        public bool IsExternal
        {
            get { return isExternal; }
            set { isExternal = value; }
        }

        /// <summary>
        ///  ID of data source where this table exists (for external table only).
        /// </summary>
        public int DataSourceId
        {
            get { return dataSourceId; }
            set { dataSourceId = value; }
        }

        /// <summary>
        ///  Name of data source where this table exists (for external table only).
        ///  (setter for Hekaton support)
        /// </summary>
        public string DataSourceName
        {
            get { return dataSourceName; }
            set { dataSourceName = value; }
        }

        /// <summary>
        ///  Sql2016ExternalDataSource this table belongs to (for external table only).
        /// </summary>
        public Sql2016ExternalDataSource DataSource
        {
            get { return dataSource; }
            set { dataSource = value; }
        }

        /// <summary>
        ///  ID of external file format (for external file table only).
        /// </summary>
        public int FileFormatId
        {
            get { return fileFormatId; }
            set { fileFormatId = value; }
        }

        /// <summary>
        ///  Name of external file format (for external file table only).
        ///  (setter for Hekaton support)
        /// </summary>
        public string FileFormatName
        {
            get { return fileFormatName; }
            set { fileFormatName = value; }
        }

        /// <summary>
        ///  Sql2016ExternalFileFormat for this table (for external file table only).
        /// </summary>
        public Sql2016ExternalFileFormat FileFormat
        {
            get { return fileFormat; }
            set { fileFormat = value; }
        }

        /// <summary>
        ///  Location of the external file (for external file table only).
        /// </summary>
        public string Location
        {
            get { return location; }
            set { location = value; }
        }

        /// <summary>
        ///  Reject type (for external table only).
        /// </summary>
        public string RejectType
        {
            get { return rejectType; }
            set { rejectType = value; }
        }

        /// <summary>
        ///  Reject value (for external table only).
        /// </summary>
        public string RejectValue
        {
            get { return rejectValue; }
            set { rejectValue = value; }
        }

        /// <summary>
        ///  Reject sampling value (for external table only).
        /// </summary>
        public string RejectSampleValue
        {
            get { return rejectSampleValue; }
            set { rejectSampleValue = value; }
        }

        /// <summary>
        ///  Distribution type (for external table only).
        /// </summary>
        public string DistributionType
        {
            get { return distributionType; }
            set { distributionType = value; }
        }

        /// <summary>
        ///  Sharding column ID (for external table only).
        /// </summary>
        public int ShardingColumnId
        {
            get { return shardingColumnId; }
            set { shardingColumnId = value; }
        }

        /// <summary>
        ///  Sharding column identifier (for external table only).
        ///  (setter for Hekaton support)
        /// </summary>
        public string ShardingColumnName
        {
            get { return shardingColumnName; }
            set { shardingColumnName = value; }
        }

        /// <summary>
        ///  Remote schema name (for external table only).
        /// </summary>
        public string RemoteSchemaName
        {
            get { return remoteSchemaName; }
            set { remoteSchemaName = value; }
        }

        /// <summary>
        ///  Remote object name (for external table only).
        /// </summary>
        public string RemoteObjectName
        {
            get { return remoteObjectName; }
            set { remoteObjectName = value; }
        }

        /// <summary>
        ///  When the table is representing history table, this will provide how is it related with system-versioned table.
        /// </summary>
        public string TemporalTypeDesc
        {
            get { return temporalTypeDesc; }
            set { temporalTypeDesc = value; }
        }

        /// <summary>
        ///  When the table is representing history table, this will provide how is it related with system-versioned table. Values: NONE, HISTORY_TABLE, SYSTEM_VERSIONED_TABLE
        /// </summary>
        [XmlSerializable]
        public int TemporalType
        {
            // The raw number is stored as given; IsSystemVersioned and IsHistoryTable read meaning
            // from it, while TemporalTypeDesc is kept apart and never checked against it.
            get { return temporalType; }
            set { temporalType = value; }
        }
       
        /// <summary>
        ///  When the table is defined as system-versioned table, historyTableId will have the object_id of the underlying system-versioned history table. Otherwise, it will have 0.
        /// </summary>
        [XmlSerializable]
        public int HistoryTableId
        {
            get { return historyTableId; }
            set { historyTableId = value; }
        }
       
        /// <summary>
        ///  When the table is defined as a system-versioned table, isDataConsistencyCheck will show whether checking for data consistency is a required step for the migration of a system-versioned temporal table.
        /// </summary>
        [XmlSerializable]
        public bool IsDataConsistencyCheck
        {
            get { return isDataConsistencyCheck; }
            set { isDataConsistencyCheck = value; }
        }
        
        /// <summary>
        ///  When the table is defined as a system-versioned table, HistoryTable will hold history table object from the underlying system-versioned history table. 
        /// </summary>
        public Sql2016Table HistoryTable 
        {
            get { return historyTable; }
            set { historyTable = value; }
        }

        /// <summary>
        ///  Indicates if remote data archive is enabled for the table.
        ///  Null if remote server is not SQL Azure.
        /// </summary>
        [XmlSerializable]
        public bool IsRemoteDataArchiveEnabled
        {
            get { return isRemoteDataArchiveEnabled; }
            set { isRemoteDataArchiveEnabled = value; }
        }

        /// <summary>
        ///  Indicates filter predicated used to select only part of table rows eligible for remote data archive migration.
        ///  Null if remote server is not SQL Azure.
        /// </summary>
        [XmlSerializable]
        public string FilterPredicate
        {
            get { return filterPredicate; }
            set { filterPredicate = value; }
        }

        /// <summary>
        ///  Indicates if the migration direction is outbound or inbound.
        ///  Null if remote server is not SQL Azure.
        ///  Value = 1  Outbound 
        ///  Value = 2  Inbound
        ///  Value = 3  Pause Inbound
        /// </summary>
        [XmlSerializable]
        public byte MigrationDirection 
        {
            // Any byte is accepted; the summary lists 1 to 3, and 0 is what a fresh table holds.
            get { return migrationDirection; }
            set { migrationDirection = value; }
        }

        /// <summary>
        /// Indicates whether stretch operation is allowed on this table.
        /// Null if remote server is not SQL Azure.
        /// </summary>
        [XmlSerializable]
        public bool IsMigrationPaused
        {
            get { return isMigrationPaused; }
            set { isMigrationPaused = value; }
        }

        /// <summary>
        /// Indicates whether table is a system-versioned table.
        /// </summary>
        public bool IsSystemVersioned
        {
            // Only temporal type 2 counts as system-versioned; 0 and any other value give false.
            get
            {
                //2 = SYSTEM_VERSIONED_TABLE
                return temporalType == 2;
            }
        }

        /// <summary>
        /// Indicates whether table is a history table.
        /// </summary>
        public bool IsHistoryTable
        {
            // Only temporal type 1 counts as a history table, so a table is never both a history
            // table and system-versioned at once.
            get
            {
                //1 = HISTORY_TABLE
                return temporalType == 1;
            }
        }

        #endregion

        /// <summary>
        /// Creates table-specific CDC Information store
        /// </summary>
        /// <returns></returns>
        internal override Sql2008CDCInformation CreateCdcInformation()
        {
            // Each factory below returns the 2016 class so that child objects built by the shared
            // base code match the release of their owner.
            return new Sql2016CdcInformation();
        }

        /// <summary>
        /// Creates table-specific Sql2008Column store
        /// </summary>
        /// <returns></returns>
        override internal SqlColumn CreateColumn()
        {
            return new Sql2016Column();
        }

        /// <summary>
        /// Creates table-specific Sql2008Index store
        /// </summary>
        /// <returns></returns>
        override internal SqlIndex CreateIndex()
        {
            return new Sql2016Index();
        }

        /// <summary>
        /// Creates table-specific Sql2008Unique store
        /// </summary>
        /// <returns></returns>
        override internal SqlUnique CreateUnique()
        {
            return new Sql2016Unique();
        }

        /// <summary>
        /// Creates table-specific Sql2008PrimaryKey store
        /// </summary>
        /// <returns></returns>
        override internal SqlPrimaryKey CreatePrimaryKey()
        {
            return new Sql2016PrimaryKey();
        }
        /// <summary>
        /// Creates XML index store
        /// </summary>
        /// <returns></returns>
        override internal Sql2005XmlIndex CreateXmlIndex()
        {
            return new Sql2016XmlIndex();
        }
        /// <summary>
        /// Creates statistics store
        /// </summary>
        /// <returns></returns>
        override internal SqlStatistics CreateStatistics()
        {
            return new Sql2016Statistics();
        }

        /// <summary>
        /// Creates table-specific partition store
        /// </summary>
        /// <returns></returns>
        override internal Sql2008Partition CreatePartition()
        {
            return new Sql2016Partition();
        }

        /// <summary>
        /// Uses the qualified name so that a table shows as schema and name in lists and logs.
        /// </summary>
        public override string ToString()
        {
            return QualifiedName;
        }
    }

    /// <summary>
    /// Defines Table "type"
    /// </summary>
    public class Sql2016TableTypeObject : Sql2014TableTypeObject, ISql2016Object
    {
        /// <summary>
        /// Creates table-specific CDC Information store
        /// </summary>
        /// <returns></returns>
        internal override Sql2008CDCInformation CreateCdcInformation()
        {
            // The table type uses the same 2016 child classes as a table, so columns and indexes
            // script alike for both.
            return new Sql2016CdcInformation();
        }

        /// <summary>
        /// Creates table-specific column store
        /// </summary>
        /// <returns></returns>
        override internal SqlColumn CreateColumn()
        {
            return new Sql2016Column();
        }

        /// <summary>
        /// Creates table-specific Sql2008Index store
        /// </summary>
        /// <returns></returns>
        override internal SqlIndex CreateIndex()
        {
            return new Sql2016Index();
        }

        /// <summary>
        /// Creates table-specific Sql2008Unique store
        /// </summary>
        /// <returns></returns>
        override internal SqlUnique CreateUnique()
        {
            return new Sql2016Unique();
        }

        /// <summary>
        /// Creates table-specific Sql2008PrimaryKey store
        /// </summary>
        /// <returns></returns>
        override internal SqlPrimaryKey CreatePrimaryKey()
        {
            return new Sql2016PrimaryKey();
        }
        /// <summary>
        /// Creates XML index store
        /// </summary>
        /// <returns></returns>
        override internal Sql2005XmlIndex CreateXmlIndex()
        {
            return new Sql2016XmlIndex();
        }
        /// <summary>
        /// Creates statistics store
        /// </summary>
        /// <returns></returns>
        override internal SqlStatistics CreateStatistics()
        {
            return new Sql2016Statistics();
        }

        /// <summary>
        /// Creates table-specific partition store
        /// </summary>
        /// <returns></returns>
        override internal Sql2008Partition CreatePartition()
        {
            return new Sql2016Partition();
        }
    }

    /// <summary>
    /// Defines the SQL Server 2016 trigger
    /// <para>SQL Server 2016 defines the types:
    /// TableTrigger
    /// DatabaseTrigger
    /// 
    /// For SQL Server 2012: no changes
    /// For SQL Server 2008: no changes
    /// For SQL Server 2005: no changes</para>
    /// </summary>
    public class Sql2016Trigger : Sql2014Trigger, ISql2016ModuleObject
    {

    }

    /// <summary>
    /// Defines the SQL Server 2016 "Type"
    /// <para>SQL Server 2016 defines the types:
    ///
    /// For SQL Server 2012: no changes
    /// For SQL Server 2008: no changes
    /// For SQL Server 2005: no changes</para>
    /// </summary>
    public class Sql2016Type : Sql2014Type, ISql2016Type
    {

    }

    /// <summary>
    /// Defines the SQL Server 2016 user
    /// <para>SQL Server 2016 defines the types:
    /// SQL user
    /// Windows user with login
    /// Windows user without login
    /// 
    /// For SQL Server 2012: contained database changes
    /// For SQL Server 2008: no changes
    /// For SQL Server 2005: no changes</para>
    /// </summary>
    public class Sql2016User : Sql2014User, ISql2016User
    {
        #region generated user properties
        private bool allowEncryptedValueModifications;


        /// <summary>
        ///  Specifies whether the user can read or write the encrypted columns.
        /// </summary>
        [XmlSerializable]
        public bool AllowEncryptedValueModifications
        {
            get { return allowEncryptedValueModifications; }
            set { allowEncryptedValueModifications = value; }
        }

        #endregion
        /// <summary>
        /// Appends the information about the user scripting options
        /// </summary>
        /// <param name="script">StreamWriter instance</param>
        /// <returns>True if something was scripted, false otherwise</returns>
        override internal bool ScriptUserOptions(StreamWriter script)
        {
            // The base options are written first; the flag it returns tells the later option
            // whether a separator is needed before it.
            bool scriptUsed = base.ScriptUserOptions(script);

            //encrypted value modifications
            if (allowEncryptedValueModifications && UserTypeCode == Sql2005UserType.SqlUser)
            {
                // scriptUsed is passed in so the writer can place a separator when an earlier
                // option was already written.
                WriteUserWithOption(script, "ALLOW_ENCRYPTED_VALUE_MODIFICATIONS = ON", scriptUsed);
                // Set after writing so that any option appended by a subclass also gets its
                // separator.
                scriptUsed = true;
            }

            return scriptUsed;
        }

    }

    /// <summary>
    /// Defines the SQL Server 2016 view
    /// <para>SQL Server 2016 defines the types:
    /// 
    /// For SQL Server 2012: no changes
    /// For SQL Server 2008: no changes
    /// For SQL Server 2005: no changes</para>
    /// </summary>
    public class Sql2016View : Sql2014View, ISql2016ModuleObject
    {
        #region Methods
        /// <summary>
        /// Creates table-specific column store
        /// </summary>
        /// <returns></returns>
        override internal SqlColumn CreatelColumn()
        {
            // This override is named CreatelColumn, so it only replaces a base member of that
            // exact spelling.
            return new Sql2016Column();
        }

        /// <summary>
        /// Creates view-specific Sql2016Index store
        /// </summary>
        /// <returns></returns>
        override internal SqlIndex CreateIndex()
        {
            return new Sql2016Index();
        }

        /// <summary>
        /// Creates statistics store
        /// </summary>
        /// <returns></returns>
        override internal SqlStatistics CreateStatistics()
        {
            return new Sql2016Statistics();
        }
        #endregion
    }

    /// <summary>
    /// Defines the SQL Server 2016 XML schema collection
    /// <para>SQL Server 2016 defines the types:
    /// 
    /// For SQL Server 2012: no changes
    /// For SQL Server 2008: no changes
    /// For SQL Server 2005: no changes</para>
    /// </summary>
    public class Sql2016XmlSchemaCollection : Sql2014XmlSchemaCollection, ISql2016SchemaScopedObject
    {

    }
}

using System;

namespace SelsaRen.Common.SqlServer2000
{
    /// <summary>
    /// All members are const, so their values are compiled into every caller. Changing a value here
    /// needs those callers rebuilt before they see it.
    /// </summary>
    public static class DboSysaltfilesTraits
    {
        public const string FULL_NAME = "[dbo].[sysaltfiles]"; // Full name of the table
        public const int ID = 94; // Object ID of the table
        public const string SCHEMA = "dbo"; // Schema name of the table
        public const string NAME = "sysaltfiles"; // Name of the table
        public const string TYPE = "S"; // Type of the table
        public const bool IS_SYSTEM_TABLE = true; // Is this table a system table?
        public const bool IS_TABLE = true; // Is this object a table? (If this trait is true, this means that the object is a true table and not for e.g a view)
        public const bool IS_FAKE_TABLE = true; // Is this object a fake table?
        public const bool IS_TABLE_FUNCTION = true; // Is this a table function?
        
        public const int FILEID_COLUMN_ID  = 1; // Column-id for the FILEID column
        public const int GROUPID_COLUMN_ID  = 2; // Column-id for the GROUPID column
        public const int SIZE_COLUMN_ID  = 3; // Column-id for the SIZE column
        public const int MAXSIZE_COLUMN_ID  = 4; // Column-id for the MAXSIZE column
        public const int GROWTH_COLUMN_ID  = 5; // Column-id for the GROWTH column
        public const int STATUS_COLUMN_ID  = 6; // Column-id for the STATUS column
        public const int PERF_COLUMN_ID  = 7; // Column-id for the PERF column
        /// <summary>
        /// DBID sits at position 8 here, ahead of NAME and FILENAME. Each of those is one higher
        /// than its counterpart in DboSysfilesTraits, so the two classes' ids must not be used
        /// interchangeably.
        /// </summary>
        public const int DBID_COLUMN_ID  = 8; // Column-id for the DBID column
        public const int NAME_COLUMN_ID  = 9; // Column-id for the NAME column
        public const int FILENAME_COLUMN_ID  = 10; // Column-id for the FILENAME column
        public const int CREATELSN_COLUMN_ID  = 11; // Column-id for the CREATELSN column
        public const int DROPLSN_COLUMN_ID  = 12; // Column-id for the DROPLSN column
    }

    /// <summary>
    /// The small ids of the "S" objects (1 to 96 in this file) stand apart from the view ids, which
    /// are above two billion.
    /// </summary>
    public static class DboSyscacheobjectsTraits
    {
        public const string FULL_NAME = "[dbo].[syscacheobjects]"; // Full name of the table
        public const int ID = 55; // Object ID of the table
        public const string SCHEMA = "dbo"; // Schema name of the table
        public const string NAME = "syscacheobjects"; // Name of the table
        public const string TYPE = "S"; // Type of the table
        public const bool IS_SYSTEM_TABLE = true; // Is this table a system table?
        public const bool IS_TABLE = true; // Is this object a table? (If this trait is true, this means that the object is a true table and not for e.g a view)
        public const bool IS_FAKE_TABLE = true; // Is this object a fake table?
        public const bool IS_TABLE_FUNCTION = true; // Is this a table function?
        
        public const int BUCKETID_COLUMN_ID  = 1; // Column-id for the BUCKETID column
        public const int CACHEOBJTYPE_COLUMN_ID  = 2; // Column-id for the CACHEOBJTYPE column
        public const int OBJTYPE_COLUMN_ID  = 3; // Column-id for the OBJTYPE column
        public const int OBJID_COLUMN_ID  = 4; // Column-id for the OBJID column
        public const int DBID_COLUMN_ID  = 5; // Column-id for the DBID column
        public const int DBIDEXEC_COLUMN_ID  = 6; // Column-id for the DBIDEXEC column
        public const int UID_COLUMN_ID  = 7; // Column-id for the UID column
        public const int REFCOUNTS_COLUMN_ID  = 8; // Column-id for the REFCOUNTS column
        public const int USECOUNTS_COLUMN_ID  = 9; // Column-id for the USECOUNTS column
        public const int PAGESUSED_COLUMN_ID  = 10; // Column-id for the PAGESUSED column
        public const int LASTTIME_COLUMN_ID  = 11; // Column-id for the LASTTIME column
        public const int MAXEXECTIME_COLUMN_ID  = 12; // Column-id for the MAXEXECTIME column
        public const int AVGEXECTIME_COLUMN_ID  = 13; // Column-id for the AVGEXECTIME column
        public const int LASTREADS_COLUMN_ID  = 14; // Column-id for the LASTREADS column
        public const int LASTWRITES_COLUMN_ID  = 15; // Column-id for the LASTWRITES column
        public const int SETOPTS_COLUMN_ID  = 16; // Column-id for the SETOPTS column
        public const int LANGID_COLUMN_ID  = 17; // Column-id for the LANGID column
        public const int DATEFORMAT_COLUMN_ID  = 18; // Column-id for the DATEFORMAT column
        public const int STATUS_COLUMN_ID  = 19; // Column-id for the STATUS column
        public const int SQLBYTES_COLUMN_ID  = 20; // Column-id for the SQLBYTES column
        public const int SQL_COLUMN_ID  = 21; // Column-id for the SQL column
    }

    public static class DboSyscharsetsTraits
    {
        public const string FULL_NAME = "[dbo].[syscharsets]"; // Full name of the table
        public const int ID = 45; // Object ID of the table
        public const string SCHEMA = "dbo"; // Schema name of the table
        public const string NAME = "syscharsets"; // Name of the table
        public const string TYPE = "S"; // Type of the table
        public const bool IS_SYSTEM_TABLE = true; // Is this table a system table?
        public const bool IS_TABLE = true; // Is this object a table? (If this trait is true, this means that the object is a true table and not for e.g a view)
        public const bool IS_FAKE_TABLE = true; // Is this object a fake table?
        public const bool IS_TABLE_FUNCTION = true; // Is this a table function?
        
        /// <summary>
        /// TYPE_COLUMN_ID is a column position, whereas the TYPE constant above is the object's
        /// kind code. They share a word but not a meaning.
        /// </summary>
        public const int TYPE_COLUMN_ID  = 1; // Column-id for the TYPE column
        /// <summary>
        /// ID_COLUMN_ID is the position of the ID column, not the object id held in ID above.
        /// </summary>
        public const int ID_COLUMN_ID  = 2; // Column-id for the ID column
        public const int CSID_COLUMN_ID  = 3; // Column-id for the CSID column
        public const int STATUS_COLUMN_ID  = 4; // Column-id for the STATUS column
        public const int NAME_COLUMN_ID  = 5; // Column-id for the NAME column
        public const int DESCRIPTION_COLUMN_ID  = 6; // Column-id for the DESCRIPTION column
        public const int BINARYDEFINITION_COLUMN_ID  = 7; // Column-id for the BINARYDEFINITION column
    }

    public static class DboSyscolumnsTraits
    {
        public const string FULL_NAME = "[dbo].[syscolumns]"; // Full name of the table
        public const int ID = 3; // Object ID of the table
        public const string SCHEMA = "dbo"; // Schema name of the table
        public const string NAME = "syscolumns"; // Name of the table
        public const string TYPE = "S"; // Type of the table
        public const bool IS_SYSTEM_TABLE = true; // Is this table a system table?
        public const bool IS_TABLE = true; // Is this object a table? (If this trait is true, this means that the object is a true table and not for e.g a view)
        public const bool IS_FAKE_TABLE = true; // Is this object a fake table?
        public const bool IS_TABLE_FUNCTION = true; // Is this a table function?
        
        /// <summary>
        /// NAME comes first and ID second here, the reverse of tables that key on ID first. Use the
        /// named constant rather than assuming a common order across tables.
        /// </summary>
        public const int NAME_COLUMN_ID  = 1; // Column-id for the NAME column
        public const int ID_COLUMN_ID  = 2; // Column-id for the ID column
        public const int XTYPE_COLUMN_ID  = 3; // Column-id for the XTYPE column
        public const int TYPESTAT_COLUMN_ID  = 4; // Column-id for the TYPESTAT column
        public const int XUSERTYPE_COLUMN_ID  = 5; // Column-id for the XUSERTYPE column
        public const int LENGTH_COLUMN_ID  = 6; // Column-id for the LENGTH column
        public const int XPREC_COLUMN_ID  = 7; // Column-id for the XPREC column
        public const int XSCALE_COLUMN_ID  = 8; // Column-id for the XSCALE column
        public const int COLID_COLUMN_ID  = 9; // Column-id for the COLID column
        public const int XOFFSET_COLUMN_ID  = 10; // Column-id for the XOFFSET column
        public const int BITPOS_COLUMN_ID  = 11; // Column-id for the BITPOS column
        public const int RESERVED_COLUMN_ID  = 12; // Column-id for the RESERVED column
        public const int COLSTAT_COLUMN_ID  = 13; // Column-id for the COLSTAT column
        public const int CDEFAULT_COLUMN_ID  = 14; // Column-id for the CDEFAULT column
        public const int DOMAIN_COLUMN_ID  = 15; // Column-id for the DOMAIN column
        public const int NUMBER_COLUMN_ID  = 16; // Column-id for the NUMBER column
        public const int COLORDER_COLUMN_ID  = 17; // Column-id for the COLORDER column
        public const int AUTOVAL_COLUMN_ID  = 18; // Column-id for the AUTOVAL column
        public const int OFFSET_COLUMN_ID  = 19; // Column-id for the OFFSET column
        public const int COLLATIONID_COLUMN_ID  = 20; // Column-id for the COLLATIONID column
        public const int LANGUAGE_COLUMN_ID  = 21; // Column-id for the LANGUAGE column
    }

    public static class DboSyscommentsTraits
    {
        public const string FULL_NAME = "[dbo].[syscomments]"; // Full name of the table
        public const int ID = 6; // Object ID of the table
        public const string SCHEMA = "dbo"; // Schema name of the table
        public const string NAME = "syscomments"; // Name of the table
        public const string TYPE = "S"; // Type of the table
        public const bool IS_SYSTEM_TABLE = true; // Is this table a system table?
        public const bool IS_TABLE = true; // Is this object a table? (If this trait is true, this means that the object is a true table and not for e.g a view)
        public const bool IS_FAKE_TABLE = true; // Is this object a fake table?
        public const bool IS_TABLE_FUNCTION = true; // Is this a table function?
        
        public const int ID_COLUMN_ID  = 1; // Column-id for the ID column
        public const int NUMBER_COLUMN_ID  = 2; // Column-id for the NUMBER column
        public const int COLID_COLUMN_ID  = 3; // Column-id for the COLID column
        public const int STATUS_COLUMN_ID  = 4; // Column-id for the STATUS column
        public const int CTEXT_COLUMN_ID  = 5; // Column-id for the CTEXT column
    }

    /// <summary>
    /// This column layout matches DboSyscurconfigsTraits one for one (VALUE 1, CONFIG 2, COMMENT 3,
    /// STATUS 4), while the object ids differ (37 vs 38).
    /// </summary>
    public static class DboSysconfiguresTraits
    {
        public const string FULL_NAME = "[dbo].[sysconfigures]"; // Full name of the table
        public const int ID = 37; // Object ID of the table
        public const string SCHEMA = "dbo"; // Schema name of the table
        public const string NAME = "sysconfigures"; // Name of the table
        public const string TYPE = "S"; // Type of the table
        public const bool IS_SYSTEM_TABLE = true; // Is this table a system table?
        public const bool IS_TABLE = true; // Is this object a table? (If this trait is true, this means that the object is a true table and not for e.g a view)
        public const bool IS_FAKE_TABLE = true; // Is this object a fake table?
        public const bool IS_TABLE_FUNCTION = true; // Is this a table function?
        
        public const int VALUE_COLUMN_ID  = 1; // Column-id for the VALUE column
        public const int CONFIG_COLUMN_ID  = 2; // Column-id for the CONFIG column
        public const int COMMENT_COLUMN_ID  = 3; // Column-id for the COMMENT column
        public const int STATUS_COLUMN_ID  = 4; // Column-id for the STATUS column
    }

    /// <summary>
    /// This is a view: TYPE is "V" and every flag is false. This is the pattern shared by all "V"
    /// entries in this file.
    /// </summary>
    public static class DboSysconstraintsTraits
    {
        public const string FULL_NAME = "[dbo].[sysconstraints]"; // Full name of the table
        /// <summary>
        /// View ids here are large positive values that still fit in int, whose maximum is
        /// 2147483647. Keep the field type int so that comparisons against a catalog id column stay
        /// within one type.
        /// </summary>
        public const int ID = 2137058649; // Object ID of the table
        public const string SCHEMA = "dbo"; // Schema name of the table
        public const string NAME = "sysconstraints"; // Name of the table
        public const string TYPE = "V"; // Type of the table
        public const bool IS_SYSTEM_TABLE = false; // Is this table a system table?
        public const bool IS_TABLE = false; // Is this object a table? (If this trait is true, this means that the object is a true table and not for e.g a view)
        public const bool IS_FAKE_TABLE = false; // Is this object a fake table?
        public const bool IS_TABLE_FUNCTION = false; // Is this a table function?
        
        public const int CONSTID_COLUMN_ID  = 1; // Column-id for the CONSTID column
        public const int ID_COLUMN_ID  = 2; // Column-id for the ID column
        public const int COLID_COLUMN_ID  = 3; // Column-id for the COLID column
        public const int SPARE1_COLUMN_ID  = 4; // Column-id for the SPARE1 column
        public const int STATUS_COLUMN_ID  = 5; // Column-id for the STATUS column
        public const int ACTIONS_COLUMN_ID  = 6; // Column-id for the ACTIONS column
        public const int ERROR_COLUMN_ID  = 7; // Column-id for the ERROR column
    }

    /// <summary>
    /// The column layout is the same as DboSysconfiguresTraits; only the names and the object id
    /// differ.
    /// </summary>
    public static class DboSyscurconfigsTraits
    {
        public const string FULL_NAME = "[dbo].[syscurconfigs]"; // Full name of the table
        public const int ID = 38; // Object ID of the table
        public const string SCHEMA = "dbo"; // Schema name of the table
        public const string NAME = "syscurconfigs"; // Name of the table
        public const string TYPE = "S"; // Type of the table
        public const bool IS_SYSTEM_TABLE = true; // Is this table a system table?
        public const bool IS_TABLE = true; // Is this object a table? (If this trait is true, this means that the object is a true table and not for e.g a view)
        public const bool IS_FAKE_TABLE = true; // Is this object a fake table?
        public const bool IS_TABLE_FUNCTION = true; // Is this a table function?
        
        public const int VALUE_COLUMN_ID  = 1; // Column-id for the VALUE column
        public const int CONFIG_COLUMN_ID  = 2; // Column-id for the CONFIG column
        public const int COMMENT_COLUMN_ID  = 3; // Column-id for the COMMENT column
        public const int STATUS_COLUMN_ID  = 4; // Column-id for the STATUS column
    }

    public static class DboSyscursorcolumnsTraits
    {
        public const string FULL_NAME = "[dbo].[syscursorcolumns]"; // Full name of the table
        public const int ID = 53; // Object ID of the table
        public const string SCHEMA = "dbo"; // Schema name of the table
        public const string NAME = "syscursorcolumns"; // Name of the table
        public const string TYPE = "S"; // Type of the table
        public const bool IS_SYSTEM_TABLE = true; // Is this table a system table?
        public const bool IS_TABLE = true; // Is this object a table? (If this trait is true, this means that the object is a true table and not for e.g a view)
        public const bool IS_FAKE_TABLE = true; // Is this object a fake table?
        public const bool IS_TABLE_FUNCTION = true; // Is this a table function?
        
        public const int CURSOR_HANDLE_COLUMN_ID  = 1; // Column-id for the CURSOR_HANDLE column
        public const int COLUMN_NAME_COLUMN_ID  = 2; // Column-id for the COLUMN_NAME column
        public const int ORDINAL_POSITION_COLUMN_ID  = 3; // Column-id for the ORDINAL_POSITION column
        public const int COLUMN_CHARACTERISTICS_FLAGS_COLUMN_ID  = 4; // Column-id for the COLUMN_CHARACTERISTICS_FLAGS column
        public const int COLUMN_SIZE_COLUMN_ID  = 5; // Column-id for the COLUMN_SIZE column
        public const int DATA_TYPE_SQL_COLUMN_ID  = 6; // Column-id for the DATA_TYPE_SQL column
        public const int COLUMN_PRECISION_COLUMN_ID  = 7; // Column-id for the COLUMN_PRECISION column
        public const int COLUMN_SCALE_COLUMN_ID  = 8; // Column-id for the COLUMN_SCALE column
        public const int ORDER_POSITION_COLUMN_ID  = 9; // Column-id for the ORDER_POSITION column
        public const int ORDER_DIRECTION_COLUMN_ID  = 10; // Column-id for the ORDER_DIRECTION column
        public const int HIDDEN_COLUMN_COLUMN_ID  = 11; // Column-id for the HIDDEN_COLUMN column
        public const int COLUMNID_COLUMN_ID  = 12; // Column-id for the COLUMNID column
        public const int OBJECTID_COLUMN_ID  = 13; // Column-id for the OBJECTID column
        public const int DBID_COLUMN_ID  = 14; // Column-id for the DBID column
        public const int DBNAME_COLUMN_ID  = 15; // Column-id for the DBNAME column
    }

    /// <summary>
    /// Columns are named exactly as the constants spell them. A lookup by name must use this
    /// spelling, because the constant name and the column name are kept in step.
    /// </summary>
    public static class DboSyscursorrefsTraits
    {
        public const string FULL_NAME = "[dbo].[syscursorrefs]"; // Full name of the table
        public const int ID = 51; // Object ID of the table
        public const string SCHEMA = "dbo"; // Schema name of the table
        public const string NAME = "syscursorrefs"; // Name of the table
        public const string TYPE = "S"; // Type of the table
        public const bool IS_SYSTEM_TABLE = true; // Is this table a system table?
        public const bool IS_TABLE = true; // Is this object a table? (If this trait is true, this means that the object is a true table and not for e.g a view)
        public const bool IS_FAKE_TABLE = true; // Is this object a fake table?
        public const bool IS_TABLE_FUNCTION = true; // Is this a table function?
        
        public const int REFERENCE_NAME_COLUMN_ID  = 1; // Column-id for the REFERENCE_NAME column
        public const int CURSOR_SCOPE_COLUMN_ID  = 2; // Column-id for the CURSOR_SCOPE column
        /// <summary>
        /// The name is kept exactly as given in this list; it is not shortened from any other form.
        /// </summary>
        public const int CURSOR_HANDL_COLUMN_ID  = 3; // Column-id for the CURSOR_HANDL column
    }

    public static class DboSyscursorsTraits
    {
        public const string FULL_NAME = "[dbo].[syscursors]"; // Full name of the table
        public const int ID = 52; // Object ID of the table
        public const string SCHEMA = "dbo"; // Schema name of the table
        public const string NAME = "syscursors"; // Name of the table
        public const string TYPE = "S"; // Type of the table
        public const bool IS_SYSTEM_TABLE = true; // Is this table a system table?
        public const bool IS_TABLE = true; // Is this object a table? (If this trait is true, this means that the object is a true table and not for e.g a view)
        public const bool IS_FAKE_TABLE = true; // Is this object a fake table?
        public const bool IS_TABLE_FUNCTION = true; // Is this a table function?
        
        public const int CURSOR_HANDLE_COLUMN_ID  = 1; // Column-id for the CURSOR_HANDLE column
        public const int CURSOR_NAME_COLUMN_ID  = 2; // Column-id for the CURSOR_NAME column
        public const int STATUS_COLUMN_ID  = 3; // Column-id for the STATUS column
        public const int MODEL_COLUMN_ID  = 4; // Column-id for the MODEL column
        public const int CONCURRENCY_COLUMN_ID  = 5; // Column-id for the CONCURRENCY column
        public const int SCROLLABLE_COLUMN_ID  = 6; // Column-id for the SCROLLABLE column
        public const int OPEN_STATUS_COLUMN_ID  = 7; // Column-id for the OPEN_STATUS column
        public const int CURSOR_ROWS_COLUMN_ID  = 8; // Column-id for the CURSOR_ROWS column
        public const int FETCH_STATUS_COLUMN_ID  = 9; // Column-id for the FETCH_STATUS column
        public const int COLUMN_COUNT_COLUMN_ID  = 10; // Column-id for the COLUMN_COUNT column
        public const int ROW_COUNT_COLUMN_ID  = 11; // Column-id for the ROW_COUNT column
        public const int LAST_OPERATION_COLUMN_ID  = 12; // Column-id for the LAST_OPERATION column
    }

    public static class DboSyscursortablesTraits
    {
        public const string FULL_NAME = "[dbo].[syscursortables]"; // Full name of the table
        public const int ID = 54; // Object ID of the table
        public const string SCHEMA = "dbo"; // Schema name of the table
        public const string NAME = "syscursortables"; // Name of the table
        public const string TYPE = "S"; // Type of the table
        public const bool IS_SYSTEM_TABLE = true; // Is this table a system table?
        public const bool IS_TABLE = true; // Is this object a table? (If this trait is true, this means that the object is a true table and not for e.g a view)
        public const bool IS_FAKE_TABLE = true; // Is this object a fake table?
        public const bool IS_TABLE_FUNCTION = true; // Is this a table function?
        
        public const int CURSOR_HANDLE_COLUMN_ID  = 1; // Column-id for the CURSOR_HANDLE column
        public const int TABLE_OWNER_COLUMN_ID  = 2; // Column-id for the TABLE_OWNER column
        public const int TABLE_NAME_COLUMN_ID  = 3; // Column-id for the TABLE_NAME column
        public const int OPTIMIZER_HINT_COLUMN_ID  = 4; // Column-id for the OPTIMIZER_HINT column
        public const int LOCK_TYPE_COLUMN_ID  = 5; // Column-id for the LOCK_TYPE column
        public const int SERVER_NAME_COLUMN_ID  = 6; // Column-id for the SERVER_NAME column
        public const int OBJECTID_COLUMN_ID  = 7; // Column-id for the OBJECTID column
        public const int DBID_COLUMN_ID  = 8; // Column-id for the DBID column
        public const int DBNAME_COLUMN_ID  = 9; // Column-id for the DBNAME column
    }

    public static class DboSysdatabasesTraits
    {
        public const string FULL_NAME = "[dbo].[sysdatabases]"; // Full name of the table
        public const int ID = 30; // Object ID of the table
        public const string SCHEMA = "dbo"; // Schema name of the table
        public const string NAME = "sysdatabases"; // Name of the table
        public const string TYPE = "S"; // Type of the table
        public const bool IS_SYSTEM_TABLE = true; // Is this table a system table?
        public const bool IS_TABLE = true; // Is this object a table? (If this trait is true, this means that the object is a true table and not for e.g a view)
        public const bool IS_FAKE_TABLE = true; // Is this object a fake table?
        public const bool IS_TABLE_FUNCTION = true; // Is this a table function?
        
        public const int NAME_COLUMN_ID  = 1; // Column-id for the NAME column
        public const int DBID_COLUMN_ID  = 2; // Column-id for the DBID column
        public const int SID_COLUMN_ID  = 3; // Column-id for the SID column
        public const int MODE_COLUMN_ID  = 4; // Column-id for the MODE column
        public const int STATUS_COLUMN_ID  = 5; // Column-id for the STATUS column
        public const int STATUS2_COLUMN_ID  = 6; // Column-id for the STATUS2 column
        public const int CRDATE_COLUMN_ID  = 7; // Column-id for the CRDATE column
        public const int RESERVED_COLUMN_ID  = 8; // Column-id for the RESERVED column
        public const int CATEGORY_COLUMN_ID  = 9; // Column-id for the CATEGORY column
        public const int CMPTLEVEL_COLUMN_ID  = 10; // Column-id for the CMPTLEVEL column
        public const int FILENAME_COLUMN_ID  = 11; // Column-id for the FILENAME column
    }

    public static class DboSysdependsTraits
    {
        public const string FULL_NAME = "[dbo].[sysdepends]"; // Full name of the table
        public const int ID = 12; // Object ID of the table
        public const string SCHEMA = "dbo"; // Schema name of the table
        public const string NAME = "sysdepends"; // Name of the table
        public const string TYPE = "S"; // Type of the table
        public const bool IS_SYSTEM_TABLE = true; // Is this table a system table?
        public const bool IS_TABLE = true; // Is this object a table? (If this trait is true, this means that the object is a true table and not for e.g a view)
        public const bool IS_FAKE_TABLE = true; // Is this object a fake table?
        public const bool IS_TABLE_FUNCTION = true; // Is this a table function?
        
        public const int ID_COLUMN_ID  = 1; // Column-id for the ID column
        public const int DEPID_COLUMN_ID  = 2; // Column-id for the DEPID column
        public const int NUMBER_COLUMN_ID  = 3; // Column-id for the NUMBER column
        public const int DEPNUMBER_COLUMN_ID  = 4; // Column-id for the DEPNUMBER column
        public const int STATUS_COLUMN_ID  = 5; // Column-id for the STATUS column
        public const int DEPTYPE_COLUMN_ID  = 6; // Column-id for the DEPTYPE column
    }

    public static class DboSysdevicesTraits
    {
        public const string FULL_NAME = "[dbo].[sysdevices]"; // Full name of the table
        public const int ID = 35; // Object ID of the table
        public const string SCHEMA = "dbo"; // Schema name of the table
        public const string NAME = "sysdevices"; // Name of the table
        public const string TYPE = "S"; // Type of the table
        public const bool IS_SYSTEM_TABLE = true; // Is this table a system table?
        public const bool IS_TABLE = true; // Is this object a table? (If this trait is true, this means that the object is a true table and not for e.g a view)
        public const bool IS_FAKE_TABLE = true; // Is this object a fake table?
        public const bool IS_TABLE_FUNCTION = true; // Is this a table function?
        
        public const int NAME_COLUMN_ID  = 1; // Column-id for the NAME column
        public const int SIZE_COLUMN_ID  = 2; // Column-id for the SIZE column
        public const int LOW_COLUMN_ID  = 3; // Column-id for the LOW column
        public const int HIGH_COLUMN_ID  = 4; // Column-id for the HIGH column
        public const int STATUS_COLUMN_ID  = 5; // Column-id for the STATUS column
        public const int CNTRLTYPE_COLUMN_ID  = 6; // Column-id for the CNTRLTYPE column
        public const int PHYNAME_COLUMN_ID  = 7; // Column-id for the PHYNAME column
    }

    public static class DboSysfilegroupsTraits
    {
        public const string FULL_NAME = "[dbo].[sysfilegroups]"; // Full name of the table
        public const int ID = 96; // Object ID of the table
        public const string SCHEMA = "dbo"; // Schema name of the table
        public const string NAME = "sysfilegroups"; // Name of the table
        public const string TYPE = "S"; // Type of the table
        public const bool IS_SYSTEM_TABLE = true; // Is this table a system table?
        public const bool IS_TABLE = true; // Is this object a table? (If this trait is true, this means that the object is a true table and not for e.g a view)
        public const bool IS_FAKE_TABLE = true; // Is this object a fake table?
        public const bool IS_TABLE_FUNCTION = true; // Is this a table function?
        
        public const int GROUPID_COLUMN_ID  = 1; // Column-id for the GROUPID column
        public const int ALLOCPOLICY_COLUMN_ID  = 2; // Column-id for the ALLOCPOLICY column
        public const int STATUS_COLUMN_ID  = 3; // Column-id for the STATUS column
        public const int GROUPNAME_COLUMN_ID  = 4; // Column-id for the GROUPNAME column
    }

    /// <summary>
    /// The order here (STATUS 1, FILEID 2) differs from DboSysfilesTraits, where FILEID is 1. The
    /// two tables' positions do not line up.
    /// </summary>
    public static class DboSysfiles1Traits
    {
        public const string FULL_NAME = "[dbo].[sysfiles1]"; // Full name of the table
        public const int ID = 8; // Object ID of the table
        public const string SCHEMA = "dbo"; // Schema name of the table
        public const string NAME = "sysfiles1"; // Name of the table
        public const string TYPE = "S"; // Type of the table
        public const bool IS_SYSTEM_TABLE = true; // Is this table a system table?
        public const bool IS_TABLE = true; // Is this object a table? (If this trait is true, this means that the object is a true table and not for e.g a view)
        public const bool IS_FAKE_TABLE = true; // Is this object a fake table?
        public const bool IS_TABLE_FUNCTION = true; // Is this a table function?
        
        public const int STATUS_COLUMN_ID  = 1; // Column-id for the STATUS column
        public const int FILEID_COLUMN_ID  = 2; // Column-id for the FILEID column
        public const int NAME_COLUMN_ID  = 3; // Column-id for the NAME column
        public const int FILENAME_COLUMN_ID  = 4; // Column-id for the FILENAME column
    }

    /// <summary>
    /// This class has nine columns, three fewer than DboSysaltfilesTraits: there is no DBID,
    /// CREATELSN or DROPLSN. NAME is 8 here against 9 there.
    /// </summary>
    public static class DboSysfilesTraits
    {
        public const string FULL_NAME = "[dbo].[sysfiles]"; // Full name of the table
        public const int ID = 95; // Object ID of the table
        public const string SCHEMA = "dbo"; // Schema name of the table
        public const string NAME = "sysfiles"; // Name of the table
        public const string TYPE = "S"; // Type of the table
        public const bool IS_SYSTEM_TABLE = true; // Is this table a system table?
        public const bool IS_TABLE = true; // Is this object a table? (If this trait is true, this means that the object is a true table and not for e.g a view)
        public const bool IS_FAKE_TABLE = true; // Is this object a fake table?
        public const bool IS_TABLE_FUNCTION = true; // Is this a table function?
        
        public const int FILEID_COLUMN_ID  = 1; // Column-id for the FILEID column
        public const int GROUPID_COLUMN_ID  = 2; // Column-id for the GROUPID column
        public const int SIZE_COLUMN_ID  = 3; // Column-id for the SIZE column
        public const int MAXSIZE_COLUMN_ID  = 4; // Column-id for the MAXSIZE column
        public const int GROWTH_COLUMN_ID  = 5; // Column-id for the GROWTH column
        public const int STATUS_COLUMN_ID  = 6; // Column-id for the STATUS column
        public const int PERF_COLUMN_ID  = 7; // Column-id for the PERF column
        public const int NAME_COLUMN_ID  = 8; // Column-id for the NAME column
        public const int FILENAME_COLUMN_ID  = 9; // Column-id for the FILENAME column
    }

    public static class DboSysforeignkeysTraits
    {
        public const string FULL_NAME = "[dbo].[sysforeignkeys]"; // Full name of the table
        public const int ID = 21; // Object ID of the table
        public const string SCHEMA = "dbo"; // Schema name of the table
        public const string NAME = "sysforeignkeys"; // Name of the table
        public const string TYPE = "S"; // Type of the table
        public const bool IS_SYSTEM_TABLE = true; // Is this table a system table?
        public const bool IS_TABLE = true; // Is this object a table? (If this trait is true, this means that the object is a true table and not for e.g a view)
        public const bool IS_FAKE_TABLE = true; // Is this object a fake table?
        public const bool IS_TABLE_FUNCTION = true; // Is this a table function?
        
        public const int CONSTID_COLUMN_ID  = 1; // Column-id for the CONSTID column
        public const int FKEYID_COLUMN_ID  = 2; // Column-id for the FKEYID column
        public const int RKEYID_COLUMN_ID  = 3; // Column-id for the RKEYID column
        public const int FKEY_COLUMN_ID  = 4; // Column-id for the FKEY column
        public const int RKEY_COLUMN_ID  = 5; // Column-id for the RKEY column
        public const int KEYNO_COLUMN_ID  = 6; // Column-id for the KEYNO column
    }

    public static class DboSysfulltextcatalogsTraits
    {
        public const string FULL_NAME = "[dbo].[sysfulltextcatalogs]"; // Full name of the table
        public const int ID = 19; // Object ID of the table
        public const string SCHEMA = "dbo"; // Schema name of the table
        public const string NAME = "sysfulltextcatalogs"; // Name of the table
        public const string TYPE = "S"; // Type of the table
        public const bool IS_SYSTEM_TABLE = true; // Is this table a system table?
        public const bool IS_TABLE = true; // Is this object a table? (If this trait is true, this means that the object is a true table and not for e.g a view)
        public const bool IS_FAKE_TABLE = true; // Is this object a fake table?
        public const bool IS_TABLE_FUNCTION = true; // Is this a table function?
        
        public const int FTCATID_COLUMN_ID  = 1; // Column-id for the FTCATID column
        public const int NAME_COLUMN_ID  = 2; // Column-id for the NAME column
        public const int STATUS_COLUMN_ID  = 3; // Column-id for the STATUS column
        public const int PATH_COLUMN_ID  = 4; // Column-id for the PATH column
    }

    public static class DboSysfulltextnotifyTraits
    {
        public const string FULL_NAME = "[dbo].[sysfulltextnotify]"; // Full name of the table
        public const int ID = 24; // Object ID of the table
        public const string SCHEMA = "dbo"; // Schema name of the table
        public const string NAME = "sysfulltextnotify"; // Name of the table
        public const string TYPE = "S"; // Type of the table
        public const bool IS_SYSTEM_TABLE = true; // Is this table a system table?
        public const bool IS_TABLE = true; // Is this object a table? (If this trait is true, this means that the object is a true table and not for e.g a view)
        public const bool IS_FAKE_TABLE = true; // Is this object a fake table?
        public const bool IS_TABLE_FUNCTION = true; // Is this a table function?
        
        public const int TABLEID_COLUMN_ID  = 1; // Column-id for the TABLEID column
        public const int ROWINFO_COLUMN_ID  = 2; // Column-id for the ROWINFO column
        public const int FTKEY_COLUMN_ID  = 3; // Column-id for the FTKEY column
    }

    /// <summary>
    /// This is the widest table in the file, with 27 columns. STATBLOB is last at 27, so a row
    /// array for it needs length 27.
    /// </summary>
    public static class DboSysindexesTraits
    {
        public const string FULL_NAME = "[dbo].[sysindexes]"; // Full name of the table
        public const int ID = 2; // Object ID of the table
        public const string SCHEMA = "dbo"; // Schema name of the table
        public const string NAME = "sysindexes"; // Name of the table
        public const string TYPE = "S"; // Type of the table
        public const bool IS_SYSTEM_TABLE = true; // Is this table a system table?
        public const bool IS_TABLE = true; // Is this object a table? (If this trait is true, this means that the object is a true table and not for e.g a view)
        public const bool IS_FAKE_TABLE = true; // Is this object a fake table?
        public const bool IS_TABLE_FUNCTION = true; // Is this a table function?
        
        public const int ID_COLUMN_ID  = 1; // Column-id for the ID column
        public const int STATUS_COLUMN_ID  = 2; // Column-id for the STATUS column
        public const int FIRST_COLUMN_ID  = 3; // Column-id for the FIRST column
        public const int INDID_COLUMN_ID  = 4; // Column-id for the INDID column
        public const int ROOT_COLUMN_ID  = 5; // Column-id for the ROOT column
        public const int MINLEN_COLUMN_ID  = 6; // Column-id for the MINLEN column
        public const int KEYCNT_COLUMN_ID  = 7; // Column-id for the KEYCNT column
        public const int GROUPID_COLUMN_ID  = 8; // Column-id for the GROUPID column
        public const int DPAGES_COLUMN_ID  = 9; // Column-id for the DPAGES column
        public const int RESERVED_COLUMN_ID  = 10; // Column-id for the RESERVED column
        public const int USED_COLUMN_ID  = 11; // Column-id for the USED column
        public const int ROWCNT_COLUMN_ID  = 12; // Column-id for the ROWCNT column
        public const int ROWMODCTR_COLUMN_ID  = 13; // Column-id for the ROWMODCTR column
        /// <summary>
        /// RESERVED3 and RESERVED4 come before RESERVED2 (positions 14, 15, then 20). The numeric
        /// suffixes do not follow column order.
        /// </summary>
        public const int RESERVED3_COLUMN_ID  = 14; // Column-id for the RESERVED3 column
        public const int RESERVED4_COLUMN_ID  = 15; // Column-id for the RESERVED4 column
        public const int XMAXLEN_COLUMN_ID  = 16; // Column-id for the XMAXLEN column
        public const int MAXIROW_COLUMN_ID  = 17; // Column-id for the MAXIROW column
        public const int ORIGFILLFACTOR_COLUMN_ID  = 18; // Column-id for the ORIGFILLFACTOR column
        public const int STATVERSION_COLUMN_ID  = 19; // Column-id for the STATVERSION column
        public const int RESERVED2_COLUMN_ID  = 20; // Column-id for the RESERVED2 column
        public const int FIRSTIAM_COLUMN_ID  = 21; // Column-id for the FIRSTIAM column
        public const int IMPID_COLUMN_ID  = 22; // Column-id for the IMPID column
        public const int LOCKFLAGS_COLUMN_ID  = 23; // Column-id for the LOCKFLAGS column
        public const int PGMODCTR_COLUMN_ID  = 24; // Column-id for the PGMODCTR column
        public const int KEYS_COLUMN_ID  = 25; // Column-id for the KEYS column
        public const int NAME_COLUMN_ID  = 26; // Column-id for the NAME column
        public const int STATBLOB_COLUMN_ID  = 27; // Column-id for the STATBLOB column
    }

    public static class DboSysindexkeysTraits
    {
        public const string FULL_NAME = "[dbo].[sysindexkeys]"; // Full name of the table
        public const int ID = 20; // Object ID of the table
        public const string SCHEMA = "dbo"; // Schema name of the table
        public const string NAME = "sysindexkeys"; // Name of the table
        public const string TYPE = "S"; // Type of the table
        public const bool IS_SYSTEM_TABLE = true; // Is this table a system table?
        public const bool IS_TABLE = true; // Is this object a table? (If this trait is true, this means that the object is a true table and not for e.g a view)
        public const bool IS_FAKE_TABLE = true; // Is this object a fake table?
        public const bool IS_TABLE_FUNCTION = true; // Is this a table function?
        
        public const int ID_COLUMN_ID  = 1; // Column-id for the ID column
        public const int INDID_COLUMN_ID  = 2; // Column-id for the INDID column
        public const int COLID_COLUMN_ID  = 3; // Column-id for the COLID column
        public const int KEYNO_COLUMN_ID  = 4; // Column-id for the KEYNO column
    }

    public static class DboSyslanguagesTraits
    {
        public const string FULL_NAME = "[dbo].[syslanguages]"; // Full name of the table
        public const int ID = 44; // Object ID of the table
        public const string SCHEMA = "dbo"; // Schema name of the table
        public const string NAME = "syslanguages"; // Name of the table
        public const string TYPE = "S"; // Type of the table
        public const bool IS_SYSTEM_TABLE = true; // Is this table a system table?
        public const bool IS_TABLE = true; // Is this object a table? (If this trait is true, this means that the object is a true table and not for e.g a view)
        public const bool IS_FAKE_TABLE = true; // Is this object a fake table?
        public const bool IS_TABLE_FUNCTION = true; // Is this a table function?
        
        public const int LANGID_COLUMN_ID  = 1; // Column-id for the LANGID column
        public const int DATEFORMAT_COLUMN_ID  = 2; // Column-id for the DATEFORMAT column
        public const int DATEFIRST_COLUMN_ID  = 3; // Column-id for the DATEFIRST column
        public const int UPGRADE_COLUMN_ID  = 4; // Column-id for the UPGRADE column
        public const int NAME_COLUMN_ID  = 5; // Column-id for the NAME column
        public const int ALIAS_COLUMN_ID  = 6; // Column-id for the ALIAS column
        public const int MONTHS_COLUMN_ID  = 7; // Column-id for the MONTHS column
        public const int SHORTMONTHS_COLUMN_ID  = 8; // Column-id for the SHORTMONTHS column
        public const int DAYS_COLUMN_ID  = 9; // Column-id for the DAYS column
        public const int LCID_COLUMN_ID  = 10; // Column-id for the LCID column
        public const int MSGLANGID_COLUMN_ID  = 11; // Column-id for the MSGLANGID column
    }

    public static class DboSyslockinfoTraits
    {
        public const string FULL_NAME = "[dbo].[syslockinfo]"; // Full name of the table
        public const int ID = 41; // Object ID of the table
        public const string SCHEMA = "dbo"; // Schema name of the table
        public const string NAME = "syslockinfo"; // Name of the table
        public const string TYPE = "S"; // Type of the table
        public const bool IS_SYSTEM_TABLE = true; // Is this table a system table?
        public const bool IS_TABLE = true; // Is this object a table? (If this trait is true, this means that the object is a true table and not for e.g a view)
        public const bool IS_FAKE_TABLE = true; // Is this object a fake table?
        public const bool IS_TABLE_FUNCTION = true; // Is this a table function?
        
        public const int RSC_TEXT_COLUMN_ID  = 1; // Column-id for the RSC_TEXT column
        public const int RSC_BIN_COLUMN_ID  = 2; // Column-id for the RSC_BIN column
        public const int RSC_VALBLK_COLUMN_ID  = 3; // Column-id for the RSC_VALBLK column
        public const int RSC_DBID_COLUMN_ID  = 4; // Column-id for the RSC_DBID column
        public const int RSC_INDID_COLUMN_ID  = 5; // Column-id for the RSC_INDID column
        public const int RSC_OBJID_COLUMN_ID  = 6; // Column-id for the RSC_OBJID column
        public const int RSC_TYPE_COLUMN_ID  = 7; // Column-id for the RSC_TYPE column
        public const int RSC_FLAG_COLUMN_ID  = 8; // Column-id for the RSC_FLAG column
        public const int REQ_MODE_COLUMN_ID  = 9; // Column-id for the REQ_MODE column
        public const int REQ_STATUS_COLUMN_ID  = 10; // Column-id for the REQ_STATUS column
        public const int REQ_REFCNT_COLUMN_ID  = 11; // Column-id for the REQ_REFCNT column
        public const int REQ_CRYREFCNT_COLUMN_ID  = 12; // Column-id for the REQ_CRYREFCNT column
        public const int REQ_LIFETIME_COLUMN_ID  = 13; // Column-id for the REQ_LIFETIME column
        public const int REQ_SPID_COLUMN_ID  = 14; // Column-id for the REQ_SPID column
        public const int REQ_ECID_COLUMN_ID  = 15; // Column-id for the REQ_ECID column
        public const int REQ_OWNERTYPE_COLUMN_ID  = 16; // Column-id for the REQ_OWNERTYPE column
        public const int REQ_TRANSACTIONID_COLUMN_ID  = 17; // Column-id for the REQ_TRANSACTIONID column
        public const int REQ_TRANSACTIONUOW_COLUMN_ID  = 18; // Column-id for the REQ_TRANSACTIONUOW column
    }

    public static class DboSyslocksTraits
    {
        public const string FULL_NAME = "[dbo].[syslocks]"; // Full name of the table
        public const int ID = 34; // Object ID of the table
        public const string SCHEMA = "dbo"; // Schema name of the table
        public const string NAME = "syslocks"; // Name of the table
        public const string TYPE = "S"; // Type of the table
        public const bool IS_SYSTEM_TABLE = true; // Is this table a system table?
        public const bool IS_TABLE = true; // Is this object a table? (If this trait is true, this means that the object is a true table and not for e.g a view)
        public const bool IS_FAKE_TABLE = true; // Is this object a fake table?
        public const bool IS_TABLE_FUNCTION = true; // Is this a table function?
        
        public const int ID_COLUMN_ID  = 1; // Column-id for the ID column
        public const int DBID_COLUMN_ID  = 2; // Column-id for the DBID column
        public const int PAGE_COLUMN_ID  = 3; // Column-id for the PAGE column
        public const int TYPE_COLUMN_ID  = 4; // Column-id for the TYPE column
        public const int SPID_COLUMN_ID  = 5; // Column-id for the SPID column
    }

    /// <summary>
    /// This is a view, so its id is in the large range and all flags are false, like the other "V"
    /// entries.
    /// </summary>
    public static class DboSysloginsTraits
    {
        public const string FULL_NAME = "[dbo].[syslogins]"; // Full name of the table
        public const int ID = 1961058022; // Object ID of the table
        public const string SCHEMA = "dbo"; // Schema name of the table
        public const string NAME = "syslogins"; // Name of the table
        public const string TYPE = "V"; // Type of the table
        public const bool IS_SYSTEM_TABLE = false; // Is this table a system table?
        public const bool IS_TABLE = false; // Is this object a table? (If this trait is true, this means that the object is a true table and not for e.g a view)
        public const bool IS_FAKE_TABLE = false; // Is this object a fake table?
        public const bool IS_TABLE_FUNCTION = false; // Is this a table function?
        
        public const int SID_COLUMN_ID  = 1; // Column-id for the SID column
        public const int STATUS_COLUMN_ID  = 2; // Column-id for the STATUS column
        public const int CREATEDATE_COLUMN_ID  = 3; // Column-id for the CREATEDATE column
        public const int UPDATEDATE_COLUMN_ID  = 4; // Column-id for the UPDATEDATE column
        public const int ACCDATE_COLUMN_ID  = 5; // Column-id for the ACCDATE column
        public const int TOTCPU_COLUMN_ID  = 6; // Column-id for the TOTCPU column
        public const int TOTIO_COLUMN_ID  = 7; // Column-id for the TOTIO column
        public const int SPACELIMIT_COLUMN_ID  = 8; // Column-id for the SPACELIMIT column
        public const int TIMELIMIT_COLUMN_ID  = 9; // Column-id for the TIMELIMIT column
        public const int RESULTLIMIT_COLUMN_ID  = 10; // Column-id for the RESULTLIMIT column
        public const int NAME_COLUMN_ID  = 11; // Column-id for the NAME column
        public const int DBNAME_COLUMN_ID  = 12; // Column-id for the DBNAME column
        public const int PASSWORD_COLUMN_ID  = 13; // Column-id for the PASSWORD column
        public const int LANGUAGE_COLUMN_ID  = 14; // Column-id for the LANGUAGE column
        public const int DENYLOGIN_COLUMN_ID  = 15; // Column-id for the DENYLOGIN column
        public const int HASACCESS_COLUMN_ID  = 16; // Column-id for the HASACCESS column
        public const int ISNTNAME_COLUMN_ID  = 17; // Column-id for the ISNTNAME column
        public const int ISNTGROUP_COLUMN_ID  = 18; // Column-id for the ISNTGROUP column
        public const int ISNTUSER_COLUMN_ID  = 19; // Column-id for the ISNTUSER column
        public const int SYSADMIN_COLUMN_ID  = 20; // Column-id for the SYSADMIN column
        public const int SECURITYADMIN_COLUMN_ID  = 21; // Column-id for the SECURITYADMIN column
        public const int SERVERADMIN_COLUMN_ID  = 22; // Column-id for the SERVERADMIN column
        public const int SETUPADMIN_COLUMN_ID  = 23; // Column-id for the SETUPADMIN column
        public const int PROCESSADMIN_COLUMN_ID  = 24; // Column-id for the PROCESSADMIN column
        public const int DISKADMIN_COLUMN_ID  = 25; // Column-id for the DISKADMIN column
        public const int DBCREATOR_COLUMN_ID  = 26; // Column-id for the DBCREATOR column
        public const int BULKADMIN_COLUMN_ID  = 27; // Column-id for the BULKADMIN column
        public const int LOGINNAME_COLUMN_ID  = 28; // Column-id for the LOGINNAME column
    }

    public static class DboSysmembersTraits
    {
        public const string FULL_NAME = "[dbo].[sysmembers]"; // Full name of the table
        public const int ID = 22; // Object ID of the table
        public const string SCHEMA = "dbo"; // Schema name of the table
        public const string NAME = "sysmembers"; // Name of the table
        public const string TYPE = "S"; // Type of the table
        public const bool IS_SYSTEM_TABLE = true; // Is this table a system table?
        public const bool IS_TABLE = true; // Is this object a table? (If this trait is true, this means that the object is a true table and not for e.g a view)
        public const bool IS_FAKE_TABLE = true; // Is this object a fake table?
        public const bool IS_TABLE_FUNCTION = true; // Is this a table function?
        
        public const int MEMBERUID_COLUMN_ID  = 1; // Column-id for the MEMBERUID column
        public const int GROUPUID_COLUMN_ID  = 2; // Column-id for the GROUPUID column
    }

    public static class DboSysmessagesTraits
    {
        public const string FULL_NAME = "[dbo].[sysmessages]"; // Full name of the table
        public const int ID = 36; // Object ID of the table
        public const string SCHEMA = "dbo"; // Schema name of the table
        public const string NAME = "sysmessages"; // Name of the table
        public const string TYPE = "S"; // Type of the table
        public const bool IS_SYSTEM_TABLE = true; // Is this table a system table?
        public const bool IS_TABLE = true; // Is this object a table? (If this trait is true, this means that the object is a true table and not for e.g a view)
        public const bool IS_FAKE_TABLE = true; // Is this object a fake table?
        public const bool IS_TABLE_FUNCTION = true; // Is this a table function?
        
        public const int ERROR_COLUMN_ID  = 1; // Column-id for the ERROR column
        public const int SEVERITY_COLUMN_ID  = 2; // Column-id for the SEVERITY column
        public const int DLEVEL_COLUMN_ID  = 3; // Column-id for the DLEVEL column
        public const int DESCRIPTION_COLUMN_ID  = 4; // Column-id for the DESCRIPTION column
        public const int MSGLANGID_COLUMN_ID  = 5; // Column-id for the MSGLANGID column
    }

    /// <summary>
    /// This object has id 1, the lowest in the file.
    /// </summary>
    public static class DboSysobjectsTraits
    {
        public const string FULL_NAME = "[dbo].[sysobjects]"; // Full name of the table
        public const int ID = 1; // Object ID of the table
        public const string SCHEMA = "dbo"; // Schema name of the table
        public const string NAME = "sysobjects"; // Name of the table
        public const string TYPE = "S"; // Type of the table
        public const bool IS_SYSTEM_TABLE = true; // Is this table a system table?
        public const bool IS_TABLE = true; // Is this object a table? (If this trait is true, this means that the object is a true table and not for e.g a view)
        public const bool IS_FAKE_TABLE = true; // Is this object a fake table?
        public const bool IS_TABLE_FUNCTION = true; // Is this a table function?
        
        public const int NAME_COLUMN_ID  = 1; // Column-id for the NAME column
        public const int ID_COLUMN_ID  = 2; // Column-id for the ID column
        public const int XTYPE_COLUMN_ID  = 3; // Column-id for the XTYPE column
        public const int UID_COLUMN_ID  = 4; // Column-id for the UID column
        public const int INFO_COLUMN_ID  = 5; // Column-id for the INFO column
        public const int STATUS_COLUMN_ID  = 6; // Column-id for the STATUS column
        public const int BASE_SCHEMA_VER_COLUMN_ID  = 7; // Column-id for the BASE_SCHEMA_VER column
        public const int REPLINFO_COLUMN_ID  = 8; // Column-id for the REPLINFO column
        /// <summary>
        /// The constant name uses an underscore, while its trailing comment writes the column with
        /// a space. Go by the constant.
        /// </summary>
        public const int PARENT_OBJ_COLUMN_ID  = 9; // Column-id for the PARENT OBJ column
        public const int CRDATE_COLUMN_ID  = 10; // Column-id for the CRDATE column
        public const int FTCATID_COLUMN_ID  = 11; // Column-id for the FTCATID column
    }

    /// <summary>
    /// This is a view, so all flags are false.
    /// </summary>
    public static class DboSysoledbusersTraits
    {
        public const string FULL_NAME = "[dbo].[sysoledbusers]"; // Full name of the table
        public const int ID = 1993058136; // Object ID of the table
        public const string SCHEMA = "dbo"; // Schema name of the table
        public const string NAME = "sysoledbusers"; // Name of the table
        public const string TYPE = "V"; // Type of the table
        public const bool IS_SYSTEM_TABLE = false; // Is this table a system table?
        public const bool IS_TABLE = false; // Is this object a table? (If this trait is true, this means that the object is a true table and not for e.g a view)
        public const bool IS_FAKE_TABLE = false; // Is this object a fake table?
        public const bool IS_TABLE_FUNCTION = false; // Is this a table function?
        
        public const int RMTSRVID_COLUMN_ID  = 1; // Column-id for the RMTSRVID column
        public const int RMTLOGINAME_COLUMN_ID  = 2; // Column-id for the RMTLOGINAME column
        public const int RMTPASSWORD_COLUMN_ID  = 3; // Column-id for the RMTPASSWORD column
        public const int LOGINSID_COLUMN_ID  = 4; // Column-id for the LOGINSID column
        public const int STATUS_COLUMN_ID  = 5; // Column-id for the STATUS column
        public const int CHANGEDATE_COLUMN_ID  = 6; // Column-id for the CHANGEDATE column
    }

    /// <summary>
    /// This view has a single column, so OPENTAPE is both the first and the last position.
    /// </summary>
    public static class DboSysopentapesTraits
    {
        public const string FULL_NAME = "[dbo].[sysopentapes]"; // Full name of the table
        public const int ID = 2009058193; // Object ID of the table
        public const string SCHEMA = "dbo"; // Schema name of the table
        public const string NAME = "sysopentapes"; // Name of the table
        public const string TYPE = "V"; // Type of the table
        public const bool IS_SYSTEM_TABLE = false; // Is this table a system table?
        public const bool IS_TABLE = false; // Is this object a table? (If this trait is true, this means that the object is a true table and not for e.g a view)
        public const bool IS_FAKE_TABLE = false; // Is this object a fake table?
        public const bool IS_TABLE_FUNCTION = false; // Is this a table function?
        
        public const int OPENTAPE_COLUMN_ID  = 1; // Column-id for the OPENTAPE column
    }

}

//using base class library

namespace SelsaRen.Common.SqlServer2014
{
  //sys.sysextfileformats traits
  public static class SysSysextfileformatsTraits
  {
    /// <summary>
    /// FULL_NAME is the bracketed schema and the bracketed name joined by a dot: "[" + SCHEMA + "]"
    /// + "." + "[" + NAME + "]" gives "[sys].[sysextfileformats]". Nothing builds one from the
    /// others, so a rename must change FULL_NAME, SCHEMA and NAME together in every class. Because
    /// these are C# const fields, their values are copied into each assembly that reads them when
    /// it is compiled, so any edit needs those assemblies rebuilt too.
    /// </summary>
    public const string FULL_NAME = "[sys].[sysextfileformats]";
    /// <summary>
    /// ID is the object id. Across every class in this file, a positive ID goes with TYPE "S" and a
    /// negative ID goes with TYPE "V". No two classes here share an ID, so ID can be used as a key
    /// in a dictionary or a switch without collisions.
    /// </summary>
    public const int ID = 38;
    public const string SCHEMA = "sys";
    public const string NAME = "sysextfileformats";
    /// <summary>
    /// "S" is the SQL Server object type code for a system table. In every "S" class the four flags
    /// below are all true, and in every "V" (view) class they are all false, so TYPE and the flags
    /// must be kept in step.
    /// </summary>
    public const string TYPE = "S";
    public const bool IS_SYSTEM_TABLE = true;
    public const bool IS_TABLE = true;
    public const bool IS_FAKE_TABLE = true;
    public const bool IS_TABLE_FUNCTION = true;
    /// <summary>
    /// The *_COLUMN_ID constants are 1-based column ordinals, numbered 1 to n with no gaps. The
    /// highest one is the column count, 11 here. If they are passed to a zero-based accessor,
    /// subtract one first: COMPRESSION at ordinal 11 becomes index 10.
    /// </summary>
    public const int FILE_FORMAT_ID_COLUMN_ID = 1;
    public const int NAME_COLUMN_ID = 2;
    public const int FORMAT_TYPE_COLUMN_ID = 3;
    public const int FIELD_TERMINATOR_COLUMN_ID = 4;
    public const int STRING_DELIMITER_COLUMN_ID = 5;
    public const int DATE_FORMAT_COLUMN_ID = 6;
    public const int USE_TYPE_DEFAULT_COLUMN_ID = 7;
    public const int SERDE_METHOD_COLUMN_ID = 8;
    public const int ROW_TERMINATOR_COLUMN_ID = 9;
    public const int ENCODING_COLUMN_ID = 10;
    /// <summary>
    /// Ordinals follow the column order of the catalog object, not alphabetical order, so a new
    /// column is appended with the next free number and existing numbers are never shifted.
    /// </summary>
    public const int COMPRESSION_COLUMN_ID = 11;
  };

  //sys.sysextsources traits
  public static class SysSysextsourcesTraits
  {
    /// <summary>
    /// This class has ID 36, while sysextfileformats above has 38 and sysexttables below has 37.
    /// IDs do not follow the order of the classes, so never derive an ID from a neighbouring class.
    /// </summary>
    public const string FULL_NAME = "[sys].[sysextsources]";
    public const int ID = 36;
    public const string SCHEMA = "sys";
    public const string NAME = "sysextsources";
    public const string TYPE = "S";
    public const bool IS_SYSTEM_TABLE = true;
    public const bool IS_TABLE = true;
    public const bool IS_FAKE_TABLE = true;
    public const bool IS_TABLE_FUNCTION = true;
    public const int DATA_SOURCE_ID_COLUMN_ID = 1;
    /// <summary>
    /// The same column name carries different ordinals in different classes. NAME_COLUMN_ID is 2
    /// here, 3 in sysfiles1, 8 in sysfiles, 26 in sysindexes and 11 in syslogins. Always qualify it
    /// with its class.
    /// </summary>
    public const int NAME_COLUMN_ID = 2;
    public const int TYPE_DESC_COLUMN_ID = 3;
    public const int TYPE_COLUMN_ID = 4;
    public const int LOCATION_COLUMN_ID = 5;
    public const int CREDENTIAL_ID_COLUMN_ID = 6;
    public const int JOB_TRACKER_LOCATION_COLUMN_ID = 7;
    public const int STORAGE_KEY_COLUMN_ID = 8;
    public const int USER_NAME_COLUMN_ID = 9;
  };

  //sys.sysexttables traits
  public static class SysSysexttablesTraits
  {
    /// <summary>
    /// sysexttables has 7 columns. Its DATA_SOURCE_ID (ordinal 2) and FILE_FORMAT_ID (ordinal 3)
    /// share their names with the first column of sysextsources and the first column of
    /// sysextfileformats. The ordinals still differ, so each must be read from its own class.
    /// </summary>
    public const string FULL_NAME = "[sys].[sysexttables]";
    public const int ID = 37;
    public const string SCHEMA = "sys";
    public const string NAME = "sysexttables";
    public const string TYPE = "S";
    public const bool IS_SYSTEM_TABLE = true;
    public const bool IS_TABLE = true;
    public const bool IS_FAKE_TABLE = true;
    public const bool IS_TABLE_FUNCTION = true;
    public const int OBJECT_ID_COLUMN_ID = 1;
    public const int DATA_SOURCE_ID_COLUMN_ID = 2;
    public const int FILE_FORMAT_ID_COLUMN_ID = 3;
    public const int LOCATION_COLUMN_ID = 4;
    public const int REJECT_TYPE_COLUMN_ID = 5;
    public const int REJECT_VALUE_COLUMN_ID = 6;
    public const int REJECT_SAMPLE_VALUE_COLUMN_ID = 7;
  };

  //sys.sysfgfrag traits
  public static class SysSysfgfragTraits
  {
    /// <summary>
    /// sysfgfrag has ID 19, is a system table with 5 columns, and its FGID column is at ordinal 1.
    /// sysftinds also has an FGID column, but there it is at ordinal 15.
    /// </summary>
    public const string FULL_NAME = "[sys].[sysfgfrag]";
    public const int ID = 19;
    public const string SCHEMA = "sys";
    public const string NAME = "sysfgfrag";
    public const string TYPE = "S";
    public const bool IS_SYSTEM_TABLE = true;
    public const bool IS_TABLE = true;
    public const bool IS_FAKE_TABLE = true;
    public const bool IS_TABLE_FUNCTION = true;
    public const int FGID_COLUMN_ID = 1;
    public const int FGFRAGID_COLUMN_ID = 2;
    public const int DBFRAGID_COLUMN_ID = 3;
    public const int PHFGID_COLUMN_ID = 4;
    /// <summary>
    /// STATUS_COLUMN_ID shows how ordinals vary: 5 here, 3 in sysfilegroups, 1 in sysfiles1 and 6
    /// in sysfiles.
    /// </summary>
    public const int STATUS_COLUMN_ID = 5;
  };

  //sys.sysfilegroups traits
  public static class SysSysfilegroupsTraits
  {
    /// <summary>
    /// sysfilegroups is a view: TYPE "V", negative ID -142, and all four flags false. It has 4
    /// columns.
    /// </summary>
    public const string FULL_NAME = "[sys].[sysfilegroups]";
    public const int ID = -142;
    public const string SCHEMA = "sys";
    public const string NAME = "sysfilegroups";
    public const string TYPE = "V";
    public const bool IS_SYSTEM_TABLE = false;
    public const bool IS_TABLE = false;
    public const bool IS_FAKE_TABLE = false;
    public const bool IS_TABLE_FUNCTION = false;
    public const int GROUPID_COLUMN_ID = 1;
    public const int ALLOCPOLICY_COLUMN_ID = 2;
    public const int STATUS_COLUMN_ID = 3;
    public const int GROUPNAME_COLUMN_ID = 4;
  };

  //sys.sysfiles1 traits
  public static class SysSysfiles1Traits
  {
    /// <summary>
    /// sysfiles1 (ID 8, "S", 4 columns) and sysfiles below (ID -143, "V", 9 columns) differ in name
    /// only by the trailing "1". Their ordinals do not match either: FILEID is 2 here and 1 there,
    /// NAME is 3 and 8, FILENAME is 4 and 9.
    /// </summary>
    public const string FULL_NAME = "[sys].[sysfiles1]";
    public const int ID = 8;
    public const string SCHEMA = "sys";
    public const string NAME = "sysfiles1";
    public const string TYPE = "S";
    public const bool IS_SYSTEM_TABLE = true;
    public const bool IS_TABLE = true;
    public const bool IS_FAKE_TABLE = true;
    public const bool IS_TABLE_FUNCTION = true;
    public const int STATUS_COLUMN_ID = 1;
    public const int FILEID_COLUMN_ID = 2;
    public const int NAME_COLUMN_ID = 3;
    public const int FILENAME_COLUMN_ID = 4;
  };

  //sys.sysfiles traits
  public static class SysSysfilesTraits
  {
    /// <summary>
    /// sysfiles is a view with 9 columns. Its GROUPID at ordinal 2 matches the name of
    /// sysfilegroups' first column, but the ordinal differs.
    /// </summary>
    public const string FULL_NAME = "[sys].[sysfiles]";
    public const int ID = -143;
    public const string SCHEMA = "sys";
    public const string NAME = "sysfiles";
    public const string TYPE = "V";
    public const bool IS_SYSTEM_TABLE = false;
    public const bool IS_TABLE = false;
    public const bool IS_FAKE_TABLE = false;
    public const bool IS_TABLE_FUNCTION = false;
    public const int FILEID_COLUMN_ID = 1;
    public const int GROUPID_COLUMN_ID = 2;
    public const int SIZE_COLUMN_ID = 3;
    public const int MAXSIZE_COLUMN_ID = 4;
    public const int GROWTH_COLUMN_ID = 5;
    public const int STATUS_COLUMN_ID = 6;
    public const int PERF_COLUMN_ID = 7;
    public const int NAME_COLUMN_ID = 8;
    public const int FILENAME_COLUMN_ID = 9;
  };

  //sys.sysfoqueues traits
  public static class SysSysfoqueuesTraits
  {
    /// <summary>
    /// ID (79) is the object id of sysfoqueues itself. ID_COLUMN_ID (1) is the ordinal of a column
    /// that happens to be named id. The two must not be swapped.
    /// </summary>
    public const string FULL_NAME = "[sys].[sysfoqueues]";
    public const int ID = 79;
    public const string SCHEMA = "sys";
    public const string NAME = "sysfoqueues";
    public const string TYPE = "S";
    public const bool IS_SYSTEM_TABLE = true;
    public const bool IS_TABLE = true;
    public const bool IS_FAKE_TABLE = true;
    public const bool IS_TABLE_FUNCTION = true;
    public const int ID_COLUMN_ID = 1;
    public const int LSN_COLUMN_ID = 2;
    public const int EPOCH_COLUMN_ID = 3;
    public const int CSN_COLUMN_ID = 4;
    public const int CREATED_COLUMN_ID = 5;
  };

  //sys.sysforeignkeys traits
  public static class SysSysforeignkeysTraits
  {
    /// <summary>
    /// sysforeignkeys is a view with ID -131 and 6 columns. KEYNO is at ordinal 6 here but at
    /// ordinal 4 in sysindexkeys.
    /// </summary>
    public const string FULL_NAME = "[sys].[sysforeignkeys]";
    public const int ID = -131;
    public const string SCHEMA = "sys";
    public const string NAME = "sysforeignkeys";
    public const string TYPE = "V";
    public const bool IS_SYSTEM_TABLE = false;
    public const bool IS_TABLE = false;
    public const bool IS_FAKE_TABLE = false;
    public const bool IS_TABLE_FUNCTION = false;
    public const int CONSTID_COLUMN_ID = 1;
    public const int FKEYID_COLUMN_ID = 2;
    public const int RKEYID_COLUMN_ID = 3;
    public const int FKEY_COLUMN_ID = 4;
    public const int RKEY_COLUMN_ID = 5;
    public const int KEYNO_COLUMN_ID = 6;
  };

  //sys.sysfos traits
  public static class SysSysfosTraits
  {
    /// <summary>
    /// sysfos is a system table with ID 89 and 12 columns, so ordinals run from 1 to 12. CSN and
    /// EPOCH appear here at 7 and 8 but in sysfoqueues at 4 and 3, in the opposite order.
    /// </summary>
    public const string FULL_NAME = "[sys].[sysfos]";
    public const int ID = 89;
    public const string SCHEMA = "sys";
    public const string NAME = "sysfos";
    public const string TYPE = "S";
    public const bool IS_SYSTEM_TABLE = true;
    public const bool IS_TABLE = true;
    public const bool IS_FAKE_TABLE = true;
    public const bool IS_TABLE_FUNCTION = true;
    public const int ID_COLUMN_ID = 1;
    public const int TGID_COLUMN_ID = 2;
    public const int LOW_COLUMN_ID = 3;
    public const int HIGH_COLUMN_ID = 4;
    public const int ROWCNT_COLUMN_ID = 5;
    public const int SIZE_COLUMN_ID = 6;
    public const int CSN_COLUMN_ID = 7;
    public const int EPOCH_COLUMN_ID = 8;
    public const int STATUS_COLUMN_ID = 9;
    public const int HISTORY_COLUMN_ID = 10;
    public const int CREATED_COLUMN_ID = 11;
    public const int MODIFIED_COLUMN_ID = 12;
  };

  //sys.sysftinds traits
  public static class SysSysftindsTraits
  {
    /// <summary>
    /// sysftinds has 15 columns. Its INDID is at ordinal 2, the same ordinal it has in sysidxstats
    /// and sysindexkeys but not in sysindexes, where it is 4.
    /// </summary>
    public const string FULL_NAME = "[sys].[sysftinds]";
    public const int ID = 25;
    public const string SCHEMA = "sys";
    public const string NAME = "sysftinds";
    public const string TYPE = "S";
    public const bool IS_SYSTEM_TABLE = true;
    public const bool IS_TABLE = true;
    public const bool IS_FAKE_TABLE = true;
    public const bool IS_TABLE_FUNCTION = true;
    public const int ID_COLUMN_ID = 1;
    public const int INDID_COLUMN_ID = 2;
    public const int STATUS_COLUMN_ID = 3;
    public const int CRTYPE_COLUMN_ID = 4;
    public const int CRSTART_COLUMN_ID = 5;
    public const int CREND_COLUMN_ID = 6;
    public const int CRROWS_COLUMN_ID = 7;
    public const int CRERRORS_COLUMN_ID = 8;
    public const int CRSCHVER_COLUMN_ID = 9;
    public const int CRTSNEXT_COLUMN_ID = 10;
    public const int SENSITIVITY_COLUMN_ID = 11;
    public const int BXVTDOCIDUSEBASET_COLUMN_ID = 12;
    public const int BATCHSIZE_COLUMN_ID = 13;
    public const int NEXTDOCID_COLUMN_ID = 14;
    public const int FGID_COLUMN_ID = 15;
  };

  //sys.sysftproperties traits
  public static class SysSysftpropertiesTraits
  {
    /// <summary>
    /// sysftproperties has ID 86 and 6 columns, and its first column is PROPERTY_LIST_ID.
    /// </summary>
    public const string FULL_NAME = "[sys].[sysftproperties]";
    public const int ID = 86;
    public const string SCHEMA = "sys";
    public const string NAME = "sysftproperties";
    public const string TYPE = "S";
    public const bool IS_SYSTEM_TABLE = true;
    public const bool IS_TABLE = true;
    public const bool IS_FAKE_TABLE = true;
    public const bool IS_TABLE_FUNCTION = true;
    public const int PROPERTY_LIST_ID_COLUMN_ID = 1;
    public const int PROPERTY_ID_COLUMN_ID = 2;
    public const int PROPERTY_NAME_COLUMN_ID = 3;
    public const int GUID_IDENTIFIER_COLUMN_ID = 4;
    public const int INT_IDENTIFIER_COLUMN_ID = 5;
    public const int STRING_DESCRIPTION_COLUMN_ID = 6;
  };

  //sys.sysftsemanticsdb traits
  public static class SysSysftsemanticsdbTraits
  {
    /// <summary>
    /// sysftsemanticsdb has ID 84 and 5 columns. Nothing in the code checks these values against a
    /// live server, so a catalog that differs would only show up when a query reads the wrong
    /// ordinal.
    /// </summary>
    public const string FULL_NAME = "[sys].[sysftsemanticsdb]";
    public const int ID = 84;
    public const string SCHEMA = "sys";
    public const string NAME = "sysftsemanticsdb";
    public const string TYPE = "S";
    public const bool IS_SYSTEM_TABLE = true;
    public const bool IS_TABLE = true;
    public const bool IS_FAKE_TABLE = true;
    public const bool IS_TABLE_FUNCTION = true;
    public const int DATABASE_ID_COLUMN_ID = 1;
    public const int REGISTER_DATE_COLUMN_ID = 2;
    public const int REGISTERED_BY_COLUMN_ID = 3;
    public const int VERSION_COLUMN_ID = 4;
    public const int FILEGUID_COLUMN_ID = 5;
  };

  //sys.sysftstops traits
  public static class SysSysftstopsTraits
  {
    /// <summary>
    /// sysftstops has ID 85 and 4 columns. LCID is at ordinal 3 here but at ordinal 10 in
    /// syslanguages.
    /// </summary>
    public const string FULL_NAME = "[sys].[sysftstops]";
    public const int ID = 85;
    public const string SCHEMA = "sys";
    public const string NAME = "sysftstops";
    public const string TYPE = "S";
    public const bool IS_SYSTEM_TABLE = true;
    public const bool IS_TABLE = true;
    public const bool IS_FAKE_TABLE = true;
    public const bool IS_TABLE_FUNCTION = true;
    public const int STOPLISTID_COLUMN_ID = 1;
    public const int STOPWORD_COLUMN_ID = 2;
    public const int LCID_COLUMN_ID = 3;
    public const int STATUS_COLUMN_ID = 4;
  };

  //sys.sysfulltextcatalogs traits
  public static class SysSysfulltextcatalogsTraits
  {
    /// <summary>
    /// sysfulltextcatalogs is a view with ID -133 and 4 columns.
    /// </summary>
    public const string FULL_NAME = "[sys].[sysfulltextcatalogs]";
    public const int ID = -133;
    public const string SCHEMA = "sys";
    public const string NAME = "sysfulltextcatalogs";
    public const string TYPE = "V";
    public const bool IS_SYSTEM_TABLE = false;
    public const bool IS_TABLE = false;
    public const bool IS_FAKE_TABLE = false;
    public const bool IS_TABLE_FUNCTION = false;
    public const int FTCATID_COLUMN_ID = 1;
    public const int NAME_COLUMN_ID = 2;
    public const int STATUS_COLUMN_ID = 3;
    public const int PATH_COLUMN_ID = 4;
  };

  //sys.sysguidrefs traits
  public static class SysSysguidrefsTraits
  {
    /// <summary>
    /// sysguidrefs is a system table with ID 78. Its ID_COLUMN_ID is 2 because CLASS_COLUMN_ID
    /// takes ordinal 1, unlike the classes where the id column comes first.
    /// </summary>
    public const string FULL_NAME = "[sys].[sysguidrefs]";
    public const int ID = 78;
    public const string SCHEMA = "sys";
    public const string NAME = "sysguidrefs";
    public const string TYPE = "S";
    public const bool IS_SYSTEM_TABLE = true;
    public const bool IS_TABLE = true;
    public const bool IS_FAKE_TABLE = true;
    public const bool IS_TABLE_FUNCTION = true;
    public const int CLASS_COLUMN_ID = 1;
    public const int ID_COLUMN_ID = 2;
    public const int SUBID_COLUMN_ID = 3;
    public const int GUID_COLUMN_ID = 4;
    public const int STATUS_COLUMN_ID = 5;
  };

  //sys.sysidxstats traits
  public static class SysSysidxstatsTraits
  {
    /// <summary>
    /// sysidxstats has ID 54 and 11 columns. TYPE_COLUMN_ID (7) is the ordinal of a column named
    /// type and has nothing to do with this class's TYPE constant "S".
    /// </summary>
    public const string FULL_NAME = "[sys].[sysidxstats]";
    public const int ID = 54;
    public const string SCHEMA = "sys";
    public const string NAME = "sysidxstats";
    public const string TYPE = "S";
    public const bool IS_SYSTEM_TABLE = true;
    public const bool IS_TABLE = true;
    public const bool IS_FAKE_TABLE = true;
    public const bool IS_TABLE_FUNCTION = true;
    public const int ID_COLUMN_ID = 1;
    public const int INDID_COLUMN_ID = 2;
    public const int NAME_COLUMN_ID = 3;
    public const int STATUS_COLUMN_ID = 4;
    public const int INTPROP_COLUMN_ID = 5;
    public const int FILLFACT_COLUMN_ID = 6;
    public const int TYPE_COLUMN_ID = 7;
    public const int TINYPROP_COLUMN_ID = 8;
    public const int DATASPACE_COLUMN_ID = 9;
    public const int LOBDS_COLUMN_ID = 10;
    public const int ROWSET_COLUMN_ID = 11;
  };

  //sys.sysindexes traits
  public static class SysSysindexesTraits
  {
    /// <summary>
    /// sysindexes is the widest class in this file at 29 columns. The number in a name does not
    /// give the position: RESERVED3 is 14 and RESERVED4 is 15, yet RESERVED2 is 20.
    /// </summary>
    public const string FULL_NAME = "[sys].[sysindexes]";
    public const int ID = -134;
    public const string SCHEMA = "sys";
    public const string NAME = "sysindexes";
    public const string TYPE = "V";
    public const bool IS_SYSTEM_TABLE = false;
    public const bool IS_TABLE = false;
    public const bool IS_FAKE_TABLE = false;
    public const bool IS_TABLE_FUNCTION = false;
    public const int ID_COLUMN_ID = 1;
    public const int STATUS_COLUMN_ID = 2;
    public const int FIRST_COLUMN_ID = 3;
    public const int INDID_COLUMN_ID = 4;
    public const int ROOT_COLUMN_ID = 5;
    public const int MINLEN_COLUMN_ID = 6;
    public const int KEYCNT_COLUMN_ID = 7;
    public const int GROUPID_COLUMN_ID = 8;
    public const int DPAGES_COLUMN_ID = 9;
    public const int RESERVED_COLUMN_ID = 10;
    public const int USED_COLUMN_ID = 11;
    public const int ROWCNT_COLUMN_ID = 12;
    public const int ROWMODCTR_COLUMN_ID = 13;
    public const int RESERVED3_COLUMN_ID = 14;
    public const int RESERVED4_COLUMN_ID = 15;
    public const int XMAXLEN_COLUMN_ID = 16;
    public const int MAXIROW_COLUMN_ID = 17;
    public const int ORIGFILLFACTOR_COLUMN_ID = 18;
    public const int STATVERSION_COLUMN_ID = 19;
    public const int RESERVED2_COLUMN_ID = 20;
    public const int FIRSTIAM_COLUMN_ID = 21;
    public const int IMPID_COLUMN_ID = 22;
    public const int LOCKFLAGS_COLUMN_ID = 23;
    public const int PGMODCTR_COLUMN_ID = 24;
    public const int KEYS_COLUMN_ID = 25;
    public const int NAME_COLUMN_ID = 26;
    public const int STATBLOB_COLUMN_ID = 27;
    public const int MAXLEN_COLUMN_ID = 28;
    public const int ROWS_COLUMN_ID = 29;
  };

  //sys.sysindexkeys traits
  public static class SysSysindexkeysTraits
  {
    /// <summary>
    /// sysindexkeys is a view with ID -135 and 4 columns.
    /// </summary>
    public const string FULL_NAME = "[sys].[sysindexkeys]";
    public const int ID = -135;
    public const string SCHEMA = "sys";
    public const string NAME = "sysindexkeys";
    public const string TYPE = "V";
    public const bool IS_SYSTEM_TABLE = false;
    public const bool IS_TABLE = false;
    public const bool IS_FAKE_TABLE = false;
    public const bool IS_TABLE_FUNCTION = false;
    public const int ID_COLUMN_ID = 1;
    public const int INDID_COLUMN_ID = 2;
    public const int COLID_COLUMN_ID = 3;
    public const int KEYNO_COLUMN_ID = 4;
  };

  //sys.sysiscols traits
  public static class SysSysiscolsTraits
  {
    /// <summary>
    /// sysiscols has ID 55 and 8 columns. TINYPROP1, TINYPROP2 and TINYPROP3 take consecutive
    /// ordinals 6, 7 and 8.
    /// </summary>
    public const string FULL_NAME = "[sys].[sysiscols]";
    public const int ID = 55;
    public const string SCHEMA = "sys";
    public const string NAME = "sysiscols";
    public const string TYPE = "S";
    public const bool IS_SYSTEM_TABLE = true;
    public const bool IS_TABLE = true;
    public const bool IS_FAKE_TABLE = true;
    public const bool IS_TABLE_FUNCTION = true;
    public const int IDMAJOR_COLUMN_ID = 1;
    public const int IDMINOR_COLUMN_ID = 2;
    public const int SUBID_COLUMN_ID = 3;
    public const int STATUS_COLUMN_ID = 4;
    public const int INTPROP_COLUMN_ID = 5;
    public const int TINYPROP1_COLUMN_ID = 6;
    public const int TINYPROP2_COLUMN_ID = 7;
    public const int TINYPROP3_COLUMN_ID = 8;
  };

  //sys.syslanguages traits
  public static class SysSyslanguagesTraits
  {
    /// <summary>
    /// syslanguages is a view with ID -194 and 11 columns. Its MSGLANGID is at ordinal 11 here but
    /// at ordinal 5 in sysmessages.
    /// </summary>
    public const string FULL_NAME = "[sys].[syslanguages]";
    public const int ID = -194;
    public const string SCHEMA = "sys";
    public const string NAME = "syslanguages";
    public const string TYPE = "V";
    public const bool IS_SYSTEM_TABLE = false;
    public const bool IS_TABLE = false;
    public const bool IS_FAKE_TABLE = false;
    public const bool IS_TABLE_FUNCTION = false;
    public const int LANGID_COLUMN_ID = 1;
    public const int DATEFORMAT_COLUMN_ID = 2;
    public const int DATEFIRST_COLUMN_ID = 3;
    public const int UPGRADE_COLUMN_ID = 4;
    public const int NAME_COLUMN_ID = 5;
    public const int ALIAS_COLUMN_ID = 6;
    public const int MONTHS_COLUMN_ID = 7;
    public const int SHORTMONTHS_COLUMN_ID = 8;
    public const int DAYS_COLUMN_ID = 9;
    public const int LCID_COLUMN_ID = 10;
    public const int MSGLANGID_COLUMN_ID = 11;
  };

  //sys.syslnklgns traits
  public static class SysSyslnklgnsTraits
  {
    /// <summary>
    /// syslnklgns is a system table with ID 48 and 6 columns.
    /// </summary>
    public const string FULL_NAME = "[sys].[syslnklgns]";
    public const int ID = 48;
    public const string SCHEMA = "sys";
    public const string NAME = "syslnklgns";
    public const string TYPE = "S";
    public const bool IS_SYSTEM_TABLE = true;
    public const bool IS_TABLE = true;
    public const bool IS_FAKE_TABLE = true;
    public const bool IS_TABLE_FUNCTION = true;
    public const int SRVID_COLUMN_ID = 1;
    public const int LGNID_COLUMN_ID = 2;
    public const int NAME_COLUMN_ID = 3;
    public const int STATUS_COLUMN_ID = 4;
    public const int MODATE_COLUMN_ID = 5;
    public const int PWDHASH_COLUMN_ID = 6;
  };

  //sys.syslockinfo traits
  public static class SysSyslockinfoTraits
  {
    /// <summary>
    /// syslockinfo is a view with ID -204 and 18 columns. The RSC_ prefixed columns take ordinals 1
    /// to 8 and the REQ_ prefixed columns take 9 to 18.
    /// </summary>
    public const string FULL_NAME = "[sys].[syslockinfo]";
    public const int ID = -204;
    public const string SCHEMA = "sys";
    public const string NAME = "syslockinfo";
    public const string TYPE = "V";
    public const bool IS_SYSTEM_TABLE = false;
    public const bool IS_TABLE = false;
    public const bool IS_FAKE_TABLE = false;
    public const bool IS_TABLE_FUNCTION = false;
    public const int RSC_TEXT_COLUMN_ID = 1;
    public const int RSC_BIN_COLUMN_ID = 2;
    public const int RSC_VALBLK_COLUMN_ID = 3;
    public const int RSC_DBID_COLUMN_ID = 4;
    public const int RSC_INDID_COLUMN_ID = 5;
    public const int RSC_OBJID_COLUMN_ID = 6;
    public const int RSC_TYPE_COLUMN_ID = 7;
    public const int RSC_FLAG_COLUMN_ID = 8;
    public const int REQ_MODE_COLUMN_ID = 9;
    public const int REQ_STATUS_COLUMN_ID = 10;
    public const int REQ_REFCNT_COLUMN_ID = 11;
    public const int REQ_CRYREFCNT_COLUMN_ID = 12;
    public const int REQ_LIFETIME_COLUMN_ID = 13;
    public const int REQ_SPID_COLUMN_ID = 14;
    public const int REQ_ECID_COLUMN_ID = 15;
    public const int REQ_OWNERTYPE_COLUMN_ID = 16;
    public const int REQ_TRANSACTIONID_COLUMN_ID = 17;
    public const int REQ_TRANSACTIONUOW_COLUMN_ID = 18;
  };

  //sys.syslogins traits
  public static class SysSysloginsTraits
  {
    /// <summary>
    /// syslogins is a view with ID -205 and 28 columns. NAME (11) and LOGINNAME (28) are separate
    /// columns with separate ordinals.
    /// </summary>
    public const string FULL_NAME = "[sys].[syslogins]";
    public const int ID = -205;
    public const string SCHEMA = "sys";
    public const string NAME = "syslogins";
    public const string TYPE = "V";
    public const bool IS_SYSTEM_TABLE = false;
    public const bool IS_TABLE = false;
    public const bool IS_FAKE_TABLE = false;
    public const bool IS_TABLE_FUNCTION = false;
    public const int SID_COLUMN_ID = 1;
    public const int STATUS_COLUMN_ID = 2;
    public const int CREATEDATE_COLUMN_ID = 3;
    public const int UPDATEDATE_COLUMN_ID = 4;
    public const int ACCDATE_COLUMN_ID = 5;
    public const int TOTCPU_COLUMN_ID = 6;
    public const int TOTIO_COLUMN_ID = 7;
    public const int SPACELIMIT_COLUMN_ID = 8;
    public const int TIMELIMIT_COLUMN_ID = 9;
    public const int RESULTLIMIT_COLUMN_ID = 10;
    public const int NAME_COLUMN_ID = 11;
    public const int DBNAME_COLUMN_ID = 12;
    public const int PASSWORD_COLUMN_ID = 13;
    public const int LANGUAGE_COLUMN_ID = 14;
    public const int DENYLOGIN_COLUMN_ID = 15;
    public const int HASACCESS_COLUMN_ID = 16;
    public const int ISNTNAME_COLUMN_ID = 17;
    public const int ISNTGROUP_COLUMN_ID = 18;
    public const int ISNTUSER_COLUMN_ID = 19;
    public const int SYSADMIN_COLUMN_ID = 20;
    public const int SECURITYADMIN_COLUMN_ID = 21;
    public const int SERVERADMIN_COLUMN_ID = 22;
    public const int SETUPADMIN_COLUMN_ID = 23;
    public const int PROCESSADMIN_COLUMN_ID = 24;
    public const int DISKADMIN_COLUMN_ID = 25;
    public const int DBCREATOR_COLUMN_ID = 26;
    public const int BULKADMIN_COLUMN_ID = 27;
    public const int LOGINNAME_COLUMN_ID = 28;
  };

  //sys.syslogshippers traits
  public static class SysSyslogshippersTraits
  {
    /// <summary>
    /// syslogshippers has ID 39 and 11 columns. Its NAME column is first, at ordinal 1, unlike most
    /// classes here.
    /// </summary>
    public const string FULL_NAME = "[sys].[syslogshippers]";
    public const int ID = 39;
    public const string SCHEMA = "sys";
    public const string NAME = "syslogshippers";
    public const string TYPE = "S";
    public const bool IS_SYSTEM_TABLE = true;
    public const bool IS_TABLE = true;
    public const bool IS_FAKE_TABLE = true;
    public const bool IS_TABLE_FUNCTION = true;
    public const int NAME_COLUMN_ID = 1;
    public const int PSRV_COLUMN_ID = 2;
    public const int SSRV_COLUMN_ID = 3;
    public const int STATUS_COLUMN_ID = 4;
    public const int ROLESEQUENCE_COLUMN_ID = 5;
    public const int SAFETY_COLUMN_ID = 6;
    public const int SAFETYSEQUENCE_COLUMN_ID = 7;
    public const int LOGSHIPPINGID_COLUMN_ID = 8;
    public const int FAMILYID_COLUMN_ID = 9;
    public const int STATUSSEQUENCE_COLUMN_ID = 10;
    public const int WITNESSSEQUENCE_COLUMN_ID = 11;
  };

  //sys.sysmatrixageforget traits
  public static class SysSysmatrixageforgetTraits
  {
    /// <summary>
    /// sysmatrixageforget has ID 83 and 7 columns. PERSISTED_AGE (5) and OFFLINE_AGE (7) reuse
    /// column names from sysmatrixbricks, where they sit at 15 and 16.
    /// </summary>
    public const string FULL_NAME = "[sys].[sysmatrixageforget]";
    public const int ID = 83;
    public const string SCHEMA = "sys";
    public const string NAME = "sysmatrixageforget";
    public const string TYPE = "S";
    public const bool IS_SYSTEM_TABLE = true;
    public const bool IS_TABLE = true;
    public const bool IS_FAKE_TABLE = true;
    public const bool IS_TABLE_FUNCTION = true;
    public const int USAGE_COLUMN_ID = 1;
    public const int BRICK_ID_COLUMN_ID = 2;
    public const int DATABASE_ID_COLUMN_ID = 3;
    public const int RECOVERY_UNIT_ID_COLUMN_ID = 4;
    public const int PERSISTED_AGE_COLUMN_ID = 5;
    public const int MIN_XACT_BEGIN_AGE_COLUMN_ID = 6;
    public const int OFFLINE_AGE_COLUMN_ID = 7;
  };

  //sys.sysmatrixages traits
  public static class SysSysmatrixagesTraits
  {
    /// <summary>
    /// sysmatrixages has ID 16 and 5 columns, and each column name begins with AGE.
    /// </summary>
    public const string FULL_NAME = "[sys].[sysmatrixages]";
    public const int ID = 16;
    public const string SCHEMA = "sys";
    public const string NAME = "sysmatrixages";
    public const string TYPE = "S";
    public const bool IS_SYSTEM_TABLE = true;
    public const bool IS_TABLE = true;
    public const bool IS_FAKE_TABLE = true;
    public const bool IS_TABLE_FUNCTION = true;
    public const int AGE_COLUMN_ID = 1;
    public const int AGE_ROW_NUMBER_COLUMN_ID = 2;
    public const int AGE_ISSUE_TIME_COLUMN_ID = 3;
    public const int AGE_CONTENT_VERSION_COLUMN_ID = 4;
    public const int AGE_CONTENTS_COLUMN_ID = 5;
  };

  //sys.sysmatrixbricks traits
  public static class SysSysmatrixbricksTraits
  {
    /// <summary>
    /// sysmatrixbricks has ID 70 and 17 columns, ordinals 1 to 17.
    /// </summary>
    public const string FULL_NAME = "[sys].[sysmatrixbricks]";
    public const int ID = 70;
    public const string SCHEMA = "sys";
    public const string NAME = "sysmatrixbricks";
    public const string TYPE = "S";
    public const bool IS_SYSTEM_TABLE = true;
    public const bool IS_TABLE = true;
    public const bool IS_FAKE_TABLE = true;
    public const bool IS_TABLE_FUNCTION = true;
    public const int BRICK_ID_COLUMN_ID = 1;
    public const int BRICK_GUID_COLUMN_ID = 2;
    public const int BRICK_STATE_COLUMN_ID = 3;
    public const int BRICK_CONFIG_STATE_COLUMN_ID = 4;
    public const int GENERATION_ID_COLUMN_ID = 5;
    public const int CREATION_TIME_COLUMN_ID = 6;
    public const int REMOVAL_TIME_COLUMN_ID = 7;
    public const int STARTUP_TIME_COLUMN_ID = 8;
    public const int SHUTDOWN_TIME_COLUMN_ID = 9;
    public const int PORT_NO_COLUMN_ID = 10;
    public const int HOST_NAME_COLUMN_ID = 11;
    public const int INSTANCE_NAME_COLUMN_ID = 12;
    public const int SERVICE_NAME_COLUMN_ID = 13;
    public const int CLOSED_AGE_COLUMN_ID = 14;
    public const int PERSISTED_AGE_COLUMN_ID = 15;
    public const int OFFLINE_AGE_COLUMN_ID = 16;
    public const int INCARNATION_ID_COLUMN_ID = 17;
  };

  //sys.sysmatrixconfig traits
  public static class SysSysmatrixconfigTraits
  {
    /// <summary>
    /// sysmatrixconfig has ID 61 and 4 columns.
    /// </summary>
    public const string FULL_NAME = "[sys].[sysmatrixconfig]";
    public const int ID = 61;
    public const string SCHEMA = "sys";
    public const string NAME = "sysmatrixconfig";
    public const string TYPE = "S";
    public const bool IS_SYSTEM_TABLE = true;
    public const bool IS_TABLE = true;
    public const bool IS_FAKE_TABLE = true;
    public const bool IS_TABLE_FUNCTION = true;
    public const int PARAM_ID_COLUMN_ID = 1;
    public const int PARAM_TYPE_COLUMN_ID = 2;
    public const int PARAM_INT_VALUE_COLUMN_ID = 3;
    public const int PARAM_STR_VALUE_COLUMN_ID = 4;
  };

  //sys.sysmatrixmanagers traits
  public static class SysSysmatrixmanagersTraits
  {
    /// <summary>
    /// sysmatrixmanagers has ID 77 and 6 columns. BRICK_ID is at ordinal 1, as in sysmatrixbricks,
    /// while GENERATION_ID is at 6 here and at 5 in sysmatrixbricks.
    /// </summary>
    public const string FULL_NAME = "[sys].[sysmatrixmanagers]";
    public const int ID = 77;
    public const string SCHEMA = "sys";
    public const string NAME = "sysmatrixmanagers";
    public const string TYPE = "S";
    public const bool IS_SYSTEM_TABLE = true;
    public const bool IS_TABLE = true;
    public const bool IS_FAKE_TABLE = true;
    public const bool IS_TABLE_FUNCTION = true;
    public const int BRICK_ID_COLUMN_ID = 1;
    public const int MANAGER_ID_COLUMN_ID = 2;
    public const int MANAGER_ROLE_COLUMN_ID = 3;
    public const int MINOR_VERSION_COLUMN_ID = 4;
    public const int MAJOR_VERSION_COLUMN_ID = 5;
    public const int GENERATION_ID_COLUMN_ID = 6;
  };

  //sys.sysmembers traits
  public static class SysSysmembersTraits
  {
    /// <summary>
    /// sysmembers is the narrowest class in this file, with 2 columns. It is a view with ID -141.
    /// </summary>
    public const string FULL_NAME = "[sys].[sysmembers]";
    public const int ID = -141;
    public const string SCHEMA = "sys";
    public const string NAME = "sysmembers";
    public const string TYPE = "V";
    public const bool IS_SYSTEM_TABLE = false;
    public const bool IS_TABLE = false;
    public const bool IS_FAKE_TABLE = false;
    public const bool IS_TABLE_FUNCTION = false;
    public const int MEMBERUID_COLUMN_ID = 1;
    public const int GROUPUID_COLUMN_ID = 2;
  };

  //sys.sysmessages traits
  public static class SysSysmessagesTraits
  {
    /// <summary>
    /// sysmessages has ID -206, the lowest ID in this file, and 5 columns.
    /// </summary>
    public const string FULL_NAME = "[sys].[sysmessages]";
    public const int ID = -206;
    public const string SCHEMA = "sys";
    public const string NAME = "sysmessages";
    public const string TYPE = "V";
    public const bool IS_SYSTEM_TABLE = false;
    public const bool IS_TABLE = false;
    public const bool IS_FAKE_TABLE = false;
    public const bool IS_TABLE_FUNCTION = false;
    public const int ERROR_COLUMN_ID = 1;
    public const int SEVERITY_COLUMN_ID = 2;
    public const int DLEVEL_COLUMN_ID = 3;
    public const int DESCRIPTION_COLUMN_ID = 4;
    public const int MSGLANGID_COLUMN_ID = 5;
  };
}

/*
 * Holds one static class of compile-time constants for each of 24 objects in the sys schema,
 * sorted by NAME in ordinal order. Each class gives the object's bracketed full name, numeric ID,
 * schema, bare name, one-letter type code, four Boolean flags and a 1-based ID for each listed
 * column. The classes have no methods and share no state, so callers read the constants directly
 * and no call order applies. In every class FULL_NAME equals "[" + SCHEMA + "].[" + NAME + "]".
 * The flags agree with TYPE: each "S" entry has a positive ID and all four flags true, and each
 * "V" entry has a negative ID and all four false.
 */
using System;
using System.Runtime.CompilerServices;
using System.Diagnostics.CodeAnalysis;

#pragma warning disable 109

namespace SelsaRen.Common.SqlServer2014 
{
    #region Table: [sys].[sysservers]

    /// <summary>
    /// Constants for the [sys].[sysservers] view entry. These are const fields, so C# copies their
    /// values into every assembly that reads them. A changed value reaches callers in another
    /// assembly only after that assembly is rebuilt.
    /// </summary>
    public static class SysSysserversTraits
    {
        /// <summary>
        /// Quoted two-part name, built as "[" + SCHEMA + "].[" + NAME + "]". Here "sys" and
        /// "sysservers" give "[sys].[sysservers]". Nothing derives it from the two constants below,
        /// so an edit to SCHEMA or NAME has to be repeated here by hand.
        /// </summary>
        public const String FULL_NAME = @"[sys].[sysservers]";
        /// <summary>
        /// Negative, as it is in every entry here whose TYPE is "V". No ID repeats among the 24
        /// entries, so within this set ID alone tells them apart.
        /// </summary>
        public const Int32 ID = -212;
        public const String SCHEMA = @"sys";
        public const String NAME = @"sysservers";
        /// <summary>
        /// One-letter type code. The four flags below have to stay consistent with it: every "V"
        /// entry sets all four to false.
        /// </summary>
        public const String TYPE = @"V";

        /// <summary>
        /// The four flags always carry the same value within one class, false for this "V" entry.
        /// Changing one of them alone would break the pattern that every class here follows.
        /// </summary>
        public const Boolean IS_SYSTEM_TABLE = false;
        public const Boolean IS_TABLE = false;
        public const Boolean IS_FAKE_TABLE = false;
        public const Boolean IS_TABLE_FUNCTION = false;

        /// <summary>
        /// Column IDs are 1-based and consecutive in declared order, running 1 through 30 here, so
        /// the last ID also equals the number of columns listed. Inserting a column in the middle
        /// would shift every later ID by one.
        /// </summary>
        public const Int32 SRVID_COLUMN_ID = 1;
        public const Int32 SRVSTATUS_COLUMN_ID = 2;
        public const Int32 SRVNAME_COLUMN_ID = 3;
        public const Int32 SRVPRODUCT_COLUMN_ID = 4;
        public const Int32 PROVIDERNAME_COLUMN_ID = 5;
        public const Int32 DATASOURCE_COLUMN_ID = 6;
        public const Int32 LOCATION_COLUMN_ID = 7;
        public const Int32 PROVIDERSTRING_COLUMN_ID = 8;
        public const Int32 SCHEMADATE_COLUMN_ID = 9;
        public const Int32 TOPOLOGYX_COLUMN_ID = 10;
        public const Int32 TOPOLOGYY_COLUMN_ID = 11;
        public const Int32 CATALOG_COLUMN_ID = 12;
        public const Int32 SRVCOLLATION_COLUMN_ID = 13;
        public const Int32 CONNECTTIMEOUT_COLUMN_ID = 14;
        public const Int32 QUERYTIMEOUT_COLUMN_ID = 15;
        public const Int32 SRVNETNAME_COLUMN_ID = 16;
        public const Int32 ISREMOTE_COLUMN_ID = 17;
        public const Int32 RPC_COLUMN_ID = 18;
        public const Int32 PUB_COLUMN_ID = 19;
        public const Int32 SUB_COLUMN_ID = 20;
        public const Int32 DIST_COLUMN_ID = 21;
        public const Int32 DPUB_COLUMN_ID = 22;
        public const Int32 RPCOUT_COLUMN_ID = 23;
        public const Int32 DATAACCESS_COLUMN_ID = 24;
        public const Int32 COLLATIONCOMPATIBLE_COLUMN_ID = 25;
        public const Int32 SYSTEM_COLUMN_ID = 26;
        public const Int32 USEREMOTECOLLATION_COLUMN_ID = 27;
        public const Int32 LAZYSCHEMAVALIDATION_COLUMN_ID = 28;
        /// <summary>
        /// COLLATION_COLUMN_ID (29) and SRVCOLLATION_COLUMN_ID (13) are separate constants with
        /// separate values. Picking the wrong one addresses a different column without any compile
        /// error.
        /// </summary>
        public const Int32 COLLATION_COLUMN_ID = 29;
        public const Int32 NONSQLSUB_COLUMN_ID = 30;
    }

    #endregion


    #region Table: [sys].[syssingleobjrefs]

    /// <summary>
    /// Constants for [sys].[syssingleobjrefs], a "S" entry. Like every "S" entry, it pairs a
    /// positive ID with all four flags set to true.
    /// </summary>
    public static class SysSyssingleobjrefsTraits
    {
        public const String FULL_NAME = @"[sys].[syssingleobjrefs]";
        /// <summary>
        /// Positive, as every "S" entry's ID is. The value 74 is kept as given and not computed
        /// from anything else in this namespace.
        /// </summary>
        public const Int32 ID = 74;
        public const String SCHEMA = @"sys";
        public const String NAME = @"syssingleobjrefs";
        public const String TYPE = @"S";

        /// <summary>
        /// All four flags are true here, matching TYPE "S". Keep them in step with TYPE if the
        /// entry is edited.
        /// </summary>
        public const Boolean IS_SYSTEM_TABLE = true;
        public const Boolean IS_TABLE = true;
        public const Boolean IS_FAKE_TABLE = true;
        public const Boolean IS_TABLE_FUNCTION = true;

        public const Int32 CLASS_COLUMN_ID = 1;
        public const Int32 DEPID_COLUMN_ID = 2;
        public const Int32 DEPSUBID_COLUMN_ID = 3;
        public const Int32 INDEPID_COLUMN_ID = 4;
        public const Int32 INDEPSUBID_COLUMN_ID = 5;
        /// <summary>
        /// STATUS_COLUMN_ID is 6 in this class but 9 in SysSyssoftobjrefsTraits and 11 in
        /// SysSysxmitqueueTraits. Always qualify it with the class name, because a using static
        /// import of two such classes makes the bare name ambiguous.
        /// </summary>
        public const Int32 STATUS_COLUMN_ID = 6;
    }

    #endregion


    #region Table: [sys].[syssoftobjrefs]

    /// <summary>
    /// Constants for [sys].[syssoftobjrefs], a "S" entry with ID 98 and nine columns numbered 1 to
    /// 9.
    /// </summary>
    public static class SysSyssoftobjrefsTraits
    {
        public const String FULL_NAME = @"[sys].[syssoftobjrefs]";
        public const Int32 ID = 98;
        public const String SCHEMA = @"sys";
        public const String NAME = @"syssoftobjrefs";
        public const String TYPE = @"S";

        public const Boolean IS_SYSTEM_TABLE = true;
        public const Boolean IS_TABLE = true;
        public const Boolean IS_FAKE_TABLE = true;
        public const Boolean IS_TABLE_FUNCTION = true;

        /// <summary>
        /// This class has DEPCLASS_COLUMN_ID and INDEPCLASS_COLUMN_ID (1 and 3), not the
        /// CLASS_COLUMN_ID found in SysSyssingleobjrefsTraits. Code that switches between the two
        /// classes must change the constant name, not only the class.
        /// </summary>
        public const Int32 DEPCLASS_COLUMN_ID = 1;
        public const Int32 DEPID_COLUMN_ID = 2;
        public const Int32 INDEPCLASS_COLUMN_ID = 3;
        public const Int32 INDEPNAME_COLUMN_ID = 4;
        public const Int32 INDEPSCHEMA_COLUMN_ID = 5;
        public const Int32 INDEPDB_COLUMN_ID = 6;
        public const Int32 INDEPSERVER_COLUMN_ID = 7;
        public const Int32 NUMBER_COLUMN_ID = 8;
        /// <summary>
        /// STATUS is the last column here, so its ID, 9, equals the column count.
        /// </summary>
        public const Int32 STATUS_COLUMN_ID = 9;
    }

    #endregion


    #region Table: [sys].[syssqlguides]

    /// <summary>
    /// Constants for [sys].[syssqlguides], a "S" entry with ten columns numbered 1 to 10.
    /// </summary>
    public static class SysSyssqlguidesTraits
    {
        public const String FULL_NAME = @"[sys].[syssqlguides]";
        /// <summary>
        /// The object's own ID, 96. It is unrelated to ID_COLUMN_ID below, which is the position of
        /// the column named id and equals 1.
        /// </summary>
        public const Int32 ID = 96;
        public const String SCHEMA = @"sys";
        public const String NAME = @"syssqlguides";
        public const String TYPE = @"S";

        public const Boolean IS_SYSTEM_TABLE = true;
        public const Boolean IS_TABLE = true;
        public const Boolean IS_FAKE_TABLE = true;
        public const Boolean IS_TABLE_FUNCTION = true;

        public const Int32 ID_COLUMN_ID = 1;
        /// <summary>
        /// Column position 2. Do not confuse it with NAME, the string "syssqlguides".
        /// NAME_COLUMN_ID is 2 here, 1 in SysSystemObjectsTraits and 3 in SysSysusersTraits.
        /// </summary>
        public const Int32 NAME_COLUMN_ID = 2;
        public const Int32 SCOPETYPE_COLUMN_ID = 3;
        public const Int32 SCOPEID_COLUMN_ID = 4;
        public const Int32 HASH_COLUMN_ID = 5;
        public const Int32 STATUS_COLUMN_ID = 6;
        public const Int32 CREATED_COLUMN_ID = 7;
        public const Int32 MODIFIED_COLUMN_ID = 8;
        public const Int32 BATCHTEXT_COLUMN_ID = 9;
        public const Int32 PARAMORHINTTEXT_COLUMN_ID = 10;
    }

    #endregion


    #region Table: [sys].[system_columns]

    /// <summary>
    /// Constants for the [sys].[system_columns] view entry, with 25 columns numbered 1 to 25.
    /// </summary>
    public static class SysSystemColumnsTraits
    {
        public const String FULL_NAME = @"[sys].[system_columns]";
        public const Int32 ID = -392;
        public const String SCHEMA = @"sys";
        public const String NAME = @"system_columns";
        public const String TYPE = @"V";

        public const Boolean IS_SYSTEM_TABLE = false;
        public const Boolean IS_TABLE = false;
        public const Boolean IS_FAKE_TABLE = false;
        public const Boolean IS_TABLE_FUNCTION = false;

        public const Int32 OBJECT_ID_COLUMN_ID = 1;
        public const Int32 NAME_COLUMN_ID = 2;
        /// <summary>
        /// The column named column_id sits at position 3. The constant name is that column name
        /// with the _COLUMN_ID suffix added, which is why the word repeats.
        /// </summary>
        public const Int32 COLUMN_ID_COLUMN_ID = 3;
        public const Int32 SYSTEM_TYPE_ID_COLUMN_ID = 4;
        public const Int32 USER_TYPE_ID_COLUMN_ID = 5;
        public const Int32 MAX_LENGTH_COLUMN_ID = 6;
        public const Int32 PRECISION_COLUMN_ID = 7;
        public const Int32 SCALE_COLUMN_ID = 8;
        /// <summary>
        /// IDs 1 to 8 here match those in SysSystemParametersTraits, from OBJECT_ID at 1 to SCALE
        /// at 8. From 9 on the two lists diverge: 9 is COLLATION_NAME here but IS_OUTPUT there, and
        /// IS_XML_DOCUMENT is 20 here but 12 there.
        /// </summary>
        public const Int32 COLLATION_NAME_COLUMN_ID = 9;
        public const Int32 IS_NULLABLE_COLUMN_ID = 10;
        public const Int32 IS_ANSI_PADDED_COLUMN_ID = 11;
        public const Int32 IS_ROWGUIDCOL_COLUMN_ID = 12;
        public const Int32 IS_IDENTITY_COLUMN_ID = 13;
        public const Int32 IS_COMPUTED_COLUMN_ID = 14;
        public const Int32 IS_FILESTREAM_COLUMN_ID = 15;
        public const Int32 IS_REPLICATED_COLUMN_ID = 16;
        public const Int32 IS_NON_SQL_SUBSCRIBED_COLUMN_ID = 17;
        public const Int32 IS_MERGE_PUBLISHED_COLUMN_ID = 18;
        public const Int32 IS_DTS_REPLICATED_COLUMN_ID = 19;
        public const Int32 IS_XML_DOCUMENT_COLUMN_ID = 20;
        public const Int32 XML_COLLECTION_ID_COLUMN_ID = 21;
        public const Int32 DEFAULT_OBJECT_ID_COLUMN_ID = 22;
        public const Int32 RULE_OBJECT_ID_COLUMN_ID = 23;
        public const Int32 IS_SPARSE_COLUMN_ID = 24;
        public const Int32 IS_COLUMN_SET_COLUMN_ID = 25;
    }

    #endregion


    #region Table: [sys].[system_components_surface_area_configuration]

    /// <summary>
    /// Constants for [sys].[system_components_surface_area_configuration], a "V" entry with seven
    /// columns numbered 1 to 7.
    /// </summary>
    public static class SysSystemComponentsSurfaceAreaConfigurationTraits
    {
        /// <summary>
        /// The same bracket rule gives "[sys].[" + "system_components_surface_area_configuration" +
        /// "]". This is the longest FULL_NAME in the namespace.
        /// </summary>
        public const String FULL_NAME = @"[sys].[system_components_surface_area_configuration]";
        /// <summary>
        /// Negative like the other "V" entries, though far larger in magnitude. It is kept exactly
        /// as given.
        /// </summary>
        public const Int32 ID = -575624558;
        public const String SCHEMA = @"sys";
        public const String NAME = @"system_components_surface_area_configuration";
        public const String TYPE = @"V";

        public const Boolean IS_SYSTEM_TABLE = false;
        public const Boolean IS_TABLE = false;
        public const Boolean IS_FAKE_TABLE = false;
        public const Boolean IS_TABLE_FUNCTION = false;

        /// <summary>
        /// Both TYPE_COLUMN_ID (6) and TYPE_DESC_COLUMN_ID (7) exist here. They are column
        /// positions and have no link to the TYPE constant "V" above.
        /// </summary>
        public const Int32 COMPONENT_NAME_COLUMN_ID = 1;
        public const Int32 DATABASE_NAME_COLUMN_ID = 2;
        public const Int32 SCHEMA_NAME_COLUMN_ID = 3;
        public const Int32 OBJECT_NAME_COLUMN_ID = 4;
        public const Int32 STATE_COLUMN_ID = 5;
        public const Int32 TYPE_COLUMN_ID = 6;
        public const Int32 TYPE_DESC_COLUMN_ID = 7;
    }

    #endregion


    #region Table: [sys].[system_internals_allocation_units]

    /// <summary>
    /// Constants for [sys].[system_internals_allocation_units], a "V" entry with eleven columns
    /// numbered 1 to 11.
    /// </summary>
    public static class SysSystemInternalsAllocationUnitsTraits
    {
        public const String FULL_NAME = @"[sys].[system_internals_allocation_units]";
        public const Int32 ID = -488;
        public const String SCHEMA = @"sys";
        public const String NAME = @"system_internals_allocation_units";
        public const String TYPE = @"V";

        public const Boolean IS_SYSTEM_TABLE = false;
        public const Boolean IS_TABLE = false;
        public const Boolean IS_FAKE_TABLE = false;
        public const Boolean IS_TABLE_FUNCTION = false;

        public const Int32 ALLOCATION_UNIT_ID_COLUMN_ID = 1;
        /// <summary>
        /// TYPE and TYPE_DESC sit at 2 and 3 here, but at 6 and 7 in
        /// SysSystemComponentsSurfaceAreaConfigurationTraits and SysSystemObjectsTraits. The same
        /// names carry different positions from class to class.
        /// </summary>
        public const Int32 TYPE_COLUMN_ID = 2;
        public const Int32 TYPE_DESC_COLUMN_ID = 3;
        public const Int32 CONTAINER_ID_COLUMN_ID = 4;
        public const Int32 FILEGROUP_ID_COLUMN_ID = 5;
        public const Int32 TOTAL_PAGES_COLUMN_ID = 6;
        public const Int32 USED_PAGES_COLUMN_ID = 7;
        public const Int32 DATA_PAGES_COLUMN_ID = 8;
        public const Int32 FIRST_PAGE_COLUMN_ID = 9;
        public const Int32 ROOT_PAGE_COLUMN_ID = 10;
        public const Int32 FIRST_IAM_PAGE_COLUMN_ID = 11;
    }

    #endregion


    #region Table: [sys].[system_internals_partition_columns]

    /// <summary>
    /// Constants for [sys].[system_internals_partition_columns], a "V" entry with 28 columns
    /// numbered 1 to 28.
    /// </summary>
    public static class SysSystemInternalsPartitionColumnsTraits
    {
        public const String FULL_NAME = @"[sys].[system_internals_partition_columns]";
        public const Int32 ID = -487;
        public const String SCHEMA = @"sys";
        public const String NAME = @"system_internals_partition_columns";
        public const String TYPE = @"V";

        public const Boolean IS_SYSTEM_TABLE = false;
        public const Boolean IS_TABLE = false;
        public const Boolean IS_FAKE_TABLE = false;
        public const Boolean IS_TABLE_FUNCTION = false;

        public const Int32 PARTITION_ID_COLUMN_ID = 1;
        /// <summary>
        /// The column named partition_column_id sits at 2. The constant adds the usual _COLUMN_ID
        /// suffix, so the name ends in ID_COLUMN_ID.
        /// </summary>
        public const Int32 PARTITION_COLUMN_ID_COLUMN_ID = 2;
        public const Int32 MODIFIED_COUNT_COLUMN_ID = 3;
        public const Int32 MAX_INROW_LENGTH_COLUMN_ID = 4;
        public const Int32 IS_REPLICATED_COLUMN_ID = 5;
        public const Int32 IS_LOGGED_FOR_REPLICATION_COLUMN_ID = 6;
        public const Int32 IS_DROPPED_COLUMN_ID = 7;
        public const Int32 SYSTEM_TYPE_ID_COLUMN_ID = 8;
        public const Int32 MAX_LENGTH_COLUMN_ID = 9;
        public const Int32 PRECISION_COLUMN_ID = 10;
        public const Int32 SCALE_COLUMN_ID = 11;
        public const Int32 COLLATION_NAME_COLUMN_ID = 12;
        public const Int32 IS_FILESTREAM_COLUMN_ID = 13;
        public const Int32 KEY_ORDINAL_COLUMN_ID = 14;
        public const Int32 IS_NULLABLE_COLUMN_ID = 15;
        public const Int32 IS_DESCENDING_KEY_COLUMN_ID = 16;
        public const Int32 IS_UNIQUEIFIER_COLUMN_ID = 17;
        public const Int32 LEAF_OFFSET_COLUMN_ID = 18;
        public const Int32 INTERNAL_OFFSET_COLUMN_ID = 19;
        public const Int32 LEAF_BIT_POSITION_COLUMN_ID = 20;
        public const Int32 INTERNAL_BIT_POSITION_COLUMN_ID = 21;
        public const Int32 LEAF_NULL_BIT_COLUMN_ID = 22;
        public const Int32 INTERNAL_NULL_BIT_COLUMN_ID = 23;
        public const Int32 IS_ANTI_MATTER_COLUMN_ID = 24;
        public const Int32 PARTITION_COLUMN_GUID_COLUMN_ID = 25;
        public const Int32 IS_SPARSE_COLUMN_ID = 26;
        public const Int32 HAS_DEFAULT_COLUMN_ID = 27;
        /// <summary>
        /// DEFAULT_VALUE_COLUMN_ID is 28 here but 13 in SysSystemParametersTraits. It is the last
        /// column, so 28 is also the column count.
        /// </summary>
        public const Int32 DEFAULT_VALUE_COLUMN_ID = 28;
    }

    #endregion


    #region Table: [sys].[system_internals_partitions]

    /// <summary>
    /// Constants for [sys].[system_internals_partitions], a "V" entry with 23 columns numbered 1 to
    /// 23.
    /// </summary>
    public static class SysSystemInternalsPartitionsTraits
    {
        public const String FULL_NAME = @"[sys].[system_internals_partitions]";
        public const Int32 ID = -486;
        public const String SCHEMA = @"sys";
        public const String NAME = @"system_internals_partitions";
        public const String TYPE = @"V";

        public const Boolean IS_SYSTEM_TABLE = false;
        public const Boolean IS_TABLE = false;
        public const Boolean IS_FAKE_TABLE = false;
        public const Boolean IS_TABLE_FUNCTION = false;

        /// <summary>
        /// PARTITION_ID is column 1 here, as it is in SysSystemInternalsPartitionColumnsTraits. A
        /// caller joining the two views could use the same position in both.
        /// </summary>
        public const Int32 PARTITION_ID_COLUMN_ID = 1;
        public const Int32 OBJECT_ID_COLUMN_ID = 2;
        public const Int32 INDEX_ID_COLUMN_ID = 3;
        public const Int32 PARTITION_NUMBER_COLUMN_ID = 4;
        public const Int32 ROWS_COLUMN_ID = 5;
        public const Int32 FILESTREAM_FILEGROUP_ID_COLUMN_ID = 6;
        public const Int32 IS_ORPHANED_COLUMN_ID = 7;
        public const Int32 DROPPED_LOB_COLUMN_STATE_COLUMN_ID = 8;
        public const Int32 IS_UNIQUE_COLUMN_ID = 9;
        /// <summary>
        /// IS_REPLICATED_COLUMN_ID is 10 here, 5 in SysSystemInternalsPartitionColumnsTraits, 16 in
        /// SysSystemColumnsTraits and 13 in SysSystemViewsTraits.
        /// </summary>
        public const Int32 IS_REPLICATED_COLUMN_ID = 10;
        public const Int32 IS_LOGGED_FOR_REPLICATION_COLUMN_ID = 11;
        public const Int32 IS_SEREPLICATED_COLUMN_ID = 12;
        public const Int32 MAX_NULL_BIT_USED_COLUMN_ID = 13;
        public const Int32 MAX_LEAF_LENGTH_COLUMN_ID = 14;
        public const Int32 MIN_LEAF_LENGTH_COLUMN_ID = 15;
        public const Int32 MAX_INTERNAL_LENGTH_COLUMN_ID = 16;
        public const Int32 MIN_INTERNAL_LENGTH_COLUMN_ID = 17;
        public const Int32 ALLOWS_NULLABLE_KEYS_COLUMN_ID = 18;
        public const Int32 ALLOW_ROW_LOCKS_COLUMN_ID = 19;
        public const Int32 ALLOW_PAGE_LOCKS_COLUMN_ID = 20;
        public const Int32 IS_DATA_ROW_FORMAT_COLUMN_ID = 21;
        public const Int32 IS_NOT_VERSIONED_COLUMN_ID = 22;
        public const Int32 FILESTREAM_GUID_COLUMN_ID = 23;
    }

    #endregion


    #region Table: [sys].[system_objects]

    /// <summary>
    /// Constants for the [sys].[system_objects] view entry, with twelve columns numbered 1 to 12.
    /// </summary>
    public static class SysSystemObjectsTraits
    {
        public const String FULL_NAME = @"[sys].[system_objects]";
        public const Int32 ID = -389;
        public const String SCHEMA = @"sys";
        public const String NAME = @"system_objects";
        public const String TYPE = @"V";

        public const Boolean IS_SYSTEM_TABLE = false;
        public const Boolean IS_TABLE = false;
        public const Boolean IS_FAKE_TABLE = false;
        public const Boolean IS_TABLE_FUNCTION = false;

        /// <summary>
        /// Columns 1 to 12 here carry the same names and IDs as the first twelve in
        /// SysSystemViewsTraits. The two classes still declare them separately, so an edit to one
        /// does not reach the other.
        /// </summary>
        public const Int32 NAME_COLUMN_ID = 1;
        public const Int32 OBJECT_ID_COLUMN_ID = 2;
        public const Int32 PRINCIPAL_ID_COLUMN_ID = 3;
        public const Int32 SCHEMA_ID_COLUMN_ID = 4;
        public const Int32 PARENT_OBJECT_ID_COLUMN_ID = 5;
        public const Int32 TYPE_COLUMN_ID = 6;
        public const Int32 TYPE_DESC_COLUMN_ID = 7;
        public const Int32 CREATE_DATE_COLUMN_ID = 8;
        public const Int32 MODIFY_DATE_COLUMN_ID = 9;
        public const Int32 IS_MS_SHIPPED_COLUMN_ID = 10;
        public const Int32 IS_PUBLISHED_COLUMN_ID = 11;
        public const Int32 IS_SCHEMA_PUBLISHED_COLUMN_ID = 12;
    }

    #endregion


    #region Table: [sys].[system_parameters]

    /// <summary>
    /// Constants for [sys].[system_parameters], a "V" entry with 16 columns numbered 1 to 16.
    /// </summary>
    public static class SysSystemParametersTraits
    {
        public const String FULL_NAME = @"[sys].[system_parameters]";
        public const Int32 ID = -394;
        public const String SCHEMA = @"sys";
        public const String NAME = @"system_parameters";
        public const String TYPE = @"V";

        public const Boolean IS_SYSTEM_TABLE = false;
        public const Boolean IS_TABLE = false;
        public const Boolean IS_FAKE_TABLE = false;
        public const Boolean IS_TABLE_FUNCTION = false;

        public const Int32 OBJECT_ID_COLUMN_ID = 1;
        public const Int32 NAME_COLUMN_ID = 2;
        public const Int32 PARAMETER_ID_COLUMN_ID = 3;
        public const Int32 SYSTEM_TYPE_ID_COLUMN_ID = 4;
        public const Int32 USER_TYPE_ID_COLUMN_ID = 5;
        public const Int32 MAX_LENGTH_COLUMN_ID = 6;
        public const Int32 PRECISION_COLUMN_ID = 7;
        public const Int32 SCALE_COLUMN_ID = 8;
        /// <summary>
        /// From position 9 on, this list no longer matches SysSystemColumnsTraits. Look up each
        /// constant in this class rather than reusing a value from that one.
        /// </summary>
        public const Int32 IS_OUTPUT_COLUMN_ID = 9;
        public const Int32 IS_CURSOR_REF_COLUMN_ID = 10;
        public const Int32 HAS_DEFAULT_VALUE_COLUMN_ID = 11;
        public const Int32 IS_XML_DOCUMENT_COLUMN_ID = 12;
        public const Int32 DEFAULT_VALUE_COLUMN_ID = 13;
        public const Int32 XML_COLLECTION_ID_COLUMN_ID = 14;
        public const Int32 IS_READONLY_COLUMN_ID = 15;
        public const Int32 IS_NULLABLE_COLUMN_ID = 16;
    }

    #endregion


    #region Table: [sys].[system_sql_modules]

    /// <summary>
    /// Constants for [sys].[system_sql_modules], a "V" entry with ten columns numbered 1 to 10.
    /// </summary>
    public static class SysSystemSqlModulesTraits
    {
        public const String FULL_NAME = @"[sys].[system_sql_modules]";
        public const Int32 ID = -489;
        public const String SCHEMA = @"sys";
        public const String NAME = @"system_sql_modules";
        public const String TYPE = @"V";

        public const Boolean IS_SYSTEM_TABLE = false;
        public const Boolean IS_TABLE = false;
        public const Boolean IS_FAKE_TABLE = false;
        public const Boolean IS_TABLE_FUNCTION = false;

        /// <summary>
        /// OBJECT_ID is column 1 here, as it is in SysSystemColumnsTraits and
        /// SysSystemParametersTraits, but it is 2 in SysSystemObjectsTraits and
        /// SysSystemViewsTraits.
        /// </summary>
        public const Int32 OBJECT_ID_COLUMN_ID = 1;
        public const Int32 DEFINITION_COLUMN_ID = 2;
        public const Int32 USES_ANSI_NULLS_COLUMN_ID = 3;
        public const Int32 USES_QUOTED_IDENTIFIER_COLUMN_ID = 4;
        public const Int32 IS_SCHEMA_BOUND_COLUMN_ID = 5;
        public const Int32 USES_DATABASE_COLLATION_COLUMN_ID = 6;
        public const Int32 IS_RECOMPILED_COLUMN_ID = 7;
        public const Int32 NULL_ON_NULL_INPUT_COLUMN_ID = 8;
        public const Int32 EXECUTE_AS_PRINCIPAL_ID_COLUMN_ID = 9;
        public const Int32 USES_NATIVE_COMPILATION_COLUMN_ID = 10;
    }

    #endregion


    #region Table: [sys].[system_views]

    /// <summary>
    /// Constants for the [sys].[system_views] view entry, with 19 columns numbered 1 to 19.
    /// </summary>
    public static class SysSystemViewsTraits
    {
        public const String FULL_NAME = @"[sys].[system_views]";
        public const Int32 ID = -390;
        public const String SCHEMA = @"sys";
        public const String NAME = @"system_views";
        public const String TYPE = @"V";

        public const Boolean IS_SYSTEM_TABLE = false;
        public const Boolean IS_TABLE = false;
        public const Boolean IS_FAKE_TABLE = false;
        public const Boolean IS_TABLE_FUNCTION = false;

        public const Int32 NAME_COLUMN_ID = 1;
        public const Int32 OBJECT_ID_COLUMN_ID = 2;
        public const Int32 PRINCIPAL_ID_COLUMN_ID = 3;
        public const Int32 SCHEMA_ID_COLUMN_ID = 4;
        public const Int32 PARENT_OBJECT_ID_COLUMN_ID = 5;
        public const Int32 TYPE_COLUMN_ID = 6;
        public const Int32 TYPE_DESC_COLUMN_ID = 7;
        public const Int32 CREATE_DATE_COLUMN_ID = 8;
        public const Int32 MODIFY_DATE_COLUMN_ID = 9;
        public const Int32 IS_MS_SHIPPED_COLUMN_ID = 10;
        public const Int32 IS_PUBLISHED_COLUMN_ID = 11;
        public const Int32 IS_SCHEMA_PUBLISHED_COLUMN_ID = 12;
        /// <summary>
        /// Positions 13 to 19 have no counterpart in SysSystemObjectsTraits. They continue the
        /// numbering straight after the twelve columns the two classes share.
        /// </summary>
        public const Int32 IS_REPLICATED_COLUMN_ID = 13;
        public const Int32 HAS_REPLICATION_FILTER_COLUMN_ID = 14;
        public const Int32 HAS_OPAQUE_METADATA_COLUMN_ID = 15;
        public const Int32 HAS_UNCHECKED_ASSEMBLY_DATA_COLUMN_ID = 16;
        public const Int32 WITH_CHECK_OPTION_COLUMN_ID = 17;
        public const Int32 IS_DATE_CORRELATION_VIEW_COLUMN_ID = 18;
        public const Int32 IS_TRACKED_BY_CDC_COLUMN_ID = 19;
    }

    #endregion


    #region Table: [sys].[systypedsubobjs]

    /// <summary>
    /// Constants for [sys].[systypedsubobjs], a "S" entry with twelve columns numbered 1 to 12.
    /// </summary>
    public static class SysSystypedsubobjsTraits
    {
        public const String FULL_NAME = @"[sys].[systypedsubobjs]";
        public const Int32 ID = 51;
        public const String SCHEMA = @"sys";
        public const String NAME = @"systypedsubobjs";
        public const String TYPE = @"S";

        public const Boolean IS_SYSTEM_TABLE = true;
        public const Boolean IS_TABLE = true;
        public const Boolean IS_FAKE_TABLE = true;
        public const Boolean IS_TABLE_FUNCTION = true;

        public const Int32 CLASS_COLUMN_ID = 1;
        public const Int32 IDMAJOR_COLUMN_ID = 2;
        public const Int32 SUBID_COLUMN_ID = 3;
        public const Int32 NAME_COLUMN_ID = 4;
        public const Int32 XTYPE_COLUMN_ID = 5;
        public const Int32 UTYPE_COLUMN_ID = 6;
        public const Int32 LENGTH_COLUMN_ID = 7;
        /// <summary>
        /// PREC and SCALE are 8 and 9 here but 18 and 19 in SysSystypesTraits. The same constant
        /// names do not carry the same positions across classes.
        /// </summary>
        public const Int32 PREC_COLUMN_ID = 8;
        public const Int32 SCALE_COLUMN_ID = 9;
        public const Int32 COLLATIONID_COLUMN_ID = 10;
        public const Int32 STATUS_COLUMN_ID = 11;
        public const Int32 INTPROP_COLUMN_ID = 12;
    }

    #endregion


    #region Table: [sys].[systypes]

    /// <summary>
    /// Constants for the [sys].[systypes] view entry, with 20 columns numbered 1 to 20.
    /// </summary>
    public static class SysSystypesTraits
    {
        public const String FULL_NAME = @"[sys].[systypes]";
        public const Int32 ID = -139;
        public const String SCHEMA = @"sys";
        public const String NAME = @"systypes";
        public const String TYPE = @"V";

        public const Boolean IS_SYSTEM_TABLE = false;
        public const Boolean IS_TABLE = false;
        public const Boolean IS_FAKE_TABLE = false;
        public const Boolean IS_TABLE_FUNCTION = false;

        public const Int32 NAME_COLUMN_ID = 1;
        public const Int32 XTYPE_COLUMN_ID = 2;
        public const Int32 STATUS_COLUMN_ID = 3;
        public const Int32 XUSERTYPE_COLUMN_ID = 4;
        public const Int32 LENGTH_COLUMN_ID = 5;
        /// <summary>
        /// XPREC (6) and XSCALE (7) are separate constants from PREC (18) and SCALE (19) further
        /// down. Each pair has its own position.
        /// </summary>
        public const Int32 XPREC_COLUMN_ID = 6;
        public const Int32 XSCALE_COLUMN_ID = 7;
        public const Int32 TDEFAULT_COLUMN_ID = 8;
        public const Int32 DOMAIN_COLUMN_ID = 9;
        public const Int32 UID_COLUMN_ID = 10;
        public const Int32 RESERVED_COLUMN_ID = 11;
        public const Int32 COLLATIONID_COLUMN_ID = 12;
        public const Int32 USERTYPE_COLUMN_ID = 13;
        public const Int32 VARIABLE_COLUMN_ID = 14;
        public const Int32 ALLOWNULLS_COLUMN_ID = 15;
        public const Int32 TYPE_COLUMN_ID = 16;
        public const Int32 PRINTFMT_COLUMN_ID = 17;
        /// <summary>
        /// Together with SCALE at 19 and COLLATION at 20, this closes the list. COLLATIONID at 12
        /// is a different column from COLLATION.
        /// </summary>
        public const Int32 PREC_COLUMN_ID = 18;
        public const Int32 SCALE_COLUMN_ID = 19;
        public const Int32 COLLATION_COLUMN_ID = 20;
    }

    #endregion


    #region Table: [sys].[sysusermsgs]

    /// <summary>
    /// Constants for [sys].[sysusermsgs], a "S" entry with five columns numbered 1 to 5.
    /// </summary>
    public static class SysSysusermsgsTraits
    {
        public const String FULL_NAME = @"[sys].[sysusermsgs]";
        public const Int32 ID = 45;
        public const String SCHEMA = @"sys";
        public const String NAME = @"sysusermsgs";
        public const String TYPE = @"S";

        public const Boolean IS_SYSTEM_TABLE = true;
        public const Boolean IS_TABLE = true;
        public const Boolean IS_FAKE_TABLE = true;
        public const Boolean IS_TABLE_FUNCTION = true;

        /// <summary>
        /// ID_COLUMN_ID is 1, a column position. It is not the object ID 45 declared above.
        /// </summary>
        public const Int32 ID_COLUMN_ID = 1;
        public const Int32 MSGLANGID_COLUMN_ID = 2;
        public const Int32 SEVERITY_COLUMN_ID = 3;
        public const Int32 STATUS_COLUMN_ID = 4;
        public const Int32 TEXT_COLUMN_ID = 5;
    }

    #endregion


    #region Table: [sys].[sysusers]

    /// <summary>
    /// Constants for the [sys].[sysusers] view entry, with 20 columns numbered 1 to 20.
    /// </summary>
    public static class SysSysusersTraits
    {
        public const String FULL_NAME = @"[sys].[sysusers]";
        public const Int32 ID = -140;
        public const String SCHEMA = @"sys";
        public const String NAME = @"sysusers";
        public const String TYPE = @"V";

        public const Boolean IS_SYSTEM_TABLE = false;
        public const Boolean IS_TABLE = false;
        public const Boolean IS_FAKE_TABLE = false;
        public const Boolean IS_TABLE_FUNCTION = false;

        public const Int32 UID_COLUMN_ID = 1;
        public const Int32 STATUS_COLUMN_ID = 2;
        /// <summary>
        /// NAME sits at 3 here, after UID and STATUS, unlike the classes above where it comes at 1
        /// or 2.
        /// </summary>
        public const Int32 NAME_COLUMN_ID = 3;
        public const Int32 SID_COLUMN_ID = 4;
        public const Int32 ROLES_COLUMN_ID = 5;
        public const Int32 CREATEDATE_COLUMN_ID = 6;
        public const Int32 UPDATEDATE_COLUMN_ID = 7;
        public const Int32 ALTUID_COLUMN_ID = 8;
        public const Int32 PASSWORD_COLUMN_ID = 9;
        public const Int32 GID_COLUMN_ID = 10;
        public const Int32 ENVIRON_COLUMN_ID = 11;
        public const Int32 HASDBACCESS_COLUMN_ID = 12;
        public const Int32 ISLOGIN_COLUMN_ID = 13;
        public const Int32 ISNTNAME_COLUMN_ID = 14;
        public const Int32 ISNTGROUP_COLUMN_ID = 15;
        public const Int32 ISNTUSER_COLUMN_ID = 16;
        public const Int32 ISSQLUSER_COLUMN_ID = 17;
        public const Int32 ISALIASED_COLUMN_ID = 18;
        public const Int32 ISSQLROLE_COLUMN_ID = 19;
        public const Int32 ISAPPROLE_COLUMN_ID = 20;
    }

    #endregion


    #region Table: [sys].[syswebmethods]

    /// <summary>
    /// Constants for [sys].[syswebmethods], a "S" entry with five columns numbered 1 to 5.
    /// </summary>
    public static class SysSyswebmethodsTraits
    {
        public const String FULL_NAME = @"[sys].[syswebmethods]";
        public const Int32 ID = 57;
        public const String SCHEMA = @"sys";
        public const String NAME = @"syswebmethods";
        public const String TYPE = @"S";

        public const Boolean IS_SYSTEM_TABLE = true;
        public const Boolean IS_TABLE = true;
        public const Boolean IS_FAKE_TABLE = true;
        public const Boolean IS_TABLE_FUNCTION = true;

        public const Int32 ID_COLUMN_ID = 1;
        public const Int32 NMSPACE_COLUMN_ID = 2;
        public const Int32 ALIAS_COLUMN_ID = 3;
        public const Int32 OBJNAME_COLUMN_ID = 4;
        public const Int32 STATUS_COLUMN_ID = 5;
    }

    #endregion


    #region Table: [sys].[sysxlgns]

    /// <summary>
    /// Constants for [sys].[sysxlgns], a "S" entry with ten columns numbered 1 to 10.
    /// </summary>
    public static class SysSysxlgnsTraits
    {
        public const String FULL_NAME = @"[sys].[sysxlgns]";
        public const Int32 ID = 42;
        public const String SCHEMA = @"sys";
        public const String NAME = @"sysxlgns";
        public const String TYPE = @"S";

        public const Boolean IS_SYSTEM_TABLE = true;
        public const Boolean IS_TABLE = true;
        public const Boolean IS_FAKE_TABLE = true;
        public const Boolean IS_TABLE_FUNCTION = true;

        public const Int32 ID_COLUMN_ID = 1;
        /// <summary>
        /// NAME is 2 here and 3 in SysSysusersTraits. SID likewise moves from 4 there to 3 here.
        /// </summary>
        public const Int32 NAME_COLUMN_ID = 2;
        public const Int32 SID_COLUMN_ID = 3;
        public const Int32 STATUS_COLUMN_ID = 4;
        public const Int32 TYPE_COLUMN_ID = 5;
        public const Int32 CRDATE_COLUMN_ID = 6;
        public const Int32 MODATE_COLUMN_ID = 7;
        public const Int32 DBNAME_COLUMN_ID = 8;
        public const Int32 LANG_COLUMN_ID = 9;
        public const Int32 PWDHASH_COLUMN_ID = 10;
    }

    #endregion


    #region Table: [sys].[sysxmitbody]

    /// <summary>
    /// Constants for [sys].[sysxmitbody], a "S" entry with three columns. It has the fewest columns
    /// of any class here.
    /// </summary>
    public static class SysSysxmitbodyTraits
    {
        public const String FULL_NAME = @"[sys].[sysxmitbody]";
        public const Int32 ID = 87;
        public const String SCHEMA = @"sys";
        public const String NAME = @"sysxmitbody";
        public const String TYPE = @"S";

        public const Boolean IS_SYSTEM_TABLE = true;
        public const Boolean IS_TABLE = true;
        public const Boolean IS_FAKE_TABLE = true;
        public const Boolean IS_TABLE_FUNCTION = true;

        /// <summary>
        /// MSGREF is 1 and MSGBODY is 3 here, while SysSysxmitqueueTraits puts MSGBODY at 20 and
        /// MSGREF at 21. Code that reads both must use each class's own constants.
        /// </summary>
        public const Int32 MSGREF_COLUMN_ID = 1;
        public const Int32 COUNT_COLUMN_ID = 2;
        public const Int32 MSGBODY_COLUMN_ID = 3;
    }

    #endregion


    #region Table: [sys].[sysxmitqueue]

    /// <summary>
    /// Constants for [sys].[sysxmitqueue], a "S" entry with 21 columns numbered 1 to 21.
    /// </summary>
    public static class SysSysxmitqueueTraits
    {
        public const String FULL_NAME = @"[sys].[sysxmitqueue]";
        public const Int32 ID = 68;
        public const String SCHEMA = @"sys";
        public const String NAME = @"sysxmitqueue";
        public const String TYPE = @"S";

        public const Boolean IS_SYSTEM_TABLE = true;
        public const Boolean IS_TABLE = true;
        public const Boolean IS_FAKE_TABLE = true;
        public const Boolean IS_TABLE_FUNCTION = true;

        public const Int32 DLGID_COLUMN_ID = 1;
        public const Int32 FINITIATOR_COLUMN_ID = 2;
        public const Int32 TOSVC_COLUMN_ID = 3;
        public const Int32 TOBRKRINST_COLUMN_ID = 4;
        public const Int32 FROMSVC_COLUMN_ID = 5;
        public const Int32 FROMBRKRINST_COLUMN_ID = 6;
        public const Int32 SVCCONTR_COLUMN_ID = 7;
        public const Int32 MSGSEQNUM_COLUMN_ID = 8;
        public const Int32 MSGTYPE_COLUMN_ID = 9;
        public const Int32 UNACKMFN_COLUMN_ID = 10;
        public const Int32 STATUS_COLUMN_ID = 11;
        public const Int32 ENQTIME_COLUMN_ID = 12;
        public const Int32 RSNDTIME_COLUMN_ID = 13;
        public const Int32 DLGERR_COLUMN_ID = 14;
        public const Int32 MSGID_COLUMN_ID = 15;
        public const Int32 HDRPARTLEN_COLUMN_ID = 16;
        public const Int32 HDRSECLEN_COLUMN_ID = 17;
        public const Int32 MSGENC_COLUMN_ID = 18;
        public const Int32 MSGBODYLEN_COLUMN_ID = 19;
        /// <summary>
        /// MSGBODY (20) and MSGREF (21) are the last two positions here. This order is the reverse
        /// of SysSysxmitbodyTraits, where MSGREF comes first.
        /// </summary>
        public const Int32 MSGBODY_COLUMN_ID = 20;
        public const Int32 MSGREF_COLUMN_ID = 21;
    }

    #endregion


    #region Table: [sys].[sysxmlcomponent]

    /// <summary>
    /// Constants for [sys].[sysxmlcomponent], a "S" entry with twelve columns numbered 1 to 12.
    /// </summary>
    public static class SysSysxmlcomponentTraits
    {
        public const String FULL_NAME = @"[sys].[sysxmlcomponent]";
        public const Int32 ID = 91;
        public const String SCHEMA = @"sys";
        public const String NAME = @"sysxmlcomponent";
        public const String TYPE = @"S";

        public const Boolean IS_SYSTEM_TABLE = true;
        public const Boolean IS_TABLE = true;
        public const Boolean IS_FAKE_TABLE = true;
        public const Boolean IS_TABLE_FUNCTION = true;

        public const Int32 ID_COLUMN_ID = 1;
        public const Int32 XSDID_COLUMN_ID = 2;
        public const Int32 URIORD_COLUMN_ID = 3;
        public const Int32 QUAL_COLUMN_ID = 4;
        public const Int32 NAMEID_COLUMN_ID = 5;
        public const Int32 SYMSPACE_COLUMN_ID = 6;
        public const Int32 NMSCOPE_COLUMN_ID = 7;
        public const Int32 KIND_COLUMN_ID = 8;
        public const Int32 DERIV_COLUMN_ID = 9;
        public const Int32 STATUS_COLUMN_ID = 10;
        public const Int32 ENUM_COLUMN_ID = 11;
        /// <summary>
        /// DEFVAL is 12 here but 7 in SysSysxmlplacementTraits. It is the last column in both
        /// classes, so each value also equals that class's column count.
        /// </summary>
        public const Int32 DEFVAL_COLUMN_ID = 12;
    }

    #endregion


    #region Table: [sys].[sysxmlfacet]

    /// <summary>
    /// Constants for [sys].[sysxmlfacet], a "S" entry with five columns numbered 1 to 5.
    /// </summary>
    public static class SysSysxmlfacetTraits
    {
        public const String FULL_NAME = @"[sys].[sysxmlfacet]";
        public const Int32 ID = 92;
        public const String SCHEMA = @"sys";
        public const String NAME = @"sysxmlfacet";
        public const String TYPE = @"S";

        public const Boolean IS_SYSTEM_TABLE = true;
        public const Boolean IS_TABLE = true;
        public const Boolean IS_FAKE_TABLE = true;
        public const Boolean IS_TABLE_FUNCTION = true;

        public const Int32 COMPID_COLUMN_ID = 1;
        public const Int32 ORD_COLUMN_ID = 2;
        public const Int32 KIND_COLUMN_ID = 3;
        /// <summary>
        /// STATUS is 4 here and, by coincidence, 4 in SysSysxmlplacementTraits too. That match does
        /// not hold elsewhere: SysSysxmlcomponentTraits has it at 10.
        /// </summary>
        public const Int32 STATUS_COLUMN_ID = 4;
        public const Int32 DFLT_COLUMN_ID = 5;
    }

    #endregion


    #region Table: [sys].[sysxmlplacement]

    /// <summary>
    /// Constants for [sys].[sysxmlplacement], the last entry in NAME order. It is a "S" entry with
    /// seven columns numbered 1 to 7.
    /// </summary>
    public static class SysSysxmlplacementTraits
    {
        public const String FULL_NAME = @"[sys].[sysxmlplacement]";
        /// <summary>
        /// IDs 91, 92 and 93 belong to the last three classes in that order. The values are kept as
        /// given, and nothing here relies on them being adjacent.
        /// </summary>
        public const Int32 ID = 93;
        public const String SCHEMA = @"sys";
        public const String NAME = @"sysxmlplacement";
        public const String TYPE = @"S";

        public const Boolean IS_SYSTEM_TABLE = true;
        public const Boolean IS_TABLE = true;
        public const Boolean IS_FAKE_TABLE = true;
        public const Boolean IS_TABLE_FUNCTION = true;

        /// <summary>
        /// PLACINGID (1) and PLACEDID (3) are distinct positions, with ORDINAL between them at 2.
        /// </summary>
        public const Int32 PLACINGID_COLUMN_ID = 1;
        public const Int32 ORDINAL_COLUMN_ID = 2;
        public const Int32 PLACEDID_COLUMN_ID = 3;
        public const Int32 STATUS_COLUMN_ID = 4;
        public const Int32 MINOCCUR_COLUMN_ID = 5;
        public const Int32 MAXOCCUR_COLUMN_ID = 6;
        /// <summary>
        /// The final column. Its ID, 7, equals the number of columns listed for this entry.
        /// </summary>
        public const Int32 DEFVAL_COLUMN_ID = 7;
    }

    #endregion
}

#pragma warning restore 109

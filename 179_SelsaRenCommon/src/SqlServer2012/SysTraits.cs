// ReSharper disable All
namespace SelsaRen.Common.SqlServer2012
{
    /// <summary>
    /// Describes one view as a fixed set of compile-time constants: its name in three forms, an
    /// opaque ID, a one-letter object type, four kind flags, and then one integer per column. Every
    /// member is const, so C# copies each value into every calling assembly at build time. Editing
    /// a number here has no effect on a caller until that caller is rebuilt.
    /// </summary>
    public static class SysAvailabilityGroupsClusterTraits
    {
        /// <summary>
        /// FULL_NAME is SCHEMA and NAME, each wrapped in square brackets and joined by a dot.
        /// Nothing derives any of the three from the others, so a rename has to change all three by
        /// hand to keep them in agreement.
        /// </summary>
        public const string FULL_NAME = "[sys].[availability_groups_cluster]";
        /// <summary>
        /// ID is a signed int and is negative in every class in this file. Treat it as an opaque
        /// literal that must be copied exactly, never computed or adjusted.
        /// </summary>
        public const int ID = -1016821558;
        public const string SCHEMA = "sys";
        public const string NAME = "availability_groups_cluster";
        /// <summary>
        /// "V" is the SQL Server object type code for a view. That matches the four flags below,
        /// which are false here and in every other class in this file.
        /// </summary>
        public const string TYPE = "V";
        /// <summary>
        /// These flags are const bool, so a caller's `if` on one of them is settled at compile
        /// time. The C# compiler can then flag the guarded branch as unreachable code.
        /// </summary>
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// Column constants run from 1 to 8 with no gaps, so numbering starts at 1. A zero-based
        /// index for the same column is one less; for example,
        /// AUTOMATED_BACKUP_PREFERENCE_DESC_COLUMN_ID 8 becomes index 7. Each constant name is the
        /// column name in upper case with _COLUMN_ID added.
        /// </summary>
        public const int GROUP_ID_COLUMN_ID = 1;
        public const int NAME_COLUMN_ID = 2;
        public const int RESOURCE_ID_COLUMN_ID = 3;
        public const int RESOURCE_GROUP_ID_COLUMN_ID = 4;
        public const int FAILURE_CONDITION_LEVEL_COLUMN_ID = 5;
        public const int HEALTH_CHECK_TIMEOUT_COLUMN_ID = 6;
        public const int AUTOMATED_BACKUP_PREFERENCE_COLUMN_ID = 7;
        public const int AUTOMATED_BACKUP_PREFERENCE_DESC_COLUMN_ID = 8;
    }
    /// <summary>
    /// Same shape as the cluster class above, and its eight column constants have identical names
    /// and identical numbers. Only FULL_NAME, NAME and ID tell the two classes apart. A column
    /// number alone therefore cannot show which of the two views a value came from.
    /// </summary>
    public static class SysAvailabilityGroupsTraits
    {
        public const string FULL_NAME = "[sys].[availability_groups]";
        /// <summary>
        /// This ID differs from the cluster class's ID even though the column lists match exactly,
        /// so a lookup by ID separates the two where a lookup by column number cannot.
        /// </summary>
        public const int ID = -758722827;
        public const string SCHEMA = "sys";
        public const string NAME = "availability_groups";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// GROUP_ID is column 1 here but column 2 in SysAvailabilityReplicasTraits. Column numbers
        /// are only meaningful within their own class.
        /// </summary>
        public const int GROUP_ID_COLUMN_ID = 1;
        public const int NAME_COLUMN_ID = 2;
        public const int RESOURCE_ID_COLUMN_ID = 3;
        public const int RESOURCE_GROUP_ID_COLUMN_ID = 4;
        public const int FAILURE_CONDITION_LEVEL_COLUMN_ID = 5;
        public const int HEALTH_CHECK_TIMEOUT_COLUMN_ID = 6;
        public const int AUTOMATED_BACKUP_PREFERENCE_COLUMN_ID = 7;
        public const int AUTOMATED_BACKUP_PREFERENCE_DESC_COLUMN_ID = 8;
    }
    /// <summary>
    /// Three-column view. REPLICA_ID and READ_ONLY_REPLICA_ID are two separate constants, 1 and 3,
    /// with ROUTING_PRIORITY between them at 2.
    /// </summary>
    public static class SysAvailabilityReadOnlyRoutingListsTraits
    {
        public const string FULL_NAME = "[sys].[availability_read_only_routing_lists]";
        public const int ID = -921856217;
        public const string SCHEMA = "sys";
        public const string NAME = "availability_read_only_routing_lists";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// REPLICA_ID is 1 both here and in SysAvailabilityReplicasTraits. It is one of the few
        /// names that keeps the same number across two classes.
        /// </summary>
        public const int REPLICA_ID_COLUMN_ID = 1;
        public const int ROUTING_PRIORITY_COLUMN_ID = 2;
        public const int READ_ONLY_REPLICA_ID_COLUMN_ID = 3;
    }
    /// <summary>
    /// The largest of the availability classes, with 19 columns numbered 1 to 19 and no gaps.
    /// Several columns come as a code plus a _DESC partner in adjacent slots (7/8, 9/10, 12/13,
    /// 14/15), and the _DESC slot is always the higher one.
    /// </summary>
    public static class SysAvailabilityReplicasTraits
    {
        public const string FULL_NAME = "[sys].[availability_replicas]";
        public const int ID = -774096994;
        public const string SCHEMA = "sys";
        public const string NAME = "availability_replicas";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        public const int REPLICA_ID_COLUMN_ID = 1;
        public const int GROUP_ID_COLUMN_ID = 2;
        public const int REPLICA_METADATA_ID_COLUMN_ID = 3;
        public const int REPLICA_SERVER_NAME_COLUMN_ID = 4;
        public const int OWNER_SID_COLUMN_ID = 5;
        public const int ENDPOINT_URL_COLUMN_ID = 6;
        public const int AVAILABILITY_MODE_COLUMN_ID = 7;
        public const int AVAILABILITY_MODE_DESC_COLUMN_ID = 8;
        public const int FAILOVER_MODE_COLUMN_ID = 9;
        public const int FAILOVER_MODE_DESC_COLUMN_ID = 10;
        public const int SESSION_TIMEOUT_COLUMN_ID = 11;
        public const int PRIMARY_ROLE_ALLOW_CONNECTIONS_COLUMN_ID = 12;
        public const int PRIMARY_ROLE_ALLOW_CONNECTIONS_DESC_COLUMN_ID = 13;
        public const int SECONDARY_ROLE_ALLOW_CONNECTIONS_COLUMN_ID = 14;
        public const int SECONDARY_ROLE_ALLOW_CONNECTIONS_DESC_COLUMN_ID = 15;
        /// <summary>
        /// CREATE_DATE and MODIFY_DATE are 16 and 17 here, 8 and 9 in SysCheckConstraintsTraits, 4
        /// and 5 in SysCredentialsTraits, and 3 and 4 in SysDatabaseAuditSpecificationsTraits. Look
        /// each one up in the class for the view actually being read.
        /// </summary>
        public const int CREATE_DATE_COLUMN_ID = 16;
        public const int MODIFY_DATE_COLUMN_ID = 17;
        public const int BACKUP_PRIORITY_COLUMN_ID = 18;
        public const int READ_ONLY_ROUTING_URL_COLUMN_ID = 19;
    }
    /// <summary>
    /// Four-column view. The class-level TYPE is the string "V", while TYPE_COLUMN_ID is the
    /// integer 2. They share a word but are unrelated, and because one is a string and the other an
    /// int, neither can silently stand in for the other.
    /// </summary>
    public static class SysBackupDevicesTraits
    {
        public const string FULL_NAME = "[sys].[backup_devices]";
        public const int ID = -215;
        public const string SCHEMA = "sys";
        public const string NAME = "backup_devices";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        public const int NAME_COLUMN_ID = 1;
        public const int TYPE_COLUMN_ID = 2;
        public const int TYPE_DESC_COLUMN_ID = 3;
        public const int PHYSICAL_NAME_COLUMN_ID = 4;
    }
    /// <summary>
    /// Sixteen columns with no gaps. The private-key encryption code and its _DESC text sit at 4
    /// and 5, and SID and STRING_SID sit side by side at 9 and 10.
    /// </summary>
    public static class SysCertificatesTraits
    {
        public const string FULL_NAME = "[sys].[certificates]";
        public const int ID = -467;
        public const string SCHEMA = "sys";
        public const string NAME = "certificates";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// NAME is column 1 here, as it is in backup_devices, check_constraints and data_spaces. It
        /// is column 2 in the availability group, columns, configurations, credentials,
        /// cryptographic provider, conversation priority and audit specification classes.
        /// </summary>
        public const int NAME_COLUMN_ID = 1;
        public const int CERTIFICATE_ID_COLUMN_ID = 2;
        public const int PRINCIPAL_ID_COLUMN_ID = 3;
        public const int PVT_KEY_ENCRYPTION_TYPE_COLUMN_ID = 4;
        public const int PVT_KEY_ENCRYPTION_TYPE_DESC_COLUMN_ID = 5;
        public const int IS_ACTIVE_FOR_BEGIN_DIALOG_COLUMN_ID = 6;
        public const int ISSUER_NAME_COLUMN_ID = 7;
        public const int CERT_SERIAL_NUMBER_COLUMN_ID = 8;
        public const int SID_COLUMN_ID = 9;
        public const int STRING_SID_COLUMN_ID = 10;
        public const int SUBJECT_COLUMN_ID = 11;
        public const int EXPIRY_DATE_COLUMN_ID = 12;
        public const int START_DATE_COLUMN_ID = 13;
        /// <summary>
        /// THUMBPRINT is 14 here but 4 in SysCryptPropertiesTraits.
        /// </summary>
        public const int THUMBPRINT_COLUMN_ID = 14;
        public const int ATTESTED_BY_COLUMN_ID = 15;
        public const int PVT_KEY_LAST_BACKUP_DATE_COLUMN_ID = 16;
    }
    /// <summary>
    /// Six columns keyed by DATABASE_ID at 1. The retention settings fill three consecutive slots,
    /// 3 to 5, with the units code just before its _DESC text.
    /// </summary>
    public static class SysChangeTrackingDatabasesTraits
    {
        public const string FULL_NAME = "[sys].[change_tracking_databases]";
        public const int ID = -258;
        public const string SCHEMA = "sys";
        public const string NAME = "change_tracking_databases";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        public const int DATABASE_ID_COLUMN_ID = 1;
        public const int IS_AUTO_CLEANUP_ON_COLUMN_ID = 2;
        public const int RETENTION_PERIOD_COLUMN_ID = 3;
        public const int RETENTION_PERIOD_UNITS_COLUMN_ID = 4;
        public const int RETENTION_PERIOD_UNITS_DESC_COLUMN_ID = 5;
        public const int MAX_CLEANUP_VERSION_COLUMN_ID = 6;
    }
    /// <summary>
    /// Five columns keyed by OBJECT_ID at 1, with the three version columns at 3, 4 and 5.
    /// OBJECT_ID is 2 in SysCheckConstraintsTraits, so the number for the same name differs between
    /// classes.
    /// </summary>
    public static class SysChangeTrackingTablesTraits
    {
        public const string FULL_NAME = "[sys].[change_tracking_tables]";
        public const int ID = -499;
        public const string SCHEMA = "sys";
        public const string NAME = "change_tracking_tables";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        public const int OBJECT_ID_COLUMN_ID = 1;
        public const int IS_TRACK_COLUMNS_UPDATED_ON_COLUMN_ID = 2;
        public const int MIN_VALID_VERSION_COLUMN_ID = 3;
        public const int BEGIN_VERSION_COLUMN_ID = 4;
        public const int CLEANUP_VERSION_COLUMN_ID = 5;
    }
    /// <summary>
    /// Nineteen columns. TYPE_COLUMN_ID 6 is the position of one of the view's columns and has
    /// nothing to do with the class-level TYPE constant "V".
    /// </summary>
    public static class SysCheckConstraintsTraits
    {
        public const string FULL_NAME = "[sys].[check_constraints]";
        public const int ID = -407;
        public const string SCHEMA = "sys";
        public const string NAME = "check_constraints";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        public const int NAME_COLUMN_ID = 1;
        public const int OBJECT_ID_COLUMN_ID = 2;
        public const int PRINCIPAL_ID_COLUMN_ID = 3;
        public const int SCHEMA_ID_COLUMN_ID = 4;
        public const int PARENT_OBJECT_ID_COLUMN_ID = 5;
        public const int TYPE_COLUMN_ID = 6;
        public const int TYPE_DESC_COLUMN_ID = 7;
        public const int CREATE_DATE_COLUMN_ID = 8;
        public const int MODIFY_DATE_COLUMN_ID = 9;
        public const int IS_MS_SHIPPED_COLUMN_ID = 10;
        public const int IS_PUBLISHED_COLUMN_ID = 11;
        public const int IS_SCHEMA_PUBLISHED_COLUMN_ID = 12;
        public const int IS_DISABLED_COLUMN_ID = 13;
        public const int IS_NOT_FOR_REPLICATION_COLUMN_ID = 14;
        public const int IS_NOT_TRUSTED_COLUMN_ID = 15;
        /// <summary>
        /// The view's column is itself named parent_column_id, so COLUMN_ID appears twice in the
        /// constant's name. The value 16 is that column's position in this view.
        /// </summary>
        public const int PARENT_COLUMN_ID_COLUMN_ID = 16;
        public const int DEFINITION_COLUMN_ID = 17;
        public const int USES_DATABASE_COLLATION_COLUMN_ID = 18;
        public const int IS_SYSTEM_NAMED_COLUMN_ID = 19;
    }
    /// <summary>
    /// Ten columns. The first three names and numbers (PARTITION_ID 1, HOBT_ID 2, COLUMN_ID 3)
    /// match SysColumnStoreSegmentsTraits, and VERSION is 5 in both. Slot 4 differs: DICTIONARY_ID
    /// here, SEGMENT_ID there.
    /// </summary>
    public static class SysColumnStoreDictionariesTraits
    {
        public const string FULL_NAME = "[sys].[column_store_dictionaries]";
        public const int ID = -519;
        public const string SCHEMA = "sys";
        public const string NAME = "column_store_dictionaries";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        public const int PARTITION_ID_COLUMN_ID = 1;
        public const int HOBT_ID_COLUMN_ID = 2;
        /// <summary>
        /// Like the doubled name in check_constraints, this is the position, 3, of the view's own
        /// column called column_id.
        /// </summary>
        public const int COLUMN_ID_COLUMN_ID = 3;
        public const int DICTIONARY_ID_COLUMN_ID = 4;
        public const int VERSION_COLUMN_ID = 5;
        /// <summary>
        /// TYPE_COLUMN_ID is 6 here but 3 in SysDataSpacesTraits and 2 in SysBackupDevicesTraits.
        /// </summary>
        public const int TYPE_COLUMN_ID = 6;
        public const int FLAGS_COLUMN_ID = 7;
        public const int LAST_ID_COLUMN_ID = 8;
        public const int ENTRY_COUNT_COLUMN_ID = 9;
        /// <summary>
        /// ON_DISK_SIZE is the last column in both column-store classes, but it is numbered 10 here
        /// and 16 in the segments class.
        /// </summary>
        public const int ON_DISK_SIZE_COLUMN_ID = 10;
    }
    /// <summary>
    /// Sixteen columns that begin with the same four-slot pattern as the dictionary class above.
    /// The remaining twelve columns, 5 to 16, have no counterpart there apart from VERSION at 5 and
    /// ON_DISK_SIZE at the end.
    /// </summary>
    public static class SysColumnStoreSegmentsTraits
    {
        public const string FULL_NAME = "[sys].[column_store_segments]";
        public const int ID = -518;
        public const string SCHEMA = "sys";
        public const string NAME = "column_store_segments";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        public const int PARTITION_ID_COLUMN_ID = 1;
        public const int HOBT_ID_COLUMN_ID = 2;
        public const int COLUMN_ID_COLUMN_ID = 3;
        public const int SEGMENT_ID_COLUMN_ID = 4;
        public const int VERSION_COLUMN_ID = 5;
        public const int ENCODING_TYPE_COLUMN_ID = 6;
        public const int ROW_COUNT_COLUMN_ID = 7;
        public const int HAS_NULLS_COLUMN_ID = 8;
        public const int BASE_ID_COLUMN_ID = 9;
        public const int MAGNITUDE_COLUMN_ID = 10;
        /// <summary>
        /// The primary and secondary dictionary ids sit at 11 and 12, followed by the minimum and
        /// maximum data ids at 13 and 14.
        /// </summary>
        public const int PRIMARY_DICTIONARY_ID_COLUMN_ID = 11;
        public const int SECONDARY_DICTIONARY_ID_COLUMN_ID = 12;
        public const int MIN_DATA_ID_COLUMN_ID = 13;
        public const int MAX_DATA_ID_COLUMN_ID = 14;
        public const int NULL_VALUE_COLUMN_ID = 15;
        public const int ON_DISK_SIZE_COLUMN_ID = 16;
    }
    /// <summary>
    /// Three-column view keyed by OBJECT_ID 1 and COLUMN_ID 2. The XML schema collection class
    /// below has the same first two numbers; only the third column differs, which is USER_TYPE_ID
    /// here.
    /// </summary>
    public static class SysColumnTypeUsagesTraits
    {
        public const string FULL_NAME = "[sys].[column_type_usages]";
        public const int ID = -479;
        public const string SCHEMA = "sys";
        public const string NAME = "column_type_usages";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        public const int OBJECT_ID_COLUMN_ID = 1;
        public const int COLUMN_ID_COLUMN_ID = 2;
        public const int USER_TYPE_ID_COLUMN_ID = 3;
    }
    /// <summary>
    /// Mirrors the class above slot for slot, except that the third column is XML_COLLECTION_ID.
    /// </summary>
    public static class SysColumnXmlSchemaCollectionUsagesTraits
    {
        public const string FULL_NAME = "[sys].[column_xml_schema_collection_usages]";
        public const int ID = -476;
        public const string SCHEMA = "sys";
        public const string NAME = "column_xml_schema_collection_usages";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        public const int OBJECT_ID_COLUMN_ID = 1;
        public const int COLUMN_ID_COLUMN_ID = 2;
        public const int XML_COLLECTION_ID_COLUMN_ID = 3;
    }
    /// <summary>
    /// Twenty-five columns. The first 13 constants match SysComputedColumnsTraits name for name and
    /// number for number, and the two lists diverge after that.
    /// </summary>
    public static class SysColumnsTraits
    {
        public const string FULL_NAME = "[sys].[columns]";
        public const int ID = -391;
        public const string SCHEMA = "sys";
        public const string NAME = "columns";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        public const int OBJECT_ID_COLUMN_ID = 1;
        public const int NAME_COLUMN_ID = 2;
        public const int COLUMN_ID_COLUMN_ID = 3;
        public const int SYSTEM_TYPE_ID_COLUMN_ID = 4;
        public const int USER_TYPE_ID_COLUMN_ID = 5;
        public const int MAX_LENGTH_COLUMN_ID = 6;
        public const int PRECISION_COLUMN_ID = 7;
        public const int SCALE_COLUMN_ID = 8;
        public const int COLLATION_NAME_COLUMN_ID = 9;
        public const int IS_NULLABLE_COLUMN_ID = 10;
        public const int IS_ANSI_PADDED_COLUMN_ID = 11;
        public const int IS_ROWGUIDCOL_COLUMN_ID = 12;
        public const int IS_IDENTITY_COLUMN_ID = 13;
        /// <summary>
        /// IS_COMPUTED is 14 here but 26 in SysComputedColumnsTraits, and IS_FILESTREAM is 15 here
        /// but 14 there. A number copied from the wrong one of these two classes reads a different
        /// column without any error.
        /// </summary>
        public const int IS_COMPUTED_COLUMN_ID = 14;
        public const int IS_FILESTREAM_COLUMN_ID = 15;
        public const int IS_REPLICATED_COLUMN_ID = 16;
        public const int IS_NON_SQL_SUBSCRIBED_COLUMN_ID = 17;
        public const int IS_MERGE_PUBLISHED_COLUMN_ID = 18;
        public const int IS_DTS_REPLICATED_COLUMN_ID = 19;
        public const int IS_XML_DOCUMENT_COLUMN_ID = 20;
        /// <summary>
        /// XML_COLLECTION_ID is 21 here, 20 in computed_columns, and 3 in
        /// SysColumnXmlSchemaCollectionUsagesTraits.
        /// </summary>
        public const int XML_COLLECTION_ID_COLUMN_ID = 21;
        public const int DEFAULT_OBJECT_ID_COLUMN_ID = 22;
        public const int RULE_OBJECT_ID_COLUMN_ID = 23;
        public const int IS_SPARSE_COLUMN_ID = 24;
        public const int IS_COLUMN_SET_COLUMN_ID = 25;
    }
    /// <summary>
    /// Twenty-eight columns. Slots 1 to 13 line up with SysColumnsTraits. From IS_FILESTREAM at 14
    /// through RULE_OBJECT_ID at 22, each shared name is one lower than in that class. DEFINITION,
    /// USES_DATABASE_COLLATION and IS_PERSISTED then fill 23 to 25, and IS_COMPUTED, IS_SPARSE and
    /// IS_COLUMN_SET follow at 26 to 28.
    /// </summary>
    public static class SysComputedColumnsTraits
    {
        public const string FULL_NAME = "[sys].[computed_columns]";
        public const int ID = -395;
        public const string SCHEMA = "sys";
        public const string NAME = "computed_columns";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        public const int OBJECT_ID_COLUMN_ID = 1;
        public const int NAME_COLUMN_ID = 2;
        public const int COLUMN_ID_COLUMN_ID = 3;
        public const int SYSTEM_TYPE_ID_COLUMN_ID = 4;
        public const int USER_TYPE_ID_COLUMN_ID = 5;
        public const int MAX_LENGTH_COLUMN_ID = 6;
        public const int PRECISION_COLUMN_ID = 7;
        public const int SCALE_COLUMN_ID = 8;
        public const int COLLATION_NAME_COLUMN_ID = 9;
        public const int IS_NULLABLE_COLUMN_ID = 10;
        public const int IS_ANSI_PADDED_COLUMN_ID = 11;
        public const int IS_ROWGUIDCOL_COLUMN_ID = 12;
        public const int IS_IDENTITY_COLUMN_ID = 13;
        public const int IS_FILESTREAM_COLUMN_ID = 14;
        public const int IS_REPLICATED_COLUMN_ID = 15;
        public const int IS_NON_SQL_SUBSCRIBED_COLUMN_ID = 16;
        public const int IS_MERGE_PUBLISHED_COLUMN_ID = 17;
        public const int IS_DTS_REPLICATED_COLUMN_ID = 18;
        public const int IS_XML_DOCUMENT_COLUMN_ID = 19;
        public const int XML_COLLECTION_ID_COLUMN_ID = 20;
        public const int DEFAULT_OBJECT_ID_COLUMN_ID = 21;
        public const int RULE_OBJECT_ID_COLUMN_ID = 22;
        public const int DEFINITION_COLUMN_ID = 23;
        public const int USES_DATABASE_COLLATION_COLUMN_ID = 24;
        public const int IS_PERSISTED_COLUMN_ID = 25;
        public const int IS_COMPUTED_COLUMN_ID = 26;
        /// <summary>
        /// IS_SPARSE and IS_COLUMN_SET are three higher here than in SysColumnsTraits (27 and 28
        /// against 24 and 25), because the three computed-only columns come before them.
        /// </summary>
        public const int IS_SPARSE_COLUMN_ID = 27;
        public const int IS_COLUMN_SET_COLUMN_ID = 28;
    }
    /// <summary>
    /// Nine columns. VALUE and VALUE_IN_USE are separate constants, 3 and 6, with MINIMUM and
    /// MAXIMUM between them at 4 and 5.
    /// </summary>
    public static class SysConfigurationsTraits
    {
        public const string FULL_NAME = "[sys].[configurations]";
        public const int ID = -224;
        public const string SCHEMA = "sys";
        public const string NAME = "configurations";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        public const int CONFIGURATION_ID_COLUMN_ID = 1;
        public const int NAME_COLUMN_ID = 2;
        public const int VALUE_COLUMN_ID = 3;
        public const int MINIMUM_COLUMN_ID = 4;
        public const int MAXIMUM_COLUMN_ID = 5;
        public const int VALUE_IN_USE_COLUMN_ID = 6;
        public const int DESCRIPTION_COLUMN_ID = 7;
        public const int IS_DYNAMIC_COLUMN_ID = 8;
        public const int IS_ADVANCED_COLUMN_ID = 9;
    }
    /// <summary>
    /// Twenty-eight columns, tied with computed_columns as the widest class in this file. The
    /// sequence and fragment columns run from SEND_SEQUENCE at 18 to LAST_OUT_OF_ORDER_FRAG at 26,
    /// with LAST_SEND_TRAN_ID among them at 19.
    /// </summary>
    public static class SysConversationEndpointsTraits
    {
        public const string FULL_NAME = "[sys].[conversation_endpoints]";
        public const int ID = -447;
        public const string SCHEMA = "sys";
        public const string NAME = "conversation_endpoints";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        public const int CONVERSATION_HANDLE_COLUMN_ID = 1;
        public const int CONVERSATION_ID_COLUMN_ID = 2;
        public const int IS_INITIATOR_COLUMN_ID = 3;
        /// <summary>
        /// SERVICE_CONTRACT_ID is 4 here but 3 in SysConversationPrioritiesTraits.
        /// </summary>
        public const int SERVICE_CONTRACT_ID_COLUMN_ID = 4;
        public const int CONVERSATION_GROUP_ID_COLUMN_ID = 5;
        public const int SERVICE_ID_COLUMN_ID = 6;
        public const int LIFETIME_COLUMN_ID = 7;
        public const int STATE_COLUMN_ID = 8;
        public const int STATE_DESC_COLUMN_ID = 9;
        public const int FAR_SERVICE_COLUMN_ID = 10;
        public const int FAR_BROKER_INSTANCE_COLUMN_ID = 11;
        public const int PRINCIPAL_ID_COLUMN_ID = 12;
        public const int FAR_PRINCIPAL_ID_COLUMN_ID = 13;
        public const int OUTBOUND_SESSION_KEY_IDENTIFIER_COLUMN_ID = 14;
        public const int INBOUND_SESSION_KEY_IDENTIFIER_COLUMN_ID = 15;
        public const int SECURITY_TIMESTAMP_COLUMN_ID = 16;
        public const int DIALOG_TIMER_COLUMN_ID = 17;
        public const int SEND_SEQUENCE_COLUMN_ID = 18;
        public const int LAST_SEND_TRAN_ID_COLUMN_ID = 19;
        public const int END_DIALOG_SEQUENCE_COLUMN_ID = 20;
        public const int RECEIVE_SEQUENCE_COLUMN_ID = 21;
        public const int RECEIVE_SEQUENCE_FRAG_COLUMN_ID = 22;
        public const int SYSTEM_SEQUENCE_COLUMN_ID = 23;
        public const int FIRST_OUT_OF_ORDER_SEQUENCE_COLUMN_ID = 24;
        public const int LAST_OUT_OF_ORDER_SEQUENCE_COLUMN_ID = 25;
        public const int LAST_OUT_OF_ORDER_FRAG_COLUMN_ID = 26;
        /// <summary>
        /// IS_SYSTEM is 27 here, 3 in SysConversationGroupsTraits and 6 in SysDataSpacesTraits.
        /// </summary>
        public const int IS_SYSTEM_COLUMN_ID = 27;
        public const int PRIORITY_COLUMN_ID = 28;
    }
    /// <summary>
    /// Three columns. SERVICE_ID is 2 here but 6 in SysConversationEndpointsTraits, and
    /// CONVERSATION_GROUP_ID is 1 here but 5 there.
    /// </summary>
    public static class SysConversationGroupsTraits
    {
        public const string FULL_NAME = "[sys].[conversation_groups]";
        public const int ID = -446;
        public const string SCHEMA = "sys";
        public const string NAME = "conversation_groups";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        public const int CONVERSATION_GROUP_ID_COLUMN_ID = 1;
        public const int SERVICE_ID_COLUMN_ID = 2;
        public const int IS_SYSTEM_COLUMN_ID = 3;
    }
    /// <summary>
    /// Six columns. PRIORITY_ID at 1 and PRIORITY at 6 are two different columns, so their numbers
    /// are not interchangeable.
    /// </summary>
    public static class SysConversationPrioritiesTraits
    {
        public const string FULL_NAME = "[sys].[conversation_priorities]";
        public const int ID = -500;
        public const string SCHEMA = "sys";
        public const string NAME = "conversation_priorities";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        public const int PRIORITY_ID_COLUMN_ID = 1;
        public const int NAME_COLUMN_ID = 2;
        public const int SERVICE_CONTRACT_ID_COLUMN_ID = 3;
        public const int LOCAL_SERVICE_ID_COLUMN_ID = 4;
        public const int REMOTE_SERVICE_NAME_COLUMN_ID = 5;
        public const int PRIORITY_COLUMN_ID = 6;
    }
    /// <summary>
    /// Seven columns, with TARGET_TYPE and TARGET_ID last at 6 and 7.
    /// </summary>
    public static class SysCredentialsTraits
    {
        public const string FULL_NAME = "[sys].[credentials]";
        public const int ID = -240;
        public const string SCHEMA = "sys";
        public const string NAME = "credentials";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        public const int CREDENTIAL_ID_COLUMN_ID = 1;
        public const int NAME_COLUMN_ID = 2;
        public const int CREDENTIAL_IDENTITY_COLUMN_ID = 3;
        public const int CREATE_DATE_COLUMN_ID = 4;
        public const int MODIFY_DATE_COLUMN_ID = 5;
        public const int TARGET_TYPE_COLUMN_ID = 6;
        public const int TARGET_ID_COLUMN_ID = 7;
    }
    /// <summary>
    /// Seven columns. The CLASS code and its _DESC text take 1 and 2, and the CRYPT_TYPE pair takes
    /// 5 and 6.
    /// </summary>
    public static class SysCryptPropertiesTraits
    {
        public const string FULL_NAME = "[sys].[crypt_properties]";
        public const int ID = -466;
        public const string SCHEMA = "sys";
        public const string NAME = "crypt_properties";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        public const int CLASS_COLUMN_ID = 1;
        public const int CLASS_DESC_COLUMN_ID = 2;
        public const int MAJOR_ID_COLUMN_ID = 3;
        public const int THUMBPRINT_COLUMN_ID = 4;
        public const int CRYPT_TYPE_COLUMN_ID = 5;
        public const int CRYPT_TYPE_DESC_COLUMN_ID = 6;
        public const int CRYPT_PROPERTY_COLUMN_ID = 7;
    }
    /// <summary>
    /// Six columns with NAME at 2, after PROVIDER_ID.
    /// </summary>
    public static class SysCryptographicProvidersTraits
    {
        public const string FULL_NAME = "[sys].[cryptographic_providers]";
        public const int ID = -256;
        public const string SCHEMA = "sys";
        public const string NAME = "cryptographic_providers";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        public const int PROVIDER_ID_COLUMN_ID = 1;
        public const int NAME_COLUMN_ID = 2;
        public const int GUID_COLUMN_ID = 3;
        public const int VERSION_COLUMN_ID = 4;
        public const int DLL_PATH_COLUMN_ID = 5;
        public const int IS_ENABLED_COLUMN_ID = 6;
    }
    /// <summary>
    /// Six columns, with NAME first at 1 and DATA_SPACE_ID at 2.
    /// </summary>
    public static class SysDataSpacesTraits
    {
        public const string FULL_NAME = "[sys].[data_spaces]";
        public const int ID = -436;
        public const string SCHEMA = "sys";
        public const string NAME = "data_spaces";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        public const int NAME_COLUMN_ID = 1;
        public const int DATA_SPACE_ID_COLUMN_ID = 2;
        public const int TYPE_COLUMN_ID = 3;
        public const int TYPE_DESC_COLUMN_ID = 4;
        public const int IS_DEFAULT_COLUMN_ID = 5;
        public const int IS_SYSTEM_COLUMN_ID = 6;
    }
    /// <summary>
    /// Ten columns. CLASS and CLASS_DESC are 4 and 5 here but 1 and 2 in SysCryptPropertiesTraits,
    /// and MAJOR_ID is 6 here but 3 there.
    /// </summary>
    public static class SysDatabaseAuditSpecificationDetailsTraits
    {
        public const string FULL_NAME = "[sys].[database_audit_specification_details]";
        public const int ID = -502;
        public const string SCHEMA = "sys";
        public const string NAME = "database_audit_specification_details";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        public const int DATABASE_SPECIFICATION_ID_COLUMN_ID = 1;
        public const int AUDIT_ACTION_ID_COLUMN_ID = 2;
        public const int AUDIT_ACTION_NAME_COLUMN_ID = 3;
        public const int CLASS_COLUMN_ID = 4;
        public const int CLASS_DESC_COLUMN_ID = 5;
        public const int MAJOR_ID_COLUMN_ID = 6;
        public const int MINOR_ID_COLUMN_ID = 7;
        public const int AUDITED_PRINCIPAL_ID_COLUMN_ID = 8;
        public const int AUDITED_RESULT_COLUMN_ID = 9;
        public const int IS_GROUP_COLUMN_ID = 10;
    }
    /// <summary>
    /// Six columns. DATABASE_SPECIFICATION_ID is 1 both here and in the details class above, and
    /// IS_STATE_ENABLED closes the list at 6.
    /// </summary>
    public static class SysDatabaseAuditSpecificationsTraits
    {
        public const string FULL_NAME = "[sys].[database_audit_specifications]";
        public const int ID = -501;
        public const string SCHEMA = "sys";
        public const string NAME = "database_audit_specifications";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        public const int DATABASE_SPECIFICATION_ID_COLUMN_ID = 1;
        public const int NAME_COLUMN_ID = 2;
        public const int CREATE_DATE_COLUMN_ID = 3;
        public const int MODIFY_DATE_COLUMN_ID = 4;
        public const int AUDIT_GUID_COLUMN_ID = 5;
        public const int IS_STATE_ENABLED_COLUMN_ID = 6;
    }
}

/*
 * Holds fixed metadata for a range of objects in the sys schema, with one static class per object.
 * Every class has the same shape: a bracket-quoted full name, a numeric ID, the schema and bare
 * name, a one-letter type code, four boolean flags, and one constant per column giving that
 * column's 1-based position. Nothing here runs or holds state, so callers read the constants
 * directly. Because the constants are const, C# copies their values into each calling assembly at
 * compile time, so after editing a value here the dependents must be rebuilt before they see it.
 */
namespace SelsaRen.Common.SqlServer2008
{
    /// <summary>
    /// Describes spatial_index_tessellations. Its sixteen column constants run 1 to 16 with no
    /// gaps, so the largest one, CELLS_PER_OBJECT_COLUMN_ID, also equals the number of columns this
    /// class records.
    /// </summary>
    public static class SysSpatialIndexTessellationsTraits
    {
        /// <summary>
        /// Equals "[" + SCHEMA + "].[" + NAME + "]". With sys and spatial_index_tessellations that
        /// gives [sys].[spatial_index_tessellations]. Square brackets are T-SQL identifier
        /// delimiters, so the string can go into a query as it is. Nothing derives any of these
        /// three from the others, so an edit to one has to be repeated in the rest by hand.
        /// </summary>
        public const string FULL_NAME = "[sys].[spatial_index_tessellations]";
        /// <summary>
        /// A literal, not computed or checked anywhere here. Like every class typed "V" in this
        /// namespace it is negative, while every class typed "S" has a positive ID.
        /// </summary>
        public const int ID = -498;
        public const string SCHEMA = "sys";
        public const string NAME = "spatial_index_tessellations";
        /// <summary>
        /// A one-letter type code. In every class in this namespace, "V" comes with all four IS_
        /// flags below set to false.
        /// </summary>
        public const string TYPE = "V";
        /// <summary>
        /// The four flags are separate constants, and nothing ties them to TYPE or to each other.
        /// Changing TYPE therefore means updating them by hand to keep the "V" with false, "S" with
        /// true pairing that holds across this namespace.
        /// </summary>
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// Column positions start at 1, not 0. Code that uses these values to index a zero-based
        /// array or ordinal has to subtract one, so OBJECT_ID would sit at 0.
        /// </summary>
        public const int OBJECT_ID_COLUMN_ID = 1;
        public const int INDEX_ID_COLUMN_ID = 2;
        public const int TESSELLATION_SCHEME_COLUMN_ID = 3;
        public const int BOUNDING_BOX_XMIN_COLUMN_ID = 4;
        public const int BOUNDING_BOX_YMIN_COLUMN_ID = 5;
        public const int BOUNDING_BOX_XMAX_COLUMN_ID = 6;
        public const int BOUNDING_BOX_YMAX_COLUMN_ID = 7;
        /// <summary>
        /// The grid constants alternate value and _DESC for four levels. Level k's grid is at 6 +
        /// 2k and its _DESC at 7 + 2k: level 1 gives 8 and 9, and level 3 gives 12 and 13, matching
        /// the constants.
        /// </summary>
        public const int LEVEL_1_GRID_COLUMN_ID = 8;
        public const int LEVEL_1_GRID_DESC_COLUMN_ID = 9;
        public const int LEVEL_2_GRID_COLUMN_ID = 10;
        public const int LEVEL_2_GRID_DESC_COLUMN_ID = 11;
        public const int LEVEL_3_GRID_COLUMN_ID = 12;
        public const int LEVEL_3_GRID_DESC_COLUMN_ID = 13;
        public const int LEVEL_4_GRID_COLUMN_ID = 14;
        public const int LEVEL_4_GRID_DESC_COLUMN_ID = 15;
        /// <summary>
        /// The last column here, so adding a column after it means adding a constant numbered 17.
        /// </summary>
        public const int CELLS_PER_OBJECT_COLUMN_ID = 16;
    }

    /// <summary>
    /// Describes spatial_indexes, with 21 column constants numbered 1 to 21 in sequence and no
    /// gaps.
    /// </summary>
    public static class SysSpatialIndexesTraits
    {
        /// <summary>
        /// Built the same way as the other full names: SCHEMA sys plus NAME spatial_indexes, each
        /// wrapped in brackets and joined by a dot.
        /// </summary>
        public const string FULL_NAME = "[sys].[spatial_indexes]";
        public const int ID = -497;
        public const string SCHEMA = "sys";
        public const string NAME = "spatial_indexes";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        public const int OBJECT_ID_COLUMN_ID = 1;
        public const int NAME_COLUMN_ID = 2;
        /// <summary>
        /// INDEX_ID is 3 here but 2 in SysSpatialIndexTessellationsTraits. The same column name can
        /// sit at different positions in different objects, so always take the constant from the
        /// class of the object actually being read.
        /// </summary>
        public const int INDEX_ID_COLUMN_ID = 3;
        public const int TYPE_COLUMN_ID = 4;
        public const int TYPE_DESC_COLUMN_ID = 5;
        public const int IS_UNIQUE_COLUMN_ID = 6;
        public const int DATA_SPACE_ID_COLUMN_ID = 7;
        public const int IGNORE_DUP_KEY_COLUMN_ID = 8;
        public const int IS_PRIMARY_KEY_COLUMN_ID = 9;
        public const int IS_UNIQUE_CONSTRAINT_COLUMN_ID = 10;
        public const int FILL_FACTOR_COLUMN_ID = 11;
        public const int IS_PADDED_COLUMN_ID = 12;
        public const int IS_DISABLED_COLUMN_ID = 13;
        public const int IS_HYPOTHETICAL_COLUMN_ID = 14;
        public const int ALLOW_ROW_LOCKS_COLUMN_ID = 15;
        public const int ALLOW_PAGE_LOCKS_COLUMN_ID = 16;
        public const int SPATIAL_INDEX_TYPE_COLUMN_ID = 17;
        public const int SPATIAL_INDEX_TYPE_DESC_COLUMN_ID = 18;
        /// <summary>
        /// TESSELLATION_SCHEME is at 19 here but at 3 in SysSpatialIndexTessellationsTraits. The
        /// two constants share a name but are not interchangeable.
        /// </summary>
        public const int TESSELLATION_SCHEME_COLUMN_ID = 19;
        public const int HAS_FILTER_COLUMN_ID = 20;
        /// <summary>
        /// Highest position in this class, which equals its column count of 21.
        /// </summary>
        public const int FILTER_DEFINITION_COLUMN_ID = 21;
    }

    /// <summary>
    /// Describes spatial_reference_systems, with six column constants numbered 1 to 6.
    /// </summary>
    public static class SysSpatialReferenceSystemsTraits
    {
        public const string FULL_NAME = "[sys].[spatial_reference_systems]";
        /// <summary>
        /// Much longer than the other negative IDs in this namespace, but it is just a literal like
        /// the rest. Keep it exactly as written, since no code here derives it from anything.
        /// </summary>
        public const int ID = -50028427;
        public const string SCHEMA = "sys";
        public const string NAME = "spatial_reference_systems";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// The first column here is SPATIAL_REFERENCE_ID, not an object ID, so this class has no
        /// OBJECT_ID constant to line up with the spatial index classes.
        /// </summary>
        public const int SPATIAL_REFERENCE_ID_COLUMN_ID = 1;
        public const int AUTHORITY_NAME_COLUMN_ID = 2;
        public const int AUTHORIZED_SPATIAL_REFERENCE_ID_COLUMN_ID = 3;
        public const int WELL_KNOWN_TEXT_COLUMN_ID = 4;
        public const int UNIT_OF_MEASURE_COLUMN_ID = 5;
        public const int UNIT_CONVERSION_FACTOR_COLUMN_ID = 6;
    }

    /// <summary>
    /// Describes sql_dependencies, with nine column constants numbered 1 to 9.
    /// </summary>
    public static class SysSqlDependenciesTraits
    {
        public const string FULL_NAME = "[sys].[sql_dependencies]";
        public const int ID = -422;
        public const string SCHEMA = "sys";
        public const string NAME = "sql_dependencies";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// CLASS and CLASS_DESC take the first two positions, so OBJECT_ID comes third here, unlike
        /// the spatial classes above where it is first.
        /// </summary>
        public const int CLASS_COLUMN_ID = 1;
        public const int CLASS_DESC_COLUMN_ID = 2;
        public const int OBJECT_ID_COLUMN_ID = 3;
        /// <summary>
        /// The doubled name follows the same rule as every other member: the text before _COLUMN_ID
        /// names the column, which here is itself COLUMN_ID. The value is that column's position,
        /// 4, and has nothing to do with the other _COLUMN_ID constants.
        /// </summary>
        public const int COLUMN_ID_COLUMN_ID = 4;
        public const int REFERENCED_MAJOR_ID_COLUMN_ID = 5;
        public const int REFERENCED_MINOR_ID_COLUMN_ID = 6;
        public const int IS_SELECTED_COLUMN_ID = 7;
        public const int IS_UPDATED_COLUMN_ID = 8;
        public const int IS_SELECT_ALL_COLUMN_ID = 9;
    }

    /// <summary>
    /// Describes sql_expression_dependencies, with fifteen column constants numbered 1 to 15.
    /// </summary>
    public static class SysSqlExpressionDependenciesTraits
    {
        public const string FULL_NAME = "[sys].[sql_expression_dependencies]";
        public const int ID = -495;
        public const string SCHEMA = "sys";
        public const string NAME = "sql_expression_dependencies";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// The REFERENCING_ columns fill positions 1 to 4. IS_SCHEMA_BOUND_REFERENCE sits at 5, and
        /// the REFERENCED_ columns follow from 6 to 13.
        /// </summary>
        public const int REFERENCING_ID_COLUMN_ID = 1;
        public const int REFERENCING_MINOR_ID_COLUMN_ID = 2;
        public const int REFERENCING_CLASS_COLUMN_ID = 3;
        public const int REFERENCING_CLASS_DESC_COLUMN_ID = 4;
        public const int IS_SCHEMA_BOUND_REFERENCE_COLUMN_ID = 5;
        public const int REFERENCED_CLASS_COLUMN_ID = 6;
        public const int REFERENCED_CLASS_DESC_COLUMN_ID = 7;
        /// <summary>
        /// The four REFERENCED_ name parts run server, database, schema, entity at 8, 9, 10 and 11.
        /// Inserting a column among them would shift every later constant in this class.
        /// </summary>
        public const int REFERENCED_SERVER_NAME_COLUMN_ID = 8;
        public const int REFERENCED_DATABASE_NAME_COLUMN_ID = 9;
        public const int REFERENCED_SCHEMA_NAME_COLUMN_ID = 10;
        public const int REFERENCED_ENTITY_NAME_COLUMN_ID = 11;
        public const int REFERENCED_ID_COLUMN_ID = 12;
        public const int REFERENCED_MINOR_ID_COLUMN_ID = 13;
        public const int IS_CALLER_DEPENDENT_COLUMN_ID = 14;
        /// <summary>
        /// The last column, so this class records 15 columns.
        /// </summary>
        public const int IS_AMBIGUOUS_COLUMN_ID = 15;
    }
    
    /// <summary>
    /// Describes sql_logins, with fourteen column constants numbered 1 to 14.
    /// </summary>
    public static class SysSqlLoginsTraits
    {
        public const string FULL_NAME = "[sys].[sql_logins]";
        public const int ID = -223;
        public const string SCHEMA = "sys";
        public const string NAME = "sql_logins";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// NAME comes first here, and PRINCIPAL_ID, SID and the type pair follow at 2 to 5.
        /// </summary>
        public const int NAME_COLUMN_ID = 1;
        public const int PRINCIPAL_ID_COLUMN_ID = 2;
        public const int SID_COLUMN_ID = 3;
        public const int TYPE_COLUMN_ID = 4;
        public const int TYPE_DESC_COLUMN_ID = 5;
        public const int IS_DISABLED_COLUMN_ID = 6;
        /// <summary>
        /// CREATE_DATE and MODIFY_DATE sit at 7 and 8 here, and also at 7 and 8 in
        /// SysSymmetricKeysTraits, but at 8 and 9 in SysSynonymsTraits. Matching names do not
        /// guarantee matching positions.
        /// </summary>
        public const int CREATE_DATE_COLUMN_ID = 7;
        public const int MODIFY_DATE_COLUMN_ID = 8;
        public const int DEFAULT_DATABASE_NAME_COLUMN_ID = 9;
        public const int DEFAULT_LANGUAGE_NAME_COLUMN_ID = 10;
        public const int CREDENTIAL_ID_COLUMN_ID = 11;
        public const int IS_POLICY_CHECKED_COLUMN_ID = 12;
        public const int IS_EXPIRATION_CHECKED_COLUMN_ID = 13;
        /// <summary>
        /// The highest position in this class, 14.
        /// </summary>
        public const int PASSWORD_HASH_COLUMN_ID = 14;
    }
    
    /// <summary>
    /// Describes sql_modules, with nine column constants numbered 1 to 9.
    /// </summary>
    public static class SysSqlModulesTraits
    {
        public const string FULL_NAME = "[sys].[sql_modules]";
        public const int ID = -416;
        public const string SCHEMA = "sys";
        public const string NAME = "sql_modules";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        public const int OBJECT_ID_COLUMN_ID = 1;
        /// <summary>
        /// DEFINITION is at 2 here but at 8 in SysSyscharsetsTraits.
        /// </summary>
        public const int DEFINITION_COLUMN_ID = 2;
        public const int USES_ANSI_NULLS_COLUMN_ID = 3;
        public const int USES_QUOTED_IDENTIFIER_COLUMN_ID = 4;
        public const int IS_SCHEMA_BOUND_COLUMN_ID = 5;
        public const int USES_DATABASE_COLLATION_COLUMN_ID = 6;
        public const int IS_RECOMPILED_COLUMN_ID = 7;
        public const int NULL_ON_NULL_INPUT_COLUMN_ID = 8;
        /// <summary>
        /// The last of the nine columns in this class.
        /// </summary>
        public const int EXECUTE_AS_PRINCIPAL_ID_COLUMN_ID = 9;
    }
    
    /// <summary>
    /// Describes stats_columns, the smallest class in this namespace, with four column constants
    /// numbered 1 to 4.
    /// </summary>
    public static class SysStatsColumnsTraits
    {
        public const string FULL_NAME = "[sys].[stats_columns]";
        public const int ID = -403;
        public const string SCHEMA = "sys";
        public const string NAME = "stats_columns";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        public const int OBJECT_ID_COLUMN_ID = 1;
        public const int STATS_ID_COLUMN_ID = 2;
        /// <summary>
        /// Named by the same rule as COLUMN_ID_COLUMN_ID: the column is STATS_COLUMN_ID, and its
        /// position is 3.
        /// </summary>
        public const int STATS_COLUMN_ID_COLUMN_ID = 3;
        /// <summary>
        /// COLUMN_ID_COLUMN_ID is 4 here but 4 in SysSqlDependenciesTraits only by coincidence of
        /// layout. Each class numbers its own columns independently.
        /// </summary>
        public const int COLUMN_ID_COLUMN_ID = 4;
    }
    
    /// <summary>
    /// Describes stats, with eight column constants numbered 1 to 8.
    /// </summary>
    public static class SysStatsTraits
    {
        public const string FULL_NAME = "[sys].[stats]";
        public const int ID = -402;
        public const string SCHEMA = "sys";
        public const string NAME = "stats";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        public const int OBJECT_ID_COLUMN_ID = 1;
        public const int NAME_COLUMN_ID = 2;
        /// <summary>
        /// STATS_ID is 3 here but 2 in SysStatsColumnsTraits. A join between the two objects has to
        /// read each side with its own class's constant.
        /// </summary>
        public const int STATS_ID_COLUMN_ID = 3;
        public const int AUTO_CREATED_COLUMN_ID = 4;
        public const int USER_CREATED_COLUMN_ID = 5;
        public const int NO_RECOMPUTE_COLUMN_ID = 6;
        /// <summary>
        /// HAS_FILTER and FILTER_DEFINITION are the final pair here, at 7 and 8, and also the final
        /// pair in SysSpatialIndexesTraits, at 20 and 21.
        /// </summary>
        public const int HAS_FILTER_COLUMN_ID = 7;
        public const int FILTER_DEFINITION_COLUMN_ID = 8;
    }
    
    /// <summary>
    /// Describes symmetric_keys, with thirteen column constants numbered 1 to 13.
    /// </summary>
    public static class SysSymmetricKeysTraits
    {
        public const string FULL_NAME = "[sys].[symmetric_keys]";
        /// <summary>
        /// Negative like every ID on a class typed "V" here, and written as a plain literal.
        /// </summary>
        public const int ID = -464;
        public const string SCHEMA = "sys";
        public const string NAME = "symmetric_keys";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        public const int NAME_COLUMN_ID = 1;
        public const int PRINCIPAL_ID_COLUMN_ID = 2;
        public const int SYMMETRIC_KEY_ID_COLUMN_ID = 3;
        public const int KEY_LENGTH_COLUMN_ID = 4;
        public const int KEY_ALGORITHM_COLUMN_ID = 5;
        public const int ALGORITHM_DESC_COLUMN_ID = 6;
        public const int CREATE_DATE_COLUMN_ID = 7;
        public const int MODIFY_DATE_COLUMN_ID = 8;
        public const int KEY_GUID_COLUMN_ID = 9;
        public const int KEY_THUMBPRINT_COLUMN_ID = 10;
        public const int PROVIDER_TYPE_COLUMN_ID = 11;
        public const int CRYPTOGRAPHIC_PROVIDER_GUID_COLUMN_ID = 12;
        /// <summary>
        /// The last column, so this class records 13 columns.
        /// </summary>
        public const int CRYPTOGRAPHIC_PROVIDER_ALGID_COLUMN_ID = 13;
    }
    
    /// <summary>
    /// Describes synonyms, with thirteen column constants numbered 1 to 13.
    /// </summary>
    public static class SysSynonymsTraits
    {
        public const string FULL_NAME = "[sys].[synonyms]";
        public const int ID = -420;
        public const string SCHEMA = "sys";
        public const string NAME = "synonyms";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        public const int NAME_COLUMN_ID = 1;
        /// <summary>
        /// OBJECT_ID is second here, after NAME, so its position differs from both the spatial
        /// classes, where it is 1, and SysSqlDependenciesTraits, where it is 3.
        /// </summary>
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
        /// <summary>
        /// The highest position in this class, 13.
        /// </summary>
        public const int BASE_OBJECT_NAME_COLUMN_ID = 13;
    }

    /// <summary>
    /// Describes sysallocunits, the first class in this namespace with TYPE "S". It carries all
    /// four flags set to true and a positive ID, and has twelve column constants numbered 1 to 12.
    /// </summary>
    public static class SysSysallocunitsTraits
    {
        public const string FULL_NAME = "[sys].[sysallocunits]";
        /// <summary>
        /// Positive, as on every class typed "S" here. It is a literal, not derived from anything
        /// else in this namespace.
        /// </summary>
        public const int ID = 7;
        public const string SCHEMA = "sys";
        public const string NAME = "sysallocunits";
        /// <summary>
        /// In every class in this namespace, "S" comes with all four IS_ flags below set to true.
        /// </summary>
        public const string TYPE = "S";
        public const bool IS_SYSTEM_TABLE = true;
        public const bool IS_TABLE = true;
        public const bool IS_FAKE_TABLE = true;
        public const bool IS_TABLE_FUNCTION = true;
        public const int AUID_COLUMN_ID = 1;
        public const int TYPE_COLUMN_ID = 2;
        public const int OWNERID_COLUMN_ID = 3;
        public const int STATUS_COLUMN_ID = 4;
        public const int FGID_COLUMN_ID = 5;
        public const int PGFIRST_COLUMN_ID = 6;
        public const int PGROOT_COLUMN_ID = 7;
        public const int PGFIRSTIAM_COLUMN_ID = 8;
        public const int PCUSED_COLUMN_ID = 9;
        public const int PCDATA_COLUMN_ID = 10;
        public const int PCRESERVED_COLUMN_ID = 11;
        /// <summary>
        /// The last column, so this class records 12 columns.
        /// </summary>
        public const int DBFRAGID_COLUMN_ID = 12;
    }

    /// <summary>
    /// Describes sysaltfiles, with ten column constants numbered 1 to 10. Although its name has the
    /// same sys prefix as its "S" neighbours, it is typed "V" with all flags false, so the name is
    /// no guide: read TYPE and the flags.
    /// </summary>
    public static class SysSysaltfilesTraits
    {
        public const string FULL_NAME = "[sys].[sysaltfiles]";
        public const int ID = -192;
        public const string SCHEMA = "sys";
        public const string NAME = "sysaltfiles";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// FILEID is first here but at 4 in SysSysbrickfilesTraits.
        /// </summary>
        public const int FILEID_COLUMN_ID = 1;
        public const int GROUPID_COLUMN_ID = 2;
        public const int SIZE_COLUMN_ID = 3;
        public const int MAXSIZE_COLUMN_ID = 4;
        public const int GROWTH_COLUMN_ID = 5;
        public const int STATUS_COLUMN_ID = 6;
        public const int PERF_COLUMN_ID = 7;
        public const int DBID_COLUMN_ID = 8;
        public const int NAME_COLUMN_ID = 9;
        public const int FILENAME_COLUMN_ID = 10;
    }

    /// <summary>
    /// Describes sysasymkeys, typed "S" with all flags true and nine column constants numbered 1 to
    /// 9.
    /// </summary>
    public static class SysSysasymkeysTraits
    {
        public const string FULL_NAME = "[sys].[sysasymkeys]";
        public const int ID = 95;
        public const string SCHEMA = "sys";
        public const string NAME = "sysasymkeys";
        public const string TYPE = "S";
        public const bool IS_SYSTEM_TABLE = true;
        public const bool IS_TABLE = true;
        public const bool IS_FAKE_TABLE = true;
        public const bool IS_TABLE_FUNCTION = true;
        /// <summary>
        /// Not the same thing as ID above. ID is this object's own number, 95, while ID_COLUMN_ID
        /// is the position, 1, of a column named ID inside it.
        /// </summary>
        public const int ID_COLUMN_ID = 1;
        public const int NAME_COLUMN_ID = 2;
        public const int THUMBPRINT_COLUMN_ID = 3;
        public const int BITLENGTH_COLUMN_ID = 4;
        public const int ALGORITHM_COLUMN_ID = 5;
        public const int MODIFIED_COLUMN_ID = 6;
        public const int PKEY_COLUMN_ID = 7;
        public const int ENCRTYPE_COLUMN_ID = 8;
        public const int PUKEY_COLUMN_ID = 9;
    }

    /// <summary>
    /// Describes sysaudacts, typed "S" with all flags true and seven column constants numbered 1 to
    /// 7.
    /// </summary>
    public static class SysSysaudactsTraits
    {
        public const string FULL_NAME = "[sys].[sysaudacts]";
        public const int ID = 59;
        public const string SCHEMA = "sys";
        public const string NAME = "sysaudacts";
        public const string TYPE = "S";
        public const bool IS_SYSTEM_TABLE = true;
        public const bool IS_TABLE = true;
        public const bool IS_FAKE_TABLE = true;
        public const bool IS_TABLE_FUNCTION = true;
        public const int CLASS_COLUMN_ID = 1;
        /// <summary>
        /// ID_COLUMN_ID is 2 here, after CLASS, but 1 in SysSysasymkeysTraits.
        /// </summary>
        public const int ID_COLUMN_ID = 2;
        public const int SUBID_COLUMN_ID = 3;
        public const int GRANTEE_COLUMN_ID = 4;
        public const int AUDIT_SPEC_ID_COLUMN_ID = 5;
        public const int TYPE_COLUMN_ID = 6;
        public const int STATE_COLUMN_ID = 7;
    }

    /// <summary>
    /// Describes sysbinobjs, typed "S" with all flags true and nine column constants numbered 1 to
    /// 9.
    /// </summary>
    public static class SysSysbinobjsTraits
    {
        public const string FULL_NAME = "[sys].[sysbinobjs]";
        public const int ID = 58;
        public const string SCHEMA = "sys";
        public const string NAME = "sysbinobjs";
        public const string TYPE = "S";
        public const bool IS_SYSTEM_TABLE = true;
        public const bool IS_TABLE = true;
        public const bool IS_FAKE_TABLE = true;
        public const bool IS_TABLE_FUNCTION = true;
        public const int CLASS_COLUMN_ID = 1;
        public const int ID_COLUMN_ID = 2;
        public const int NSID_COLUMN_ID = 3;
        public const int NAME_COLUMN_ID = 4;
        public const int STATUS_COLUMN_ID = 5;
        public const int TYPE_COLUMN_ID = 6;
        public const int INTPROP_COLUMN_ID = 7;
        public const int CREATED_COLUMN_ID = 8;
        /// <summary>
        /// The last column, so this class records 9 columns.
        /// </summary>
        public const int MODIFIED_COLUMN_ID = 9;
    }

    /// <summary>
    /// Describes sysbinsubobjs, typed "S" with all flags true and six column constants numbered 1
    /// to 6.
    /// </summary>
    public static class SysSysbinsubobjsTraits
    {
        public const string FULL_NAME = "[sys].[sysbinsubobjs]";
        public const int ID = 97;
        public const string SCHEMA = "sys";
        public const string NAME = "sysbinsubobjs";
        public const string TYPE = "S";
        public const bool IS_SYSTEM_TABLE = true;
        public const bool IS_TABLE = true;
        public const bool IS_FAKE_TABLE = true;
        public const bool IS_TABLE_FUNCTION = true;
        public const int CLASS_COLUMN_ID = 1;
        /// <summary>
        /// The object here is identified by IDMAJOR at 2, not by an ID column as in
        /// SysSysbinobjsTraits.
        /// </summary>
        public const int IDMAJOR_COLUMN_ID = 2;
        public const int SUBID_COLUMN_ID = 3;
        public const int NAME_COLUMN_ID = 4;
        public const int STATUS_COLUMN_ID = 5;
        public const int INTPROP_COLUMN_ID = 6;
    }

    /// <summary>
    /// Describes sysbrickfiles, the largest class in this namespace, typed "S" with all flags true
    /// and thirty-three column constants numbered 1 to 33.
    /// </summary>
    public static class SysSysbrickfilesTraits
    {
        public const string FULL_NAME = "[sys].[sysbrickfiles]";
        public const int ID = 22;
        public const string SCHEMA = "sys";
        public const string NAME = "sysbrickfiles";
        public const string TYPE = "S";
        public const bool IS_SYSTEM_TABLE = true;
        public const bool IS_TABLE = true;
        public const bool IS_FAKE_TABLE = true;
        public const bool IS_TABLE_FUNCTION = true;
        public const int BRICKID_COLUMN_ID = 1;
        public const int DBID_COLUMN_ID = 2;
        public const int PRUID_COLUMN_ID = 3;
        public const int FILEID_COLUMN_ID = 4;
        public const int GRPID_COLUMN_ID = 5;
        public const int STATUS_COLUMN_ID = 6;
        public const int FILETYPE_COLUMN_ID = 7;
        public const int FILESTATE_COLUMN_ID = 8;
        public const int SIZE_COLUMN_ID = 9;
        public const int MAXSIZE_COLUMN_ID = 10;
        public const int GROWTH_COLUMN_ID = 11;
        public const int LNAME_COLUMN_ID = 12;
        public const int PNAME_COLUMN_ID = 13;
        /// <summary>
        /// The LSN-named columns are spread between 14 and 31 rather than grouped at one end, so a
        /// range check cannot pick them out. Use the individual constants.
        /// </summary>
        public const int CREATELSN_COLUMN_ID = 14;
        public const int DROPLSN_COLUMN_ID = 15;
        public const int FILEGUID_COLUMN_ID = 16;
        public const int INTERNALSTATUS_COLUMN_ID = 17;
        public const int READONLYLSN_COLUMN_ID = 18;
        public const int READWRITELSN_COLUMN_ID = 19;
        public const int READONLYBASELSN_COLUMN_ID = 20;
        public const int FIRSTUPDATELSN_COLUMN_ID = 21;
        public const int LASTUPDATELSN_COLUMN_ID = 22;
        public const int BACKUPLSN_COLUMN_ID = 23;
        public const int DIFFBASELSN_COLUMN_ID = 24;
        public const int DIFFBASEGUID_COLUMN_ID = 25;
        public const int DIFFBASETIME_COLUMN_ID = 26;
        public const int DIFFBASESECLSN_COLUMN_ID = 27;
        public const int REDOSTARTLSN_COLUMN_ID = 28;
        public const int REDOTARGETLSN_COLUMN_ID = 29;
        public const int FORKGUID_COLUMN_ID = 30;
        public const int FORKLSN_COLUMN_ID = 31;
        public const int FORKVC_COLUMN_ID = 32;
        /// <summary>
        /// The highest position in this namespace. Adding a column here would start at 34.
        /// </summary>
        public const int REDOSTARTFORKGUID_COLUMN_ID = 33;
    }

    /// <summary>
    /// Describes syscacheobjects, typed "V" with all flags false and twenty-one column constants
    /// numbered 1 to 21.
    /// </summary>
    public static class SysSyscacheobjectsTraits
    {
        public const string FULL_NAME = "[sys].[syscacheobjects]";
        public const int ID = -193;
        public const string SCHEMA = "sys";
        public const string NAME = "syscacheobjects";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        public const int BUCKETID_COLUMN_ID = 1;
        public const int CACHEOBJTYPE_COLUMN_ID = 2;
        public const int OBJTYPE_COLUMN_ID = 3;
        public const int OBJID_COLUMN_ID = 4;
        public const int DBID_COLUMN_ID = 5;
        public const int DBIDEXEC_COLUMN_ID = 6;
        public const int UID_COLUMN_ID = 7;
        public const int REFCOUNTS_COLUMN_ID = 8;
        public const int USECOUNTS_COLUMN_ID = 9;
        public const int PAGESUSED_COLUMN_ID = 10;
        public const int SETOPTS_COLUMN_ID = 11;
        public const int LANGID_COLUMN_ID = 12;
        public const int DATEFORMAT_COLUMN_ID = 13;
        public const int STATUS_COLUMN_ID = 14;
        public const int LASTTIME_COLUMN_ID = 15;
        public const int MAXEXECTIME_COLUMN_ID = 16;
        public const int AVGEXECTIME_COLUMN_ID = 17;
        public const int LASTREADS_COLUMN_ID = 18;
        public const int LASTWRITES_COLUMN_ID = 19;
        /// <summary>
        /// SQLBYTES at 20 directly precedes SQL at 21, the last column in this class.
        /// </summary>
        public const int SQLBYTES_COLUMN_ID = 20;
        public const int SQL_COLUMN_ID = 21;
    }

    /// <summary>
    /// Describes syscerts, typed "S" with all flags true and ten column constants numbered 1 to 10.
    /// </summary>
    public static class SysSyscertsTraits
    {
        public const string FULL_NAME = "[sys].[syscerts]";
        public const int ID = 46;
        public const string SCHEMA = "sys";
        public const string NAME = "syscerts";
        public const string TYPE = "S";
        public const bool IS_SYSTEM_TABLE = true;
        public const bool IS_TABLE = true;
        public const bool IS_FAKE_TABLE = true;
        public const bool IS_TABLE_FUNCTION = true;
        public const int ID_COLUMN_ID = 1;
        public const int NAME_COLUMN_ID = 2;
        public const int ISSUER_COLUMN_ID = 3;
        public const int SNUM_COLUMN_ID = 4;
        public const int THUMBPRINT_COLUMN_ID = 5;
        /// <summary>
        /// PKEY and ENCRTYPE are at 6 and 7 here but at 7 and 8 in SysSysasymkeysTraits.
        /// </summary>
        public const int PKEY_COLUMN_ID = 6;
        public const int ENCRTYPE_COLUMN_ID = 7;
        public const int CERT_COLUMN_ID = 8;
        public const int STATUS_COLUMN_ID = 9;
        public const int LASTPKEYBACKUP_COLUMN_ID = 10;
    }

    /// <summary>
    /// Describes syscharsets, typed "V" with all flags false and eight column constants numbered 1
    /// to 8.
    /// </summary>
    public static class SysSyscharsetsTraits
    {
        public const string FULL_NAME = "[sys].[syscharsets]";
        public const int ID = -195;
        public const string SCHEMA = "sys";
        public const string NAME = "syscharsets";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// TYPE_COLUMN_ID is the position, 1, of a column named TYPE. It is unrelated to the
        /// class-level TYPE constant "V".
        /// </summary>
        public const int TYPE_COLUMN_ID = 1;
        public const int ID_COLUMN_ID = 2;
        public const int CSID_COLUMN_ID = 3;
        public const int STATUS_COLUMN_ID = 4;
        public const int NAME_COLUMN_ID = 5;
        public const int DESCRIPTION_COLUMN_ID = 6;
        public const int BINARYDEFINITION_COLUMN_ID = 7;
        public const int DEFINITION_COLUMN_ID = 8;
    }

    /// <summary>
    /// Describes syschildinsts, typed "S" with all flags true and eight column constants numbered 1
    /// to 8.
    /// </summary>
    public static class SysSyschildinstsTraits
    {
        public const string FULL_NAME = "[sys].[syschildinsts]";
        public const int ID = 80;
        public const string SCHEMA = "sys";
        public const string NAME = "syschildinsts";
        public const string TYPE = "S";
        public const bool IS_SYSTEM_TABLE = true;
        public const bool IS_TABLE = true;
        public const bool IS_FAKE_TABLE = true;
        public const bool IS_TABLE_FUNCTION = true;
        public const int LSID_COLUMN_ID = 1;
        public const int INAME_COLUMN_ID = 2;
        public const int IPIPENAME_COLUMN_ID = 3;
        public const int PID_COLUMN_ID = 4;
        public const int STATUS_COLUMN_ID = 5;
        public const int CRDATE_COLUMN_ID = 6;
        public const int MODATE_COLUMN_ID = 7;
        /// <summary>
        /// The last column, so this class records 8 columns.
        /// </summary>
        public const int SYSDBPATH_COLUMN_ID = 8;
    }

    /// <summary>
    /// Describes sysclsobjs, typed "S" with all flags true and eight column constants numbered 1 to
    /// 8.
    /// </summary>
    public static class SysSysclsobjsTraits
    {
        public const string FULL_NAME = "[sys].[sysclsobjs]";
        public const int ID = 64;
        public const string SCHEMA = "sys";
        public const string NAME = "sysclsobjs";
        public const string TYPE = "S";
        public const bool IS_SYSTEM_TABLE = true;
        public const bool IS_TABLE = true;
        public const bool IS_FAKE_TABLE = true;
        public const bool IS_TABLE_FUNCTION = true;
        /// <summary>
        /// CLASS then ID open this class, the same as SysSysbinobjsTraits. After that the layouts
        /// differ: NAME is 3 here but 4 there.
        /// </summary>
        public const int CLASS_COLUMN_ID = 1;
        public const int ID_COLUMN_ID = 2;
        public const int NAME_COLUMN_ID = 3;
        public const int STATUS_COLUMN_ID = 4;
        public const int TYPE_COLUMN_ID = 5;
        public const int INTPROP_COLUMN_ID = 6;
        public const int CREATED_COLUMN_ID = 7;
        public const int MODIFIED_COLUMN_ID = 8;
    }

    /// <summary>
    /// Describes syscolpars, typed "S" with all flags true and sixteen column constants numbered 1
    /// to 16.
    /// </summary>
    public static class SysSyscolparsTraits
    {
        public const string FULL_NAME = "[sys].[syscolpars]";
        public const int ID = 41;
        public const string SCHEMA = "sys";
        public const string NAME = "syscolpars";
        public const string TYPE = "S";
        public const bool IS_SYSTEM_TABLE = true;
        public const bool IS_TABLE = true;
        public const bool IS_FAKE_TABLE = true;
        public const bool IS_TABLE_FUNCTION = true;
        public const int ID_COLUMN_ID = 1;
        public const int NUMBER_COLUMN_ID = 2;
        /// <summary>
        /// COLID is 3 here but 9 in SysSyscolumnsTraits. The two classes share several column
        /// names, such as XTYPE (5 vs 3), LENGTH (7 vs 6) and COLLATIONID (10 vs 20), so their
        /// constants cannot be swapped.
        /// </summary>
        public const int COLID_COLUMN_ID = 3;
        public const int NAME_COLUMN_ID = 4;
        public const int XTYPE_COLUMN_ID = 5;
        public const int UTYPE_COLUMN_ID = 6;
        public const int LENGTH_COLUMN_ID = 7;
        public const int PREC_COLUMN_ID = 8;
        public const int SCALE_COLUMN_ID = 9;
        public const int COLLATIONID_COLUMN_ID = 10;
        public const int STATUS_COLUMN_ID = 11;
        public const int MAXINROW_COLUMN_ID = 12;
        public const int XMLNS_COLUMN_ID = 13;
        public const int DFLT_COLUMN_ID = 14;
        public const int CHK_COLUMN_ID = 15;
        /// <summary>
        /// The last column, so this class records 16 columns.
        /// </summary>
        public const int IDTVAL_COLUMN_ID = 16;
    }

    /// <summary>
    /// Describes syscolumns, typed "V" with all flags false and thirty-two column constants
    /// numbered 1 to 32.
    /// </summary>
    public static class SysSyscolumnsTraits
    {
        public const string FULL_NAME = "[sys].[syscolumns]";
        public const int ID = -106;
        public const string SCHEMA = "sys";
        public const string NAME = "syscolumns";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        public const int NAME_COLUMN_ID = 1;
        public const int ID_COLUMN_ID = 2;
        public const int XTYPE_COLUMN_ID = 3;
        public const int TYPESTAT_COLUMN_ID = 4;
        public const int XUSERTYPE_COLUMN_ID = 5;
        public const int LENGTH_COLUMN_ID = 6;
        public const int XPREC_COLUMN_ID = 7;
        public const int XSCALE_COLUMN_ID = 8;
        /// <summary>
        /// COLID is ninth here. A reader switching from syscolpars must switch to this constant
        /// too, since the value there is 3.
        /// </summary>
        public const int COLID_COLUMN_ID = 9;
        public const int XOFFSET_COLUMN_ID = 10;
        public const int BITPOS_COLUMN_ID = 11;
        public const int RESERVED_COLUMN_ID = 12;
        public const int COLSTAT_COLUMN_ID = 13;
        public const int CDEFAULT_COLUMN_ID = 14;
        public const int DOMAIN_COLUMN_ID = 15;
        /// <summary>
        /// NUMBER is 16 here but 2 in SysSyscolparsTraits, another shared name at a different
        /// position.
        /// </summary>
        public const int NUMBER_COLUMN_ID = 16;
        public const int COLORDER_COLUMN_ID = 17;
        public const int AUTOVAL_COLUMN_ID = 18;
        public const int OFFSET_COLUMN_ID = 19;
        public const int COLLATIONID_COLUMN_ID = 20;
        public const int LANGUAGE_COLUMN_ID = 21;
        public const int STATUS_COLUMN_ID = 22;
        public const int TYPE_COLUMN_ID = 23;
        public const int USERTYPE_COLUMN_ID = 24;
        public const int PRINTFMT_COLUMN_ID = 25;
        public const int PREC_COLUMN_ID = 26;
        public const int SCALE_COLUMN_ID = 27;
        public const int ISCOMPUTED_COLUMN_ID = 28;
        public const int ISOUTPARAM_COLUMN_ID = 29;
        public const int ISNULLABLE_COLUMN_ID = 30;
        public const int COLLATION_COLUMN_ID = 31;
        /// <summary>
        /// The highest position in this class, 32, and the last constant in this namespace.
        /// </summary>
        public const int TDSCOLLATION_COLUMN_ID = 32;
    }
}

/*
 * Holds, as compile-time constants, the identity and column numbering of fourteen
 * INFORMATION_SCHEMA views for the SQL Server 2016 namespace. Every class has the same shape: a
 * bracket-quoted FULL_NAME, its SCHEMA and NAME parts, a negative ID, TYPE "V", four flags that
 * are all false, and COLUMN_ID constants numbered contiguously from 1. The classes share no state
 * and do not refer to each other, so one class is enough to name its view and locate each of its
 * columns by number. Being const, the values are copied into callers when those callers compile.
 */
using System;

namespace SelsaRen.Common.SqlServer2016
{
	public static class InformationSchemaCheckConstraintsTraits
	{
		/// <summary>
		/// SCHEMA and NAME are the two bracketed parts of FULL_NAME without their brackets. Keep
		/// all three in step when editing any of them.
		/// </summary>
		public const System.String FULL_NAME = "[INFORMATION_SCHEMA].[CHECK_CONSTRAINTS]";
		/// <summary>
		/// Negative like every ID in this file. It is a fixed literal; among these files only
		/// dbo.spt_values has a positive ID.
		/// </summary>
		public const System.Int32 ID = -266402733;
		public const System.String SCHEMA = "INFORMATION_SCHEMA";
		public const System.String NAME = "CHECK_CONSTRAINTS";
		/// <summary>
		/// "V" is the sys.objects type code for a view, consistent with the four false flags that
		/// follow in every class here.
		/// </summary>
		public const System.String TYPE = "V";
		public const System.Boolean IS_SYSTEM_TABLE = false;
		public const System.Boolean IS_TABLE = false;
		public const System.Boolean IS_FAKE_TABLE = false;
		public const System.Boolean IS_TABLE_FUNCTION = false;

		/// <summary>
		/// The constraint's catalog, schema and name sit at 1 to 3. DOMAIN_CONSTRAINTS,
		/// KEY_COLUMN_USAGE and REFERENTIAL_CONSTRAINTS use the same triple at the same positions.
		/// </summary>
		public const System.Int32 CONSTRAINT_CATALOG_COLUMN_ID = 1;
		public const System.Int32 CONSTRAINT_SCHEMA_COLUMN_ID = 2;
		public const System.Int32 CONSTRAINT_NAME_COLUMN_ID = 3;
		public const System.Int32 CHECK_CLAUSE_COLUMN_ID = 4;
	}

	public static class InformationSchemaColumnDomainUsageTraits
	{
		public const System.String FULL_NAME = "[INFORMATION_SCHEMA].[COLUMN_DOMAIN_USAGE]";
		public const System.Int32 ID = -464069102;
		public const System.String SCHEMA = "INFORMATION_SCHEMA";
		public const System.String NAME = "COLUMN_DOMAIN_USAGE";
		public const System.String TYPE = "V";
		public const System.Boolean IS_SYSTEM_TABLE = false;
		public const System.Boolean IS_TABLE = false;
		public const System.Boolean IS_FAKE_TABLE = false;
		public const System.Boolean IS_TABLE_FUNCTION = false;

		/// <summary>
		/// The domain triple leads at 1 to 3, with the table and column at 4 to 7. The constraint
		/// usage views instead put the table first.
		/// </summary>
		public const System.Int32 DOMAIN_CATALOG_COLUMN_ID = 1;
		public const System.Int32 DOMAIN_SCHEMA_COLUMN_ID = 2;
		public const System.Int32 DOMAIN_NAME_COLUMN_ID = 3;
		public const System.Int32 TABLE_CATALOG_COLUMN_ID = 4;
		public const System.Int32 TABLE_SCHEMA_COLUMN_ID = 5;
		public const System.Int32 TABLE_NAME_COLUMN_ID = 6;
		public const System.Int32 COLUMN_NAME_COLUMN_ID = 7;
	}

	public static class InformationSchemaColumnPrivilegesTraits
	{
		public const System.String FULL_NAME = "[INFORMATION_SCHEMA].[COLUMN_PRIVILEGES]";
		public const System.Int32 ID = -122239902;
		public const System.String SCHEMA = "INFORMATION_SCHEMA";
		public const System.String NAME = "COLUMN_PRIVILEGES";
		public const System.String TYPE = "V";
		public const System.Boolean IS_SYSTEM_TABLE = false;
		public const System.Boolean IS_TABLE = false;
		public const System.Boolean IS_FAKE_TABLE = false;
		public const System.Boolean IS_TABLE_FUNCTION = false;

		/// <summary>
		/// GRANTOR and GRANTEE take columns 1 and 2. This pushes the table triple to 3 to 5, two
		/// places later than in COLUMNS.
		/// </summary>
		public const System.Int32 GRANTOR_COLUMN_ID = 1;
		public const System.Int32 GRANTEE_COLUMN_ID = 2;
		public const System.Int32 TABLE_CATALOG_COLUMN_ID = 3;
		public const System.Int32 TABLE_SCHEMA_COLUMN_ID = 4;
		public const System.Int32 TABLE_NAME_COLUMN_ID = 5;
		public const System.Int32 COLUMN_NAME_COLUMN_ID = 6;
		public const System.Int32 PRIVILEGE_TYPE_COLUMN_ID = 7;
		public const System.Int32 IS_GRANTABLE_COLUMN_ID = 8;
	}

	public static class InformationSchemaColumnsTraits
	{
		public const System.String FULL_NAME = "[INFORMATION_SCHEMA].[COLUMNS]";
		public const System.Int32 ID = -883068723;
		public const System.String SCHEMA = "INFORMATION_SCHEMA";
		public const System.String NAME = "COLUMNS";
		public const System.String TYPE = "V";
		public const System.Boolean IS_SYSTEM_TABLE = false;
		public const System.Boolean IS_TABLE = false;
		public const System.Boolean IS_FAKE_TABLE = false;
		public const System.Boolean IS_TABLE_FUNCTION = false;

		/// <summary>
		/// Columns 1 to 23 are numbered exactly as in InformationSchemaRoutineColumnsTraits, so a
		/// column ID from either class gives the same position in both views. A change to one
		/// layout should be checked against the other.
		/// </summary>
		public const System.Int32 TABLE_CATALOG_COLUMN_ID = 1;
		public const System.Int32 TABLE_SCHEMA_COLUMN_ID = 2;
		public const System.Int32 TABLE_NAME_COLUMN_ID = 3;
		public const System.Int32 COLUMN_NAME_COLUMN_ID = 4;
		/// <summary>
		/// ORDINAL_POSITION is a column of the view itself, holding each column's place in its
		/// table. Its own ID here is 5. Don't confuse it with the COLUMN_ID constants, which number
		/// the view's columns.
		/// </summary>
		public const System.Int32 ORDINAL_POSITION_COLUMN_ID = 5;
		public const System.Int32 COLUMN_DEFAULT_COLUMN_ID = 6;
		public const System.Int32 IS_NULLABLE_COLUMN_ID = 7;
		public const System.Int32 DATA_TYPE_COLUMN_ID = 8;
		public const System.Int32 CHARACTER_MAXIMUM_LENGTH_COLUMN_ID = 9;
		public const System.Int32 CHARACTER_OCTET_LENGTH_COLUMN_ID = 10;
		public const System.Int32 NUMERIC_PRECISION_COLUMN_ID = 11;
		public const System.Int32 NUMERIC_PRECISION_RADIX_COLUMN_ID = 12;
		public const System.Int32 NUMERIC_SCALE_COLUMN_ID = 13;
		public const System.Int32 DATETIME_PRECISION_COLUMN_ID = 14;
		/// <summary>
		/// Here the character-set columns at 15 to 17 come before the collation columns at 18 to
		/// 20. DOMAINS, PARAMETERS and ROUTINES put collation first, so this order belongs to each
		/// view and is not shared.
		/// </summary>
		public const System.Int32 CHARACTER_SET_CATALOG_COLUMN_ID = 15;
		public const System.Int32 CHARACTER_SET_SCHEMA_COLUMN_ID = 16;
		public const System.Int32 CHARACTER_SET_NAME_COLUMN_ID = 17;
		public const System.Int32 COLLATION_CATALOG_COLUMN_ID = 18;
		public const System.Int32 COLLATION_SCHEMA_COLUMN_ID = 19;
		public const System.Int32 COLLATION_NAME_COLUMN_ID = 20;
		public const System.Int32 DOMAIN_CATALOG_COLUMN_ID = 21;
		public const System.Int32 DOMAIN_SCHEMA_COLUMN_ID = 22;
		public const System.Int32 DOMAIN_NAME_COLUMN_ID = 23;
	}

	public static class InformationSchemaConstraintColumnUsageTraits
	{
		public const System.String FULL_NAME = "[INFORMATION_SCHEMA].[CONSTRAINT_COLUMN_USAGE]";
		public const System.Int32 ID = -595902434;
		public const System.String SCHEMA = "INFORMATION_SCHEMA";
		public const System.String NAME = "CONSTRAINT_COLUMN_USAGE";
		public const System.String TYPE = "V";
		public const System.Boolean IS_SYSTEM_TABLE = false;
		public const System.Boolean IS_TABLE = false;
		public const System.Boolean IS_FAKE_TABLE = false;
		public const System.Boolean IS_TABLE_FUNCTION = false;

		/// <summary>
		/// The table triple at 1 to 3 and the column at 4 come before the constraint triple at 5 to
		/// 7. KEY_COLUMN_USAGE uses the opposite order and starts with the constraint.
		/// </summary>
		public const System.Int32 TABLE_CATALOG_COLUMN_ID = 1;
		public const System.Int32 TABLE_SCHEMA_COLUMN_ID = 2;
		public const System.Int32 TABLE_NAME_COLUMN_ID = 3;
		public const System.Int32 COLUMN_NAME_COLUMN_ID = 4;
		public const System.Int32 CONSTRAINT_CATALOG_COLUMN_ID = 5;
		public const System.Int32 CONSTRAINT_SCHEMA_COLUMN_ID = 6;
		public const System.Int32 CONSTRAINT_NAME_COLUMN_ID = 7;
	}

	public static class InformationSchemaConstraintTableUsageTraits
	{
		public const System.String FULL_NAME = "[INFORMATION_SCHEMA].[CONSTRAINT_TABLE_USAGE]";
		public const System.Int32 ID = -136776973;
		public const System.String SCHEMA = "INFORMATION_SCHEMA";
		public const System.String NAME = "CONSTRAINT_TABLE_USAGE";
		public const System.String TYPE = "V";
		public const System.Boolean IS_SYSTEM_TABLE = false;
		public const System.Boolean IS_TABLE = false;
		public const System.Boolean IS_FAKE_TABLE = false;
		public const System.Boolean IS_TABLE_FUNCTION = false;

		/// <summary>
		/// Same table-then-constraint order as CONSTRAINT_COLUMN_USAGE but without the column, so
		/// each constraint field sits one lower: CONSTRAINT_NAME is 6 here and 7 there.
		/// </summary>
		public const System.Int32 TABLE_CATALOG_COLUMN_ID = 1;
		public const System.Int32 TABLE_SCHEMA_COLUMN_ID = 2;
		public const System.Int32 TABLE_NAME_COLUMN_ID = 3;
		public const System.Int32 CONSTRAINT_CATALOG_COLUMN_ID = 4;
		public const System.Int32 CONSTRAINT_SCHEMA_COLUMN_ID = 5;
		public const System.Int32 CONSTRAINT_NAME_COLUMN_ID = 6;
	}

	public static class InformationSchemaDomainConstraintsTraits
	{
		public const System.String FULL_NAME = "[INFORMATION_SCHEMA].[DOMAIN_CONSTRAINTS]";
		public const System.Int32 ID = -666781024;
		public const System.String SCHEMA = "INFORMATION_SCHEMA";
		public const System.String NAME = "DOMAIN_CONSTRAINTS";
		public const System.String TYPE = "V";
		public const System.Boolean IS_SYSTEM_TABLE = false;
		public const System.Boolean IS_TABLE = false;
		public const System.Boolean IS_FAKE_TABLE = false;
		public const System.Boolean IS_TABLE_FUNCTION = false;

		public const System.Int32 CONSTRAINT_CATALOG_COLUMN_ID = 1;
		public const System.Int32 CONSTRAINT_SCHEMA_COLUMN_ID = 2;
		public const System.Int32 CONSTRAINT_NAME_COLUMN_ID = 3;
		public const System.Int32 DOMAIN_CATALOG_COLUMN_ID = 4;
		public const System.Int32 DOMAIN_SCHEMA_COLUMN_ID = 5;
		public const System.Int32 DOMAIN_NAME_COLUMN_ID = 6;
		/// <summary>
		/// IS_DEFERRABLE and INITIALLY_DEFERRED close the layout, after the domain triple at 4 to
		/// 6.
		/// </summary>
		public const System.Int32 IS_DEFERRABLE_COLUMN_ID = 7;
		public const System.Int32 INITIALLY_DEFERRED_COLUMN_ID = 8;
	}

	public static class InformationSchemaDomainsTraits
	{
		public const System.String FULL_NAME = "[INFORMATION_SCHEMA].[DOMAINS]";
		public const System.Int32 ID = -1013821813;
		public const System.String SCHEMA = "INFORMATION_SCHEMA";
		public const System.String NAME = "DOMAINS";
		public const System.String TYPE = "V";
		public const System.Boolean IS_SYSTEM_TABLE = false;
		public const System.Boolean IS_TABLE = false;
		public const System.Boolean IS_FAKE_TABLE = false;
		public const System.Boolean IS_TABLE_FUNCTION = false;

		public const System.Int32 DOMAIN_CATALOG_COLUMN_ID = 1;
		public const System.Int32 DOMAIN_SCHEMA_COLUMN_ID = 2;
		public const System.Int32 DOMAIN_NAME_COLUMN_ID = 3;
		/// <summary>
		/// DATA_TYPE is column 4 here, right after the domain triple, but 8 in COLUMNS. Numbers for
		/// the type-detail columns cannot be reused between these classes.
		/// </summary>
		public const System.Int32 DATA_TYPE_COLUMN_ID = 4;
		public const System.Int32 CHARACTER_MAXIMUM_LENGTH_COLUMN_ID = 5;
		public const System.Int32 CHARACTER_OCTET_LENGTH_COLUMN_ID = 6;
		/// <summary>
		/// Here the collation columns at 7 to 9 come before the character-set columns at 10 to 12.
		/// </summary>
		public const System.Int32 COLLATION_CATALOG_COLUMN_ID = 7;
		public const System.Int32 COLLATION_SCHEMA_COLUMN_ID = 8;
		public const System.Int32 COLLATION_NAME_COLUMN_ID = 9;
		public const System.Int32 CHARACTER_SET_CATALOG_COLUMN_ID = 10;
		public const System.Int32 CHARACTER_SET_SCHEMA_COLUMN_ID = 11;
		public const System.Int32 CHARACTER_SET_NAME_COLUMN_ID = 12;
		public const System.Int32 NUMERIC_PRECISION_COLUMN_ID = 13;
		public const System.Int32 NUMERIC_PRECISION_RADIX_COLUMN_ID = 14;
		public const System.Int32 NUMERIC_SCALE_COLUMN_ID = 15;
		public const System.Int32 DATETIME_PRECISION_COLUMN_ID = 16;
		/// <summary>
		/// DOMAIN_DEFAULT at 17 ends the layout, after the numeric and datetime columns at 13 to
		/// 16.
		/// </summary>
		public const System.Int32 DOMAIN_DEFAULT_COLUMN_ID = 17;
	}

	public static class InformationSchemaKeyColumnUsageTraits
	{
		public const System.String FULL_NAME = "[INFORMATION_SCHEMA].[KEY_COLUMN_USAGE]";
		public const System.Int32 ID = -784887024;
		public const System.String SCHEMA = "INFORMATION_SCHEMA";
		public const System.String NAME = "KEY_COLUMN_USAGE";
		public const System.String TYPE = "V";
		public const System.Boolean IS_SYSTEM_TABLE = false;
		public const System.Boolean IS_TABLE = false;
		public const System.Boolean IS_FAKE_TABLE = false;
		public const System.Boolean IS_TABLE_FUNCTION = false;

		/// <summary>
		/// The constraint comes first at 1 to 3, then the table at 4 to 6 and the column at 7.
		/// CONSTRAINT_COLUMN_USAGE puts the table first.
		/// </summary>
		public const System.Int32 CONSTRAINT_CATALOG_COLUMN_ID = 1;
		public const System.Int32 CONSTRAINT_SCHEMA_COLUMN_ID = 2;
		public const System.Int32 CONSTRAINT_NAME_COLUMN_ID = 3;
		public const System.Int32 TABLE_CATALOG_COLUMN_ID = 4;
		public const System.Int32 TABLE_SCHEMA_COLUMN_ID = 5;
		public const System.Int32 TABLE_NAME_COLUMN_ID = 6;
		public const System.Int32 COLUMN_NAME_COLUMN_ID = 7;
		/// <summary>
		/// Here ORDINAL_POSITION is the column's position within the key, and its own column ID is
		/// 8.
		/// </summary>
		public const System.Int32 ORDINAL_POSITION_COLUMN_ID = 8;
	}

	public static class InformationSchemaParametersTraits
	{
		public const System.String FULL_NAME = "[INFORMATION_SCHEMA].[PARAMETERS]";
		public const System.Int32 ID = -435799990;
		public const System.String SCHEMA = "INFORMATION_SCHEMA";
		public const System.String NAME = "PARAMETERS";
		public const System.String TYPE = "V";
		public const System.Boolean IS_SYSTEM_TABLE = false;
		public const System.Boolean IS_TABLE = false;
		public const System.Boolean IS_FAKE_TABLE = false;
		public const System.Boolean IS_TABLE_FUNCTION = false;

		/// <summary>
		/// The SPECIFIC_ triple at 1 to 3 identifies the routine. It has the same positions as in
		/// ROUTINES, so those three IDs agree between the two classes.
		/// </summary>
		public const System.Int32 SPECIFIC_CATALOG_COLUMN_ID = 1;
		public const System.Int32 SPECIFIC_SCHEMA_COLUMN_ID = 2;
		public const System.Int32 SPECIFIC_NAME_COLUMN_ID = 3;
		/// <summary>
		/// ORDINAL_POSITION is 4 here, 5 in COLUMNS and ROUTINE_COLUMNS, and 8 in KEY_COLUMN_USAGE.
		/// The same constant name has a different value in each class.
		/// </summary>
		public const System.Int32 ORDINAL_POSITION_COLUMN_ID = 4;
		public const System.Int32 PARAMETER_MODE_COLUMN_ID = 5;
		public const System.Int32 IS_RESULT_COLUMN_ID = 6;
		public const System.Int32 AS_LOCATOR_COLUMN_ID = 7;
		public const System.Int32 PARAMETER_NAME_COLUMN_ID = 8;
		public const System.Int32 DATA_TYPE_COLUMN_ID = 9;
		public const System.Int32 CHARACTER_MAXIMUM_LENGTH_COLUMN_ID = 10;
		public const System.Int32 CHARACTER_OCTET_LENGTH_COLUMN_ID = 11;
		/// <summary>
		/// Collation at 12 to 14 comes before character set at 15 to 17, the same relative order as
		/// in DOMAINS and ROUTINES.
		/// </summary>
		public const System.Int32 COLLATION_CATALOG_COLUMN_ID = 12;
		public const System.Int32 COLLATION_SCHEMA_COLUMN_ID = 13;
		public const System.Int32 COLLATION_NAME_COLUMN_ID = 14;
		public const System.Int32 CHARACTER_SET_CATALOG_COLUMN_ID = 15;
		public const System.Int32 CHARACTER_SET_SCHEMA_COLUMN_ID = 16;
		public const System.Int32 CHARACTER_SET_NAME_COLUMN_ID = 17;
		/// <summary>
		/// The numeric and datetime columns run from 18 to 21. They are followed by interval at 22
		/// to 23, user-defined type at 24 to 26, and scope at 27 to 29, the last column.
		/// </summary>
		public const System.Int32 NUMERIC_PRECISION_COLUMN_ID = 18;
		public const System.Int32 NUMERIC_PRECISION_RADIX_COLUMN_ID = 19;
		public const System.Int32 NUMERIC_SCALE_COLUMN_ID = 20;
		public const System.Int32 DATETIME_PRECISION_COLUMN_ID = 21;
		public const System.Int32 INTERVAL_TYPE_COLUMN_ID = 22;
		public const System.Int32 INTERVAL_PRECISION_COLUMN_ID = 23;
		public const System.Int32 USER_DEFINED_TYPE_CATALOG_COLUMN_ID = 24;
		public const System.Int32 USER_DEFINED_TYPE_SCHEMA_COLUMN_ID = 25;
		public const System.Int32 USER_DEFINED_TYPE_NAME_COLUMN_ID = 26;
		public const System.Int32 SCOPE_CATALOG_COLUMN_ID = 27;
		public const System.Int32 SCOPE_SCHEMA_COLUMN_ID = 28;
		public const System.Int32 SCOPE_NAME_COLUMN_ID = 29;
	}

	public static class InformationSchemaReferentialConstraintsTraits
	{
		public const System.String FULL_NAME = "[INFORMATION_SCHEMA].[REFERENTIAL_CONSTRAINTS]";
		public const System.Int32 ID = -391819058;
		public const System.String SCHEMA = "INFORMATION_SCHEMA";
		public const System.String NAME = "REFERENTIAL_CONSTRAINTS";
		public const System.String TYPE = "V";
		public const System.Boolean IS_SYSTEM_TABLE = false;
		public const System.Boolean IS_TABLE = false;
		public const System.Boolean IS_FAKE_TABLE = false;
		public const System.Boolean IS_TABLE_FUNCTION = false;

		/// <summary>
		/// The constraint triple at 1 to 3 names the foreign key. The UNIQUE_CONSTRAINT triple at 4
		/// to 6 names the key it refers to.
		/// </summary>
		public const System.Int32 CONSTRAINT_CATALOG_COLUMN_ID = 1;
		public const System.Int32 CONSTRAINT_SCHEMA_COLUMN_ID = 2;
		public const System.Int32 CONSTRAINT_NAME_COLUMN_ID = 3;
		public const System.Int32 UNIQUE_CONSTRAINT_CATALOG_COLUMN_ID = 4;
		public const System.Int32 UNIQUE_CONSTRAINT_SCHEMA_COLUMN_ID = 5;
		public const System.Int32 UNIQUE_CONSTRAINT_NAME_COLUMN_ID = 6;
		/// <summary>
		/// MATCH_OPTION, UPDATE_RULE and DELETE_RULE close the layout at 7 to 9.
		/// </summary>
		public const System.Int32 MATCH_OPTION_COLUMN_ID = 7;
		public const System.Int32 UPDATE_RULE_COLUMN_ID = 8;
		public const System.Int32 DELETE_RULE_COLUMN_ID = 9;
	}

	public static class InformationSchemaRoutineColumnsTraits
	{
		public const System.String FULL_NAME = "[INFORMATION_SCHEMA].[ROUTINE_COLUMNS]";
		public const System.Int32 ID = -986174672;
		public const System.String SCHEMA = "INFORMATION_SCHEMA";
		public const System.String NAME = "ROUTINE_COLUMNS";
		public const System.String TYPE = "V";
		public const System.Boolean IS_SYSTEM_TABLE = false;
		public const System.Boolean IS_TABLE = false;
		public const System.Boolean IS_FAKE_TABLE = false;
		public const System.Boolean IS_TABLE_FUNCTION = false;

		/// <summary>
		/// Uses the same 23-column numbering as InformationSchemaColumnsTraits; keep the two
		/// layouts in step when either is edited.
		/// </summary>
		public const System.Int32 TABLE_CATALOG_COLUMN_ID = 1;
		public const System.Int32 TABLE_SCHEMA_COLUMN_ID = 2;
		public const System.Int32 TABLE_NAME_COLUMN_ID = 3;
		public const System.Int32 COLUMN_NAME_COLUMN_ID = 4;
		public const System.Int32 ORDINAL_POSITION_COLUMN_ID = 5;
		public const System.Int32 COLUMN_DEFAULT_COLUMN_ID = 6;
		public const System.Int32 IS_NULLABLE_COLUMN_ID = 7;
		public const System.Int32 DATA_TYPE_COLUMN_ID = 8;
		public const System.Int32 CHARACTER_MAXIMUM_LENGTH_COLUMN_ID = 9;
		public const System.Int32 CHARACTER_OCTET_LENGTH_COLUMN_ID = 10;
		public const System.Int32 NUMERIC_PRECISION_COLUMN_ID = 11;
		public const System.Int32 NUMERIC_PRECISION_RADIX_COLUMN_ID = 12;
		public const System.Int32 NUMERIC_SCALE_COLUMN_ID = 13;
		public const System.Int32 DATETIME_PRECISION_COLUMN_ID = 14;
		public const System.Int32 CHARACTER_SET_CATALOG_COLUMN_ID = 15;
		public const System.Int32 CHARACTER_SET_SCHEMA_COLUMN_ID = 16;
		public const System.Int32 CHARACTER_SET_NAME_COLUMN_ID = 17;
		public const System.Int32 COLLATION_CATALOG_COLUMN_ID = 18;
		public const System.Int32 COLLATION_SCHEMA_COLUMN_ID = 19;
		public const System.Int32 COLLATION_NAME_COLUMN_ID = 20;
		public const System.Int32 DOMAIN_CATALOG_COLUMN_ID = 21;
		public const System.Int32 DOMAIN_SCHEMA_COLUMN_ID = 22;
		public const System.Int32 DOMAIN_NAME_COLUMN_ID = 23;
	}

	public static class InformationSchemaRoutinesTraits
	{
		public const System.String FULL_NAME = "[INFORMATION_SCHEMA].[ROUTINES]";
		public const System.Int32 ID = -693561101;
		public const System.String SCHEMA = "INFORMATION_SCHEMA";
		public const System.String NAME = "ROUTINES";
		public const System.String TYPE = "V";
		public const System.Boolean IS_SYSTEM_TABLE = false;
		public const System.Boolean IS_TABLE = false;
		public const System.Boolean IS_FAKE_TABLE = false;
		public const System.Boolean IS_TABLE_FUNCTION = false;

		/// <summary>
		/// ROUTINES has the widest layout in this file at 51 columns. The SPECIFIC_ triple at 1 to
		/// 3 is followed by the ROUTINE_ triple at 4 to 6 and ROUTINE_TYPE at 7.
		/// </summary>
		public const System.Int32 SPECIFIC_CATALOG_COLUMN_ID = 1;
		public const System.Int32 SPECIFIC_SCHEMA_COLUMN_ID = 2;
		public const System.Int32 SPECIFIC_NAME_COLUMN_ID = 3;
		public const System.Int32 ROUTINE_CATALOG_COLUMN_ID = 4;
		public const System.Int32 ROUTINE_SCHEMA_COLUMN_ID = 5;
		public const System.Int32 ROUTINE_NAME_COLUMN_ID = 6;
		public const System.Int32 ROUTINE_TYPE_COLUMN_ID = 7;
		public const System.Int32 MODULE_CATALOG_COLUMN_ID = 8;
		public const System.Int32 MODULE_SCHEMA_COLUMN_ID = 9;
		public const System.Int32 MODULE_NAME_COLUMN_ID = 10;
		/// <summary>
		/// The UDT_ columns at 11 to 13 and the TYPE_UDT_ columns at 29 to 31 are separate groups
		/// with similar names. Check the prefix before picking one.
		/// </summary>
		public const System.Int32 UDT_CATALOG_COLUMN_ID = 11;
		public const System.Int32 UDT_SCHEMA_COLUMN_ID = 12;
		public const System.Int32 UDT_NAME_COLUMN_ID = 13;
		public const System.Int32 DATA_TYPE_COLUMN_ID = 14;
		public const System.Int32 CHARACTER_MAXIMUM_LENGTH_COLUMN_ID = 15;
		public const System.Int32 CHARACTER_OCTET_LENGTH_COLUMN_ID = 16;
		/// <summary>
		/// Collation at 17 to 19 comes before character set at 20 to 22, as in PARAMETERS.
		/// </summary>
		public const System.Int32 COLLATION_CATALOG_COLUMN_ID = 17;
		public const System.Int32 COLLATION_SCHEMA_COLUMN_ID = 18;
		public const System.Int32 COLLATION_NAME_COLUMN_ID = 19;
		public const System.Int32 CHARACTER_SET_CATALOG_COLUMN_ID = 20;
		public const System.Int32 CHARACTER_SET_SCHEMA_COLUMN_ID = 21;
		public const System.Int32 CHARACTER_SET_NAME_COLUMN_ID = 22;
		public const System.Int32 NUMERIC_PRECISION_COLUMN_ID = 23;
		public const System.Int32 NUMERIC_PRECISION_RADIX_COLUMN_ID = 24;
		public const System.Int32 NUMERIC_SCALE_COLUMN_ID = 25;
		public const System.Int32 DATETIME_PRECISION_COLUMN_ID = 26;
		public const System.Int32 INTERVAL_TYPE_COLUMN_ID = 27;
		public const System.Int32 INTERVAL_PRECISION_COLUMN_ID = 28;
		public const System.Int32 TYPE_UDT_CATALOG_COLUMN_ID = 29;
		public const System.Int32 TYPE_UDT_SCHEMA_COLUMN_ID = 30;
		public const System.Int32 TYPE_UDT_NAME_COLUMN_ID = 31;
		public const System.Int32 SCOPE_CATALOG_COLUMN_ID = 32;
		public const System.Int32 SCOPE_SCHEMA_COLUMN_ID = 33;
		public const System.Int32 SCOPE_NAME_COLUMN_ID = 34;
		public const System.Int32 MAXIMUM_CARDINALITY_COLUMN_ID = 35;
		public const System.Int32 DTD_IDENTIFIER_COLUMN_ID = 36;
		public const System.Int32 ROUTINE_BODY_COLUMN_ID = 37;
		public const System.Int32 ROUTINE_DEFINITION_COLUMN_ID = 38;
		public const System.Int32 EXTERNAL_NAME_COLUMN_ID = 39;
		public const System.Int32 EXTERNAL_LANGUAGE_COLUMN_ID = 40;
		public const System.Int32 PARAMETER_STYLE_COLUMN_ID = 41;
		public const System.Int32 IS_DETERMINISTIC_COLUMN_ID = 42;
		public const System.Int32 SQL_DATA_ACCESS_COLUMN_ID = 43;
		public const System.Int32 IS_NULL_CALL_COLUMN_ID = 44;
		public const System.Int32 SQL_PATH_COLUMN_ID = 45;
		public const System.Int32 SCHEMA_LEVEL_ROUTINE_COLUMN_ID = 46;
		public const System.Int32 MAX_DYNAMIC_RESULT_SETS_COLUMN_ID = 47;
		public const System.Int32 IS_USER_DEFINED_CAST_COLUMN_ID = 48;
		public const System.Int32 IS_IMPLICITLY_INVOCABLE_COLUMN_ID = 49;
		/// <summary>
		/// CREATED and LAST_ALTERED at 50 and 51 end the layout. That makes 51 the highest column
		/// ID in these files.
		/// </summary>
		public const System.Int32 CREATED_COLUMN_ID = 50;
		public const System.Int32 LAST_ALTERED_COLUMN_ID = 51;
	}

	public static class InformationSchemaSchemataTraits
	{
		public const System.String FULL_NAME = "[INFORMATION_SCHEMA].[SCHEMATA]";
		public const System.Int32 ID = -987659372;
		public const System.String SCHEMA = "INFORMATION_SCHEMA";
		public const System.String NAME = "SCHEMATA";
		public const System.String TYPE = "V";
		public const System.Boolean IS_SYSTEM_TABLE = false;
		public const System.Boolean IS_TABLE = false;
		public const System.Boolean IS_FAKE_TABLE = false;
		public const System.Boolean IS_TABLE_FUNCTION = false;

		/// <summary>
		/// Unlike the other classes here, SCHEMATA has CATALOG_NAME and SCHEMA_NAME rather than a
		/// prefixed triple. Its six columns end with the DEFAULT_CHARACTER_SET_ triple at 4 to 6.
		/// </summary>
		public const System.Int32 CATALOG_NAME_COLUMN_ID = 1;
		public const System.Int32 SCHEMA_NAME_COLUMN_ID = 2;
		public const System.Int32 SCHEMA_OWNER_COLUMN_ID = 3;
		public const System.Int32 DEFAULT_CHARACTER_SET_CATALOG_COLUMN_ID = 4;
		public const System.Int32 DEFAULT_CHARACTER_SET_SCHEMA_COLUMN_ID = 5;
		public const System.Int32 DEFAULT_CHARACTER_SET_NAME_COLUMN_ID = 6;
	}
}

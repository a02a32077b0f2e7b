/*
 * Describes the catalog view [sys].[sql_expression_dependencies] with const identity values and
 * the positions of its 15 columns.
 */
namespace SelsaRen.Common.SqlServer2016
{
	public static class SysSqlExpressionDependenciesTraits
	{
		public const string FULL_NAME = @"[sys].[sql_expression_dependencies]";
		public const int ID = -495;
		public const string SCHEMA = @"sys";
		public const string NAME = @"sql_expression_dependencies";
		public const string TYPE = @"V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		/// <summary>
		/// The referencing side takes positions 1 to 4: id, minor id, class and class description.
		/// The schema-bound flag at 5 sits between the two sides.
		/// </summary>
		public const int REFERENCING_ID_COLUMN_ID = 1;
		public const int REFERENCING_MINOR_ID_COLUMN_ID = 2;
		public const int REFERENCING_CLASS_COLUMN_ID = 3;
		public const int REFERENCING_CLASS_DESC_COLUMN_ID = 4;
		public const int IS_SCHEMA_BOUND_REFERENCE_COLUMN_ID = 5;
		/// <summary>
		/// The referenced side runs from 6 to 13: class and description, then the server, database,
		/// schema and entity names, then id and minor id.
		/// </summary>
		public const int REFERENCED_CLASS_COLUMN_ID = 6;
		public const int REFERENCED_CLASS_DESC_COLUMN_ID = 7;
		public const int REFERENCED_SERVER_NAME_COLUMN_ID = 8;
		public const int REFERENCED_DATABASE_NAME_COLUMN_ID = 9;
		public const int REFERENCED_SCHEMA_NAME_COLUMN_ID = 10;
		public const int REFERENCED_ENTITY_NAME_COLUMN_ID = 11;
		public const int REFERENCED_ID_COLUMN_ID = 12;
		public const int REFERENCED_MINOR_ID_COLUMN_ID = 13;
		public const int IS_CALLER_DEPENDENT_COLUMN_ID = 14;
		public const int IS_AMBIGUOUS_COLUMN_ID = 15;
	}
}

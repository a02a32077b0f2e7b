/*
 * Table property key strings. The class is not static, but its const members are still read
 * through the type name, as in TablePropertiesKeys.TABLE_TYPE.
 */
namespace SSASLoader.Common
{
	public class TablePropertiesKeys
	{
		public const string DB_SCHEMA_NAME = "DbSchemaName";
		public const string DB_TABLE_NAME = "DbTableName";
		public const string DESCRIPTION = "Description";
		public const string FRIENDLY_NAME = "FriendlyName";
		public const string IS_LOGICAL = "IsLogical";
		public const string QUERY_DEFINITION = "QueryDefinition";
		public const string TABLE_TYPE = "TableType";
	}
}

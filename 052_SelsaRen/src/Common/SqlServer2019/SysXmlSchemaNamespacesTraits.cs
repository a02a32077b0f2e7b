/*
 * Constants for the SQL Server 2019 view sys.xml_schema_namespaces: object id, type code, flags
 * and column ids.
 */
namespace SelsaRen.Common.SqlServer2019
{
	public static class SysXmlSchemaNamespacesTraits
	{
		public const string FULL_NAME = "[sys].[xml_schema_namespaces]";
		public const int ID = -450;
		public const string SCHEMA = "sys";
		public const string NAME = "xml_schema_namespaces";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// Unlike the component views, column 1 here is the collection id, and the namespace id
		/// comes third.
		/// </summary>
		public const int XML_COLLECTION_ID_COLUMN_ID = 1;
		public const int NAME_COLUMN_ID = 2;
		public const int XML_NAMESPACE_ID_COLUMN_ID = 3;
	}
}

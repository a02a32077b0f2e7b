/*
 * Constants for the sys.column_xml_schema_collection_usages view and the ordinals of its three
 * columns.
 */
#pragma warning disable 1591

namespace SelsaRen.Common.SqlServer2016
{
	public static partial class SysColumnXmlSchemaCollectionUsagesTraits
	{
		/// <summary>
		/// The bracketed form is "[sys].[column_xml_schema_collection_usages]", with SCHEMA and
		/// NAME quoted separately.
		/// </summary>
		public const string FULL_NAME = "[sys].[column_xml_schema_collection_usages]";
		public const int ID = -476;
		public const string SCHEMA = "sys";
		public const string NAME = "column_xml_schema_collection_usages";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// The first two ordinals match SysColumnTypeUsagesTraits. Only the third column differs,
		/// which is XML_COLLECTION_ID here.
		/// </summary>
		public const int OBJECT_ID_COLUMN_ID = 1;
		public const int COLUMN_ID_COLUMN_ID = 2;
		public const int XML_COLLECTION_ID_COLUMN_ID = 3;
	} // class SysColumnXmlSchemaCollectionUsagesTraits
} // namespace SelsaRen.Common.SqlServer2016

#pragma warning restore 1591

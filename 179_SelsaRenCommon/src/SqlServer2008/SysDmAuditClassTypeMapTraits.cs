namespace SelsaRen.Common.SqlServer2008
{
	/// <summary>
	/// Represents traits for dm_audit_class_type_map table
	/// </summary>
	public static class SysDmAuditClassTypeMapTraits
	{
		/// <summary>
		/// Table full name
		/// </summary>
		public const string FULL_NAME = @"[sys].[dm_audit_class_type_map]";

		/// <summary>
		/// Table object id
		/// </summary>
		public const int ID = -1011912861;

		/// <summary>
		/// Table schema
		/// </summary>
		public const string SCHEMA = @"sys";

		/// <summary>
		/// Table name
		/// </summary>
		public const string NAME = @"dm_audit_class_type_map";

		/// <summary>
		/// Table type
		/// </summary>
		public const string TYPE = @"V";

		/// <summary>
		/// Is Table System
		/// </summary>
		public const bool IS_SYSTEM_TABLE = false;

		/// <summary>
		/// Is Table 
		/// </summary>
		public const bool IS_TABLE = false;

		/// <summary>
		/// Is Table Fake
		/// </summary>
		public const bool IS_FAKE_TABLE = false;

		/// <summary>
		/// Is it Table Function
		/// </summary>
		public const bool IS_TABLE_FUNCTION = false;

		/// <summary>
		/// CLASS_TYPE column id
		/// </summary>
		public const int CLASS_TYPE_COLUMN_ID = 1;

		/// <summary>
		/// CLASS_TYPE_DESC column id
		/// </summary>
		public const int CLASS_TYPE_DESC_COLUMN_ID = 2;

		/// <summary>
		/// SECURABLE_CLASS_DESC column id
		/// </summary>
		public const int SECURABLE_CLASS_DESC_COLUMN_ID = 3;
	}
}

namespace SelsaRen.Common.SqlServer2008
{
	/// <summary>
	/// Represents traits for dm_broker_activated_tasks table
	/// </summary>
	public static class SysDmBrokerActivatedTasksTraits
	{
		/// <summary>
		/// Table full name
		/// </summary>
		public const string FULL_NAME = @"[sys].[dm_broker_activated_tasks]";

		/// <summary>
		/// Table object id
		/// </summary>
		public const int ID = -273579653;

		/// <summary>
		/// Table schema
		/// </summary>
		public const string SCHEMA = @"sys";

		/// <summary>
		/// Table name
		/// </summary>
		public const string NAME = @"dm_broker_activated_tasks";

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
		/// SPID column id
		/// </summary>
		public const int SPID_COLUMN_ID = 1;

		/// <summary>
		/// DATABASE_ID column id
		/// </summary>
		public const int DATABASE_ID_COLUMN_ID = 2;

		/// <summary>
		/// QUEUE_ID column id
		/// </summary>
		public const int QUEUE_ID_COLUMN_ID = 3;

		/// <summary>
		/// PROCEDURE_NAME column id
		/// </summary>
		public const int PROCEDURE_NAME_COLUMN_ID = 4;

		/// <summary>
		/// EXECUTE_AS column id
		/// </summary>
		public const int EXECUTE_AS_COLUMN_ID = 5;
	}
}

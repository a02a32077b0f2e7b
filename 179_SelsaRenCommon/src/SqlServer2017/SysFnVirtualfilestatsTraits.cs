namespace SelsaRen.Common.SqlServer2017
{
	/// <summary>
	/// Defines traits for Table Valued Function [sys].[fn_virtualfilestats] in Microsoft SQL Server
	/// </summary>
	public static class SysFnVirtualfilestatsTraits
	{
		 /// <summary>
		 /// Full name
		 /// </summary>
		public const string FULL_NAME = "[sys].[fn_virtualfilestats]";

		 /// <summary>
		 /// Database object identifier
		 /// </summary>
		public const int ID = -337551382;

		 /// <summary>
		 /// Schema identifier
		 /// </summary>
		public const string SCHEMA = "sys";

		 /// <summary>
		 /// Database object name
		 /// </summary>
		public const string NAME = "fn_virtualfilestats";

		 /// <summary>
		 /// Database object type
		 /// </summary>
		public const string TYPE = "TF";

		/// <summary>
		/// Is system table
		/// </summary>
		public const bool IS_SYSTEM_TABLE = false;

		/// <summary>
		/// Is a table
		/// </summary>
		public const bool IS_TABLE = false;

		/// <summary>
		/// Is fake table
		/// </summary>
		public const bool IS_FAKE_TABLE = false;

		/// <summary>
		/// Is Table Valued Function
		/// </summary>
		public const bool IS_TABLE_FUNCTION = false;

		/// <summary>
		/// DbId column index
		/// </summary>
		public const int DBID_COLUMN_ID = 1;

		/// <summary>
		/// FileId column index
		/// </summary>
		public const int FILEID_COLUMN_ID = 2;

		/// <summary>
		/// TimeStamp column index
		/// </summary>
		public const int TIMESTAMP_COLUMN_ID = 3;

		/// <summary>
		/// NumberReads column index
		/// </summary>
		public const int NUMBERREADS_COLUMN_ID = 4;

		/// <summary>
		/// BytesRead column index
		/// </summary>
		public const int BYTESREAD_COLUMN_ID = 5;

		/// <summary>
		/// IoStallReadMS column index
		/// </summary>
		public const int IOSTALLREADMS_COLUMN_ID = 6;

		/// <summary>
		/// NumberWrites column index
		/// </summary>
		public const int NUMBERWRITES_COLUMN_ID = 7;

		/// <summary>
		/// BytesWritten column index
		/// </summary>
		public const int BYTESWRITTEN_COLUMN_ID = 8;

		/// <summary>
		/// IoStallWriteMS column index
		/// </summary>
		public const int IOSTALLWRITEMS_COLUMN_ID = 9;

		/// <summary>
		/// IoStallMS column index
		/// </summary>
		public const int IOSTALLMS_COLUMN_ID = 10;

		/// <summary>
		/// BytesOnDisk column index
		/// </summary>
		public const int BYTESONDISK_COLUMN_ID = 11;

		/// <summary>
		/// FileHandle column index
		/// </summary>
		public const int FILEHANDLE_COLUMN_ID = 12;
 	}
}

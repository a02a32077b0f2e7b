using System;


namespace SelsaRen.Common.SqlServer2017
{
	/// <summary>
	/// Defines traits for Table Valued Function [sys].[fn_trace_gettable] in Microsoft SQL Server
	/// </summary>
	public static class SysFnTraceGettableTraits
	{
		 /// <summary>
		 /// Full name
		 /// </summary>
		public const string FULL_NAME = "[sys].[fn_trace_gettable]";

		 /// <summary>
		 /// Database object identifier
		 /// </summary>
		public const int ID = -718311503;

		 /// <summary>
		 /// Schema identifier
		 /// </summary>
		public const string SCHEMA = "sys";

		 /// <summary>
		 /// Database object name
		 /// </summary>
		public const string NAME = "fn_trace_gettable";

		 /// <summary>
		 /// Database object type
		 /// </summary>
		public const string TYPE = "IF";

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
		/// TextData column index
		/// </summary>
		public const int TEXTDATA_COLUMN_ID = 1;

		/// <summary>
		/// BinaryData column index
		/// </summary>
		public const int BINARYDATA_COLUMN_ID = 2;

		/// <summary>
		/// DatabaseID column index
		/// </summary>
		public const int DATABASEID_COLUMN_ID = 3;

		/// <summary>
		/// TransactionID column index
		/// </summary>
		public const int TRANSACTIONID_COLUMN_ID = 4;

		/// <summary>
		/// LineNumber column index
		/// </summary>
		public const int LINENUMBER_COLUMN_ID = 5;

		/// <summary>
		/// NTUserName column index
		/// </summary>
		public const int NTUSERNAME_COLUMN_ID = 6;

		/// <summary>
		/// NTDomainName column index
		/// </summary>
		public const int NTDOMAINNAME_COLUMN_ID = 7;

		/// <summary>
		/// HostName column index
		/// </summary>
		public const int HOSTNAME_COLUMN_ID = 8;

		/// <summary>
		/// ClientProcessID column index
		/// </summary>
		public const int CLIENTPROCESSID_COLUMN_ID = 9;

		/// <summary>
		/// ApplicationName column index
		/// </summary>
		public const int APPLICATIONNAME_COLUMN_ID = 10;

		/// <summary>
		/// LoginName column index
		/// </summary>
		public const int LOGINNAME_COLUMN_ID = 11;

		/// <summary>
		/// SPID column index
		/// </summary>
		public const int SPID_COLUMN_ID = 12;

		/// <summary>
		/// Duration column index
		/// </summary>
		public const int DURATION_COLUMN_ID = 13;

		/// <summary>
		/// StartTime column index
		/// </summary>
		public const int STARTTIME_COLUMN_ID = 14;

		/// <summary>
		/// EndTime column index
		/// </summary>
		public const int ENDTIME_COLUMN_ID = 15;

		/// <summary>
		/// Reads column index
		/// </summary>
		public const int READS_COLUMN_ID = 16;

		/// <summary>
		/// Writes column index
		/// </summary>
		public const int WRITES_COLUMN_ID = 17;

		/// <summary>
		/// CPU column index
		/// </summary>
		public const int CPU_COLUMN_ID = 18;

		/// <summary>
		/// Permissions column index
		/// </summary>
		public const int PERMISSIONS_COLUMN_ID = 19;

		/// <summary>
		/// Severity column index
		/// </summary>
		public const int SEVERITY_COLUMN_ID = 20;

		/// <summary>
		/// EventSubClass column index
		/// </summary>
		public const int EVENTSUBCLASS_COLUMN_ID = 21;

		/// <summary>
		/// ObjectID column index
		/// </summary>
		public const int OBJECTID_COLUMN_ID = 22;

		/// <summary>
		/// Success column index
		/// </summary>
		public const int SUCCESS_COLUMN_ID = 23;

		/// <summary>
		/// IndexID column index
		/// </summary>
		public const int INDEXID_COLUMN_ID = 24;

		/// <summary>
		/// IntegerData column index
		/// </summary>
		public const int INTEGERDATA_COLUMN_ID = 25;

		/// <summary>
		/// ServerName column index
		/// </summary>
		public const int SERVERNAME_COLUMN_ID = 26;

		/// <summary>
		/// EventClass column index
		/// </summary>
		public const int EVENTCLASS_COLUMN_ID = 27;

		/// <summary>
		/// ObjectType column index
		/// </summary>
		public const int OBJECTTYPE_COLUMN_ID = 28;

		/// <summary>
		/// NestLevel column index
		/// </summary>
		public const int NESTLEVEL_COLUMN_ID = 29;

		/// <summary>
		/// State column index
		/// </summary>
		public const int STATE_COLUMN_ID = 30;

		/// <summary>
		/// Error column index
		/// </summary>
		public const int ERROR_COLUMN_ID = 31;

		/// <summary>
		/// Mode column index
		/// </summary>
		public const int MODE_COLUMN_ID = 32;

		/// <summary>
		/// Handle column index
		/// </summary>
		public const int HANDLE_COLUMN_ID = 33;

		/// <summary>
		/// ObjectName column index
		/// </summary>
		public const int OBJECTNAME_COLUMN_ID = 34;

		/// <summary>
		/// DatabaseName column index
		/// </summary>
		public const int DATABASENAME_COLUMN_ID = 35;

		/// <summary>
		/// FileName column index
		/// </summary>
		public const int FILENAME_COLUMN_ID = 36;

		/// <summary>
		/// OwnerName column index
		/// </summary>
		public const int OWNERNAME_COLUMN_ID = 37;

		/// <summary>
		/// RoleName column index
		/// </summary>
		public const int ROLENAME_COLUMN_ID = 38;

		/// <summary>
		/// TargetUserName column index
		/// </summary>
		public const int TARGETUSERNAME_COLUMN_ID = 39;

		/// <summary>
		/// DBUserName column index
		/// </summary>
		public const int DBUSERNAME_COLUMN_ID = 40;

		/// <summary>
		/// LoginSid column index
		/// </summary>
		public const int LOGINSID_COLUMN_ID = 41;

		/// <summary>
		/// TargetLoginName column index
		/// </summary>
		public const int TARGETLOGINNAME_COLUMN_ID = 42;

		/// <summary>
		/// TargetLoginSid column index
		/// </summary>
		public const int TARGETLOGINSID_COLUMN_ID = 43;

		/// <summary>
		/// ColumnPermissions column index
		/// </summary>
		public const int COLUMNPERMISSIONS_COLUMN_ID = 44;

		/// <summary>
		/// LinkedServerName column index
		/// </summary>
		public const int LINKEDSERVERNAME_COLUMN_ID = 45;

		/// <summary>
		/// ProviderName column index
		/// </summary>
		public const int PROVIDERNAME_COLUMN_ID = 46;

		/// <summary>
		/// MethodName column index
		/// </summary>
		public const int METHODNAME_COLUMN_ID = 47;

		/// <summary>
		/// RowCounts column index
		/// </summary>
		public const int ROWCOUNTS_COLUMN_ID = 48;

		/// <summary>
		/// RequestID column index
		/// </summary>
		public const int REQUESTID_COLUMN_ID = 49;

		/// <summary>
		/// XactSequence column index
		/// </summary>
		public const int XACTSEQUENCE_COLUMN_ID = 50;

		/// <summary>
		/// EventSequence column index
		/// </summary>
		public const int EVENTSEQUENCE_COLUMN_ID = 51;

		/// <summary>
		/// BigintData1 column index
		/// </summary>
		public const int BIGINTDATA1_COLUMN_ID = 52;

		/// <summary>
		/// BigintData2 column index
		/// </summary>
		public const int BIGINTDATA2_COLUMN_ID = 53;

		/// <summary>
		/// GUID column index
		/// </summary>
		public const int GUID_COLUMN_ID = 54;

		/// <summary>
		/// IntegerData2 column index
		/// </summary>
		public const int INTEGERDATA2_COLUMN_ID = 55;

		/// <summary>
		/// ObjectID2 column index
		/// </summary>
		public const int OBJECTID2_COLUMN_ID = 56;

		/// <summary>
		/// Type column index
		/// </summary>
		public const int TYPE_COLUMN_ID = 57;

		/// <summary>
		/// OwnerID column index
		/// </summary>
		public const int OWNERID_COLUMN_ID = 58;

		/// <summary>
		/// ParentName column index
		/// </summary>
		public const int PARENTNAME_COLUMN_ID = 59;

		/// <summary>
		/// IsSystem column index
		/// </summary>
		public const int ISSYSTEM_COLUMN_ID = 60;

		/// <summary>
		/// Offset column index
		/// </summary>
		public const int OFFSET_COLUMN_ID = 61;

		/// <summary>
		/// SourceDatabaseID column index
		/// </summary>
		public const int SOURCEDATABASEID_COLUMN_ID = 62;

		/// <summary>
		/// SqlHandle column index
		/// </summary>
		public const int SQLHANDLE_COLUMN_ID = 63;

		/// <summary>
		/// SessionLoginName column index
		/// </summary>
		public const int SESSIONLOGINNAME_COLUMN_ID = 64;

		/// <summary>
		/// PlanHandle column index
		/// </summary>
		public const int PLANHANDLE_COLUMN_ID = 65;

		/// <summary>
		/// GroupID column index
		/// </summary>
		public const int GROUPID_COLUMN_ID = 66;
 	}
}

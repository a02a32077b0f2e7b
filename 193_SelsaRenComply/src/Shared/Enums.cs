using System;
using System.ServiceProcess;

namespace SelsaRen.Comply.Shared
{
	/// <summary>
	/// TRACE_AUDITING_DB_NAME and TEMP_DB_NAME hold the same name, "tempdb".
	/// </summary>
	public static class DefaultConfigurationValues
	{
		public const string INSTANCE_LOG_SUBFOLDER = "LOG";
		public const string INSTANCE_LOG_FILENAME = "SelsaRen.Comply.Service.log";
		public const string ACTIVE_TRACES_DEFAULT_DIR = "ActiveTraces";
		public const string PACKAGES_DEFAULT_DIR = "Packages";
		public const string RECEIVED_PACKAGES_DEFAULT_DIR = "ReceivedPackages";
		public const string RECEIVING_PACKAGES_DEFAULT_DIR = "ReceivingPackages";
		public const string QUARANTINED_FILES_DEFAULT_DIR = "Quarantine";

		public const string TRACE_AUDITING_DB_NAME = "tempdb";
		public const string CENTRAL_REPOSITORY_DATABASE_DB_NAME = "SelsaRenCrd";

		// System databases
		public const string MASTER_DB_NAME = "master";
		public const string MODEL_DB_NAME = "model";
		public const string MSDB_DB_NAME = "msdb";
		public const string TEMP_DB_NAME = "tempdb";

		public const string SERVER_NAME_DEFAULT = "(local)";

		public static readonly SqlOperationCategory[] AUDITED_SQL_OPERATION_CATEGORIES = { SqlOperationCategory.Dml, SqlOperationCategory.Execute, SqlOperationCategory.Ddl, SqlOperationCategory.SecurityAuditing, SqlOperationCategory.BackupRestore };
	}

	[Serializable]
	public enum ObjectFilter
	{
		AllObjects,
		AllExceptSystemObjects,
		Custom,
		None
	}

	/// <summary>
	/// Starts at 10000, well above every OperationType value.
	/// </summary>
	public enum UnprocessedOperations
	{
		Error = 10000,
		Other = 10001
	}

	/// <summary>
	/// Values are implicit, starting at 0 with Normal. Add new states at the end so existing
	/// numbers stay the same.
	/// </summary>
	public enum ProcessingFinishState
	{
		/// <summary>
		/// Event processed successfully.
		/// </summary>
		Normal,
		/// <summary>
		/// Event processing is interrupted because of unsupported event.
		/// In this case event is marked as "Unprocessed".
		/// </summary>
		Unsupported,
		/// <summary>
		/// Event processing is interrupted because of exception.
		/// </summary>
		Exception,
		TimeOut
	}
}

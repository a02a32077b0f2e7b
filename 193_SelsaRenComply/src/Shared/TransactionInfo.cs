/*
 * Numeric codes for audited SQL operations and the categories they fall into. OperationType gives
 * every member an explicit number, so its source order has no effect on values; OperationCategory
 * groups operations into broad kinds stored as 16-bit values, and OperationSubCategory tells
 * create, alter and drop apart.
 */
using System;
using System.ServiceProcess;
using System.Reflection;
using SelsaRen.Comply;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Alerts;

namespace SelsaRen.Comply.Shared
{
	/// <summary>
	/// Operation type events identifier
	/// </summary>
	[Serializable]
	[Obfuscation(Exclude = true, ApplyToMembers = true)]
	public enum OperationType
	{
		/// <summary>
		/// Members are listed by name, not by number, so every value is explicit. Used values run
		/// from 0 to 191, so a new member takes 192 or higher. Two members sharing a number would
		/// become aliases.
		/// </summary>
		ErrorAttention = 59,

		/// <summary>
		/// Obsolete only warns where the member is used in code; 60 stays defined, so casting 60 to
		/// OperationType still yields a named member and the number must not be given to another
		/// member.
		/// </summary>
		[Obsolete]
		AddSignature = 60,

		/// <summary>
		/// Most Alter members of server-level and Service Broker objects run from 97 to 121, while
		/// table, view, procedure, function and trigger operations keep low numbers near one
		/// another, for example CreateTable 18, DropTable 19, AlterTable 20.
		/// </summary>
		AlterApplicationRole = 97,
		AlterAssembly = 98,
		AlterAsymmetricKey = 99,
		AlterAuthorization = 100,
		AlterCertificate = 101,
		AlterCredential = 102,
		AlterDatabase = 103,
		AlterEndpoint = 104,
		AlterFullTextCatalog = 105,
		AlterFullTextIndex = 106,
		AlterFunction = 31,
		AlterIndex = 107,
		AlterLogin = 108,
		AlterMasterKey = 62,
		AlterMessageType = 109,
		AlterPartitionFunction = 110,
		AlterPartitionScheme = 111,
		AlterProcedure = 26,
		AlterQueue = 112,
		AlterRemoteServiceBinding = 113,
		AlterRole = 114,
		AlterRoute = 115,
		AlterSchema = 116,
		AlterSequence = 49,
		AlterService = 117,
		AlterServiceMasterKey = 118,
		AlterSymmetricKey = 119,
		AlterTable = 20,
		AlterTrigger = 34,
		AlterUser = 120,
		AlterView = 23,
		AlterXmlSchemaCollection = 121,
		AssemblyLoad = 6,
		/// <summary>
		/// Trace lifecycle events hold the lowest numbers after None and Unknown: TraceStarted 2,
		/// TraceClosed 3, then the server trace audit events 4 and 5.
		/// </summary>
		AuditServerAlterTraceEvent = 4,
		AuditServerStartsAndStops = 5,
		Backup = 57,
		BitmapWarning = 148,
		BackgroundJobError = 149,
		BlockedProcessReport = 150,
		BulkInsert = 10,
		CloseMasterKey = 64,
		CloseSymmetricKey = 65,
		CreateAggregate = 73,
		CreateApplicationRole = 74,
		CreateAssembly = 75,
		CreateAsymmetricKey = 76,
		CreateCertificate = 77,
		CreateContract = 78,
		CreateCredential = 79,
		CreateDatabase = 72,
		CreateDefault = 40,
		CreateEndpoint = 80,
		CreateEventNotification = 81,
		CreateFullTextCatalog = 82,
		CreateFullTextIndex = 83,
		CreateFunction = 29,
		CreateIndex = 27,
		CreateLogin = 84,
		CreateMasterKey = 61,
		CreateMessageType = 85,
		CreatePartitionFunction = 86,
		CreatePartitionScheme = 87,
		CreateProcedure = 24,
		CreateQueue = 88,
		CreateRemoteServiceBinding = 89,
		CreateRole = 90,
		CreateRoute = 91,
		CreateRule = 37,
		CreateSchema = 46,
		CreateSequence = 48,
		CreateService = 92,
		CreateStatistics = 44,
		CreateSymmetricKey = 93,
		CreateSynonym = 94,
		CreateTable = 18,
		CreateTrigger = 32,
		CreateType = 42,
		CreateUser = 95,
		CreateView = 21,
		CreateXmlSchemaCollection = 96,
		Delete = 9,
		DenyDatabasePermissions = 52,
		DenyServerPermissions = 55,
		DisableTrigger = 36,
		DropAggregate = 122,
		DropApplicationRole = 123,
		DropAssembly = 124,
		DropAsymmetricKey = 125,
		DropCertificate = 126,
		DropContract = 127,
		DropCredential = 128,
		DropDatabase = 129,
		DropDefault = 41,
		DropEndpoint = 130,
		DropEventNotification = 131,
		DropFulltextCatalog = 132,
		DropFulltextIndex = 133,
		DropFunction = 30,
		DropIndex = 28,
		DropLogin = 134,
		/// <summary>
		/// Like AddSignature, kept with its number 143 though marked obsolete, so this slot in the
		/// numbering stays taken.
		/// </summary>
		[Obsolete]
		DropSignature = 143,
		DropMasterKey = 63,
		DropMessageType = 135,
		DropPartitionFunction = 136,
		DropPartitionScheme = 137,
		DropProcedure = 25,
		DropQueue = 138,
		DropRemoteServiceBinding = 139,
		DropRole = 141,
		DropRoute = 140,
		DropRule = 38,
		DropSchema = 47,
		DropSequence = 50,
		DropService = 142,
		DropStatistics = 45,
		DropSynonym = 145,
		DropSymmetricKey = 144,
		DropTable = 19,
		DropTrigger = 33,
		DropType = 43,
		DropUser = 146,
		DropView = 22,
		DropXmlSchemaCollection = 147,
		EnableTrigger = 35,
		Exec = 17,
		GrantDatabasePermissions = 51,
		GrantServerPermissions = 54,
		Insert = 7,
		Merge = 13,
		OpenMasterKey = 66,
		OpenSymmetricKey = 67,
		Restore = 58,
		RenameObject = 39,
		Revert = 68,
		RevokeDatabasePermissions = 53,
		RevokeServerPermissions = 56,
		SelectInto = 11,
		TraceClosed = 3,
		TraceStarted = 2,
		TruncateTable = 70,
		UpdateStatistics = 71,
		UpdateText = 14,
		WriteText = 12,
		Update = 8,
		/// <summary>
		/// None is 0, the default value of an OperationType field and the result of casting 0;
		/// Unknown is 1.
		/// </summary>
		None = 0,
		Select = 15,
		Dbcc = 69,
		Unknown = 1,
		ReadText = 16,
		DatabaseSuspectDataPage = 155,
		ExchangeSpillEvent = 156,
		ExecutionWarnings = 157,
		CpuThresholdExceeded = 158,
		UserErrorMessage = 154,
		ErrorLog = 151,
		EventLog = 152,
		Exception = 153,
		HashWarning = 159,
		MissingColumnStatistics = 160,
		MissingJoinPredicate = 161,
		SortWarnings = 162,
		AuditLoginFailed = 163,
		AuditLogin = 164,
		AuditLogout = 165,
		CreateServerRole = 166,
		AlterServerRole = 167,
		DropServerRole = 168,
		DropDatabaseTrigger = 169,
		AlterDatabaseTrigger = 170,
		CreateDatabaseTrigger = 171,
		CreateServerTrigger = 172,
		AlterServerTrigger = 173,
		DropServerTrigger = 174,
		/// <summary>
		/// Other, Undetermined and the members after them take consecutive numbers 175 to 191 in
		/// listing order.
		/// </summary>
		Other = 175,
		Undetermined = 176,
		Permissions = 177,
		RaiseError = 178,
		BeginTransaction = 179,
		EndTransaction = 180,
		SaveTransaction = 181,
		Use = 182,
		SetOption = 183,
		Reconfigure = 184,
		Checkpoint = 185,
		RestoreMasterKey = 186,
		CreateBrokerPriority = 187,
		AlterBrokerPriority = 188,
		DropBrokerPriority = 189,
		FileReadStart = 190,
		FileReadEnd = 191,
	}

	/// <summary>
	/// The underlying type is short, so every value must fit in 16 bits and converting from int
	/// needs an explicit cast; None = 0 is the default.
	/// </summary>
	[Serializable]
	[Obfuscation(Exclude = true, ApplyToMembers = true)]
	public enum OperationCategory : short
	{
		None = 0,
		Dml = 1,
		Query = 2,
		Execute = 3,
		Ddl = 4,
		Security = 5,
		Error = 6,
		Warning = 7,
		BackupRestore = 8
	}

	/// <summary>
	/// None = 0 marks an operation with no create, alter or drop sense, and is the default value.
	/// </summary>
	[Serializable]
	[Obfuscation(Exclude = true, ApplyToMembers = true)]
	public enum OperationSubCategory
	{
		None = 0,
		Create = 1,
		Alter = 2,
		Drop = 3,
	}
}

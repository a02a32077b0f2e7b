/*
 * Defines shared scripting vocabulary: script action kinds, compatibility levels, user, object and
 * sub-object classifications, permission codes, and a delegate mapping an ISqlObject to a string.
 * Several enums give each member its own bit so values combine into masks, while the rest are
 * plain numeric codes.
 */
using System;
using System.Collections;

namespace SelsaRen.Common.Scripting
{
	/// <summary>
	/// Members take implicit values 0 to 20 in declaration order, so Create is 0 and the default;
	/// inserting a member shifts every later value.
	/// </summary>
	public enum ScriptActionType
	{
		Create, 
		Alter, 
		Drop, 
		Add, 
		Bind, 
		Unbind, 
		Rebuild, 
		Enable,
		Disable, 
		Rename, 
		RenameTwice, 
		ChangeRowGuid,
		AddRoleMembers,
		DropRoleMembers,
		SyncRoleMembers,
		AddPermissions,
		DropPermissions,
		ChangeDisabledState, 
		SetTriggerOrder,
		AlterAuthorization,
		Execute,
	}
	
	public enum ScriptCompatibilityLevel : int
	{
		None = 0,
		Sql70 = 70,
		Sql2000 = 80,
		Sql2005 = 90,
		/// <summary>
		/// Sql2008R2 is 100 and Sql2008 is 105, so a numeric comparison ranks Sql2008 above
		/// Sql2008R2.
		/// </summary>
		Sql2008R2 = 100,
		Sql2008 = 105,
		Sql2012 = 110,
		Sql2014 = 120,
		Sql2016 = 130,
		Sql2017 = 140,
		Sql2019 = 150,
		/// <summary>
		/// Azure levels are negatives of on-premises levels: SqlAzure is -110 and SqlAzureV12 is
		/// -120, so both sort below None (0), and the absolute value gives back Sql2012 or Sql2014.
		/// </summary>
		SqlAzure = -Sql2012,
		SqlAzureV12 = -Sql2014,
	}

	public enum Sql2005UserType
	{
		SqlUser = 0,
		WindowsUser = 1,
		WindowsGroup = 2,
		CertificateMappedUser = 3,
		AsymmetricKeyMappedUser = 4,
	}

	/// <summary>
	/// Apart from All, every member is one bit of a ulong, from Function at bit 0 to
	/// ServiceMasterKey at bit 53, plus Unknown at bit 61 and StaticData at bit 62. All is 0 and
	/// matches nothing in an AND test. Without a Flags attribute, ToString of a combined value
	/// prints a number.
	/// </summary>
	public enum SqlObjClass : ulong
	{
		All = 0x000000000000,
		Unknown = 0x2000000000000000L,
		Function = 0x000000000001,
		View = 0x000000000004L,
		Table = 0x000000000008L,
		Procedure = 0x000000000010L,
		Role = 0x000000000020L,
		Default = 0x000000000040L,
		Rule = 0x000000000080L,
		Trigger = 0x000000000100L,
		AppRole = 0x000000000200L,
		DataType = 0x000000001000L,
		User = 0x000000002000L,
		Schema = 0x000000004000L,
		XmlSchemaCollection = 0x000000008000L,
		FulltextCatalog = 0x000000010000L,
		Synonym = 0x000000020000L,
		Credential = 0x000000040000L,
		DDLTrigger = 0x000000080000L,
		PartitionFunction = 0x000000100000L,
		PartitionScheme = 0x000000200000L,
		Service = 0x000000400000L,
		Route = 0x000000800000L,
		Queue = 0x000001000000L,
		MessageType = 0x000002000000L,
		Contract = 0x000004000000L,
		Assembly = 0x000008000000L,
		FileGroup = 0x000010000000L,
		Certificate = 0x000020000000L,
		EventNotification = 0x000040000000L,
		RemoteServiceBinding = 0x000080000000L,
		SymmetricKey = 0x000100000000L,
		AsymmetricKey = 0x000200000000L,
		FulltextStopList = 0x000400000000L,
		Alert = 0x000800000000L,
		BackupDevice = 0x001000000000L,
		Job = 0x002000000000L,
		LinkedServer = 0x004000000000L,
		Login = 0x008000000000L,
		Operator = 0x010000000000L,
		ServerRole = 0x020000000000L,
		JobHistory = 0x040000000000L,
		Sequence = 0x080000000000L,
		SearchPropertyList = 0x100000000000L,
		ExternalDataSource = 0x200000000000L,
		ExternalFileFormat = 0x400000000000L,
		SecurityPolicy = 0x800000000000L,
		ExternalResourcePool = 0x1000000000000L,
		DatabaseScopedCredential = 0x2000000000000L,
		AggregateFunction = 0x4000000000000L,
		AuditSpecification = 0x8000000000000L,
		Jobschedule = 0x10000000000000L,
		ServiceMasterKey = 0x20000000000000L,

		StaticData = 0x4000000000000000L,
	}

	/// <summary>
	/// A separate single-bit set with None as 0, so these subtypes are masked independently of
	/// SqlObjClass bits.
	/// </summary>
	public enum SqlObjClassEx : ulong
	{
		None = 0x000000000000,
		Aggregate = 0x000000000001,
		CLRDDLTrigger = 0x000000000002,
		CLRFunction = 0x000000000004,
		CLRProcedure = 0x000000000008,
		CLRTableValuedFunction = 0x000000000010,
		CLRTrigger = 0x000000000020,
		InlineFunction = 0x000000000040,
		ScalarFunction = 0x000000000080,
		TableValuedFunction = 0x000000000100,
		TableTypeObject = 0x000000000200
	}

	public enum SqlObjectType
	{
		SystemObject,
		UserObject,
		Undefined
	}

	public enum SqlPermissionState
	{
		GRANTWGRANT							= 0x0CC,
		GRANT								= 0x0CD,
		DENY								= 0x0CE,
	}

	public enum SqlPermissionType
	{
		REFERENCES							= 26,
		CREATE_FUNCTION						= 178,
		SELECT								= 193,
		INSERT								= 195,
		DELETE								= 196,
		UPDATE								= 197,
		CREATE_TABLE						= 198,
		CREATE_DATABASE						= 203,
		CREATE_VIEW							= 207,
		CREATE_PROCEDURE					= 222,
		EXECUTE								= 224,
		BACKUP_DATABASE						= 228,
		CREATE_DEFAULT						= 233,
		BACKUP_LOG							= 235,
		CREATE_RULE							= 236,
	}
	
	/// <summary>
	/// Single-bit values with 0x1 and 0x8 unused; None is 0, so it tests false against every class
	/// in an AND.
	/// </summary>
	public enum SqlSubObjectClass
	{
		None = 0x0000,
		Body = 0x0002,
		Column = 0x0004,
		ForeignKey = 0x0010,
		Index = 0x0020,
		Parameter = 0x0040,
		Statistics = 0x0080,
		XmlIndex = 0x0100,
		Constraint = 0x0200,
		XMLNamespace = 0x0400,
	}
	
	public delegate string UnqualifyObjectNames(ISqlObject obj);
}

using System;

namespace SelsaRen.Common.Dependency
{
	/// <summary>
	/// Enum type defining different type of server objects which can be included and excluded from dependency analyses
	/// </summary>
	[Flags]
	public enum ItemClass : long
	{
		/// <summary>
		/// No one object class
		/// </summary>
		None				= 0L,
		
		/// <summary>
		/// Table (can not be system)
		/// </summary>
		Table				= 0x1L,
		
		/// <summary>
		/// View (can not be system)
		/// </summary>
		View				= 0x2L,
		
		/// <summary>
		/// Stored Procedure (can not be system)
		/// </summary>
		StoredProc			= 0x4L,
		
		/// <summary>
		/// User defined funtion
		/// </summary>
		UserFunc			= 0x8L,
		
		/// <summary>
		/// Trigger
		/// </summary>
		Trigger				= 0x10L,
		
		/// <summary>
		/// Rule
		/// </summary>
		Rule				= 0x20L,
		
		/// <summary>
		/// Default
		/// </summary>
		Default				= 0x40L,
		
		/// <summary>
		/// Index (can not be system)
		/// </summary>
		Index				= 0x80L,
		
		/// <summary>
		/// Statistics (can not be system)
		/// </summary>
		Statistics			= 0x200L,

		/// <summary>
		/// DDL Trigger
		/// </summary>
		DDLTrigger			= 0x400L,

		/// <summary>
		/// UDT
		/// </summary>
		UserType			= 0x800L,

		/// <summary>
		/// Queue declaration
		/// </summary>
		Queue				= 0x1000L,

		/// <summary>
		/// Assembly declaration
		/// </summary>
		Assembly			= 0x2000L,

		/// <summary>
		/// Aggregate declaration
		/// </summary>
		Aggregate			= 0x4000L,

		/// <summary>
		/// ClassMember has no mapping in ItemClass2SqlObjClass, so it adds no SqlObjClass.
		/// </summary>
		ClassMember			= 0x8000L,

		/// <summary>
		/// Custom defined type.
		/// </summary>
		CustomType			= 0x10000L,

		/// <summary>
		/// Bit 0x80000L is not used, and neither is 0x100L, since Index is followed by Statistics
		/// at 0x200L.
		/// </summary>
		ApplicationRole		= 0x20000L,

		/// <summary>
		/// Certificate
		/// </summary>
		Certificate			= 0x40000L,

		/// <summary>
		/// Schema
		/// </summary>
		Schema				= 0x100000L,

		/// <summary>
		/// Service Broker dialog Contract
		/// </summary>
		Contract			= 0x200000L,

		/// <summary>
		/// Service Broker Message Type
		/// </summary>
		MessageTypeObject	= 0x400000L,

		/// <summary>
		/// XSD Schema collection
		/// </summary>
		XmlSchemaCollection	= 0x800000L,

		/// <summary>
		/// RemServiceBinding maps both ways with SqlObjClass.RemServiceBinding.
		/// </summary>
		RemServiceBinding	= 0x1000000L,

		/// <summary>
		/// Service broker Route
		/// </summary>
		Route				= 0x2000000L,

		Service				= 0x4000000L,

		/// <summary>
		/// Synonym
		/// </summary>
		Synonym				= 0x8000000L,

		PartitionFunction	= 0x10000000L,

		PartitionScheme		= 0x20000000L,

		/// <summary>
		///	Service Broker event notification 
		/// </summary>
		EventNotification	= 0x40000000L,

		/// <summary>
		/// Full text catalog
		/// </summary>
		FulltextCatalog		= 0x80000000L,

		/// <summary>
		/// Role
		/// </summary>
		Role				= 0x100000000L,

		/// <summary>
		/// CreateFTIndexStmt has no SqlObjClass counterpart in the conversions.
		/// </summary>
		CreateFTIndexStmt	= 0x200000000L,

		/// <summary>
		/// User
		/// </summary>
		User				= 0x400000000L,

		/// <summary>
		/// Asymmetric Key
		/// </summary>
		AsymmetricKey		= 0x800000000L,

		Credential			= 0x1000000000L,

		SymmetricKey		= 0x2000000000L,

		FulltextStopList	= 0x4000000000L,
		
		/// <summary>
		/// SearchPropertyList is not schema-scoped in AllowSchemaForOne.
		/// </summary>
		SearchPropertyList	= 0x8000000000L,

		/// <summary>
		/// Sequence
		/// </summary>
		Sequence			= 0x10000000000L,	

		/// <summary>
		/// External data source
		/// </summary>
		ExternalDataSource	= 0x20000000000L,

		/// <summary>
		/// External file format
		/// </summary>
		ExternalFileFormat = 0x40000000000L,

		/// <summary>
		/// Server-level system object
		/// </summary>
		System = 0x80000000000L,
		// The object classes of the newer dependency engine that the dependency explorer (181) names; values above the flags of this version.
		AggregateFunction = 0x100000000000L,
		AlterFt = 0x200000000000L,
		Application = 0x300000000000L,
		AssemblyClass = 0x400000000000L,
		AssemblyCls = 0x500000000000L,
		AssemblyFile = 0x600000000000L,
		AssemblySqlFunction = 0x700000000000L,
		AssyKey = 0x800000000000L,
		Binding = 0x900000000000L,
		Catalog = 0xA00000000000L,
		Certif = 0xB00000000000L,
		CheckConstraint = 0xC00000000000L,
		CheckConstraintColumn = 0xD00000000000L,
		ClMember = 0xE00000000000L,
		ClrAssembly = 0xF00000000000L,
		ClrColumnProperty = 0x1000000000000L,
		ClrUdtPropery = 0x1100000000000L,
		Column = 0x1200000000000L,
		ColumnSet = 0x1300000000000L,
		ColumnStatus = 0x1400000000000L,
		Constraint = 0x1500000000000L,
		CreateFtIndex = 0x1600000000000L,
		CreateFtStopList = 0x1700000000000L,
		DMTree = 0x1800000000000L,
		DataSourceView = 0x1900000000000L,
		DataSpace = 0x1A00000000000L,
		DataType = 0x1B00000000000L,
		Database = 0x1C00000000000L,
		DatabaseDdlTrigger = 0x1D00000000000L,
		DdlTr = 0x1E00000000000L,
		DdlTrigger = 0x1F00000000000L,
		DefaultConstraint = 0x2000000000000L,
		DefaultConstraintColumn = 0x2100000000000L,
		Distribution = 0x2200000000000L,
		Event = 0x2300000000000L,
		ExtendedProperty = 0x2400000000000L,
		ExtendedStoredProcedure = 0x2500000000000L,
		ExternalTable = 0x2600000000000L,
		File = 0x2700000000000L,
		FileGroup = 0x2800000000000L,
		FileGrp = 0x2900000000000L,
		FileName = 0x2A00000000000L,
		FileTable = 0x2B00000000000L,
		ForeignKeyConstraint = 0x2C00000000000L,
		FtSignature = 0x2D00000000000L,
		FullTextCatalog = 0x2E00000000000L,
		FullTextIndex = 0x2F00000000000L,
		Function = 0x3000000000000L,
		InlineTableValueFunction = 0x3100000000000L,
		Job = 0x3200000000000L,
		JobSchedule = 0x3300000000000L,
		Key = 0x3400000000000L,
		LinkedServer = 0x3500000000000L,
		Log = 0x3600000000000L,
		LogInLogin = 0x3700000000000L,
		LogicalFileName = 0x3800000000000L,
		Login = 0x3900000000000L,
		Message = 0x3A00000000000L,
		MessageType = 0x3B00000000000L,
		PartitionFunc = 0x3C00000000000L,
		Permission = 0x3D00000000000L,
		PhysicalColumn = 0x3E00000000000L,
		PrimaryKeyColumn = 0x3F00000000000L,
		PrimaryKeyConstraint = 0x4000000000000L,
		Procedure = 0x4100000000000L,
		QueueType = 0x4200000000000L,
		RenameEntityPattern = 0x4300000000000L,
		Reserved = 0x4400000000000L,
		ScalarFunction = 0x4500000000000L,
		SchemaBinding = 0x4600000000000L,
		SecurityPolicy = 0x4700000000000L,
		SecurityPredicate = 0x4800000000000L,
		Server = 0x4900000000000L,
		ServiceQueue = 0x4A00000000000L,
		SpatialIndex = 0x4B00000000000L,
		Stats = 0x4C00000000000L,
		StoredProcedure = 0x4D00000000000L,
		SymmKey = 0x4E00000000000L,
		SynonymQueue = 0x4F00000000000L,
		SynonymService = 0x5000000000000L,
		SystemTable = 0x5100000000000L,
		TableValueFunction = 0x5200000000000L,
		TableValuedFunction = 0x5300000000000L,
		TableView = 0x5400000000000L,
		Transform = 0x5500000000000L,
		Type = 0x5600000000000L,
		UddtPropery = 0x5700000000000L,
		UniqueConstraint = 0x5800000000000L,
		UniqueKeyConstraint = 0x5900000000000L,
		Unknown = 0x5A00000000000L,
		UserDefinedAggregate = 0x5B00000000000L,
		WindowsWellKnownLogIn = 0x5C00000000000L,
		XMLIndex = 0x5D00000000000L,
		XMLSchema = 0x5E00000000000L,
		Xml = 0x5F00000000000L,
		XmlColumnProperty = 0x6000000000000L,
		tcRefTable = 0x6100000000000L,
		tcViewTable = 0x6200000000000L,
	}
}

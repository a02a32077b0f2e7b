using System;

namespace SelsaRen.Common.Dependency {
	/// <summary>
	/// A set of possible dependency relationship types.
	/// </summary>
	[Flags]
	public enum DependencyType : ulong {

		/// <summary>
		/// None type
		/// </summary>
		None				= 0x0000000000,

		/// <summary>
		///	Limit cross calculation distance or create pseudo object.
		///	if T1 createStatement T2 then T2 can't be dependent on T1.
		/// A create statement, which mean that the object create new sql server. 
		/// </summary>
		createStatement		= 0x0000000001,

		/// <summary>
		///	Procedure execution dependency. 
		/// </summary>
		execute				= 0x0000000002,

		/// <summary>
		/// Original: "tableInsertUpdate"
		/// Insert data into table from result of SQL selection 
		/// (insert query). The selection query elements are marked 
		/// as tableSelect. The selection query also contain general narrowDecl elements
		/// </summary>
		insert				= 0x0000000004,

		/// <summary>
		///	Abnormal termination/statement error in the called proc possible.
		/// </summary>
		delete				= 0x0000000008,

		/// <summary>
		///	Selection query element. Processing of this element 
		/// might use narrowing content
		/// </summary>
		select				= 0x0000000010,

		/// <summary>
		///		Used for objects that might be comletelly not linked
		///		ChangeExecution
		/// </summary>
		update				= 0x0000000020,

		/// <summary>
		/// Dependency of referential integrity constraint
		/// </summary>
		dri					= 0x0000000040,

		///<summary>
		///Dependency due to reference to table element defined in trigger
		///</summary>
		trigger				= 0x0000000080,

		/// <summary>
		/// UDT effect
		/// </summary>
		userDatatype		= 0x0000000100,

		/// <summary>
		/// Original: "rule"
		/// </summary>
		boundRule			= 0x0000000200,

		/// <summary>
		/// Original: "udt"
		/// </summary>
		administer			= 0x0000000400,

		/// <summary>
		/// Original: "xmlSchemaCollectionRef"
		/// </summary>
		xmlModel			= 0x0000000800,	

		/// <summary>
		/// Added for Sql Server 2005.
		/// Service Broker queue object. 
		/// This option may be applied to the next object types:
		/// - stored procedures, functions, extended stored procedures, triggers, users - TifEffectExecStatic
		/// - tables, views (with or without DML triggers) - TifEffectExecOptionalStatic? 
		/// - defaults, rules - TifEffectAbnoralTermination 
		/// - primary, foreign or unique constraints - TifEffectQueueDRI? 
		/// - check constraint or column default value - TifEffectChangeExecutionStatic?
		/// </summary>
		queueObject			= 0x0000001000,

		/// <summary>
		/// Added for Sql Server 2005.
		/// Assembly object. 
		/// This option may be applied to:
		/// - any dependent object - TifEffectExecutionContext
		/// - any owner object - TifEffectExecutionOave
		/// </summary>
		assemblyObject		= 0x0000002000,

		/// <summary>
		/// SQLServer 2008 option
		/// </summary>
		aggregateObject		= 0x0000004000,

		/// <summary>
		/// Added for Sql Server 2005.
		/// Object related to XML type.
		/// This option may be applied to:
		/// - CLR functions and CLR stored procedures - TifEffectExecutionCLRType
		/// - CLR UDTs - TifEffectUserDataType
		/// </summary>
		typeObject			= 0x0000008000,

		/// <summary>
		/// Added for Sql Server 2005.
		/// Applocation role object. 
		/// This option may be applied to:
		/// - tables, views - TifEffectExecOptionalStatic?
		/// - stored procedures, functions, DML triggers - TifEffectExecStatic
		/// - users - TifEffectSecurityApproval from role_name
		/// </summary>
		applicationRoleObject = 0x0000010000,

		/// <summary>
		/// Added for Sql Server 2005.
		/// Certificate object. 
		/// This option may be applied to:
		/// - tables, views, stored procedures, functions, triggers - TifEffectExecutionSecurity
		/// Dependent users receive permission to execute on the target object(s)
		/// </summary>
		certificateObject	= 0x0000020000,

		/// <summary>
		/// Added for Sql Server 2005.
		/// Security object. 
		/// This option may be applied to:
		/// - modify permissions: DENY, GRANT, REVOKE - TifEffectExecutionSecurity
		/// - DROP USER - TifEffectExecutionOave
		/// </summary>
		securityObject		= 0x0000040000,

		/// <summary>
		/// Added for Sql Server 2005.
		/// Schema object. 
		/// This option may be applied to:
		/// - owner objects: users - TifEffectExecutionOave
		/// - dependent objects: 
		///   - tables, views, stored procedures, functions, triggers 
		///	  - contracts, message types, queues, services 
		///		TifEffectExecOptionalSchema; TifEffectQueueSchema
		/// </summary>
		schemaObject		= 0x0000080000,

		/// <summary>
		/// Added for Sql Server 2005.
		/// Dialog contract for Service Broker. 
		/// This option may be applied to:
		/// - message types - TifEffectExecutionServices
		/// - services in the CONTRACT clause of the (CREATE | ALTER) SERVICE statement - TifEffectSecurityApproval
		/// - users - TifEffectExecutionOave?
		/// </summary>
		contractObject		= 0x0000100000,

		/// <summary>
		/// Added for Sql Server 2005.
		/// Message type Service Broker object. 
		/// This option may be applied to:
		/// - contracts (Sources, Targets) - TifEffectExecutionServices
		/// - queues (a queue receives the message type - TifEffectEidsUsage
		/// - users (an owner of the message type) - TifEffectExecutionOave
		/// </summary>
		messageTypeObject	= 0x0000200000,

		/// <summary>
		/// Added for Sql Server 2005.
		/// Remote Service Binding object. 
		/// This option may be applied to:
		/// - services (referenced by the binding) - TifEffectExecutionServices
		/// - users/roles - TifEffectSecurityApproval
		/// </summary>
		remServiceBindObject = 0x0000400000,

		/// <summary>
		/// Added for Sql Server 2005.
		/// Service Broker routing. 
		/// This option may be applied to:
		/// - services (a way of delivering messages to the service) - TifEffectExecutionAddress
		/// - users (an owner of the route) - TifEffectExecutionOave
		/// </summary>
		routeObject			= 0x0000800000,

		/// <summary>
		/// Added for Sql Server 2005.
		/// Service object. 
		/// This option may be applied to:
		/// - queues - TifEffectEidsUsage
		/// - contracts in the QUEUE clause of the (CREATE | ALTER) SERVICE statement - TifEffectExecutionServices
		/// - users (an owner of the service) - TifEffectExecutionOave
		/// </summary>
		serviceObject		= 0x0001000000,

		/// <summary>
		/// Added for Sql Server 2005.
		/// Synonym object. 
		/// This option may be applied to:
		/// - all objects - TifEffectSynonym
		/// </summary>
		synonymObject		= 0x0002000000,

		/// <summary>
		/// Added for Sql Server 2005.
		/// Logical partitioning of data. 
		/// This option may be applied to:
		/// - tables, views, objects contain sql text - TifEffectPartitioningWithFunction
		/// </summary>
		partitionFunction	= 0x0004000000,

		/// <summary>
		/// Added for Sql Server 2005.
		/// Logical partitioning of data. 
		/// This option may be applied to:
		/// - tables, views, objects contain sql text - TifEffectPartitioningWithScheme
		/// </summary>
		partitionSchemeObject = 0x0008000000,

		/// <summary>
		/// Added for Sql Server 2005.
		/// Event occurence for Service Broker. 
		/// This option may be applied to:
		/// - any dependent on server environment properties - TifEffectEventOccurrence
		/// </summary>
		eventNotificationObject	= 0x0010000000,

		/// <summary>
		/// Added for Sql Server 2005.
		/// XML related object. 
		/// This option may be applied to:
		/// - tables, columns, stored procedures, functions - TifEffectXmlCollection
		/// </summary>
		xmlSchemaCollectionObject = 0x0020000000,

		/// <summary>
		/// No branch in DependencyType2ItemClass handles ddlTrigger, so it maps to no item class.
		/// </summary>
		ddlTrigger			= 0x0040000000,

		/// <summary>
		/// Bit 31 is written without a ulong suffix. Its value still fits and sits between
		/// ddlTrigger and fulltext.
		/// </summary>
		runtimeEvaluatedTarget = 0x80000000,

		/// <summary>
		/// The flags from here on are above 32 bits, which is why the enum is backed by ulong.
		/// </summary>
		fulltext			= 0x100000000,

		/// <summary>
		/// Dependency due to reference to member of a user-defined type.
		/// </summary>
		objTypeMember		= 0x200000000,

		/// <summary>
		/// Added for Sql Server 2005: Type of dependency was changed from TifEffectAbnormalTermination 
		/// to TifEffectBinding. 
		/// This option may be applied as dependedncy for default and rule. 
		/// </summary>
		boundDefault		= 0X400000000,

		/// <summary>
		/// drop adds no item class in DependencyType2ItemClass.
		/// </summary>
		drop				= 0x800000000,

		/// <summary>
		/// dbcc maps to Table and View in DependencyType2ItemClass.
		/// </summary>
		dbcc				= 0x1000000000,
		
		/// <summary>
		/// Dependency of any object to any column. Column is defined in some table or view. 
		/// In such cases it can be Select or Insert dependency, but not only.  
		/// </summary>
		columnDependency = 0x2000000000,

		/// <summary>
		/// Dependency of any object to fulltext index on a column.
		/// </summary>
		fulltextIndexUsage = 0x4000000000,

		/// <summary>
		/// Correspond to dependency from virtual object in Azure DW
		/// </summary>
		externalDataSource = 0x8000000000,
		/// <summary>
		/// This is the highest flag, bit 40. A new flag must use a free bit and needs a branch in
		/// DependencyType2ItemClass if it should map to an item class.
		/// </summary>
		externalFileFormat = 0x10000000000,
		// The dependency kinds of the newer dependency engine that the dependency explorer (181) names; values above the flags of this version.
		ColumnCheckConstraint = 0x20000000000,
		ColumnDefaultValue = 0x40000000000,
		DataTuning = 0x60000000000,
		Foreign = 0x80000000000,
		ForeignKey = 0xA0000000000,
		ForeignKeyCardinality = 0xC0000000000,
		Master = 0xE0000000000,
		Ownership = 0x100000000000,
		ReferenceByNewer = 0x120000000000,
		ReferenceByOlder = 0x140000000000,
		Schema = 0x160000000000,
		SchemaBinding = 0x180000000000,
		TableType = 0x1A0000000000,
		Udf = 0x1C0000000000,
		SchemaDdl = 0x1E0000000000,
		Plan = 0x200000000000,
	}
}

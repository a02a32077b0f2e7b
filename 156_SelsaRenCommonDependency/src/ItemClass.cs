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
	}
}

/*
 * Numbers kinds of SQL Server objects with int codes that run without gaps from 1 (Database) to 38
 * (Unknown). No member equals 0, so a default-initialized ServerObjectType value matches none of
 * the named kinds.
 */
namespace SelsaRen.Common.Extensibility.Enums
{
	/// <summary>
	/// Types of server objects
	/// </summary>
	public enum ServerObjectType : int
	{
		Database = 1,
		Table = 2,
		View = 3,
		StoredProcedure = 4,
		UserDefinedFunction = 5,
		UserDefinedAggregate = 6,
		Column = 7,
		Index = 8,
		Param = 9,
		Object = 10,
		Schema = 11,
		ViewColumn = 12,
		Trigger = 13,
		Assembly = 14,
		DDLTrigger = 15,
		User = 16,
		UserType = 17,
		AsymmetricKey = 18,
		Certificate = 19,
		Contract = 20,
		Default = 21,
		FullTextCatalog = 22,
		FullTextStoplist = 23,
		PartitionFunction = 24,
		PartitionSchema = 25,
		Queue = 26,
		RemoteServiceBinding = 27,
		Role = 28,
		Route = 29,
		Rule = 30,
		SearchPropertyList = 31,
		Sequence = 32,
		Service = 33,
		SymmetricKey = 34,
		Synonym = 35,
		MessageType = 36,
		CheckConstraint = 37,
		Unknown = 38
	}
}

using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace SelsaRen.Comply.Shared.Alerts
{
	/// <summary>
	/// Description holds the phrase shown for each operator. Values after Equals follow declaration
	/// order.
	/// </summary>
	[Serializable]
	[DataContract]
	public enum MatchingOperation
	{
		[EnumMember]
		[Description("is")]
		Equals = 0,

		[EnumMember]
		[Description("is not")]
		NotEquals,

		[EnumMember]
		[Description("contains")]
		Contains,

		[EnumMember]
		[Description("does not contain")]
		NotContains,

		[EnumMember]
		[Description("greater than")]
		GreaterThan,

		[EnumMember]
		[Description("less than")]
		LessThan,

		[EnumMember]
		[Description("is not one of")]
		Exclude,

		[EnumMember]
		[Description("starts with")]
		StartsWith,

		[EnumMember]
		[Description("ends with")]
		EndsWith
	}

	/// <summary>
	/// Members combine, e.g. ThroughGui | ByEmail is 3. Not is 0, so HasFlag(Not) is true for every
	/// value; test for no channels with == Not.
	/// </summary>
	[DataContract]
	[Flags]
	public enum InformMe
	{
		[EnumMember]
		Not = 0,
		[EnumMember]
		ThroughGui = 1,
		[EnumMember]
		ByEmail = 2,
		[EnumMember]
		WithBalloon = 4,
		[EnumMember]
		ThroughEventLog = 8
	}

	/// <summary>
	/// CrdAndAuditing equals CrdOnly | AuditingOnly numerically, although the type is not marked
	/// [Flags].
	/// </summary>
	[DataContract]
	public enum MonitorServers
	{
		[EnumMember]
		None = 0,
		[EnumMember]
		CrdOnly = 1,
		[EnumMember]
		AuditingOnly = 2,
		[EnumMember]
		CrdAndAuditing = 3
	}

	[Serializable]
	[DataContract]
	public enum LogicalOperator
	{
		[EnumMember]
		And = 0,
		[EnumMember]
		Or = 1,
		[EnumMember]
		Before = 2
	}

	/// <summary>
	/// Numbered from 0 in declaration order, independently of SqlObjectType.
	/// </summary>
	[DataContract]
	public enum ObjectType
	{
		[EnumMember]
		Table = 0,
		[EnumMember]
		View,
		[EnumMember]
		StoredProcedure,
		[EnumMember]
		Function,
		[EnumMember]
		Index,
		[EnumMember]
		Trigger,
		[EnumMember]
		Database,
		[EnumMember]
		ApplicationRole,
		[EnumMember]
		Assembly,
		[EnumMember]
		AsymmetricKey,
		[EnumMember]
		Certificate,
		[EnumMember]
		Contract,
		[EnumMember]
		Default,
		[EnumMember]
		Credential,
		[EnumMember]
		EndPoint,
		[EnumMember]
		EventNotification,
		[EnumMember]
		FulltextCatalog,
		[EnumMember]
		FulltextIndex,
		[EnumMember]
		Login,
		[EnumMember]
		MasterKey,
		[EnumMember]
		MessageType,
		[EnumMember]
		PartitionFunction,
		[EnumMember]
		PartitionScheme,
		[EnumMember]
		Queue,
		[EnumMember]
		RemoteServiceBinding,
		[EnumMember]
		Role,
		[EnumMember]
		Route,
		[EnumMember]
		Rule,
		[EnumMember]
		Schema,
		[EnumMember]
		Service,
		[EnumMember]
		Statistics,
		[EnumMember]
		SymmetricKey,
		[EnumMember]
		Synonym,
		[EnumMember]
		Type,
		[EnumMember]
		User,
		[EnumMember]
		XmlSchemaCollection,
	}

	/// <summary>
	/// Declared from lowest to highest, so numeric comparison orders by severity.
	/// </summary>
	[DataContract]
	public enum Severity
	{
		[EnumMember]
		Low,
		[EnumMember]
		Medium,
		[EnumMember]
		High
	}
}

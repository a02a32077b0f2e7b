namespace SelsaRen.Common.ScriptMetadata.Internal.Objects.Interfaces
{
	/// <summary>
	/// Common interface for trigger objects
	/// </summary>
	internal interface ITrigger : IParentedNameObject
	{
		/// <summary>
		/// Trigger id
		/// </summary>
		int Id { get; set; }

		/// <summary>
		/// Indicates whether the trigger is fired for INSERT operation
		/// </summary>
		bool IsInsertTrigger { get; set; }

		/// <summary>
		/// Indicates whether the trigger is fired for UPDATE operation
		/// </summary>
		bool IsUpdateTrigger { get; set; }

		/// <summary>
		/// Indicates whether the trigger is fired for DELETE operation
		/// </summary>
		bool IsDeleteTrigger { get; set; }

		/// <summary>
		/// Indicates whether the trigger is disabled
		/// </summary>
		bool IsDisabled { get; set; }

		/// <summary>
		/// Indicates whether the trigger is of INSTEAD_OF type
		/// </summary>
		bool IsInsteadOfTrigger { get; set; }

		/// <summary>
		/// Parent id
		/// </summary>
		int ParentId { get; set; }

		/// <summary>
		/// Gets/sets parent's fully qualified name
		/// </summary>
		string ParentQualifiedName { get; set; }

		/// <summary>
		/// Gets/sets whether the current trigger object is the first trigger to be fired after DELETE operation
		/// </summary>
		bool IsFirstDelete { get; set; }

		/// <summary>
		/// Gets/sets whether the current trigger object is the last trigger to be fired after DELETE operation
		/// </summary>
		bool IsLastDelete { get; set; }

		/// <summary>
		/// Gets/sets whether the current trigger object is the first trigger to be fired after INSERT operation
		/// </summary>
		bool IsFirstInsert { get; set; }

		/// <summary>
		/// Gets/sets whether the current trigger object is the last trigger to be fired after INSERT operation
		/// </summary>
		bool IsLastInsert { get; set; }

		/// <summary>
		/// Gets/sets whether the current trigger object is the first trigger to be fired after UPDATE operation
		/// </summary>
		bool IsFirstUpdate { get; set; }

		/// <summary>
		/// Gets/sets whether the current trigger object is the last trigger to be fired after UPDATE operation
		/// </summary>
		bool IsLastUpdate { get; set; }

		/// <summary>
		/// Gets/sets NOT_FOR_REPLICATION option
		/// </summary>
		bool IsNotForReplication { get; set; }
	}
}

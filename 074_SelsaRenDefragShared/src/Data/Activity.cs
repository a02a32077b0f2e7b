namespace SelsaRen.Defrag.Shared.Data
{
    /// <summary>
	/// Activity parent entity indication
	/// </summary>
	public enum ActivityParent
	{
		/// <summary>
		/// These members have no explicit values; their order fixes the stored numbers, so append
		/// new members at the end.
		/// </summary>
		Table,
		Database,
		Server,
		All,
	}

	/// <summary>
	/// Activity initiator entity indication
	/// </summary>
	public enum ActivityInitiator
	{
		Manual,

		/// <summary>
		/// Indicates that the operation has started by running some of the policies.
		/// </summary>
		Policy
	}

	/// <summary>
	/// Activity action entity indication
	/// </summary>
	public enum ActivityAction
	{
		/// <summary>
		/// Policy sits between the index actions and the fill-factor actions, so do not reorder
		/// these, as stored numbers depend on position.
		/// </summary>
		IndexAnalyze,
		IndexReorganize,
		IndexRebuild,
		IndexRebuildOnline,
		IndexDeleteDuplicate,
		Policy,
		IndexRebuildWithFillFactor,
		IndexRebuildOnlineWithFillFactor
	}

	/// <summary>
	/// Activity result entity indication
	/// </summary>
	public enum ActivityResult
	{
		/// <summary>
		/// Numeric values follow declaration order and are persisted, so new results must be
		/// appended.
		/// </summary>
		Success,
		Failure,
		Cancel,
		Pending,
		Working,
		Warning,
		Expired,
		Paused
	}
}

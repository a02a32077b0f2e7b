namespace SelsaRen.Defrag.Shared.Data
{
	/// <summary>
	/// Enum for designing policy status
	/// </summary>
	public enum PolicyStatus
	{
		/// <summary>
		/// WaitingForResources sits between Idle and Running in the declared order.
		/// </summary>
		Idle,
		WaitingForResources,
		Running,
		NotActive = Idle,
		Finished = Idle,
		Delayed = WaitingForResources,
		IsRunning = Running
	}
}

namespace SelsaRen.Comply.Reports
{
	/// <summary>
	/// represents package status of file in the archived file list
	/// </summary>
	public enum ExportingStatus
	{
		/// <summary>
		/// exporting is in progress
		/// </summary>
		Pending,
		/// <summary>
		/// exporting has finished
		/// </summary>
		Done,
	}
}

namespace SelsaRen.Defrag.UI.Helpers
{
	/// <summary>
	/// Declare export formats for activities
	/// </summary>
	public enum ActivitiesExportFormat
	{
		/// <summary>
		/// Values are implicit from zero; reordering changes any stored numbers.
		/// </summary>
		CSV,
		XML,
		HTML,
		PDF,
		IMG
	}
}

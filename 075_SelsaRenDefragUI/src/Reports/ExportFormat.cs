namespace SelsaRen.Defrag.UI.Reports
{
    /// <summary>
    /// Type of export format
    /// </summary>
    enum ExportFormat
    {
		/// <summary>
		/// Separate from ActivitiesExportFormat; the same names have different numbers here.
		/// </summary>
		Pdf,
		Image,
		Html,
		CSV,
		XML
    }
}

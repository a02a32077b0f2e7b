namespace SelsaRen.Trigger.TriggerReports.Properties
{
	/// <summary>
	/// The report resources the built files use; the images are missing, so the info tip image is a blank placeholder of its shown size.
	/// </summary>
	internal static class Resources
	{
		/// <summary>Report header: {0} report type, {1} server, {2} database, {3} date.</summary>
		internal static string ReportHeaderTrigger { get { return "SelsaRen Trigger {0} report: {1}.{2}, {3}"; } }
		internal static string ReportHeaderTriggerViewer { get { return "SelsaRen Trigger Viewer {0} report: {1}.{2}, {3}"; } }
		internal static string HeaderNoDataToDisplay { get { return "There is no data to display."; } }
		internal static string ReportForm_StandardReport { get { return "Standard report"; } }
		internal static string ReportForm_AggregateReport { get { return "Aggregate report"; } }
		internal static string ReportForm_DdlReport { get { return "DDL report"; } }

		private static System.Drawing.Bitmap s_toolTip;

		internal static System.Drawing.Bitmap ToolTip
		{
			get
			{
				return s_toolTip ?? (s_toolTip = new System.Drawing.Bitmap(16, 16));
			}
		}
	}
}

namespace SelsaRen.Trigger.TriggerReports.Properties
{
	/// <summary>
	/// The report resources the built files use; the images are missing, so the info tip image is a blank placeholder of its shown size.
	/// </summary>
	internal static class Resources
	{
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

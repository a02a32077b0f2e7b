
namespace SelsaRen.Comply.Shared.Alerts
{
	/// <summary>
	/// Interface for all alert types (monitors) that use RF
	/// </summary>
	public interface IToggleableMonitor
	{
		/// <summary>
		/// Indicator whether alert report should be sent once when the monitor is toggled (up &lt;-&gt; down) and when is the it's back
		/// regardless the actual recurrency replay
		/// </summary>
		bool IsTooggled
		{
			get;
			set;
		}

		/// <summary>
		/// Options used for reporting when the monitor toggles
		/// </summary>
		AlertReportOptions ToggledReportOptions
		{
			get;
			set;
		}

		/// <summary>
		/// Method that is called just before the report is constructed, in order to set the toggled event statuses properly
		/// </summary>
		void PrepareToggledReportOptions();
	}
}

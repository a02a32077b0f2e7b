namespace SelsaRen.Audit.Shared.Alerts
{
    /// <summary>
    /// Toggleable monitor
    /// </summary>
    public interface IToggleableMonitor
    {
        /// <summary>
        /// Is toogled
        /// </summary>
        bool IsTooggled { get; set; }
        /// <summary>
        /// Toggled report options
        /// </summary>
        AlertReportOptions ToggledReportOptions { get; set; }

        /// <summary>
        /// Prepare toggled report option
        /// </summary>
        void PrepareToggledReportOptions();
    }
}

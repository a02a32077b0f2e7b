/*
 * A monitor that can be toggled and that holds report options for its toggled state.
 */
using SelsaRen.Comply.Shared.Settings;

namespace SelsaRen.Comply.Shared.Alerts
{
    public interface IToggleableMonitor
    {
        bool IsTooggled { get; set; }
        AlertReportOptions ToggledReportOptions { get; set; }

        void PrepareToggledReportOptions();
    }
}

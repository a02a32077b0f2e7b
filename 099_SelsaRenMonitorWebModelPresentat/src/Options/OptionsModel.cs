/*
 * Holds one user's display options: theme, which alert levels and server states are listed,
 * whether the list is sorted by severity, and the idle timeout. MonitorUserViewModel carries the
 * same preference fields under the same names.
 */
using System;
using SelsaRen.Monitor.Shared.Classes;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.Options
{
    /// <summary>
    /// Options model
    /// </summary>
    public class OptionsModel
    {
        #region Properties

        public Guid UserId { get; set; }
        public Theme Theme { get; set; }
        public bool MediumAlertsShown { get; set; }
        public bool LowAlertsShown { get; set; }
        public bool NoAlertsShown { get; set; }
        public bool DisabledServersShown { get; set; }
        public bool OfflineServersShown { get; set; }
        public bool SortedBySeverity { get; set; }
        public int IdleTimeout { get; set; }

        #endregion
    }
}

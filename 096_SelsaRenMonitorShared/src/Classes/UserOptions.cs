/*
 * Holds one user's display choices: theme, which alert levels and server kinds are shown, sort
 * order and an idle timeout; every flag starts true and the timeout at 15.
 */
using SelsaRen.Monitor.Shared.CRD.Types;

namespace SelsaRen.Monitor.Shared.Classes
{
    [System.Serializable]
    public class UserOptions
    {
        public Theme Theme { get; set; }
        
        public bool MediumAlertsShown { get; set; } = true;
        public bool LowAlertsShown { get; set; } = true;
        public bool NoAlertsShown { get; set; } = true;
        public bool DisabledServersShown { get; set; } = true;
        public bool OfflineServersShown { get; set; } = true;
        public bool SortedBySeverity { get; set; } = true;
        public int IdleTimeout { get; set; } = 15;
    }
}

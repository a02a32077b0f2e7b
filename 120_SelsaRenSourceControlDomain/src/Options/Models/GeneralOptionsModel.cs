namespace SelsaRen.SourceControl.Domain.Options
{
    /// <summary>
    /// The general page of the options.
    /// </summary>
    public class GeneralOptionsModel
    {
        public string WorkingRepositoryCopy { get; set; }

        public bool AdminTabMessageShow { get; set; } = true;

        public int HistoryChangeSetsNumber { get; set; } = 100;

        public int LabelsNumber { get; set; } = 100;

        public int ListenerTickIntervalInSec { get; set; } = 3;

        public bool WarnAboutPendChanges { get; set; }

        public bool DontShowRenewal { get; set; }

        public bool IsTfsUpgraded { get; set; }
    }
}

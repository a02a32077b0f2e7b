/*
 * General application settings with no logic. They hold text values paired by name with bool flags
 * (txtAuthor with chAuthor and so on), startup and update switches, a theme name and a telemetry
 * switch. All members are false, zero or null until set.
 */
using SelsaRen.Manage.Shared.Enums;

namespace SelsaRen.Manage.Shared.ViewModels.SettingsViewModels
{
    public class GeneralSettingsViewModel
    {
        public GeneralSettingsViewModel() { }
        public string txtAuthor { get; set; }
        public string txtLegal { get; set; }
        public string txtLink { get; set; }
        public string txtText { get; set; }
        public bool chAuthor { get; set; }
        public bool chLegal { get; set; }
        public bool chLink { get; set; }
        public bool chText { get; set; }
        public bool runQuickHealth { get; set; }
        public bool addSQLServerFolders { get; set; }
        public string serverFolder { get; set; }
        public bool createQuickSnapshot { get; set; }
        public bool isArchiveOlder { get; set; }
        /// <summary>
        /// Each archive count sits beside its own enum: archiveTimeSize with archiveTime of type
        /// ArchiveTime, and archiveCRDSize with archiveSize of type ArchiveSize.
        /// </summary>
        public int archiveTimeSize { get; set; }
        public ArchiveTime archiveTime { get; set; }
        public bool isArchiveCRD { get; set; }
        public int archiveCRDSize { get; set; }
        public ArchiveSize archiveSize { get; set; }
        public bool CheckForUpdatesAtStartup { get; set; }
        public bool ShowPatches { get; set; }
        public bool DontShowRenewal { get; set; }
        public string Theme { get; set; }
        public bool TelemetryOn { get; set; }
    }
}

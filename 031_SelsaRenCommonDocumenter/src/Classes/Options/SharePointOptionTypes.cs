/*
 * Thirty-one single-bit flags, bits 0 through 30, plus None and Default, selecting which details
 * are documented. Values combine with bitwise OR and are tested with bitwise AND against a single
 * member. Each member carries a command-line alias, unique within this enum, and a CliStrings
 * help-text key. The underlying type is int, so every positive bit is already used.
 */
using System;
using SelsaRen.Common.Cli;
using SelsaRen.Common.Documenter.Properties;

namespace SelsaRen.Common.Documenter.Classes.Options
{
    [Flags]
    public enum SharePointOptionTypes
    {
        /// <summary>
        /// Databases (1) and ContentDatabases (1 &lt;&lt; 9 = 512) are separate bits, so selecting
        /// one does not select the other.
        /// </summary>
        [CliAlias("spdb")]
        [CliDescription("SharePointDatabasesHelp", typeof(CliStrings))]
        Databases = 1 << 0,
        [CliAlias("ssa")]
        [CliDescription("SharePointServiceApplicationsHelp", typeof(CliStrings))]
        ServiceApplications = 1 << 1,
        [CliAlias("scol")]
        [CliDescription("SharePointSiteCollectionsHelp", typeof(CliStrings))]
        SiteCollections = 1 << 2,
        [CliAlias("wapp")]
        [CliDescription("SharePointWebApplicationsHelp", typeof(CliStrings))]
        WebApplications = 1 << 3,
        [CliAlias("appu")]
        [CliDescription("SharePointApplicationUrlsHelp", typeof(CliStrings))]
        ApplicationUrls = 1 << 4,
        [CliAlias("appl")]
        [CliDescription("SharePointApplicationsLicensesHelp", typeof(CliStrings))]
        ApplicationsLicenses = 1 << 5,
        [CliAlias("mapp")]
        [CliDescription("SharePointMonitoredApplicationsHelp", typeof(CliStrings))]
        MonitoredApplications = 1 << 6,
        /// <summary>
        /// BackupHistory (128) and BackupSettings (256) are adjacent but independent bits; a value
        /// of 384 asks for both.
        /// </summary>
        [CliAlias("bh")]
        [CliDescription("SharePointBackupHistoryHelp", typeof(CliStrings))]
        BackupHistory = 1 << 7,
        [CliAlias("bs")]
        [CliDescription("SharePointBackupSettingsHelp", typeof(CliStrings))]
        BackupSettings = 1 << 8,
        [CliAlias("cdbs")]
        [CliDescription("SharePointContentDatabasesHelp", typeof(CliStrings))]
        ContentDatabases = 1 << 9,
        [CliAlias("sif")]
        [CliDescription("SharePointServersInFarmHelp", typeof(CliStrings))]
        ServersInFarm = 1 << 10,
        /// <summary>
        /// WebApplicationsAndSiteCollections (2048) is its own bit and not the OR of
        /// WebApplications (8) and SiteCollections (4), which would be 12.
        /// </summary>
        [CliAlias("wasc")]
        [CliDescription("SharePointWebApplicationsAndSiteCollectionsHelp", typeof(CliStrings))]
        WebApplicationsAndSiteCollections = 1 << 11,
        [CliAlias("cd")]
        [CliDescription("SharePointContentDeploymentHelp", typeof(CliStrings))]
        ContentDeployment = 1 << 12,
        [CliAlias("esc")]
        [CliDescription("SharePointExternalServiceConnectionsHelp", typeof(CliStrings))]
        ExternalServiceConnections = 1 << 13,
        [CliAlias("ips")]
        [CliDescription("SharePointInfoPathServicesHelp", typeof(CliStrings))]
        InfoPathServices = 1 << 14,
        [CliAlias("dset")]
        [CliDescription("SharePointSharePointDesignerSettingsHelp", typeof(CliStrings))]
        SharePointDesignerSettings = 1 << 15,
        /// <summary>
        /// HealthAnalyzer, Reporting and TimerJobs use bits 16 to 18; 65536 + 131072 + 262144 =
        /// 458752 (0x70000) selects all three.
        /// </summary>
        [CliAlias("ha")]
        [CliDescription("SharePointHealthAnalyzerHelp", typeof(CliStrings))]
        HealthAnalyzer = 1 << 16,
        [CliAlias("rep")]
        [CliDescription("SharePointReportingHelp", typeof(CliStrings))]
        Reporting = 1 << 17,
        [CliAlias("tjob")]
        [CliDescription("SharePointTimerJobsHelp", typeof(CliStrings))]
        TimerJobs = 1 << 18,
        [CliAlias("gsec")]
        [CliDescription("SharePointGeneralSecurityHelp", typeof(CliStrings))]
        GeneralSecurity = 1 << 19,
        [CliAlias("usrs")]
        [CliDescription("SharePointUsersHelp", typeof(CliStrings))]
        Users = 1 << 20,
        [CliAlias("di")]
        [CliDescription("SharePointDisksInfoHelp", typeof(CliStrings))]
        DisksInfo = 1 << 21,
        [CliAlias("loca")]
        [CliDescription("SharePointLocalAdminsHelp", typeof(CliStrings))]
        LocalAdmins = 1 << 22,
        [CliAlias("prin")]
        [CliDescription("SharePointProcessorsInfoHelp", typeof(CliStrings))]
        ProcessorsInfo = 1 << 23,
        [CliAlias("pl")]
        [CliDescription("SharePointProgramsListHelp", typeof(CliStrings))]
        ProgramsList = 1 << 24,
        [CliAlias("srvc")]
        [CliDescription("SharePointServicesHelp", typeof(CliStrings))]
        Services = 1 << 25,
        [CliAlias("esms")]
        [CliDescription("SharePointEmailAndTextMessagesSmsHelp", typeof(CliStrings))]
        EmailAndTextMessagesSms = 1 << 26,
        [CliAlias("fman")]
        [CliDescription("SharePointFarmManagementHelp", typeof(CliStrings))]
        FarmManagement = 1 << 27,
        [CliAlias("ip")]
        [CliDescription("SharePointInstalledProductsHelp", typeof(CliStrings))]
        InstalledProducts = 1 << 28,
        [CliAlias("ps")]
        [CliDescription("SharePointPatchStatusHelp", typeof(CliStrings))]
        PatchStatus = 1 << 29,
        /// <summary>
        /// GeneralSettings, 1 &lt;&lt; 30 = 1073741824, is the last bit that stays positive in an
        /// int, and 1 &lt;&lt; 31 is int.MinValue. Another member would therefore need the enum
        /// declared with a long base type and 1L shifts.
        /// </summary>
        [CliAlias("gs")]
        [CliDescription("SharePointGeneralSettingsHelp", typeof(CliStrings))]
        GeneralSettings = 1 << 30,
        /// <summary>
        /// None is 0, so HasFlag(None) is true for any value; check it with ==.
        /// </summary>
        [CliAlias("n")]
        [CliDescription("NoneValueHelp", typeof(CliStrings))]
        None = 0,
        /// <summary>
        /// Default ORs all 31 bits, giving 2^31 − 1 = 2147483647, the same as int.MaxValue, and a
        /// member that is not listed here is left out of Default. Removing one section is Default
        /// &amp; ~Member. For example, Default &amp; ~Users clears bit 20 (1048576).
        /// </summary>
        [CliAlias("d")]
        [CliDescription("DefaultValueHelp", typeof(CliStrings))]
        Default = Databases | ServiceApplications | SiteCollections | WebApplications | ApplicationUrls | ApplicationsLicenses | MonitoredApplications |
                  BackupHistory | BackupSettings | ContentDatabases | ServersInFarm | WebApplicationsAndSiteCollections |
                  ContentDeployment | ExternalServiceConnections | InfoPathServices | SharePointDesignerSettings | HealthAnalyzer |
                  Reporting | TimerJobs | GeneralSecurity | Users | DisksInfo | LocalAdmins | ProcessorsInfo | ProgramsList | Services |
                  EmailAndTextMessagesSms | FarmManagement | InstalledProducts | PatchStatus | GeneralSettings
    }
}

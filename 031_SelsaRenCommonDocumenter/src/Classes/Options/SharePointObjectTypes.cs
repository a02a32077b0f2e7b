/*
 * Twelve single-bit flags, bits 0 to 11, plus None and Default, naming the areas that can be
 * selected. Values combine with bitwise OR and are tested with bitwise AND against one member.
 * Each member carries a command-line alias, unique within this enum, and a CliStrings help-text
 * key.
 */
using System;
using SelsaRen.Common.Cli;
using SelsaRen.Common.Documenter.Properties;

namespace SelsaRen.Common.Documenter.Classes.Options
{
    [Flags]
    public enum SharePointObjectTypes
    {
        [CliAlias("appm")]
        [CliDescription("SharePointObjectApplicationManagementHelp", typeof(CliStrings))]
        ApplicationManagement = 1 << 0,
        [CliAlias("app")]
        [CliDescription("SharePointObjectApplicationsHelp", typeof(CliStrings))]
        Applications = 1 << 1,
        [CliDescription("SharePointObjectBackupAndRestoreHelp", typeof(CliStrings))]
        [CliAlias("bnr")]
        BackupAndRestore = 1 << 2,
        [CliAlias("frmo")]
        [CliDescription("SharePointObjectFarmOverviewHelp", typeof(CliStrings))]
        FarmOverview = 1 << 3,
        [CliAlias("gas")]
        [CliDescription("SharePointObjectGeneralApplicationSettingsHelp", typeof(CliStrings))]
        GeneralApplicationSettings = 1 << 4,
        [CliAlias("mon")]
        [CliDescription("SharePointObjectMonitoringHelp", typeof(CliStrings))]
        Monitoring = 1 << 5,
        [CliAlias("secu")]
        [CliDescription("SharePointObjectSecurityHelp", typeof(CliStrings))]
        Security = 1 << 6,
        [CliAlias("sif")]
        [CliDescription("SharePointObjectServersInFarmObjectHelp", typeof(CliStrings))]
        ServersInFarmObject = 1 << 7,
        [CliAlias("sos")]
        [CliDescription("SharePointObjectServicesOnServerHelp", typeof(CliStrings))]
        ServicesOnServer = 1 << 8,
        [CliAlias("syss")]
        [CliDescription("SharePointObjectSystemSettingsHelp", typeof(CliStrings))]
        SystemSettings = 1 << 9,
        [CliAlias("upam")]
        [CliDescription("SharePointObjectUpgradeAndMigrationHelp", typeof(CliStrings))]
        UpgradeAndMigration = 1 << 10,
        /// <summary>
        /// UserLicensing is the highest bit, 1 &lt;&lt; 11 = 2048; a new area would take 1 &lt;&lt;
        /// 12 and would also need to be ORed into Default.
        /// </summary>
        [CliAlias("usrl")]
        [CliDescription("SharePointObjectUserLicensingHelp", typeof(CliStrings))]
        UserLicensing = 1 << 11,
        /// <summary>
        /// None is 0, so it cannot be tested with HasFlag; compare with == instead.
        /// </summary>
        [CliAlias("n")]
        [CliDescription("NoneValueHelp", typeof(CliStrings))]
        None = 0,
        /// <summary>
        /// Default ORs all twelve bits, 2^12 − 1 = 4095 (0xFFF); a member that is not listed here
        /// stays out of Default.
        /// </summary>
        [CliAlias("d")]
        [CliDescription("DefaultValueHelp", typeof(CliStrings))]
        Default = ApplicationManagement | Applications | BackupAndRestore | FarmOverview | GeneralApplicationSettings | Monitoring |
                  Security | ServersInFarmObject | ServicesOnServer | SystemSettings | UpgradeAndMigration | UserLicensing
    }
}

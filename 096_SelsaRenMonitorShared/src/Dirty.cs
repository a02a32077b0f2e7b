/*
 * A 64-bit flag set marking which kinds of stored data have changed; ISchedular.RefreshConfig
 * takes one as its argument. Bits 0 to 47 each have a named member, and the composite members
 * below group related bits so one value can mark a whole area at once. Many names are aliases
 * sharing a value, so ToString on such a value may print any of its names.
 */
namespace SelsaRen.Monitor.Shared
{
    [System.Serializable]
    [System.Flags]
    public enum Dirty:ulong
    {
        None = 0,
        Groups = 1,
        Machines = 4,
        Servers = 8,
        Databases = 16,
        Devices = 32,
        MonitoredObjects = 64,
        Configs = 128,
        EnabledConfigs = 256,
        ConfigData = 512,
        Measurments = 1024,
        Maintanaces = 2048,
        EmailProfiles = 4096,
        SMTPSettings = 8192,
        AlertActionProfiles = 16384,
        AlertActions = 32768,
        SnmpSettings = 65536,
        BaselineValues = 131072,
        BaselineConfigs = 262144,
        Reports=524288,
        ReportsCategories=1048576,
        Users=2097152,
        MonitoredSources = 4194304,
        Indexes = 8388608,
        IndexSettings = 16777216,
        WsfcClusters = 33554432,
        WsfcNodes = 67108864,
        AvailabilityGroups = 134217728,
        AvailabilityListeners = 268435456,
        AvailabilityReplicas = 536870912,
        AvailabilityDatabases = 1073741824,
        ServerClusterNodes = 2147483648,
        WaitTypes = 4294967296,
        Schedulers = 8589934592,
        CustomReportMetrics = 1 * 17179869184,
        PurgingTimes = 1 * 68719476736,

        /// <summary>
        /// Composites are plain ORs; for example Servers | Configs = 136 overlaps ConfigUpdate, so
        /// (value &amp; ConfigUpdate) != 0 is true, while HasFlag(ConfigUpdate) is false because it
        /// needs every bit.
        /// </summary>
        ConfigUpdate = (Configs | EnabledConfigs | ConfigData | Measurments | Maintanaces | EmailProfiles | SMTPSettings | AlertActionProfiles | AlertActions | SnmpSettings | IndexSettings),
        ObjectsUpdate = (Groups | Machines | Servers | Databases | Devices | MonitoredObjects | MonitoredSources | ServerClusterNodes),
        /// <summary>
        /// Composites overlap: WsfcNodes and AvailabilityReplicas sit in both ClusterUpdate and
        /// AlwaysOnUpdate, and IndexSettings in both ConfigUpdate and IndexUpdate.
        /// </summary>
        ClusterUpdate = (WsfcClusters | WsfcNodes | AvailabilityGroups | AvailabilityListeners | AvailabilityReplicas | AvailabilityDatabases),
        IndexUpdate = (Indexes | IndexSettings),
        BaselineUpdate = (BaselineValues | BaselineConfigs),
        AlwaysOnUpdate = (WsfcNodes | AvailabilityReplicas),
        /// <summary>
        /// All sets all 64 bits, including bits 48 to 63 that have no name.
        /// </summary>
        All = ulong.MaxValue,
        /// <summary>
        /// The aliases from here on add no new bits; each equals the member it names.
        /// </summary>
        NotSet = None,
        Group = Groups,
        Machine = Machines,
        Server = Servers,
        Database = Databases,
        Config = Configs,
        MeasurementConfigs = Configs,
        EnabledConfig = EnabledConfigs,
        Measurement = Measurments,
        Measurements = Measurments,
        Maintenance = Maintanaces,
        MaintenancePeriods = Maintanaces,
        EmailProfile = EmailProfiles,
        Emails = EmailProfiles,
        SMTPSetting = SMTPSettings,
        AlertActionProfile = AlertActionProfiles,
        AlertActionsProfiles = AlertActionProfiles,
        AlertAction = AlertActions,
        Snmp = SnmpSettings,
        BaselineValue = BaselineValues,
        BaselineConfig = BaselineConfigs,
        Report = Reports,
        ReportCategory = ReportsCategories,
        User = Users,
        MonitorSources = MonitoredSources,
        WsfcCluster = WsfcClusters,
        AvailabilityGroup = AvailabilityGroups,
        AvailabilityReplica = AvailabilityReplicas,
        AvailabilityDatabase = AvailabilityDatabases,
        WaitType = WaitTypes,
        Scheduler = Schedulers,
        CustomReportsMetrics = CustomReportMetrics,
        PurgingTime = PurgingTimes,
        PurgingSetting = PurgingTimes,
        AllDirty = All,
        /// <summary>
        /// SourceDesc takes bit 1, the one gap left between Groups = 1 and Machines = 4.
        /// </summary>
        SourceDesc = 2,
        Alerts = 1UL << 35,
        Credentials = 1UL << 37,
        Dashboards = 1UL << 38,
        CustomReport = 1UL << 39,
        MeasurementRegistry = 1UL << 40,
        ObjectDeleted = 1UL << 41,
        People = 1UL << 42,
        SpaceInfo = 1UL << 43,
        Statistics = 1UL << 44,
        Tables = 1UL << 45,
        Waits = 1UL << 46,
        SingleLocationMsSqlServersDownMachinesDevicesMachineConfigs = 1UL << 47
    }
}

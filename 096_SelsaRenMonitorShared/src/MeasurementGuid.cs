/*
 * Holds fixed identifiers for monitored measurements: one read-only Guid per counter, status or
 * detail, each parsed from a literal when the class is first touched. The lists near the end group
 * some of these fields into named sets (index, status, server details, system performance, SQL,
 * database and Azure). A Guid may sit in more than one set, and some fields belong to none of
 * them. Because a Guid compares by value, any two fields built from the same literal match each
 * other, whatever their names.
 */
using System;
using System.Collections.Generic;

namespace SelsaRen.Monitor.Shared
{
    /// <summary>
    /// Centralized class with GUIDs for measurements and such
    /// </summary>
    [Serializable]
    public static class MeasurementGuid
    {
        #region PC measurements GUIDs
        /// <summary>
        /// Each of these initializers runs once, on first access to the class. A malformed literal
        /// makes Guid.Parse throw a FormatException, which surfaces as a
        /// TypeInitializationException and leaves every member of the class unusable. Guid.Parse
        /// ignores case, so the mix of upper- and lower-case literals here parses the same way.
        /// </summary>
        public static readonly Guid PcSystemProcessorQueueLength = Guid.Parse("ca296671-94a2-4350-b89e-0eb3576d59e8");
        public static readonly Guid PcProcessorPercentageProcessorTime = Guid.Parse("99cae97a-5abe-4c18-972e-6463114fc4f9");
        public static readonly Guid PcNetworkInterfaceBytesTotalPerSec = Guid.Parse("db6c5c64-e390-4c18-95b9-4e1162d9f594");
        /// <summary>
        /// This is the one Pc field that is in two sets, StatusMetrics and SysPerfMeasurements, so
        /// a membership check against one set does not rule out the other.
        /// </summary>
        public static readonly Guid PcAvailability = Guid.Parse("1D0A0513-8FD1-4254-A162-FC0EC930774B");
        public static readonly Guid PcMemoryPagesPerSec = Guid.Parse("111bb4b5-1ead-477a-8ea9-b1c16aefcbe4");
        public static readonly Guid PcMemoryPagesInputPerSec = Guid.Parse("7f8b8af5-bf00-4d2d-a696-43e0b3d2ddc3");
        public static readonly Guid PcPagingFilePercentageUsage = Guid.Parse("7ea0a8f3-ebf8-471e-a0da-ef4db311e0be");
        public static readonly Guid PcPhysicalDiskAvgDiskSecPerRead = Guid.Parse("fd986819-8027-4f70-a6ca-30e6c39bfba8");
        public static readonly Guid PcPhysicalDiskAvgDiskSecPerTransfer = Guid.Parse("5417c149-4a6d-4a8c-ad26-7ec139a1cda8");
        public static readonly Guid PcPhysicalDiskWriteBytesPerSec = Guid.Parse("18bb1ccd-22d5-4200-9054-391786e192ee");
        public static readonly Guid PcPhysicalDiskCurrentDiskQueueLength = Guid.Parse("c559d85e-df5d-4705-9aca-3a02136b3c6d");
        public static readonly Guid PcPhysicalDiskAvgDiskBytesPerWrite = Guid.Parse("B68CDF3E-0525-4B17-8EAE-616D245BEC7E");
        public static readonly Guid PcPhysicalDiskAvgDiskBytesPerRead = Guid.Parse("9576E129-FA68-4902-A20C-94FE3C6CBE32");
        public static readonly Guid PcPhysicalDiskAvgDiskSecPerWrite = Guid.Parse("f3633dae-06d8-47d0-8e66-996a35d18d11");
        public static readonly Guid PcPhysicalDiskAvgDiskQueueLength = Guid.Parse("341c89af-9732-4b6d-9f52-9cc6f0089504");
        public static readonly Guid PcPhysicalDiskReadBytesPerSec = Guid.Parse("65827201-8cc5-4093-8f6b-cf4a825e4c8e");
        public static readonly Guid PcLogicalDiskPercentageFreeSpace = Guid.Parse("d5e8d9a4-4e75-4423-b1cf-6a3b4c89a118");
        public static readonly Guid PcMemoryAvailableMBytes = Guid.Parse("9769bbb3-f9ba-4fc1-b544-9fc3bd71f411");
        #endregion

        #region SQL measurements GUIDs
        /// <summary>
        /// All fourteen fields from here to SqlForwardedRecords are members of SQLMeasurements.
        /// </summary>
        public static readonly Guid SqlBatchRequestsPerSec = Guid.Parse("D8AD0AEF-826D-48AC-A292-A0FBC94B168F");
        public static readonly Guid SqlFullScans = Guid.Parse("0084D6E5-61A1-40B9-BA80-D885B212E427");
        public static readonly Guid SqlDeadlocks = Guid.Parse("1DBC69A9-026F-4817-827A-3307DDDF31AF");
        public static readonly Guid SqlLongestRunningTransaction = Guid.Parse("094B8BF7-DF0B-4EFA-9424-968989BA425B");
        public static readonly Guid SqlLazyWritesPerSec = Guid.Parse("47F63C5F-DD32-47BE-B6A9-01BFE59702CE");
        public static readonly Guid SqlFreeListStalls = Guid.Parse("9494BED0-E6D0-405E-8E1A-B96BAECC9CF6");
        public static readonly Guid SqlLockRequestsPerSec = Guid.Parse("702D87F7-2B3F-421B-85BD-C31EFA71404F");
        public static readonly Guid SqlUserConnections = Guid.Parse("A6C7BDB5-3C32-4665-9195-4E5C6E9AE654");
        /// <summary>
        /// The literal here is the same one used for SQLServerAvailability at the end of the class,
        /// so the two fields compare equal and either name matches the same stored value. This Guid
        /// also appears in both StatusMetrics and SQLMeasurements.
        /// </summary>
        public static readonly Guid SqlServerAvailability = Guid.Parse("A5BFFAAE-CC3E-48C4-9EEC-80CB8F2354B6");
        /// <summary>
        /// This field is in both StatusMetrics and SQLMeasurements.
        /// </summary>
        public static readonly Guid SqlServerAgentStatus = Guid.Parse("6f91e6a6-0d14-4454-8f78-7a265fceb102");
        public static readonly Guid SqlCompilationsPerSec = Guid.Parse("C10DAA6B-F536-4E0A-9169-673206FA4267");
        public static readonly Guid SqlRecompilationsPerSec = Guid.Parse("D07EDBBD-EE7F-4707-8C35-78EF0211F580");
        public static readonly Guid SqlIndexSearches = Guid.Parse("893F16AF-C64A-4783-9D62-8E44A59FF699");
        public static readonly Guid SqlForwardedRecords = Guid.Parse("1ED6F1D6-FF6A-4043-BA9A-E278A879B436");

        /// <summary>
        /// Of the ten fields in this block, SqlWaitStats and SqlConfiguredMemory are the only two
        /// left out of SQLMeasurements, so code that walks that list does not reach them.
        /// </summary>
        public static readonly Guid SqlWaitStats = Guid.Parse("9EF9CB90-766C-41F5-8A54-BF6FAC16AC9D");
        public static readonly Guid SqlMemoryGrantsPending = Guid.Parse("2F9169CC-B9A9-4209-81F7-FEBD4435539E");
        public static readonly Guid SqlTotalServerMemory = Guid.Parse("8B9A65D1-B0C6-4318-8369-A982EAF3982F");
        public static readonly Guid SqlTargetServerMemory = Guid.Parse("BEAC8BAC-6D14-4E5B-BC8F-3C1CDDFB7351");
        public static readonly Guid SqlConfiguredMemory = Guid.Parse("C3E39EB8-3753-4C06-8DA3-55B6F513D9F9");
        public static readonly Guid SqlBufferCacheHitRatio = Guid.Parse("7B4671AD-8F41-4578-8C28-D21B865A3C3E");
        public static readonly Guid SqlBufferPageLifeExpectancy = Guid.Parse("ED41F583-FAEE-4861-97F3-D161A07162A6");
        public static readonly Guid SqlPageSplitsPerSec = Guid.Parse("F7A003F6-0C7A-4B01-9351-2F1340A22944");
        public static readonly Guid SqlPageReadsPerSec = Guid.Parse("27261005-BEFC-46EE-BF35-B4B956CDF116");
        public static readonly Guid SqlPageWritesPerSec = Guid.Parse("0AC432FC-1C53-4BFB-A929-CC711E0F2DDF");

        /// <summary>
        /// The minimum and maximum memory fields belong to ServerDetails. SqlNetworkPackageSize and
        /// SqlRemoteLoginTimeout belong to none of the sets below.
        /// </summary>
        public static readonly Guid SqlMaximumServerMemory = Guid.Parse("6280FAAC-1994-48D9-9261-73FB4A36D0B4");
        public static readonly Guid SqlMinimumServerMemory = Guid.Parse("9B5553C5-4270-4C9B-83A8-227A69F7280B");
        public static readonly Guid SqlNetworkPackageSize = Guid.Parse("3C81E956-80D2-435E-8047-79BE26D918FF");
        public static readonly Guid SqlRemoteLoginTimeout = Guid.Parse("060A1996-DC5E-4B78-A5BB-9343616535C4");

        /// <summary>
        /// Every field from SqlServerVersion through SystemMemory is in ServerDetails, together
        /// with the two memory fields above.
        /// </summary>
        public static readonly Guid SqlServerVersion = Guid.Parse("38A20A3D-CB92-414A-8349-1195F42F2CF4");
        public static readonly Guid SqlServerEdition = Guid.Parse("4b1168ad-8838-4ccc-81dc-be5d1e096a58");
        public static readonly Guid SqlServerStartTime = Guid.Parse("09D23D01-D944-47C5-9428-4C6E4199A657");
        public static readonly Guid SqlIsClustered = Guid.Parse("9C6B6DB0-9810-45F6-9F4C-B8A1C3DBC6FD");
        public static readonly Guid OsVersion = Guid.Parse("6EAADC82-DB1E-4A14-8181-4ACA96F2030C");
        public static readonly Guid NumberOfProcessors = Guid.Parse("B21786EC-FFE8-4CBF-9E26-716AC50A6651");
        public static readonly Guid SystemMemory = Guid.Parse("59D750ED-7CAF-4B96-889B-36C2D483F3DF");

        /// <summary>
        /// Neither QueryWaitStats nor DeadlockStats appears in any set below.
        /// </summary>
        public static readonly Guid QueryWaitStats = Guid.Parse("56869DBE-F3F3-49BA-97C6-F02D7638DDE4");
        public static readonly Guid DeadlockStats = Guid.Parse("8DA18719-538C-46B0-8C95-B1CB714E372A");

        #endregion

        #region PP durations measurements GUIDs
        /// <summary>
        /// Only AlwaysOnNodeRoleChange and Failover from this block belong to a set, and that set
        /// is StatusMetrics. The byte and send fields belong to none.
        /// </summary>
        public static readonly Guid AlwaysOnNodeRoleChange = Guid.Parse("FD180E50-3F50-4D69-987D-31603FD4A33B");
        public static readonly Guid AlwaysOnRecieves = Guid.Parse("19710726-24D0-4A63-80A0-07B2300F0EF0");
        public static readonly Guid AlwaysOnSends = Guid.Parse("6E6306DB-CAD4-4656-8DEB-3BF70FC0D7B4");
        public static readonly Guid AlwaysOnBytesReceived = Guid.Parse("A61B79A2-D922-4294-A074-3DBF7841D555");
        public static readonly Guid AlwaysOnSendsToTransport = Guid.Parse("25271EAB-14E0-423C-91AB-6D18F88E948A");
        public static readonly Guid AlwaysOnBytesSentToReplica = Guid.Parse("E6740015-D29B-44C6-897D-9191DFD57AAF");
        public static readonly Guid AlwaysOnBytesSentToTransport = Guid.Parse("C9795A54-B746-493A-A60F-9D6CB8FDE6A3");
        public static readonly Guid Failover = Guid.Parse("F88B1654-41BD-4DC4-93DA-191EC6142677");

        /// <summary>
        /// DbDataSize, DbTotalSize, DbLogSize, DbLogGrowths and DbTransactionsPerSec make up
        /// DatabaseMeasurements, and DbDatabaseStatus belongs to StatusMetrics. DbLastBackup
        /// through DbCompatibilityLevel are in no set.
        /// </summary>
        public static readonly Guid DbDataSize = Guid.Parse("15EFB681-A797-4A1C-B7F2-42E3715DE4DC");
        public static readonly Guid DbTotalSize = Guid.Parse("AC9E1BBD-F260-4927-9DF9-8E803E6F7290");
        public static readonly Guid DbLogSize = Guid.Parse("8136C82B-B6DB-48B6-B8FE-E1FE1D377320");
        public static readonly Guid DbLogGrowths = Guid.Parse("3D50B34B-0D2E-4D86-8891-593E1830954B");
        public static readonly Guid DbDatabaseStatus = Guid.Parse("5DCB3AA1-2FF1-45F2-9096-15F14A6E773D");
        public static readonly Guid DbTransactionsPerSec = Guid.Parse("5BD468AB-B5DD-403C-9185-E0972A0BD7A7");
        public static readonly Guid DbLastBackup = Guid.Parse("73bade8c-156d-4a88-b89c-6f9775adc879");
        public static readonly Guid DbRecoveryModel = Guid.Parse("0d6cb3e9-c384-4be7-a034-c4c27b016e6b");
        public static readonly Guid DbCreateDate = Guid.Parse("d9cb73a6-a2b4-45f7-a51f-893752d80bad");
        public static readonly Guid DbCollation = Guid.Parse("267585a7-2289-447d-abf7-8251421de672");
        public static readonly Guid DbCompatibilityLevel = Guid.Parse("dfdafb1d-39bf-4221-a70f-d4ea01c2f941");

        /// <summary>
        /// All five Azure fields, and nothing else, form AzureMeasurements.
        /// </summary>
        public static readonly Guid AzureCpuUtilizaton = Guid.Parse("6C0935BB-BB41-4F90-A965-A75EBA0EEDD8");
        public static readonly Guid AzureDataIOutilization = Guid.Parse("4B81A4EF-61E2-41ED-B6D3-A709216219BE");
        public static readonly Guid AzureDTUUtilization = Guid.Parse("B05E4C8E-90AC-4DA7-BA1F-F028020965DD");
        public static readonly Guid AzureLogWriteUtilization = Guid.Parse("AA370276-7164-48E6-A526-89EBBADB6D7E");
        public static readonly Guid AzureMemoryUtilization = Guid.Parse("5AC7DCEA-4E6D-4BCC-9ED5-36DC9F983C7C");


        /// <summary>
        /// The thirteen fields from AvgFragmentationInPercent to SystemScans are exactly the
        /// members of IndexMetrics, listed there in this same order.
        /// </summary>
        public static readonly Guid AvgFragmentationInPercent = Guid.Parse("C3E8D1AF-F16C-476D-B785-10817C5352E0");
        public static readonly Guid IndexSize = Guid.Parse("47a66690-795f-4597-a2f9-1af61662bc23");
        public static readonly Guid NumberOfRows = Guid.Parse("820c8296-4361-4857-b637-2b27c113c089");
        public static readonly Guid UsedSpace = Guid.Parse("75815ab1-0a28-4ed7-8130-1ea8c74e4763");
        public static readonly Guid UnusedSpace = Guid.Parse("654d9398-0bf3-4f41-a91d-eb15d1aad8ff");
        public static readonly Guid FillFactor = Guid.Parse("64CE403C-3851-4B86-A26A-6C75ADA1C9CF");
        public static readonly Guid UsedSpaceInBuffer = Guid.Parse("D453C9DF-2578-492F-93F8-2DA14B364CAF");
        public static readonly Guid UnusedSpaceInBuffer = Guid.Parse("625836F6-A8C0-4102-95AC-BA444EA1A71C");
        public static readonly Guid UserScans = Guid.Parse("E03165E3-F56A-42FA-BD06-0E8721CA30F1");
        public static readonly Guid UserSeeks = Guid.Parse("2FDDD1F7-C2FB-4709-8A3B-B510D3771CAB");
        public static readonly Guid UserLookups = Guid.Parse("394C265B-7435-44EE-B22A-3A4D811A92A8");
        public static readonly Guid UserUpdates = Guid.Parse("73CE88DC-7C3F-4042-86E4-39E7D74E7D94");
        public static readonly Guid SystemScans = Guid.Parse("64819E7F-70BC-49D3-BD2D-980AC3273493");

        /// <summary>
        /// The first five replica fields, from Role through SynchronizationHealth, are in
        /// StatusMetrics. AvailabilityMode, FailoverMode, the two AllowConnections fields and
        /// BackupPriority are in no set.
        /// </summary>
        public static readonly Guid AvailabilityReplicaRole = Guid.Parse("364892f9-1baa-4c9e-8c56-8845fbda4694");
        public static readonly Guid AvailabilityReplicaOperationalState = Guid.Parse("ede429f0-45f8-467e-9ae2-d4836a478258");
        public static readonly Guid AvailabilityReplicaConnectedState = Guid.Parse("46cddea7-aae2-490e-bf05-573562428070");
        public static readonly Guid AvailabilityReplicaRecoveryHealth = Guid.Parse("511169e2-6d38-404f-95dc-44d5fb0ba2b9");
        public static readonly Guid AvailabilityReplicaSynchronizationHealth = Guid.Parse("e7646a00-bc94-4bdf-ae83-e1d9ec275422");
        public static readonly Guid AvailabilityReplicaAvailabilityMode = Guid.Parse("CA5DEB12-103B-428F-9FB1-DE83175D828E");
        public static readonly Guid AvailabilityReplicaFailoverMode = Guid.Parse("9439E595-3C0C-4F4E-82BC-3B9CD192F8A7");
        public static readonly Guid AvailabilityReplicaPrimaryRoleAllowConnections = Guid.Parse("AEFC8280-953B-4995-A1D2-87C52B1295AD");
        public static readonly Guid AvailabilityReplicaSecondaryRoleAllowConnections = Guid.Parse("7F340AC5-D948-42A3-9FDB-45281EC6D454");
        public static readonly Guid AvailabilityReplicaBackupPriority = Guid.Parse("0BE6E756-623B-47DB-BFF1-9897D4999D22");

        /// <summary>
        /// SynchronizationState, SynchronizationHealth and AvailabilityDatabaseState are in
        /// StatusMetrics. LogSendQueue, RecoveryQueue and the suspended-reason and last-time fields
        /// are in no set.
        /// </summary>
        public static readonly Guid AvailabilityDatabaseSynchronizationState = Guid.Parse("f92330f9-66d4-4c7c-8cbf-65d4d670d7fa");
        public static readonly Guid AvailabilityDatabaseSynchronizationHealth = Guid.Parse("1e9b7e63-704a-4963-ae35-6ff512ab3773");
        public static readonly Guid AvailabilityDatabaseState = Guid.Parse("ae8692b9-a250-43b5-808f-450ed85f557d");
        public static readonly Guid LogSendQueue = Guid.Parse("617AB481-B7CF-4B9C-8C07-3E857E50120F");
        public static readonly Guid RecoveryQueue = Guid.Parse("9236DC23-8E52-4B12-8335-B04B81DA7082");
        public static readonly Guid AvailabilityDatabaseSuspendedReason = Guid.Parse("2DA12545-0D5C-4FCD-A6F5-7FD0075780BF");
        public static readonly Guid AvailabilityDatabaseLastSentTime = Guid.Parse("FC3E5773-955D-4733-BDC6-EDD8F0D2C03F");
        public static readonly Guid AvailabilityDatabaseLastReceivedTime = Guid.Parse("7CFF9F42-E6B3-4588-BA89-1C0DB5C91442");
        public static readonly Guid AvailabilityDatabaseLastHardenedTime = Guid.Parse("80A657E3-A04F-428F-A42E-FA9CE08CF3FD");
        public static readonly Guid AvailabilityDatabaseLastRedoneTime = Guid.Parse("1D06D4DF-DDF9-485F-8C17-B90203710847");

        /// <summary>
        /// Static field initializers run in the order they appear in the text. These lists must
        /// therefore stay below every field they name, or the list silently captures Guid.Empty for
        /// that entry with no error. The readonly modifier fixes only the reference. The List
        /// itself can still be changed through Add or Remove, and the change is seen by every user
        /// of the class for the life of the process. This set has thirteen entries.
        /// </summary>
        public static readonly List<Guid> IndexMetrics = new List<Guid>()
        {
            AvgFragmentationInPercent, IndexSize, NumberOfRows, UsedSpace, UnusedSpace, FillFactor, UsedSpaceInBuffer, UnusedSpaceInBuffer, UserScans, UserSeeks, UserLookups, UserUpdates, SystemScans
        };

        /// <summary>
        /// This set has fourteen entries, drawn from several blocks above. PcAvailability,
        /// SqlServerAvailability and SqlServerAgentStatus also belong to SysPerfMeasurements or
        /// SQLMeasurements, so a Guid found here may also be found in those sets.
        /// </summary>
        public static readonly List<Guid> StatusMetrics = new List<Guid>()
        {
            DbDatabaseStatus, AlwaysOnNodeRoleChange, SqlServerAvailability, SqlServerAgentStatus, Failover, PcAvailability,
            AvailabilityReplicaRole, AvailabilityReplicaOperationalState, AvailabilityReplicaConnectedState, AvailabilityReplicaRecoveryHealth, 
            AvailabilityReplicaSynchronizationHealth, AvailabilityDatabaseSynchronizationState, AvailabilityDatabaseSynchronizationHealth,
            AvailabilityDatabaseState
        };

        /// <summary>
        /// This set has nine entries: the two SQL memory limits, plus every field from
        /// SqlServerVersion through SystemMemory. The network package size and remote login timeout
        /// fields are not included.
        /// </summary>
        public static readonly List<Guid> ServerDetails = new List<Guid>()
        {
            SqlMaximumServerMemory, SqlMinimumServerMemory, SystemMemory, SqlServerVersion, SqlServerEdition, SqlServerStartTime, 
            SqlIsClustered, NumberOfProcessors, OsVersion
        };

        /// <summary>
        /// This set has eighteen entries and holds each Pc field exactly once, but not in
        /// declaration order. For example, PcAvailability is fourth and
        /// PcPhysicalDiskAvgDiskSecPerTransfer is fourteenth, so iterating the list follows this
        /// initializer rather than the field layout above.
        /// </summary>
        public static readonly List<Guid> SysPerfMeasurements = new List<Guid>
        {
            PcSystemProcessorQueueLength, PcProcessorPercentageProcessorTime, PcNetworkInterfaceBytesTotalPerSec, PcAvailability, PcMemoryPagesPerSec, PcMemoryPagesInputPerSec,
            PcPagingFilePercentageUsage, PcPhysicalDiskAvgDiskSecPerRead, PcPhysicalDiskWriteBytesPerSec, PcPhysicalDiskCurrentDiskQueueLength, PcPhysicalDiskAvgDiskBytesPerWrite,
            PcPhysicalDiskAvgDiskBytesPerRead, PcPhysicalDiskAvgDiskSecPerWrite, PcPhysicalDiskAvgDiskSecPerTransfer, PcPhysicalDiskAvgDiskQueueLength,
            PcPhysicalDiskReadBytesPerSec,  PcLogicalDiskPercentageFreeSpace, PcMemoryAvailableMBytes
        };

        /// <summary>
        /// This set has twenty-two entries, in an order unlike the declarations: compilations come
        /// right after batch requests, and availability comes last. It leaves out SqlWaitStats and
        /// SqlConfiguredMemory, as well as the server-detail and wait-stat fields.
        /// </summary>
        public static readonly List<Guid> SQLMeasurements = new List<Guid>
        {
            SqlBatchRequestsPerSec, SqlCompilationsPerSec, SqlRecompilationsPerSec, SqlLongestRunningTransaction, SqlFullScans, SqlIndexSearches,
            SqlForwardedRecords, SqlFreeListStalls, SqlLazyWritesPerSec, SqlLockRequestsPerSec, SqlDeadlocks, SqlUserConnections,
            SqlTargetServerMemory, SqlTotalServerMemory, SqlMemoryGrantsPending, SqlBufferCacheHitRatio, SqlBufferPageLifeExpectancy,
            SqlPageReadsPerSec, SqlPageWritesPerSec, SqlPageSplitsPerSec, SqlServerAgentStatus, SqlServerAvailability
        };

        /// <summary>
        /// This set has five entries. DbTotalSize comes first here even though DbDataSize is
        /// declared before it. DbDatabaseStatus is in StatusMetrics instead.
        /// </summary>
        public static readonly List<Guid> DatabaseMeasurements = new List<Guid>
        {
            DbTotalSize, DbDataSize, DbLogSize, DbLogGrowths, DbTransactionsPerSec
        };

        /// <summary>
        /// This set has exactly the five Azure fields, in declaration order.
        /// </summary>
        public static readonly List<Guid> AzureMeasurements = new List<Guid>
        {
            AzureCpuUtilizaton, AzureDataIOutilization, AzureDTUUtilization, AzureLogWriteUtilization, AzureMemoryUtilization
        };

        /// <summary>
        /// These two alert fields are declared after the sets and belong to none of them, so their
        /// late position does not affect any list initializer.
        /// </summary>
        public static readonly Guid AlertSeverityStatistics = Guid.Parse("DAAA1A6F-6877-4EA9-B047-EC179361A10D");
        public static readonly Guid AverageAlertResolutionTime = Guid.Parse("CCF0C75E-22FE-43F1-9E96-BF74CE674836");

        /// <summary>
        /// Guid for sql server availability in all other dashboard grids
        /// </summary>
        public static readonly Guid SQLServerAvailability = Guid.Parse("A5BFFAAE-CC3E-48C4-9EEC-80CB8F2354B6");
        #endregion
    }
}

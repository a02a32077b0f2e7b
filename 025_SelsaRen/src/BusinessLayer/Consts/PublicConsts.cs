using System;
using System.Collections.Generic;

namespace SelsaRen.BusinessLayer.Consts
{
    public static class PublicConsts
    {
        #region Collecting Query Statistics Measurements

        /// <summary>
        /// These identifiers must match stored records, so changing any value breaks the link to
        /// existing data.
        /// </summary>
        public static Guid WaitStats = Guid.Parse("9EF9CB90-766C-41F5-8A54-BF6FAC16AC9D");
        public static Guid QueryAlertMeasurementId = Guid.Parse("56869DBE-F3F3-49BA-97C6-F02D7638DDE4");

        #endregion

        #region Dynamic reports
        /// <summary>
        /// Fri Mar 03 15:42:08 2017
        /// The Id of the category. This Id is used to populate the Custom category.
        /// </summary>
        public static Guid CustomReportId = Guid.Parse("6605e069-7d6d-4f67-b768-a1cf877a5a66");

        /// <summary>
        /// Fri Mar 03 15:42:34 2017
        /// Single data source type Guid. All reports and templates, that
        /// may include only values for one SQL Server and / or databases
        /// </summary>
        public static Guid SingleDatasourceId = Guid.Parse("91547d9e-07de-4a27-8da0-074d693d16ac");

        /// <summary>
        /// Fri Mar 03 15:42:58 2017
        /// Multiple data source type Guid. Reports and templates, that
        /// can include one or more servers or databases
        /// </summary>
        public static Guid MultiDatasourceId = Guid.Parse("149cb479-a6bd-4dd7-927a-300e9c2e4e8f");

        /// <summary>
        /// Thu May 23 09:37:35 2017
        /// System report with the following activities: Scans, Updates, Lookup, System Scans and Seeks
        /// </summary>
        public static Guid UserScans = Guid.Parse("E03165E3-F56A-42FA-BD06-0E8721CA30F1");

        /// <summary>
        /// Thu May 23 09:37:35 2017
        /// System report with the following activities: Scans, Updates, Lookup, System Scans and Seeks
        /// </summary>
        public static Guid UserUpdates = Guid.Parse("73CE88DC-7C3F-4042-86E4-39E7D74E7D94");

        /// <summary>
        /// Thu May 23 09:37:35 2017
        /// System report with the following activities: Scans, Updates, Lookup, System Scans and Seeks
        /// </summary>
        public static Guid UserLookups = Guid.Parse("394C265B-7435-44EE-B22A-3A4D811A92A8");

        /// <summary>
        /// Thu May 23 09:37:35 2017
        /// System report with the following activities: Scans, Updates, Lookup, System Scans and Seeks
        /// </summary>
        public static Guid SystemScans = Guid.Parse("64819E7F-70BC-49D3-BD2D-980AC3273493");

        /// <summary>
        /// Thu May 23 09:37:35 2017
        /// System report with the following activities: Scans, Updates, Lookup, System Scans and Seeks
        /// </summary>
        public static Guid UserSeeks = Guid.Parse("2FDDD1F7-C2FB-4709-8A3B-B510D3771CAB");

        /// <summary>
        /// An array containing all activity IDs.
        /// </summary>
        public static Guid[] ActivityIds = new Guid[] { UserScans, UserUpdates, UserLookups, SystemScans, UserSeeks };

        /// <summary>
        /// Fri Jun 02 14:05:44 2017
        /// Database report about average fragmentation level in percent.
        /// </summary>
        public static Guid AvgFragmentationInPercent = Guid.Parse("C3E8D1AF-F16C-476D-B785-10817C5352E0");

        /// <summary>
        /// Fri Jun 09 14:32:42 2017
        /// Database report showing the total data space.
        /// </summary>
        public static Guid UsedSpace = Guid.Parse("75815AB1-0A28-4ED7-8130-1EA8C74E4763");

        /// <summary>
        /// Fri Jun 09 14:32:42 2017
        /// Database report showing the data space locked in buffer pool
        /// </summary>
        public static Guid UsedSpaceInBuffer = Guid.Parse("D453C9DF-2578-492F-93F8-2DA14B364CAF");

        /// <summary>
        /// Fri Jun 09 14:32:42 2017
        /// Database report showing the free space locked in buffer pool
        /// </summary>
        public static Guid UnusedSpaceInBuffer = Guid.Parse("625836F6-A8C0-4102-95AC-BA444EA1A71C");

        /// <summary>
        /// /// Fri Jun 09 14:32:42 2017
        /// Database report showing the total free space inside index files.
        /// </summary>
        public static Guid UnusedSpace = Guid.Parse("654D9398-0BF3-4F41-A91D-EB15D1AAD8FF");

        /// <summary>
        /// An array containing IDs for the database report which describe space usage.
        /// </summary>
        public static Guid[] SpaceUsageIds = new Guid[] { UsedSpace, UsedSpaceInBuffer, UnusedSpaceInBuffer, UnusedSpace };

        /// <summary>
        /// Fri Mar 10 09:29:59 2017
        /// Usual "Success" that relates to a successfull run of report preview or test run.
        /// </summary>
        public static string Success = "Success";

        /// <summary>
        /// Fri Mar 10 09:33:29 2017
        /// Usual "Server error" that relates to a failed run of report preview or test run.
        /// </summary>
        public static string ServerError = "Server error";

        /// <summary>
        /// Fri Mar 24 08:36:28 2017
        /// The TOP value for the measurements with a config TOP value and a level that shows level of the generated MAX e.g. 6 - Top 500
        /// </summary>
        public static int MesurementMaxLevelValue = 6;

        /// <summary>
        /// Fri Mar 24 11:33:19 2017
        /// Maximum TOP value of 16 used for the panel battery per query
        /// </summary>
        public static int PanelBatteryLevelValue = 16;

        #endregion

        #region Alerts and Thresholds

        /// <summary>
        /// These fields are public and not read-only, so any caller can overwrite them for the
        /// whole process.
        /// </summary>
        public static string NA = "N/A";

        public static string Low = "Low";

        public static string Medium = "Medium";

        public static string High = "High";

        /// <summary>
        /// Presumably a lower bound for a logarithmic chart axis, where zero cannot be plotted.
        /// </summary>
        public static double LogAxisMinValue = 0.00001;

        public static List<Guid> ContainsWaitType = new List<Guid>()
        {
            Guid.Parse("AED17C30-1A9E-48FE-A64B-2CEE59449494"),
            Guid.Parse("B263A343-BE59-4114-91D9-8166AEE5EBF1")
        };

        public static List<Guid> ContainsAlertSeverity = new List<Guid>()
        {
            Guid.Parse("E0276CCD-36C4-41B9-9819-FB5E9EBA2AD8"),
            Guid.Parse("48180509-CB81-486C-BE4F-953F8CEC0989"),
            Guid.Parse("B5A654D0-F3E1-4E4B-8267-BA0BAFBA8263")
        };

        /// <summary>
        /// Its single entry is also the first entry of ContainsAlertSeverity.
        /// </summary>
        public static List<Guid> ContainsAlertState = new List<Guid> { Guid.Parse("E0276CCD-36C4-41B9-9819-FB5E9EBA2AD8") };

        public static List<Guid> ContainsFragmentation = new List<Guid>()
        {
            Guid.Parse("3E5474D8-F654-4BDF-999D-41B2202C1EFA"),
            Guid.Parse("CE58002A-697C-4ADC-BEA1-EE8296BFBAE5")
        };


        public static Guid SystemReportMetrics = Guid.Parse("A49079FC-C8E6-4536-94A5-70A421C4270D");

        public static Guid ServerReportMetrics = Guid.Parse("D9A4A22E-2633-41C6-8FEE-DD94459F9A8E");

        public static Guid DatabaseReportMetrics = Guid.Parse("D355E43C-00B9-4FB7-82E0-369EC9AF27ED");

        public static Guid SystemMetricTimeComparison = Guid.Parse("A3FA430A-515E-473C-88A7-2BE76F1DAF65");

        public static Guid ServerMetricTimeComparison = Guid.Parse("740054CD-20AB-434E-997C-B4543CCEE237");

        public static Guid DatabaseMetricTimeComparison = Guid.Parse("E34A4DC7-5C1F-48C2-B235-1AD6B4E2F3BC");


        /// <summary>
        /// This list must be declared after the six metric ids, or static initialisation order
        /// would leave empty Guids in it.
        /// </summary>
        public static List<Guid> ContainsMetrics = new List<Guid>()
        {
            SystemReportMetrics,
            ServerReportMetrics,
            DatabaseReportMetrics,
            SystemMetricTimeComparison,
            ServerMetricTimeComparison,
            DatabaseMetricTimeComparison
        };

        /// <summary>
        /// A subset of ContainsMetrics: the three time comparison ids. The same declaration-order
        /// rule applies.
        /// </summary>
        public static List<Guid> ContainsTimePeriods = new List<Guid>()
        {
            SystemMetricTimeComparison,
            ServerMetricTimeComparison,
            DatabaseMetricTimeComparison
        };

        /// <summary>
        /// Fri Aug 11 10:58:37 2017
        /// List with categories, only one select resource is allowed,
        /// main purpose of this list is to be used for multiple resource selectors,
        /// 
        /// all instances must be set for all categories in this list, 
        /// for correct behavior of the multiple resource selector. 
        /// </summary>
        public static List<int> SingleResourceCategories = new List<int> { 20, 21, 22, 23, 24, 25, 26 };

        /// <summary>
        /// Fri Aug 11 10:58:37 2017
        /// List with categories, for which only one SQL Server instance will be opened 
        /// at a time, at the given moment.
        /// 
        /// Mainly used for switching from one instance to another.
        /// (one intentional selected custom report can be full screen expanded)
        /// </summary>
        public static List<int> SingleInstanceCategories = new List<int> { 20, 21, 22, 23, 24, 25, 26 };

        #endregion
    }

    /// <summary>
    /// Category ids for reports; these must match the stored category records.
    /// </summary>
    public static class ReportCategoriesGuids
    {
        /// <summary>
        /// Fri Mar 03 15:41:32 2017
        /// The Id of the category. This Id is used to populate the Custom category.
        /// </summary>
        public static Guid Custom = Guid.Parse("6605e069-7d6d-4f67-b768-a1cf877a5a66");

        /// <summary>
        /// Fri Mar 03 15:41:32 2017
        /// The Id of the Top 10 category
        /// </summary>
        public static Guid Top10 = Guid.Parse("659d4f2f-56e8-4dcf-bda2-1ccae9d16f93");

        /// <summary>
        /// Fri Mar 03 15:41:32 2017
        /// The Id of the Summary category
        /// </summary>
        public static Guid Summary = Guid.Parse("f24ced5e-710b-48d8-ab35-4fa661062331");

        /// <summary>
        /// Fri Mar 03 15:41:32 2017
        /// The Id of the Alerts category
        /// </summary>
        public static Guid Alerts = Guid.Parse("a180ea69-4a08-4a29-ac93-4cc108d4eca1");

        /// <summary>
        /// Fri Mar 03 15:41:32 2017
        /// The Id of the Statistics category
        /// </summary>
        public static Guid Statistics = Guid.Parse("3105e089-7d2d-4f97-b768-a1cf877a5abf");

        /// <summary>
        /// Fri Mar 03 15:41:32 2017
        /// The Id of the Time Slice Comparison category
        /// </summary>
        public static Guid TimeSliceComparison = Guid.Parse("e3cac22f-d7fa-408f-86c9-e3eedc4e4a68");

        /// <summary>
        /// Fri Mar 03 15:41:32 2017
        /// The Id of the Performance category
        /// </summary>
        public static Guid Performance = Guid.Parse("caf65e28-51d6-4063-bfcb-23a792ca2ffc");

        /// <summary>
        /// Fri Mar 03 15:41:32 2017
        /// The Id of the Indexes category
        /// </summary>
        public static Guid Indexes = Guid.Parse("c678e3e1-8160-4dab-be03-ef06edf36443");
    }
}

using System;

namespace SelsaRen.Monitor.Shared
{
    /// <summary>
    /// Service options that can be set from client
    /// </summary>
    [Serializable]
    public sealed class ServiceOptions
    {
        #region Static fields
        /// <summary>
        /// Lazily loaded singleton instance
        /// </summary>
        private static readonly Lazy<ServiceOptions> m_instance = new Lazy<ServiceOptions>(() => InitializeAndLoad());

        /// <summary>
        /// Singleton instance
        /// </summary>
        public static ServiceOptions Instance
        {
            // Lazy<T> defaults to thread-safe execution, so the file is read once, on first
            // access, even when several threads race to get here.
            get { return m_instance.Value; }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Default constructor. Sets the default option values
        /// </summary>
        private ServiceOptions()
        {
            // These assignments are the defaults; the load in InitializeAndLoad starts from an
            // instance built here.
            DefaultPath = FileSystem.MonitorActionResultFolder;
            // The property comment says seconds, but 1000 would be a long fetch interval in
            // seconds, so check the consumer before changing the unit.
            MinimumQueryWaitTime = 1000;
            TestModeEnabled = false;

            AmountOfDaysToPurgeAutomatic = 30;
            // This is a placeholder date far in the past, so an age check against it shows that a
            // purge is due at once.
            DateOfLastPurging = new DateTime(1, 1, 1, 1, 0, 0);
            SevenDaysGroupingInterval = 30;
            OneDayGroupingInterval = 20;
            CanAlwaysCalculateBaselines = false;
            ForceCommentsOnResolve = true;
            GenerateReportOnResolve = false;
            // Guid.Empty stands for no email profile being chosen.
            EmailProfileId = Guid.Empty;

            // MinimumQueryBlockingTime has no assignment here, so it keeps the long default of
            // zero.
            CaptureQueriesWithZeroHandle = false;
            IdleTimeoutInMinutes = 15;
            // The ping timeout is in milliseconds, while ReportCommandTimeout is in seconds and
            // IdleTimeoutInMinutes is in minutes.
            SystemPingTimout = 3000;
            ReportCommandTimeout = 120;
            LimitReportQueryTo500Chars = true;
            IgnoreQueryFilter = false;
        }
        #endregion
        #region Properties
        /// <summary>
        /// Amount of days after which should automatic purge of raw and uncompressed data occur
        /// </summary>
        public int AmountOfDaysToPurgeAutomatic { get; set; }
        /// <summary>
        /// Date and time of the last performed automatic purge of raw and uncompressed data
        /// </summary>
        public DateTime DateOfLastPurging { get; set; }
        /// <summary>
        /// Default path where are saved measurements
        /// </summary>
        public string DefaultPath { get; set; }
        /// <summary>
        /// Fetch interval in seconds
        /// </summary>
        public int MinimumQueryWaitTime { get; set; }
        /// <summary>
        /// For baselines that were created today, use data from last 1 day
        /// </summary>
        public int OneDayGroupingInterval { get; set; }
        /// <summary>
        /// For baselines that were created 7 or more days ago, use data from last 30 days
        /// </summary>
        public int SevenDaysGroupingInterval { get; set; }
        /// <summary>
        /// If true, Monitor configuration will be made on other server then SQL server.<br></br>
        /// Monitored SQL instance will be referred to as Test server.
        /// </summary>
        public bool TestModeEnabled { get; set; }
        /// <summary>
        /// Fetch interval for blocked sessions
        /// </summary>
        public long MinimumQueryBlockingTime { get; set; }
        /// <summary>
        /// Allow creating new baselines every day even if they are permanent and other parameters are met
        /// </summary>
        public bool CanAlwaysCalculateBaselines { get; set; }
        /// <summary>
        /// If set a comment will be forced when an alert is resolved
        /// </summary>
        public bool ForceCommentsOnResolve { get; set; }
        /// <summary>
        /// If set an autoreport will be generated when an alert is resolved
        /// </summary>
        public bool GenerateReportOnResolve { get; set; }
        /// <summary>
        /// Email profile to be used for sending email alerts
        /// </summary>
        public Guid EmailProfileId { get; set; }
        /// <summary>
        /// Capture queries with Zero Handle
        /// </summary>
        public bool CaptureQueriesWithZeroHandle { get; set; }
        /// <summary>
        /// Timeout in minutes after which idle query window will be closed
        /// </summary>
        public int IdleTimeoutInMinutes { get; set; }
        /// <summary>
        /// Timeout in miliseconds for pinging SQL Server system
        /// </summary>
        public int SystemPingTimout { get; set; }
        /// <summary>
        /// Timeout in seconds for executing queries against SQL servers for MMW server reports
        /// </summary>
        public int ReportCommandTimeout { get; set; }
        /// <summary>
        /// Limit the size of query text to first 500 characters when saving snapshots and in alert detection reports
        /// </summary>
        public bool LimitReportQueryTo500Chars { get; set; }
        /// <summary>
        /// Ignore query filter for capturing events
        /// </summary>
        public bool IgnoreQueryFilter { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Save the options object to (xml) file
        /// </summary>
        public void Save()
        {
            // This overwrites the options file with the current values; the false flag is passed
            // through to FileSystem.ToFile unchanged.
            FileSystem.ToFile(this, FileSystem.ServiceOptionsFile, false);
        }
        /// <summary>
        /// If the options file does not exist, it will be created
        /// </summary>
        public void CreateIfNotExists()
        {
            // This writes only when no file exists, so it never overwrites values already saved.
            if (!FileSystem.Exists(FileSystem.ServiceOptionsFile))
            {
                this.Save();
            }
        }
        /// <summary>
        /// Initialize ServiceOptions from file or with default values
        /// </summary>
        /// <returns></returns>
        private static ServiceOptions InitializeAndLoad()
        {
            // A freshly built default instance goes in as the fallback, so defaults apply when the
            // file cannot supply values.
            return FileSystem.FromFile(FileSystem.ServiceOptionsFile, new ServiceOptions());
        }
        #endregion
    }//class
}//ns

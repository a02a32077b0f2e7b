/*
 * Keeps the look-back window, in hours, for each dashboard chart and builds the caption text each
 * chart shows from that window. The intervals fall into three groups: hourly query charts,
 * resource charts and wait-stat charts, and each group has its own label-refresh method. Setting
 * an interval raises change notification only for that interval property, not for the computed
 * labels. A caller that changes intervals must then call the matching Raise...LabelsChanged
 * method, or RaiseAllLabelsChanged, before bound captions show the new hour count.
 */
using SelsaRen.Common.Shared;
using GalaSoft.MvvmLight;

namespace SelsaRen.QueryExecutionPlan.ViewModel
{
    public class DashboardIntervalsViewModel : ViewModelBase
    {
        #region Fields

        //Default interval values in hours
        private int m_hourlyIntervalsDurationInterval = 1;
        /// <summary>
        /// The four hourly query charts start at a one-hour window.
        /// </summary>
        private int m_hourlyExecutionCountInterval = 1;
        private int m_hourlyUniqueQueriesInterval = 1;
        private int m_hourlyExecutedRowsInterval = 1;
        /// <summary>
        /// Resource and wait-stat charts start at an eight-hour window, so their captions read "8
        /// hours" until changed.
        /// </summary>
        private int m_resourcesConsumptionInterval = 8;
        private int m_resourcesReadsWritesInterval = 8;
        private int m_resourcesElapsedTimeInterval = 8;
        private int m_waitStatsTypesInterval = 8;
        private int m_waitStatsLongestTimeInterval = 8;
        private int m_waitStatsIntervalTimeInterval = 8;

        #endregion Fields

        #region Properties

        /// <summary>
        /// Drives HourlyIntervalsDurationLabel, which stays stale after a change until
        /// RaiseHourlyLabelsChanged runs.
        /// </summary>
        public int HourlyIntervalsDurationInterval
        {
            get { return m_hourlyIntervalsDurationInterval; }
            set
            {
                // Stores the value with no range check and raises notification even when it is
                // unchanged; zero or negative hours are accepted and flow straight into the
                // caption.
                m_hourlyIntervalsDurationInterval = value;
                RaisePropertyChanged("HourlyIntervalsDurationInterval");
            }
        }

        public int HourlyExecutionCountInterval
        {
            get { return m_hourlyExecutionCountInterval; }
            set
            {
                m_hourlyExecutionCountInterval = value;
                RaisePropertyChanged("HourlyExecutionCountInterval");
            }
        }

        public int HourlyUniqueQueriesInterval
        {
            get { return m_hourlyUniqueQueriesInterval; }
            set
            {
                m_hourlyUniqueQueriesInterval = value;
                RaisePropertyChanged("HourlyUniqueQueriesInterval");
            }
        }

        public int HourlyExecutedRowsInterval
        {
            get { return m_hourlyExecutedRowsInterval; }
            set
            {
                m_hourlyExecutedRowsInterval = value;
                RaisePropertyChanged("HourlyExecutedRowsInterval");
            }
        }

        #region Resources

        /// <summary>
        /// Drives ResourcesConsumptionLabel; a change leaves that caption stale until
        /// RaiseResourcesLabelsChanged runs.
        /// </summary>
        public int ResourcesConsumptionInterval
        {
            get { return m_resourcesConsumptionInterval; }
            set
            {
                m_resourcesConsumptionInterval = value;
                RaisePropertyChanged("ResourcesConsumptionInterval");
            }
        }

        public int ResourcesReadsWritesInterval
        {
            get { return m_resourcesReadsWritesInterval; }
            set
            {
                m_resourcesReadsWritesInterval = value;
                RaisePropertyChanged("ResourcesReadsWritesInterval");
            }
        }

        public int ResourcesElapsedTimeInterval
        {
            get { return m_resourcesElapsedTimeInterval; }
            set
            {
                m_resourcesElapsedTimeInterval = value;
                RaisePropertyChanged("ResourcesElapsedTimeInterval");
            }
        }

        #endregion Resources

        #region Wait stats

        public int WaitStatsTypesInterval
        {
            get { return m_waitStatsTypesInterval; }
            set
            {
                m_waitStatsTypesInterval = value;
                RaisePropertyChanged("WaitStatsTypesInterval");
            }
        }

        public int WaitStatsLongestTimeInterval
        {
            get { return m_waitStatsLongestTimeInterval; }
            set
            {
                m_waitStatsLongestTimeInterval = value;
                RaisePropertyChanged("WaitStatsLongestTimeInterval");
            }
        }

        public int WaitStatsIntervalTimeInterval
        {
            get { return m_waitStatsIntervalTimeInterval; }
            set
            {
                m_waitStatsIntervalTimeInterval = value;
                RaisePropertyChanged("WaitStatsIntervalTimeInterval");
            }
        }

        #endregion Wait stats

        /// <summary>
        /// Pluralises by comparing with 1 only. An interval of 1 gives "in the last 1 hour", 8
        /// gives "in the last 8 hours", and 0 also gives "0 hours". The text is rebuilt on every
        /// read, so it is current whenever a label notification makes bindings read it again.
        /// </summary>
        public string HourlyIntervalsDurationLabel => $"Top 10 queries, based on average duration, in the last " +
                                                      $"{HourlyIntervalsDurationInterval} hour{(HourlyIntervalsDurationInterval == 1 ? "" : "s")}";

        public string HourlyExecutionCountLabel => $"Top 10 queries, based on execution count, in the last " +
                                                   $"{HourlyExecutionCountInterval} hour{(HourlyExecutionCountInterval == 1 ? "" : "s")}";

        public string HourlyUniqueQueriesLabel => $"Number of unique queries executed in the last {HourlyUniqueQueriesInterval} " +
                                                  $"hour{(HourlyUniqueQueriesInterval == 1 ? "" : "s")}";

        public string HourlyExecutedRowsLabel => $"Top 10 queries, based on executed rows, in the last " +
                                                 $"{HourlyExecutedRowsInterval} hour{(HourlyExecutedRowsInterval == 1 ? "" : "s")}";

        /// <summary>
        /// Same pluralisation rule; with the default of 8 this reads "Worker time consumption last
        /// 8 hours grouped by intervals".
        /// </summary>
        public string ResourcesConsumptionLabel => $"Worker time consumption last {ResourcesConsumptionInterval} hour" +
                                                   $"{(ResourcesConsumptionInterval == 1 ? "" : "s")} grouped by intervals";


        public string ResourcesReadsWritesLabel => $"Logical reads/writes, last {ResourcesReadsWritesInterval} hour" +
                                                   $"{(ResourcesReadsWritesInterval == 1 ? "" : "s")}, grouped by intervals";


        public string ResourcesElapsedTimeLabel => $"Elapsed query time last {ResourcesElapsedTimeInterval} hour" +
                                                   $"{(ResourcesElapsedTimeInterval == 1 ? "" : "s")}, grouped by intervals";


        /// <summary>
        /// With the default of 8 this reads "Top 10 wait types in the last 8 hours".
        /// </summary>
        public string WaitStatsTypesLabel => $"Top 10 wait types in the last {WaitStatsTypesInterval} hour" +
                                             $"{(WaitStatsTypesInterval == 1 ? "" : "s")}";

        public string WaitStatsLongestTimeLabel => $"Top 10 queries with the longest wait time in last " +
                                                   $"{WaitStatsLongestTimeInterval} hour{(WaitStatsLongestTimeInterval == 1 ? "" : "s")}";

        public string WaitStatsIntervalTimeLabel => $"Total wait time per interval in the last {WaitStatsIntervalTimeInterval}" +
                                                    $" hour{(WaitStatsIntervalTimeInterval == 1 ? "" : "s")}";

        #endregion Properties

        #region Methods

        /// <summary>
        /// Raise hourly labels changed
        /// </summary>
        public void RaiseHourlyLabelsChanged()
        {
            // Notifies only the four hourly captions; the interval properties were already
            // notified by their own setters.
            RaisePropertyChanged("HourlyIntervalsDurationLabel");
            RaisePropertyChanged("HourlyExecutionCountLabel");
            RaisePropertyChanged("HourlyExecutedRowsLabel");
            RaisePropertyChanged("HourlyUniqueQueriesLabel");
        }

        /// <summary>
        /// Raise resources labels changed
        /// </summary>
        public void RaiseResourcesLabelsChanged()
        {
            // Covers the three resource captions and should follow any change to a resource
            // interval.
            RaisePropertyChanged("ResourcesConsumptionLabel");
            RaisePropertyChanged("ResourcesReadsWritesLabel");
            RaisePropertyChanged("ResourcesElapsedTimeLabel");
        }

        public void RaiseWaitStatsLabelsChanged()
        {
            // Covers the three wait-stat captions; like the other refresh methods it changes no
            // state, so repeated calls only repeat notifications.
            RaisePropertyChanged("WaitStatsTypesLabel");
            RaisePropertyChanged("WaitStatsLongestTimeLabel");
            RaisePropertyChanged("WaitStatsIntervalTimeLabel");
        }

        /// <summary>
        /// Raise all labels properties
        /// </summary>
        public void RaiseAllLabelsChanged()
        {
            // Runs the three group refreshes in turn, raising all ten caption notifications.
            RaiseHourlyLabelsChanged();
            RaiseResourcesLabelsChanged();
            RaiseWaitStatsLabelsChanged();
        }

        #endregion Methods
    }
}

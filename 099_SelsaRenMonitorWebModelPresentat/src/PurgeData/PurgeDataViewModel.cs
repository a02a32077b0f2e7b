/*
 * Holds the purge data page state for a source and a user. Each of four data kinds (alerts,
 * deadlocks, measured values, query waits) has a retention period and an on/off flag. Selected
 * days and an automatic-purge flag complete the settings.
 */
using System;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.PurgeData
{
    /// <summary>
    /// View model for purge data page
    /// </summary>
    public class PurgeDataViewModel
    {
        public PurgeDataViewModel()
        {
        }

        /// <summary>
        /// Read by the four period initializers each time a model is constructed, so every new
        /// instance starts each period at 30.
        /// </summary>
        private static int DEFAULT_DAYS = 30;

        public Guid Id { get; set; }
        public Guid SourceId { set; get; }
        public Guid UserId { set; get; }
        public int AlertsPeriodValue { get; set; } = DEFAULT_DAYS;
        public int DeadlocksPeriodValue { get; set; } = DEFAULT_DAYS;
        public int MeasuredValuesPeriodValue { get; set; } = DEFAULT_DAYS;
        public int QueryWaitsPeriodValue { get; set; } = DEFAULT_DAYS;
        public int SelectedDay { get; set; }
        public int SelectedDayAutomatic { get; set; }
        public bool AutomaticPurgingIsSelected { get; set; }
        public bool AlertsPeriodOn { get; set; }
        public bool DeadlocksPeriodOn { get; set; }
        public bool MeasuredValuesPeriodOn { get; set; }
        public bool QueryWaitsPeriodOn { get; set; }
    }
}

/*
 * Time binding settings: a calendar start and end date, a calendar language code and the first day
 * of the week. It also holds the starting month and week values for the fiscal, manufacturing and
 * reporting calendars, plus enums for fiscal year naming and the reporting week-to-month pattern.
 */
using System;
using SSASLoader.MetadataEnums;

namespace SSASLoader.MetadataModels.Server.Other.Binding.TimeBinding
{
    public class TimeBindingMetadata : BindingMetadata
    {
        public DateTime CalendarEndDate { get; set; }
        /// <summary>
        /// Held as a plain int code, not as a culture object.
        /// </summary>
        public int CalendarLanguage { get; set; }
        public DateTime CalendarStartDate { get; set; }
        public int FirstDayOfWeek { get; set; }
        public int FiscalFirstDayOfMonth { get; set; }
        public int FiscalFirstMonth { get; set; }
        public FiscalYearNameMetadata FiscalYearName { get; set; }
        public int ManufacturingExtraMonthQuarter { get; set; }
        public int ManufacturingFirstMonth { get; set; }
        public int ManufacturingFirstWeekOfMonth { get; set; }
        public int ReportingFirstMonth { get; set; }
        public int ReportingFirstWeekOfMonth { get; set; }
        public ReportingWeekToMonthPatternMetadata ReportingWeekToMonthPattern { get; set; }
    }
}

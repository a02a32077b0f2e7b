/*
 * One point of a time series: a timestamp and its value.
 */
using System;

namespace SelsaRen.Defrag.UI.Reports.Models
{
    public class StatisticsEntryModel
    {
        public DateTime DateTime { get; set; }
        public double Value { get; set; }
    }
}

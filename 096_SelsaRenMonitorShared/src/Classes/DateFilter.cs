/*
 * Holds a query time window, either as a relative range of hours or as explicit start and end
 * dates. CalculateFilter turns a relative range into a concrete StartDate counted back from the
 * current local time. The explicit-date constructor leaves StartRange as Unknown, so
 * CalculateFilter keeps those dates unchanged.
 */
using System;

namespace SelsaRen.Monitor.Shared.Classes
{
    [Serializable]
    public class DateFilter
    {
        public DateFilter()
        {
            StartRange = FilterRange.Unknown;
            StartDate = null;
            EndDate = null;
        }

        public DateFilter(int hours) : this()
        {
            // The int is cast to FilterRange without a check, so any hour count is stored, even
            // one with no named member.
            StartRange = (FilterRange) hours;
        }

        public DateFilter(DateTimeOffset startDate, DateTimeOffset endDate) : this()
        {
            StartDate = startDate;
            EndDate = endDate;
        }

        public FilterRange StartRange { get; set; }
        public DateTimeOffset? StartDate { get; set; }
        public DateTimeOffset? EndDate { get; set; }


        public void CalculateFilter()
        {
            if (StartRange == FilterRange.Unknown)
            {
                return;
            }

            // Example: a StartRange worth 24 sets StartDate to now minus 24 hours, and EndDate
            // keeps its value.
            StartDate = DateTimeOffset.Now.AddHours(-(int) StartRange);
        }

        public bool HasEndDate => EndDate.HasValue;
        public bool HasStartDate => StartDate.HasValue;
    }
}

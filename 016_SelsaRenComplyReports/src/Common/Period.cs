/*
 * A date range where either end may be open; ToString renders it as start, a dash, then end.
 */
using System;
using System.Reflection;

namespace SelsaRen.Comply.Reports.Common
{
    [Serializable]
    [Obfuscation(Exclude = true, ApplyToMembers = true)]    
    public class Period
    {
        public DateTime? StartDate { get; set; }

        public DateTime? EndDate { get; set; }

        public override string ToString()
        {
            return "{0} - {1}".FormatAuto(StartDate, EndDate);
        }
    }
}

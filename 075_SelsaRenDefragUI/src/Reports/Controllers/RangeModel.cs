/*
 * Adjusted reporting window and grouping unit passed to GetGroupIndexes.
 */
using System;

namespace SelsaRen.Defrag.UI.Reports.Controllers
{
    public class RangeModel
    {
        public DateTime From { get; set; }
        public DateTime To { get; set; }
        public string Unit { get; set; }
    }
}

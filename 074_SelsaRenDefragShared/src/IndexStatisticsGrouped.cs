/*
 * Holds one index's statistics both as separate lists of dates, fragmentation and sizes and as
 * DateFrag records.
 */
using System.Collections.Generic;

namespace SelsaRen.Defrag.Shared
{
    public class IndexStatisticsGrouped
    {
        public List<System.DateTimeOffset> Date { get; set; }
        public List<double> Fragmentation { get; set; }
        public List<double> Size { get; set; }

        public List<DateFrag> DateFrag { get; set; }

        public int Index { get; set; }
    }
}

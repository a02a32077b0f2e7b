/*
 * One dated sample of an index's fragmentation and size, used by Prediction as a trend point.
 */
using System;

namespace SelsaRen.Defrag.Shared
{
    public class DateFrag
    {
        public double Fragmentation { get; set; }
        public double Size { get; set; }
        public DateTimeOffset Date { get; set; }
    }
}

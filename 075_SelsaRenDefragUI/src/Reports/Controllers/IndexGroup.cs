/*
 * Row shape for GetGroupIndexes results; Entity Framework's SqlQuery maps result columns to these
 * properties by name, so names must match columns.
 */
using System;

namespace SelsaRen.Defrag.UI.Reports.Controllers
{
    public class IndexGroup
    {
        public DateTime interval_start { get; set; }
        public int FirstGroup { get; set; }
        public int SecondGroup { get; set; }
        public int ThirdGroup { get; set; }
        public int FourthGroup { get; set; }
        public double SpaceUsage { get; set; }
        public double Fragmentation { get; set; }
        public int PageDensity { get; set; }
        public int Fragments { get; set; }
    }
}

/*
 * Holds one table's storage and fragmentation statistics as display strings. Every value is a
 * string, so callers assign already formatted text and nothing here parses or checks it.
 */
namespace SelsaRen.Common.Documenter.Classes
{
    public class TableStat
    {
        /// <summary>
        /// Count-like fields start at "0", Owner and Name start empty, and every other metric
        /// starts as "-", so a field that is never filled still shows a value.
        /// </summary>
        public TableStat()
        {
            Rows = "0";
            Owner = string.Empty;
            Name = string.Empty;
            Level = "-";
            Pages = "0";
            MinRectSize = "-";
            MaxRectSize = "-";
            AverageRectSize = "-";
            ForRecs = "-";
            Extents = "0";
            ExtentSwitches = "-";
            AverageFreeBytes = "-";
            AveragePageDensity = "-";
            ScanDensity = "-";
            BestCount = "-";
            ActualCount = "-";
            LogicFrag = "-";
            ExtentFrag = "-";
   
        }
        
        public string ActualCount { get; set; }
        public string AverageFreeBytes { get; set; }
        public string AveragePageDensity { get; set; }
        public string AverageRectSize { get; set; }
        public string BestCount { get; set; }
        public string ExtentFrag { get; set; }
        public string Extents { get; set; }
        public string ExtentSwitches { get; set; }
        public string ForRecs { get; set; }
        public string Level { get; set; }
        public string LogicFrag { get; set; }
        public string MaxRectSize { get; set; }
        public string MinRectSize { get; set; }
        public string Name { get; set; }
        public string Owner { get; set; }
        public string Pages { get; set; }
        public string Rows { get; set; }
        public string ScanDensity { get; set; }
    }
}

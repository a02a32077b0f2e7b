/*
 * Holds one statement's execution statistics for side-by-side comparison. Each property carries a
 * Display name that a grid or form can use as its header or label. The read counters are plain
 * integers that default to zero, while the scan and sort counts are nullable.
 */
using System.ComponentModel.DataAnnotations;

namespace SelsaRen.QueryExecutionPlan.ViewModel
{
    public class ComparisonViewModel
    {
        [Display(Name = "CPU time (ms)")]
        public int CpuTime { get; set; }

        [Display(Name = "Elapsed time (ms)")]
        public int ElapsedTime { get; set; }

        [Display(Name = "Execution")]
        public string Execution { get; set; }

        [Display(Name = "Execution type")]
        public string ExecutionType { get; set; }

        /// <summary>
        /// Nullable, unlike the read counters, so an absent count can be kept apart from zero
        /// scans.
        /// </summary>
        [Display(Name = "Index scans")]
        public int? IndexScans { get; set; }

        [Display(Name = "LOB logical reads")]
        public int LobLogical { get; set; }

        [Display(Name = "LOB physical reads")]
        public int LobPhysical { get; set; }

        [Display(Name = "LOB read ahead reads")]
        public int LobReadAhead { get; set; }

        [Display(Name = "Logical reads")]
        public int Logical { get; set; }

        [Display(Name = "Physical reads")]
        public int Physical { get; set; }

        [Display(Name = "Read ahead reads")]
        public int ReadAhead { get; set; }

        [Display(Name = "Sorts count")]
        public int? SortsCount { get; set; }

        [Display(Name = "Statement ID")]
        public int StatementId { get; set; }

        [Display(Name = "Table scans")]
        public int? TableScans { get; set; }
    }
}

/*
 * Time-keyed row holding one int for each series of the four-series reads/writes chart.
 */
namespace SelsaRen.QueryExecutionPlan.ViewModel
{
    public class ReadsWritesViewModel:QueryTimeBase
    {
        public int AvgLogicalReads { get; set; }
        public int AvgLogicalWrites { get; set; }
        public int MaxLogicalReads { get; set; }
        public int MaxLogicalWrites { get; set; }
    }
}

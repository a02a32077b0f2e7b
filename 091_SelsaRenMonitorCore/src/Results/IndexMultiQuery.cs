/*
 * Row shape for a query that returns one value per table and index.
 */
namespace SelsaRen.Monitor.Core.Results
{
    public class IndexMultiQuery
    {
        public int TableId { get; set; }
        public int IndexId { get; set; }
        public double Value { get; set; }
    }
}

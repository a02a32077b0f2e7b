/*
 * Row shape for a query that returns one value per database id.
 */
namespace SelsaRen.Monitor.Core.Results
{
    public class AvailabilityDatabaseMultiQuery
    {
        public int DatabaseId { get; set; }
        public double Value { get; set; }
    }
}

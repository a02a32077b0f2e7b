/*
 * Row shape for a query that returns one value per named key.
 */
namespace SelsaRen.Monitor.Core.Results
{
    public class MultiQuery
    {
        public string KeyName { get; set; }
        public double Value { get; set; }
    }
}

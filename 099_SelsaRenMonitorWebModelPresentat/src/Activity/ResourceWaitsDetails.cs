/*
 * One wait row: category and type names, plus integer wait time, waiter count and cumulative wait
 * time.
 */
namespace SelsaRen.Monitor.Web.Model.PresentationModel.Activity
{
    public class ResourceWaitsDetails
    {
        public string WaitsCategory { get; set; }

        public string WaitType { get; set; }

        public int WaitTime { get; set; }

        public int WaiterCount { get; set; }

        public int CumulativeWaitTime { get; set; }
    }
}

/*
 * One wait type's name and its total wait time.
 */
namespace SelsaRen.Monitor.Web.Model.PresentationModel.ServerGroup
{
    public class WaitStatsDataItem
    {
        public string WaitName { get; set; }
        public double TotalWaitTime { get; set; }
    }
}

/*
 * One pie slice for wait statistics: a Name and its Value.
 */
namespace SelsaRen.Monitor.Web.Model.PresentationModel.WaitStats
{
    public class WaitStatsPieChartData
    {
        public string Name { get; set; }
        public double Value { get; set; }
    }
}

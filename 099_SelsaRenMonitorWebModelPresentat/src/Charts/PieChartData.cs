/*
 * One pie chart slice with a name, a double percentage, a decimal Y value and a help content flag.
 */
namespace SelsaRen.Monitor.Web.Model.PresentationModel.Charts
{
    public class PieChartData
    {
        public string Name { get; set; }
        public double Percentage { get; set; }
        public decimal Y { get; set; }
        public bool HasHelpContent { get; set; }
    }
}

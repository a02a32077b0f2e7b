/*
 * X-axis settings: a datetime axis by default, with Min and Max left unset unless assigned.
 */
namespace SelsaRen.Monitor.Reporting.Model.HtmlModels.HighchartModels
{
    public class HCXAxis
    {
        public object Min { get; set; }
        public object Max { get; set; }

        public string Type { get; set; } = "datetime";
        public HCLabels Labels { get; set; } = new HCLabels();

    }
}

/*
 * Carries the subtitle text placed in the chart configuration.
 */
namespace SelsaRen.Monitor.Reporting.Model.HtmlModels.HighchartModels
{
    public class HCSubtitle
    {
        public string Text { get; set; }
    }
}

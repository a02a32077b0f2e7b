/*
 * Holds a numeric metric value paired with its text description.
 */
namespace SelsaRen.Monitor.Web.Model.PresentationModel.Charts
{
    public class MetricValueConverter
    {
        public double Value { get; set; }
        public string Description { get; set; }
    }
}

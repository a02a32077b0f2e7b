/*
 * Marker setting for series data points, enabled unless set false.
 */
namespace SelsaRen.Monitor.Reporting.Model.HtmlModels.HighchartModels
{
    public class HCDataMarker
    {
        #region Properties

        public bool Enabled { get; set; } = true;

        #endregion
    }
}

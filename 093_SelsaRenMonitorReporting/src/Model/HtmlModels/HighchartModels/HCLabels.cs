/*
 * Label setting, enabled by default until Enabled is set false.
 */
namespace SelsaRen.Monitor.Reporting.Model.HtmlModels.HighchartModels
{
    public class HCLabels
    {
        #region Properties

        public bool Enabled { get; set; } = true;

        #endregion
    }
}

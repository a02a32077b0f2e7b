using SelsaRen.Monitor.Reporting.Model.ReportParams;
using SelsaRen.Monitor.Reporting.Model.XmlNodes;
using SelsaRen.Monitor.Reporting.Types.XmlTypes;
using SelsaRen.Monitor.Reporting.Model.HtmlModels.HighchartModels;

namespace SelsaRen.Monitor.Reporting.Model.HtmlModels.Chart
{
    /// <summary>
    /// Drawing Chart Class
    /// </summary>
    public class DrawingChart:Chart
    {
        #region Constructor

        /// <summary>
        /// Chart objects Constructor
        /// </summary>
        public DrawingChart(ChartNode chartNode, ReportParameters reportParams)
            : base(chartNode, reportParams)
        { }

        #endregion
    }
}

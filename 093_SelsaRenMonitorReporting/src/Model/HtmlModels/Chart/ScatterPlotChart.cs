using SelsaRen.Monitor.Reporting.Model.ReportParams;
using SelsaRen.Monitor.Reporting.Model.XmlNodes;
using SelsaRen.Monitor.Shared.DotNet;
using SelsaRen.Monitor.Shared;
using SelsaRen.Monitor.Reporting.Model.HtmlModels.HighchartModels;

namespace SelsaRen.Monitor.Reporting.Model.HtmlModels.Chart
{
    /// <summary>
    /// Scatter Plot Chart class
    /// </summary>
    public class ScatterPlotChart : Chart
    {
        #region Constructor

        /// <summary>
        /// Chart objects Constructor
        /// </summary>
        public ScatterPlotChart(ChartNode chartNode, ReportParameters reportParams)
            : base(chartNode, reportParams)
        { }

        #endregion
    }
}

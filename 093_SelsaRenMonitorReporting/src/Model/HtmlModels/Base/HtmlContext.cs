/*
 * Builds the HTML for one report. GenerateHtml first runs all chart and table queries in parallel.
 * It then appends each item's markup to Body and each item's script to Script, in list order, and
 * ends with one script block that holds every item's script.
 */
using SelsaRen.Monitor.Reporting.Model.HtmlModels.Chart;
using SelsaRen.Monitor.Reporting.Model.HtmlModels.Table;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace SelsaRen.Monitor.Reporting.Model.HtmlModels.Base
{
    public class HtmlContext
    {
        public List<ReportItem> ReportItems { get; set; } = new List<ReportItem>();
        public string Body { get; set; }
        public string Script { get; set; }

        public string GenerateHtml()
        {
            ExecuteItems();

            foreach (ReportItem report in ReportItems)
            {
                Body += report.ToHtml();
                Script += report.ToScript();
            }
            return Body + "<script>" + Script + "</script>";
        }

        /// <summary>
        /// Only Chart and Table items are queried. The method blocks until every started task
        /// finishes, so ToHtml and ToScript then see loaded data.
        /// </summary>
        private void ExecuteItems()
        {
            List<Task> myTasks = new List<Task>();
            foreach (ReportItem item in ReportItems)
            {
                if (item is Chart.Chart || item is Table.Table)
                {
                    var currentItem = item;
                    myTasks.Add(Task.Factory.StartNew(() => currentItem.ExecuteQuery()));
                    Thread.Sleep(10);
                }
            }
            Task.WaitAll(myTasks.ToArray());
        }
    }
}

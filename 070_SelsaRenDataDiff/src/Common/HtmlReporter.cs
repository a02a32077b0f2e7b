using SelsaRen.Common.UI;
using SelsaRen.DataDiff.Engine;

namespace SelsaRen.DataDiff.Common
{

    /// <summary>
    /// Generates HTML report for a data compare project
    /// </summary>
    public class HtmlReporter : HtmlReporterBase
    {

        /// <summary>
        /// Creates a new instance of the data compare HTML Reporter
        /// </summary>
        /// <param name="project">Data compare project</param>
        /// <param name="dho"><see cref="DataHtmlOptions"/> object containing options for generating report</param>
        /// <param name="pi"><see cref="IProgressInfo"/> object to handle progress callbacks and linked with GUI objects</param>
        public HtmlReporter(DataDiffProject project, DataHtmlOptions dho, IProgressInfo pi)
            : base(project, dho, pi)
        {
            // The report is generated in non-interactive mode.
            SetInteractive(false);
        }
    }
}

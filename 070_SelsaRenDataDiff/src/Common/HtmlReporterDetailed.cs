using SelsaRen.Common.Logging;
using SelsaRen.Common.UI;
using SelsaRen.DataDiff.Engine;
using SelsaRen.DataDiff.Properties;


namespace SelsaRen.DataDiff.Common
{
	/// <summary>
	/// Detailed html reporter
	/// </summary>
	public class HtmlReporterDetailed : HtmlReporterBase
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="project">Project</param>
		/// <param name="dho">Report options</param>
		/// <param name="pi">IProgressInfo object.</param>
        public HtmlReporterDetailed(DataDiffProject project, DataHtmlOptions dho, IProgressInfo pi)
            : base(project, dho, pi)
        {
        }

	}
}

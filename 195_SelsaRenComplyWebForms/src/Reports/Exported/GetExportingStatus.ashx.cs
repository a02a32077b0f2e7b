/*
 * Returns an export's current status as plain text. The "Path" value is first turned into the
 * unique internal key that ExportProcessor expects.
 */
using SelsaRen.Comply.Reports.Exporting;
using System.Web;

namespace SelsaRen.Comply.WebForms.Reports.Exported
{
    public class GetExportingStatus : IHttpHandler
    {
        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";


            string currentExportedReport = context.Request.QueryString["Path"];
            if (currentExportedReport != null)
            {
                if (!currentExportedReport.Contains("\\"))
                {
                    currentExportedReport = HttpContext.Current.User.Identity.Name.Replace("\\", ".") + "\\" + currentExportedReport;
                }
                currentExportedReport = currentExportedReport.Replace(@"\\", @"\");
            }

            // When "Path" is missing, null is passed on as the key.
            var identity = ExportedReportIdentity.FromUniqueInternalKey(currentExportedReport);
            var status = ExportProcessor.GetExportingStatus(identity);

            context.Response.Clear();
            context.Response.Cache.SetCacheability(HttpCacheability.Public);
            // Setting the expiry to DateTime.MinValue makes every cached copy already stale, so
            // each poll gets a fresh status.
            context.Response.Cache.SetExpires(System.DateTime.MinValue);
            context.Response.Write(status);
        }



        public bool IsReusable
        {
            get
            {
                return false;
            }
        }

    }
}

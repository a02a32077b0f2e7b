using System.IO;
using System.Linq;
using SelsaRen.Comply.Crd.Api;
using SelsaRen.Comply.Reports.Exporting;
using SelsaRen.Comply.Shared.Types.Entities;
using System.Web;

namespace SelsaRen.Comply.WebForms.Reports.Exported
{
    public class GetExportedReport : IHttpHandler
    {

        /// <summary>
        /// Sends a stored export back as a file download; an empty or missing "Path" gives an empty
        /// response.
        /// </summary>
        public void ProcessRequest(HttpContext context)
        {
            string filename = context.Request.QueryString["Path"];
            if (!string.IsNullOrEmpty(filename))
            {
                context.Response.AddHeader("content-disposition", "attachment;filename=\"{0}\"".FormatWith(filename));
                // The content type is worked out before the database lookup, so an unsupported
                // extension throws before any query runs.
                context.Response.ContentType = GetContentType(filename);
                var bytes = GetReportDocument(ExportedReportIdentity.FromUsernameAndFilename(context.User.Identity.Name, context.Request.QueryString["Path"]));
                context.Response.BinaryWrite(bytes);
            }
        }

        /// <summary>
        /// Finds the stored row whose DocumentFilename equals the identity's unique internal key,
        /// and throws if no row matches.
        /// </summary>
        private byte[] GetReportDocument(ExportedReportIdentity identity)
        {
            var manager = new ComplyDbManager(Export.ConnectionString);

            manager.ExportedReports.AppendFilter(er => er.DocumentFilename, EntitySetFilterConstants.Equal, identity.ToUniqueInternalKey());

            ExportedReportEntity current = manager.ExportedReports.FirstOrDefault();
            if (current != null)
            {
                return current.DocumentData;
            }

            throw new System.ApplicationException("Exported report not found");
        }

        private string GetContentType(string filename)
        {
            // Path.GetExtension gives ".pdf" for "report.pdf", and the trim leaves "pdf". The
            // match is case-sensitive, so "PDF" falls through to the exception.
            string ext = Path.GetExtension(filename).TrimStart(".".ToCharArray());

            switch (ext)
            {
                case "pdf":
                    return "application/pdf";
                case "doc":
                    return "application/ms-word";
                case "xls":
                    return "application/vnd.xls";
                default:
                    throw new System.Exception("Unsupported file type");
            }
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

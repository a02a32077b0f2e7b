/*
 * Sends a finished export from the server's temp folder to the browser as a download. The file is
 * the first temp file whose name starts with the Id GUID followed by a dot.
 */
using System;
using System.IO;
using System.Linq;
using System.Web;

namespace SelsaRen.Comply.WebForms.Reports.Exported
{
    public class GetExportedReport : System.Web.IHttpHandler
    {
        public void ProcessRequest(HttpContext context)
        {
            var id = System.Guid.Parse(context.Request.QueryString["Id"]);
            var file = Directory.EnumerateFiles(Path.GetTempPath(), id.ToString() + ".*").FirstOrDefault();
            // The GUID prefix is stripped for the suggested name; for example, a temp file
            // "{id}.Audit.pdf" is offered as "Audit.pdf".
            var filename = Path.GetFileName(file).Replace(id.ToString() + ".", "");

            context.Response.AddHeader("content-disposition", ("attachment;filename=\"{0}\"").With(filename));
            context.Response.ContentType = GetContentType(Path.GetExtension(file));            
            context.Response.TransmitFile(file);
        }

        /// <summary>
        /// Receives an extension such as ".pdf" and trims the leading dot. Only pdf, doc, xls and
        /// csv map to a content type, and any other extension throws.
        /// </summary>
        string GetContentType(string filename)
        {
            var ext = Path.GetExtension(filename).TrimStart(new[] { '.' });
            switch (ext)
            {
                case "pdf": return "application/pdf";
                case "doc": return "application/ms-word";
                case "xls": return "application/vnd.xls";
                case "csv": return "text/csv";
            }
            throw new Exception("Unsupported file type");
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

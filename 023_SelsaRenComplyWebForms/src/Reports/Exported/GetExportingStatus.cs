/*
 * Answers polling with Ready or NotReady as plain text, depending on whether any temp file named
 * after the Id GUID followed by a dot exists yet.
 */
using System;
using System.IO;
using System.Linq;
using System.Web;
using SelsaRen.Comply.Reports;

namespace SelsaRen.Comply.WebForms.Reports.Exported
{
    public class GetExportingStatus : System.Web.IHttpHandler
    {
        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";
			var id = System.Guid.Parse(context.Request.QueryString["Id"]);
			var isExported = Directory.EnumerateFiles(Path.GetTempPath(), id.ToString() +".*").Any();
			context.Response.Clear();
			// Public cacheability with an expiry of DateTime.MinValue marks the response as
			// already stale.
			context.Response.Cache.SetCacheability(HttpCacheability.Public);
			context.Response.Cache.SetExpires(DateTime.MinValue);
			context.Response.Write(isExported ? ExportingStatus.Ready.ToString() : ExportingStatus.NotReady.ToString());
        }
        public bool IsReusable { get { return false; } }
    }
}

using System.Net;
using System.Net.Http;
using System.Security.Principal;
using System.Threading;
using System.Web.Http;
using SelsaRen.Monitor.Shared;
using SelsaRen.Monitor.Web.Model.PresentationModel.MonitorUsers;

namespace SelsaRen.Api.api
{
    /// <summary>
    /// Base of the monitor's API controllers: the JSON response and the reader-role check.
    /// </summary>
    public abstract class BaseApiController : ApiController
    {
        /// <summary>
        /// Set by the controllers from <see cref="IsInReaderRole"/>; readers may look but not change.
        /// </summary>
        protected bool isReader;

        protected readonly HubActionResult noAdminRights = new HubActionResult(HubActionResultCode.Error, "You need administrator rights for this action.");

        protected HttpResponseMessage CreateResponse(object result)
        {
            return this.Request.CreateResponse(HttpStatusCode.OK, result);
        }

        protected HttpResponseMessage CreateInfoResponse(object result)
        {
            return CreateResponse(result);
        }

        protected bool IsInReaderRole()
        {
            IPrincipal principal = RequestContext?.Principal ?? Thread.CurrentPrincipal;
            return principal != null && principal.IsInRole(Role.Reader.ToString());
        }
    }
}

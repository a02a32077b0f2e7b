/*
 * Extends ServiceMetadata with a single Application and a quiesce state rather than a list of
 * applications. It does not override LoadTopology, so loading is inherited unchanged.
 */
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.FormsService;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceApplications;
using SelsaRen.Common.SharePointLoader.Code.Helper;
using Microsoft.Data.SqlClient;
using Microsoft.SharePoint.Administration;
using Microsoft.SharePoint;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceDefinitions
{
    public class SessionStateService : ServiceMetadata
    {
        #region Constructors

        public SessionStateService(object spObject) : base(spObject)
        {

        }

        #endregion

        #region Properties
        /// <summary>
        /// A single value of the general ServiceApplication type; nothing in this class assigns it.
        /// </summary>
        public SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceApplications.ServiceApplication Application { get; internal set; }

        public QuiesceMode QuiesceState { get; internal set; }

        #endregion
    }
}

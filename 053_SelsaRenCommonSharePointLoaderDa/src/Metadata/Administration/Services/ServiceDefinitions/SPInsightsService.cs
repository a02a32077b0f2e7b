/*
 * Adds to WindowsService an auto-provision flag and a manage link, with no loading logic; both
 * properties have internal setters.
 */
using SelsaRen.Common.SharePointLoader.Code.Helper;
using Microsoft.SharePoint.BusinessInsights;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.Instances;
using SelsaRen.Common.SharePointLoader.Data.Metadata.WebApplication;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceDefinitions
{
    public class SPInsightsService : WindowsService
    {
        #region Constructors

        public SPInsightsService(object spObject) : base(spObject)
        {

        }

        #endregion

        #region Properties
        /// <summary>
        /// Unlike ManageLink, this flag carries Ignore.
        /// </summary>
        [Ignore]
        public bool AutoProvision { get; internal set; }

        public ActionLink ManageLink { get; internal set; }
        #endregion

    }
}

/*
 * Extends IisWebService and fills both the inherited Applications list, with
 * UserProfileApplication entries, and a JobDefinitions list. LoadTopology calls IisWebService's
 * two-argument override with false so that it skips its IisWebServiceApplication list. It then
 * assigns Applications and JobDefinitions from ServiceHelper.
 */
using SelsaRen.Common.SharePointLoader.Code.Helper;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceApplications;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.TimerJobs;
using Microsoft.SharePoint.Administration;
using System.Collections.Generic;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceDefinitions
{
    public class UserProfileService : IisWebService
    {
        #region Constructors

        public UserProfileService(object spObject) : base(spObject)
        {

        }

        #endregion

        #region Properties
        /// <summary>
        /// Only JobDefinitions is overridden here; Applications keeps IisWebService's declaration.
        /// </summary>
        [Topology]
        [Ignore]
        public override List<JobDefinition> JobDefinitions { get; internal set; }

        #endregion

        #region Functions

        public override void LoadTopology(object spObject)
        {
            base.LoadTopology(spObject, false);

            Applications = ServiceHelper.InitApplications<UserProfileApplication>(spObject);
            JobDefinitions = ServiceHelper.InitJobDefinitions(spObject);
        }

        #endregion
    }
}

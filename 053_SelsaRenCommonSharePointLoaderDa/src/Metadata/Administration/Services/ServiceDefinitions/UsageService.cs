/*
 * Describes a usage service with a UsageManager and an Applications list of UsageApplication
 * entries. LoadTopology calls the two-argument loader unqualified. Since this class derives
 * directly from ServiceMetadata and has no such override, ServiceMetadata's version runs with
 * includeApplications false, and Applications is assigned afterwards. This class does not set
 * UsageManager.
 */
using SelsaRen.Common.SharePointLoader.Code.Helper;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.UsageService;
using Microsoft.SharePoint.Administration;
using System.Collections.Generic;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceDefinitions
{
    public class UsageService : ServiceMetadata
    {
        #region Constructors

        public UsageService(object spObject) : base(spObject)
        {
        }

        [Topology]
        [Ignore]
        public override List<SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceApplications.ServiceApplication> Applications { get; internal set; }

        #endregion

        #region Properties

        public SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.UsageService.UsageManager UsageManager { get; internal set; }


        #endregion

        #region Functions

        public override void LoadTopology(object spObject)
        {
            // Here this acts like base.LoadTopology(spObject, false), unless a subclass overrides
            // the two-argument method.
            LoadTopology(spObject, false);

            Applications                = ServiceHelper.InitApplications<SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceApplications.UsageApplication>(spObject);
        }

        #endregion
    }
}

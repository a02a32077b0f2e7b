/*
 * Represents a service definition whose Applications are built as AppManagementServiceApplication
 * entries. Its LoadTopology runs the base loader for spObject without asking it for applications,
 * then sets Applications from ServiceHelper.InitApplications.
 */
using Microsoft.SharePoint.Administration;
using System.Collections.Generic;
using SelsaRen.Common.SharePointLoader.Code.Helper;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceApplications;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceDefinitions
{
    public class AppManagementService : ServiceMetadata
    {
        #region Constructors

        public AppManagementService(object spObject) : base(spObject)
        {

        }

        /// <summary>
        /// The override exists to carry this type's Topology and Ignore attributes; only code in
        /// the assembly can set it.
        /// </summary>
        [Topology]
        [Ignore]
        public override List<SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceApplications.ServiceApplication> Applications { get; internal set; }

        #endregion


        #region Functions

        public override void LoadTopology(object spObject)
        {
            // False is passed as includeApplications because the line after this one fills
            // Applications with the typed entries.
            base.LoadTopology(spObject, false);

            Applications = ServiceHelper.InitApplications<SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceApplications.AppManagementServiceApplication>(spObject);
        }

        #endregion

    }
}

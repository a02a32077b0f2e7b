/*
 * Describes a service definition whose Applications hold BdcServiceApplication entries built by
 * ServiceHelper.InitApplications. LoadTopology runs the ServiceMetadata loader with
 * includeApplications false first and sets Applications afterwards, so the typed list is the final
 * value.
 */
using SelsaRen.Common.SharePointLoader.Code.Helper;
using Microsoft.SharePoint.Administration;
using System.Collections.Generic;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceApplications;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceDefinitions
{
    public class BdcService : ServiceMetadata
    {
        #region Constructors

        public BdcService(object spObject) : base(spObject)
        {

        }

        #endregion

        #region Properties
        /// <summary>
        /// Redeclared to put the Topology and Ignore attributes on this type's list; the setter is
        /// internal.
        /// </summary>
        [Topology]
        [Ignore]
        public override List<SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceApplications.ServiceApplication> Applications { get; internal set; }

        #endregion

        #region Functions

        public override void LoadTopology(object spObject)
        {
             // Passing false means the base step is not asked for applications; the typed list on
             // the next line supplies them.
             base.LoadTopology(spObject, false);
            Applications = ServiceHelper.InitApplications<SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceApplications.BdcServiceApplication>(spObject);
        }

        #endregion
    }
}

/*
 * Describes a service definition whose applications are loaded as
 * AccessServicesWebServiceApplication items. LoadTopology calls the ServiceMetadata loader with
 * includeApplications false and then assigns Applications from ServiceHelper.InitApplications for
 * the same spObject.
 */
using SelsaRen.Common.SharePointLoader.Code.Helper;
using Microsoft.SharePoint.Administration;
using System.Collections.Generic;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceApplications;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceDefinitions
{
    public class AccessServicesWebService : ServiceMetadata
    {
        #region Constructors

        public AccessServicesWebService(object spObject) : base(spObject)
        {

        }

        /// <summary>
        /// Redeclared so that the Topology and Ignore attributes apply to this type's application
        /// list.
        /// </summary>
        [Topology]
        [Ignore]
        public override List<SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceApplications.ServiceApplication> Applications { get; internal set; }

        #endregion


        #region Functions
        public override void LoadTopology(object spObject)
        {
            base.LoadTopology(spObject, false);
            // Assigned after the base call, so this typed list is what Applications holds when
            // LoadTopology returns.
            Applications = ServiceHelper.InitApplications<AccessServicesWebServiceApplication>(spObject);
        }
        #endregion
    }
}

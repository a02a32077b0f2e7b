/*
 * Describes a service definition whose Applications are MetadataWebServiceApplication entries.
 * LoadTopology runs the ServiceMetadata loader with includeApplications false, then fills
 * Applications from ServiceHelper.InitApplications for the same spObject.
 */
using SelsaRen.Common.SharePointLoader.Code.Helper;
using Microsoft.SharePoint.Administration;
using System.Collections.Generic;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceApplications;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceDefinitions
{
    public class MetadataWebService : ServiceMetadata
    {
        #region Constructors

        public MetadataWebService(object spObject) : base(spObject)
        {

        }

        /// <summary>
        /// Redeclared for this type's Topology and Ignore attributes; the internal setter limits
        /// writes to the assembly.
        /// </summary>
        [Topology]
        [Ignore]
        public override List<SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceApplications.ServiceApplication> Applications { get; internal set; }


        #endregion
        #region Functions

        public override void LoadTopology(object spObject)
        {
            base.LoadTopology(spObject, false);

            Applications = ServiceHelper.InitApplications<MetadataWebServiceApplication>(spObject);
        }

        #endregion
    }
}

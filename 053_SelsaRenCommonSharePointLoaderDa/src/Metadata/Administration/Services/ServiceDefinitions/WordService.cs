/*
 * Describes a service definition whose Applications are WordServiceApplication entries.
 * LoadTopology runs the ServiceMetadata loader with includeApplications false, then fills
 * Applications from ServiceHelper.InitApplications for the same spObject.
 */
using SelsaRen.Common.SharePointLoader.Code.Helper;
using Microsoft.SharePoint.Administration;
using System.Collections.Generic;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceApplications;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceDefinitions
{
    public class WordService : ServiceMetadata
    {
        #region Constructors

        public WordService(object spObject) : base(spObject)
        {

        }

        /// <summary>
        /// Redeclared to carry this type's Topology and Ignore attributes; only assembly code sets
        /// it.
        /// </summary>
        [Topology]
        [Ignore]
        public override List<SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceApplications.ServiceApplication> Applications { get; internal set; }

        #endregion

        #region Properties

        public override void LoadTopology(object spObject)
        {
            // Runs first, so the typed list assigned next is the value Applications ends with.
            base.LoadTopology(spObject, false);
            Applications = ServiceHelper.InitApplications<SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceApplications.WordServiceApplication>(spObject);
        }
        #endregion
    }
}

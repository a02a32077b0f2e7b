/*
 * Models one service definition whose Applications list holds AccessServerWebServiceApplication
 * entries. LoadTopology first runs the ServiceMetadata loading for spObject with
 * includeApplications set to false. It then replaces Applications with the typed list that
 * ServiceHelper.InitApplications builds from the same spObject.
 */
using SelsaRen.Common.SharePointLoader.Code.Helper;
using Microsoft.SharePoint.Administration;
using System.Collections.Generic;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceApplications;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceDefinitions
{
    public class AccessServerWebService : ServiceMetadata
    {
        #region Constructors

        public AccessServerWebService(object spObject) : base(spObject)
        {

        }

        /// <summary>
        /// Overriding the inherited list lets this type attach its own Topology and Ignore
        /// attributes; the internal setter keeps assignment inside the assembly.
        /// </summary>
        [Topology]
        [Ignore]
        public override List<SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceApplications.ServiceApplication> Applications { get; internal set; }

        #endregion


        #region Functions
        public override void LoadTopology(object spObject)
        {
            // False means the base step is not asked for applications; the typed list assigned
            // next is the value left in Applications.
            base.LoadTopology(spObject, false);
            Applications = ServiceHelper.InitApplications<SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceApplications.AccessServerWebServiceApplication>(spObject);
        }

        #endregion
    }
}

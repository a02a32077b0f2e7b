/*
 * Extends IisWebService for a service whose Applications are VisioGraphicsServiceApplication
 * entries. LoadTopology calls the two-argument loader unqualified, which reaches IisWebService's
 * override because this class has none. With false, that override leaves its own list unbuilt, and
 * the typed list is assigned afterwards.
 */
using SelsaRen.Common.SharePointLoader.Code.Helper;
using Microsoft.SharePoint.Administration;
using System.Collections.Generic;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceApplications;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceDefinitions
{
    public class VisioService : IisWebService
    {
        #region Constructors

        public VisioService(object spObject) : base(spObject)
        {

        }

        [Topology]
        [Ignore]
        public override List<SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceApplications.ServiceApplication> Applications { get; internal set; }

        #endregion

        #region Functions

        public override void LoadTopology(object spObject)
        {
            // The call is virtual, so a subclass overriding the two-argument method would change
            // what runs here.
            LoadTopology(spObject, false);
            Applications = ServiceHelper.InitApplications<SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceApplications.VisioGraphicsServiceApplication>(spObject);

        }
        #endregion
    }
}

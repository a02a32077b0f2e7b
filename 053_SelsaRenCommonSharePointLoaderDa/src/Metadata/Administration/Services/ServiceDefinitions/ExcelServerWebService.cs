/*
 * Extends IisWebService for a service whose Applications are ExcelServerServiceApplication
 * entries. LoadTopology makes an unqualified call to the two-argument LoadTopology, which resolves
 * to IisWebService's override because this class has none. With false, that override skips its own
 * application list, and the typed list is assigned afterwards.
 */
using SelsaRen.Common.SharePointLoader.Code.Helper;
using Microsoft.SharePoint.Administration;
using System.Collections.Generic;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceApplications;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceDefinitions
{
    public class ExcelServerWebService : IisWebService
    {
        #region Constructors

        public ExcelServerWebService(object spObject) : base(spObject)
        {

        }


        [Topology]
        [Ignore]
        public override List<SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceApplications.ServiceApplication> Applications { get; internal set; }

        #endregion

        #region Functions

        public override void LoadTopology(object spObject)
        {
            // The call is unqualified but virtual, so a subclass that overrides the two-argument
            // method would change what runs here.
            LoadTopology(spObject, false);
            Applications = ServiceHelper.InitApplications<SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceApplications.ExcelServerServiceApplication>(spObject);
        }

        #endregion
    }
}

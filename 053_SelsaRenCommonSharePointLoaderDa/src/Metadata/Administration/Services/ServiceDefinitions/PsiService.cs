/*
 * Extends IisWebService with an OData configuration and an Applications list of
 * PsiServiceApplication entries. LoadTopology calls the two-argument loader unqualified, which
 * resolves to IisWebService's override. With false, that override skips the
 * IisWebServiceApplication list, and Applications is then set from ServiceHelper.InitApplications.
 * This class does not set OdataServiceConfiguration.
 */
using SelsaRen.Common.SharePointLoader.Code.Helper;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.PsiService;
using Microsoft.SharePoint.Administration;
using System.Collections.Generic;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceApplications;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceDefinitions
{
    public class PsiService : IisWebService
    {
        #region Constructors

        public PsiService(object spObject) : base(spObject)
        {

        }

        [Topology]
        [Ignore]
        public override List<SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceApplications.ServiceApplication> Applications { get; internal set; }

        #endregion

        #region Properties

        public OdataConfiguration OdataServiceConfiguration { get; internal set; }

        #endregion

        #region Functions
        public override void LoadTopology(object spObject)
        {
            // Runs first, so the assignment below decides the final Applications value.
            LoadTopology(spObject, false);

            Applications = ServiceHelper.InitApplications<SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceApplications.PsiServiceApplication>(spObject);
        }

        #endregion
    }
}

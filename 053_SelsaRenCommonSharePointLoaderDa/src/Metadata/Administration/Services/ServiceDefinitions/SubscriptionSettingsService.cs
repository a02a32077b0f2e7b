/*
 * Extends IisWebService for a service whose Applications are
 * SubscriptionSettingsServiceApplication entries. LoadTopology calls IisWebService's two-argument
 * override with false so that it skips the IisWebServiceApplication list. It then assigns the
 * typed list built by ServiceHelper.InitApplications.
 */
using SelsaRen.Common.SharePointLoader.Code.Helper;
using Microsoft.SharePoint.Administration;
using System.Collections.Generic;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceApplications;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceDefinitions
{
    public class SubscriptionSettingsService : IisWebService
    {
        #region Constructors

        public SubscriptionSettingsService(object spObject) : base(spObject)
        {

        }


        /// <summary>
        /// Overridden so the Topology and Ignore attributes apply on this type; only assembly code
        /// sets it.
        /// </summary>
        [Topology]
        [Ignore]
        public override List<SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceApplications.ServiceApplication> Applications { get; internal set; }

        #endregion

        #region Functions

        public override void LoadTopology(object spObject)
        {
            // False avoids building an IisWebServiceApplication list that the next line would
            // overwrite.
            base.LoadTopology(spObject, false);

            Applications = ServiceHelper.InitApplications<SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceApplications.SubscriptionSettingsServiceApplication>(spObject);
        }

        #endregion
    }
}

using Microsoft.SharePoint.Administration;
using SelsaRen.Common.SharePointLoader.Code.Helper;
using System.Collections.Generic;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceApplications;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceDefinitions
{
    /// <summary>
    /// Base for IIS hosted services; by default it loads its applications as generic IIS web
    /// service applications.
    /// </summary>
    public class IisWebService : ServiceMetadata
    {
        #region Constructors
        public IisWebService(object spObject) : base(spObject)
        {

        }

        /// <summary>
        /// Declares new list of type <see cref="IisWebServiceApplication"/>,
        /// which holds information about <see cref="IisWebServiceApplication"/> objects.
        /// </summary>
        [Topology]
        [Ignore]
        public override List<SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceApplications.ServiceApplication> Applications { get; internal set; }

        #endregion

        #region Functions

        /// <summary>
        /// Base topology skips applications so they are loaded once here as generic IIS
        /// applications.
        /// </summary>
        public override void LoadTopology(object spObject)
        {
            base.LoadTopology(spObject, false);
            Applications = ServiceHelper.InitApplications<SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceApplications.IisWebServiceApplication>(spObject);
        }

        /// <summary>
        /// Fires function 
        /// <see cref="ServiceMetadata.LoadTopology(object, bool)"/>,
        /// with overridden <paramref name="includeApplications"/> bool value.
        /// </summary>
        /// <param name="includeApplications">Should modules include applications in SharePoint topology (gathered by <see cref="SPFarm"/> object).</param>
        public override void LoadTopology(object spObject, bool includeApplications)
        {
            // Subclasses pass false and set their own typed applications afterwards; true loads
            // generic IIS applications over what the base set.
            base.LoadTopology(spObject, includeApplications);

            if(includeApplications)
            {
                Applications = ServiceHelper.InitApplications<SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceApplications.IisWebServiceApplication>(spObject);

            }
        }
        #endregion
    }
}

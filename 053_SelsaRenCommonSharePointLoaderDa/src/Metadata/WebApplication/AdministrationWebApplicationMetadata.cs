using SelsaRen.Common.SharePointLoader.Data.Metadata.Web.Lists;
using System;
using System.Diagnostics.CodeAnalysis;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.WebApplication
{
    /// <summary>
    /// Administration web application metadata
    /// </summary>
    public class AdministrationWebApplicationMetadata : WebApplicationMetadata
    {
        /// <summary>
        /// Initializes admin web application metadata
        /// </summary>
        /// <param name="spObject">SharePoint object</param>
        internal AdministrationWebApplicationMetadata(object spObject)
            : base(spObject)
        {
            //Set web application as central administration
            Name = "Central Administration";
        }

        /// <summary>
        /// Gets administrative task list
        /// </summary>
        [ExcludeFromCodeCoverage][Ignore][Obsolete] internal ListMetadata AdministrativeTasks { get; set; }
        
        /// <summary>
        /// Gets the management list for health monitoring reports which are deployed on the farm.
        /// </summary>
        public Web.Lists.ListMetadata HealthReports { get; internal set; }
        /// <summary>
        /// Gets the management list for health monitoring rules which are deployed on the farm.
        /// </summary>
        public Web.Lists.ListMetadata HealthRules { get; internal set; }
    }
}

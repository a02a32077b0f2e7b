/*
 * Incoming e-mail service metadata. Its constructor builds the IP restriction list straight from
 * the source object, and the other settings are assigned through internal setters.
 */
using System.Collections.Generic;
using Microsoft.SharePoint.Administration;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceDefinitions
{
    public class IncomingEmailService: ServiceMetadata
    {
        public IncomingEmailService(object spObject)
            : base(spObject)
        {
            // The list is created before the type check, so after construction it is an empty list
            // rather than null when the object is not an SPIncomingEmailService.
            IPRestrictionList = new List<string>();

            var emailService = spObject as SPIncomingEmailService;
            if (emailService != null)
            {
                var restrictionList = emailService.GetIPRestrictionList();

                // A null restriction list leaves the list empty instead of passing null to
                // AddRange, which would throw.
                if (restrictionList != null)
                {
                    this.IPRestrictionList.AddRange(restrictionList);
                }
            }
        }

        public bool DistributionGroupsEnabled { get; internal set; }

        public string DropFolder { get; internal set; }

        public bool Enabled { get; internal set; }

        public List<string> IPRestrictionList { get; internal set; }

        public bool RemoteDirectoryManagementService { get; internal set; }

        public string ServerAddress { get; internal set; }

        public string ServerDisplayAddress { get; internal set; }

        public bool UseAutomaticSettings { get; internal set; }

        public bool UseDirectoryManagementService { get; internal set; }
    }
}

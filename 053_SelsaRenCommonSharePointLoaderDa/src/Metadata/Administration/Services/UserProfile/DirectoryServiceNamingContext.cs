/*
 * Metadata record for one naming context of a directory connection. It holds distinguished and
 * domain names, an object id, included and excluded containers and preferred domain controllers.
 * Connection creates one for each item it reads, and all values arrive through internal setters.
 */
using System;
using System.Collections.Generic;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.UserProfile
{
    public class DirectoryServiceNamingContext : BaseMetadata
    {
        public DirectoryServiceNamingContext(object spObject)
            : base(spObject)
        {
        }

        public List<string> ContainersExcluded { get; internal set; }

        public List<string> ContainersIncluded { get; internal set; }

        public string DistinguishedName { get; internal set; }

        public string DomainName { get; internal set; }

        public bool IsConfigurationNamingContext { get; internal set; }

        public bool IsDomain { get; internal set; }

        public Guid ObjectId { get; internal set; }

        public List<string> PreferredDomainControllers { get; internal set; }

        public bool UseOnlyPreferredDomainControllers { get; internal set; }
    }
}

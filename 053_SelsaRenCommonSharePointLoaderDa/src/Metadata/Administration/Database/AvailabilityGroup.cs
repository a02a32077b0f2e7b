using System.Collections.Generic;

using Microsoft.SharePoint.Administration;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Database
{
    //
    // Summary:
    //     Represents an Availability Group for a failover targeting and support purposes.
    public class AvailabilityGroup : PersistedBaseItem
    {
        /// <summary>
        /// Listener and Replicas start as null and are filled by code in this assembly.
        /// </summary>
        internal AvailabilityGroup(object spObject) : base(spObject)
        {
        }

        //
        // Summary:
        //     Gets the listener name of the Availability Group.
        //
        // Returns:
        //     System.String
        public string Listener { get; internal set; }

        //
        // Summary:
        //     Gets the replica servers within this Availability Group.
        //
        // Returns:
        //     System.Collections.Generic.List<BaseMetadata>
        public List<BaseMetadata> Replicas { get; internal set; }
    }
}

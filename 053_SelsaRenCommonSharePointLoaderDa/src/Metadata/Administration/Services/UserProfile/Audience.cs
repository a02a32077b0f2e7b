/*
 * Metadata record for an audience, holding its name, description, identifier, rule components and
 * the operation that combines them. It also keeps creation, compilation and update times, the last
 * error, the member count and the owner. The constructor reads nothing, so all values arrive
 * through internal setters.
 */
using System;
using System.Collections.Generic;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.UserProfile
{
    public class Audience : BaseMetadata
    {
        public Audience(object spObject)
            : base(spObject)
        {
        }

        public string AudienceDescription { get; internal set; }

        public Guid AudienceID { get; internal set; }

        public string AudienceName { get; internal set; }

        public List<AudienceRuleComponen> AudienceRules { get; internal set; }

        /// <summary>
        /// Marked obsolete, so any code that reads it gets a compiler warning.
        /// </summary>
        [Obsolete("AudienceSite property is obsolete")]
        public string AudienceSite { get; internal set; }

        public DateTime CreateTime { get; internal set; }

        public AudienceGroupOperation GroupOperation { get; internal set; }

        public DateTime LastCompilation { get; internal set; }

        public string LastError { get; internal set; }

        public DateTime LastPropertyUpdate { get; internal set; }

        public DateTime LastRuleUpdate { get; internal set; }

        public int MemberShipCount { get; internal set; }

        public string OwnerAccountName { get; internal set; }
    }
}

/*
 * Holds the identity and change times of one list: its own id, the ids of the site, web and site
 * subscription it sits in, the URL of its root folder, and when an item was last modified or
 * deleted. Values are public to read but can only be set from inside this assembly.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration
{
    public class FollowableList : BaseMetadata
    {
        internal FollowableList(object spObject) : base(spObject)
        {
        }

        [ExcludeFromCodeCoverage]
        public DateTime LastItemDeletedDate
        {
            get;
            internal set;
        }

        [ExcludeFromCodeCoverage]
        public DateTime LastItemModifiedDate
        {
            get;
            internal set;
        }

        [ExcludeFromCodeCoverage]
        public Guid ListId
        {
            get;
            internal set;
        }

        [ExcludeFromCodeCoverage]
        public Uri ListRootFolderUrl
        {
            get;
            internal set;
        }

        [ExcludeFromCodeCoverage]
        public Guid SiteId
        {
            get;
            internal set;
        }

        [ExcludeFromCodeCoverage]
        public Guid SiteSubscriptionId
        {
            get;
            internal set;
        }

        [ExcludeFromCodeCoverage]
        public Guid WebId
        {
            get;
            internal set;
        }
    }
}

/*
 * Describes a site subscription, with its id and the ids of the sites it groups; the constructor
 * only passes its argument to the base class.
 */
#region

#region

using System;
using System.Collections.Generic;
using Microsoft.SharePoint.Administration.Claims;

#endregion

#endregion

namespace SelsaRen.Common.SharePointLoader.Data.Metadata
{
    public class SiteSubscriptionMetadata : BaseMetadata
    {
        internal SiteSubscriptionMetadata(object sub) : base(sub)
        {
        }

        public Guid Id { get; internal set; }
        public List<Guid> Sites { get; internal set; }
    }
}

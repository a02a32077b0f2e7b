/*
 * Identifies one user resource by name, scope and resource type; UserCustomAction uses it for its
 * title, description and command UI text.
 */
using SelsaRen.Common.SharePointLoader.Code.Core;
using Microsoft.SharePoint;
using System;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Site
{
    public class UserResource : BaseMetadata
    {
        internal UserResource(object spObject) : base(spObject) { }

        #region Properties

        public String Name { get; internal set; }


        public ResourceScope Scope { get; internal set; }


        public ResourceType Type { get; internal set; }

        #endregion


    }
}

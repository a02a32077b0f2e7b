using SelsaRen.Common.SharePointLoader.Data.Metadata.Security;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Web.Fields;
using Microsoft.SharePoint;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Xml;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Web.ContentTypes
{
    /// <summary>
    /// Content type metadata
    /// </summary>
    public class ContentTypeMetadata : BaseMetadata
    {
        ///<summary>
        /// Initialize ContentTypeMetadata
        /// </summary>
        /// <param name="spObject">SharePoint object</param>
        public ContentTypeMetadata(object spObject)
            : base(spObject)
        {
            //Reference to the SharePoint object
            SPContentType reference = spObject as SPContentType;

            //If SharePoint object is not null
            if (reference != null)
            {
                // The identifier is kept as its string form, so comparisons on Id are ordinal
                // string comparisons, not structured content type ID comparisons.
                Id = reference.Id.ToString();
                // Both identifiers are read through ParentWeb, so a content type whose parent web
                // or site cannot be reached will make this constructor throw. Anything other than
                // an SPContentType leaves Id null and both Guids at Guid.Empty.
                SiteId = reference.ParentWeb.Site.ID;
                WebId = reference.ParentWeb.ID;
            }
        }

        /// <summary>
        /// Identifiers that address a display resource 
        /// </summary>
        public Site.UserResource DescriptionResource { get; internal set; }
        
        /// <summary>
        /// Only for internal use
        /// </summary>
        public List<Site.EventReceiverDefinition> EventReceivers { get; internal set; }

        /// <summary>
        /// Only for internal use
        /// </summary>
        public List<BaseMetadata> FieldLinks { get; internal set; }

        /// <summary>
        /// Only for internal use
        /// </summary>
        [Topology] [Ignore] public List<FieldMetadata> Fields { get; internal set; }
        
        /// <summary>
        /// Only for internal use
        /// </summary>
        [Ignore] public string Id { get; internal set; }
        
        /// <summary>
        /// Identifiers that address a name resource 
        /// </summary>
        public Site.UserResource NameResource { get; internal set; }
        
        /// <summary>
        /// Only for internal use
        /// </summary>
        [ExcludeFromCodeCoverage][Ignore] internal object ParentList { get; set; }
        /// <summary>
        /// Do not use. For internal use only.
        /// </summary>
        [ExcludeFromCodeCoverage][Ignore] internal object ParentWeb { get; set; }
        /// <summary>
        /// Do not use. For internal use only.
        /// </summary>
        [ExcludeFromCodeCoverage][Ignore] internal object ResourceFolder { get; set; }
        /// <summary>
        /// Only for internal use
        /// </summary>
        internal Guid SiteId { get; set; }
        
        /// <summary>
        /// Only for internal use
        /// </summary>
        internal Guid WebId { get; set; }
        /// <summary>
        /// Gets workflow associations if associated with the content type
        /// </summary>
        public List<Workflow.WorkflowAssociation> WorkflowAssociations { get; internal set; }
        
        /// <summary>
        /// Only for internal use
        /// </summary>
        [ExcludeFromCodeCoverage][Ignore] internal List<XmlDocument> XmlDocuments { get; set; }
    }
}

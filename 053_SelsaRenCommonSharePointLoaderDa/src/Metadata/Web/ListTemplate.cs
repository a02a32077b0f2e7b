using System;
using System.Collections.Generic;
using System.Linq;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Web
{
    /// <summary>
    /// Metadata for a list template (SPListTemplate).
    /// </summary>
    public class ListTemplate : BaseMetadata
    {
        internal ListTemplate(object spObject) : base(spObject)
        {

        }
        /// <summary>
        /// Gets the base template from which the SPListTemplate object was derived.
        /// This member is not supported in SharePoint Foundation.
        /// </summary>
        public BaseType BaseType { get; internal set; }
        /// <summary>
        /// Gets the category type of the list template that is based on the SPListTemplateType enumeration.
        /// This member is not supported in SharePoint Foundation.
        /// </summary>

        public ListCategoryType CategoryType { get; internal set; }
        /// <summary>
        /// Gets the description of the list template.
        /// </summary>

        public string Description { get; internal set; }
        /// <summary>
        /// Gets the URL of the list template.
        /// This member is not supported in SharePoint Foundation.
        /// </summary>
        public string DocumentTemplate { get; internal set; }
        /// <summary>
        /// overrides the ID property of the SPBaseFeature class to specify the identifier defined for the FeatureId attribute
        /// of the list template in the List Template definition file (onet.xml)
        /// </summary>
        public Guid FeatureId { get; internal set; }
        /// <summary>
        /// Gets a Boolean value that specifies whether the list template is hidden or not
        /// </summary>

        public bool Hidden { get; internal set; }
        /// <summary>
        /// Gets the URL of an image to display in the New Item dialog box
        /// This member is not supported in SharePoint Foundation.
        /// </summary>

        public string ImageUrl { get; internal set; }
        /// <summary>
        /// Gets the programmatic name of the list template
        /// </summary>

        public string InternalName { get; internal set; }
        /// <summary>
        /// Gets the user-visible name of the list template.
        /// </summary>

        public string Name { get; internal set; }
        /// <summary>
        /// Gets the Type of the List Template as defined in WSS
        /// </summary>

        public ListTemplateType Type { get; internal set; }
        /// <summary>
        /// Gets the Type of the List Template as a number.
        /// This is used because there are multiple invisible on the client types of list templates.
        /// </summary>

        public int Type_Client { get; internal set; }
        /// <summary>
        /// Gets a Boolean value that specifies whether only one of the feature can be active per site collection or Web site.
        /// This member is not supported in SharePoint Foundation.
        /// </summary>

        public bool Unique { get; internal set; }
    }
}

using SelsaRen.Common.SharePointLoader.Code;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Site;
using Microsoft.SharePoint;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Web.View
{
    /// <summary>
    /// View of a list: the content type ID as a string and the ordered names of its fields.
    /// </summary>
    public class ViewMetadata : BaseMetadata
    {
 
        /// <summary>
        /// ViewFields is never null. It stays empty when the object is not an SPView.
        /// </summary>
        public ViewMetadata(object spObject) : base(spObject)
        {
            SPView view = spObject as SPView;
            ViewFields = new List<string>();
                if (view != null)
                {
                    // Stored as a string so the metadata holds no live SharePoint ID type.
                    ContentTypeId = view.ContentTypeId.ToString();
                    // Keeps the view's own field order, so the list can be compared in sequence.
                    foreach (string f in view.ViewFields)
                        {
                        ViewFields.Add(f);
                        }
                }
        }

        /// <summary>
        /// Gets the content type identifier for the view.
        /// </summary>
        [Ignore]
        public string ContentTypeId { get; internal set; }
        /// <summary>
        /// Gets the file level of the view's .aspx page as represented by one of the SPFileLevel enumeration values.
        /// </summary>
        public FileLevel Level { get; internal set; }
        /// <summary>
        /// Gets the URL for the alternative (mobile) representation of the SPView object, as returned by Microsoft.SharePoint.SPLimitedWebPartManager.GetMobileVersionUrl().
        /// </summary>
        public Uri MobileUrl { get; internal set; }
        /// <summary>Gets the parent list of the SPView object.</summary>
        /// <returns>The parent list of the current SPView, typically the one in which the view is defined.</returns>
        [ExcludeFromCodeCoverage]
        [Ignore]
        internal object ParentList { get; set; }
        /// <summary>Gets the scope of the current view.</summary>
        /// <returns>One of the ViewScope values.</returns>
        public ViewScope Scope { get; internal set; }
        /// <summary>Gets the string resource information for the view title. This property is obsolete.</summary>
        /// <returns>A UserResource object that defines the view title string resource.</returns>
        public UserResource TitleResource { get; internal set; }

        /// <summary>
        /// Gets the collection of a view's fields. 
        /// </summary>
        [Ignore]
        public List<string> ViewFields { get; internal set; }
        /// <summary>Gets the collection of all SPView objects in the current SPList.</summary>
        /// <returns>A collection of SPView objects.</returns>
        [ExcludeFromCodeCoverage]
        [Ignore]
        internal object Views { get; set; }
    }
}

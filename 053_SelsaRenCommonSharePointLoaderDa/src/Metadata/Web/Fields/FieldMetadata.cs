using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

using Microsoft.SharePoint;

using SelsaRen.Common.SharePointLoader.Code;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Site;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Web.Fields
{
    /// <summary>This type supports the SharePoint products and is not intended to be used directly from your code</summary>
    public class FieldMetadata : BaseMetadata
    {
        /// <summary>
        /// Common metadata for all field types; the subclasses add type-specific settings.
        /// </summary>
        public FieldMetadata(object spObject) : base(spObject)
        {
        }

        public ListItemMenuState CalloutMenuAllowed { get; internal set; }
        public CompositeIndexableStatus CompositeIndexable { get; internal set; }
        /// <summary>
        /// The default value in its typed form; it may be null.
        /// </summary>
        public object DefaultValueTyped { get; internal set; }
        public UserResource DescriptionResource { get; internal set; }
        /// <summary>
        /// Internal names of the fields this field refers to.
        /// </summary>
        public List<string> FieldReferences { get; internal set; }
        [ExcludeFromCodeCoverage]
        [Ignore]
        internal object FieldRenderingControl { get; set; }
        /// <summary>Gets an object to be used for rendering a field value on mobile sites.</summary>
        /// <returns>A valid FieldRenderingMobileControl object.</returns>
        [ExcludeFromCodeCoverage]
        [Ignore]
        internal object FieldRenderingMobileControl { get; set; }
        [ExcludeFromCodeCoverage]
        [Ignore]
        internal object FieldRenderingMobileWebControl { get; set; }
        /// <summary>
        /// Held as base metadata; no more specific type is used here.
        /// </summary>
        public BaseMetadata FieldTypeDefinition { get; internal set; }
        /// <summary>
        /// The CLR type of the field's values.
        /// </summary>
        public Type FieldValueType { get; internal set; }
        public ListItemMenuState LinkToItemAllowed { get; internal set; }
        public ListItemMenuState ListItemMenuAllowed { get; internal set; }
        /// <summary>Gets the List object in which the current SPField object is located. </summary>
        /// <returns>A List object.</returns>
        [ExcludeFromCodeCoverage]
        [Ignore]
        internal object ParentList { get; set; }
        /// <summary>
        /// The preview value in typed form; it may be null.
        /// </summary>
        public object PreviewValueTyped { get; internal set; }
        public UserResource TitleResource { get; internal set; }
        public FieldType Type { get; internal set; }
    }
}

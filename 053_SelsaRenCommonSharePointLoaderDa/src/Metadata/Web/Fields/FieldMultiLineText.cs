/*
 * Metadata for a multi-line text field, adding its preview size and rich text mode to the common
 * field metadata.
 */
using Microsoft.SharePoint;

using SelsaRen.Common.SharePointLoader.Code;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Web.Fields
{
    public class FieldMultiLineText : FieldMetadata
    {
        public FieldMultiLineText(object spObject) : base(spObject)
        {
        }

        public PreviewValueSize PreviewValueSize { get; internal set; }
        /// <summary>
        /// Virtual, so a subclass can override it.
        /// </summary>
        public virtual RichTextMode RichTextMode { get; internal set; }
    }
}

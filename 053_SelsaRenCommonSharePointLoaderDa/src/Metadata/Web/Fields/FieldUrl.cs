using Microsoft.SharePoint;

using SelsaRen.Common.SharePointLoader.Code;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Web.Fields
{
    /// <summary>
    /// Hyperlink or picture field.
    /// </summary>
    public class FieldUrl : FieldMetadata
    {
        public FieldUrl(object spObject) : base(spObject)
        {
        }


        /// <summary>Gets a value that indicates whether a hyperlink or a picture is displayed in the URL type field.</summary>
        /// <returns>An enumeration value of type UrlFieldFormatType.</returns>
        public UrlFieldFormatType DisplayFormat { get; internal set; }
    }
}

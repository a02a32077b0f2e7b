using Microsoft.SharePoint;

using SelsaRen.Common.SharePointLoader.Code;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Web.Fields
{
    /// <summary>
    /// Number field.
    /// </summary>
    public class FieldNumber : FieldMetadata
    {
        public FieldNumber(object spObject) : base(spObject)
        {
        }


        /// <summary>
        /// format a number that is displayed in a list
        /// </summary>
        public NumberFormatTypes DisplayFormat { get; internal set; }
    }
}

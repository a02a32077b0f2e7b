using Microsoft.SharePoint;
using System.Collections.Generic;

using SelsaRen.Common.SharePointLoader.Code;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Web.Fields
{
    /// <summary>
    /// Field that allows more than one choice.
    /// </summary>
    public class FieldMultiChoice : FieldMetadata
    {
        public FieldMultiChoice(object spObject) : base(spObject)
        {
        }

        /// <summary>Gets a list of all the available choices in the multi-choice field.</summary>
        /// <returns>A list of the choice names.</returns>
        public List<string> Choices { get; internal set; }
    }
}

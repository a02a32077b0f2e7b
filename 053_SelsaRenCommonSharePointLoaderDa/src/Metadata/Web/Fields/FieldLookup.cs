using Microsoft.SharePoint;
using System;

using SelsaRen.Common.SharePointLoader.Code;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Web.Fields
{
    /// <summary>
    /// Lookup field metadata. Each value is read in its own try, so a failure on one keeps the
    /// others.
    /// </summary>
    public class FieldLookup : FieldMetadata
    {

        public FieldLookup(object spObject) : base(spObject)
        {

            SPFieldLookup fieldLookup = spObject as SPFieldLookup;

            if (fieldLookup != null)
            {
                try
                {
                    // Read through the SPField base member. If the read fails, the value stays
                    // false.
                    Indexed = ((SPField)fieldLookup).Indexed;
                }
                catch { }

                try
                {
                    // If the read fails, the value stays false, and that cannot be told apart from
                    // a real false.
                    PrependId = fieldLookup.PrependId;
                }
                catch { }
            }
        }
        /// <summary>
        /// Gets a Boolean value that indicates whether the lookup field must be associated with an index.
        /// </summary>
        [Ignore]
        public bool Indexed { get; internal set; }
        /// <summary>
        /// Gets a Boolean value that specifies whether the ID of a list item is included with the list item value
        /// </summary>
        [Ignore]
        public bool PrependId { get; internal set; }
        /// <summary>
        /// Gets a value that specifies the delete relationship type for a lookup field that references an item in another list.
        /// </summary>
        public RelationshipDeleteBehavior RelationshipDeleteBehavior { get; internal set; }
    }
}

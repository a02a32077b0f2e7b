using Microsoft.SharePoint;

using SelsaRen.Common.SharePointLoader.Code;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Web.Fields
{
    /// <summary>
    /// Person or group field. It inherits the lookup reads, Indexed and PrependId.
    /// </summary>
    public class FieldUser : FieldLookup
    {
        public FieldUser(object spObject) : base(spObject)
        {
        }

        /// <summary>Gets a value that indicates whether the People and Groups control renders only users, only groups, or both users and groups.</summary>
        /// <returns>A value of type FieldUserSelectionMode.</returns>
        public FieldUserSelectionMode SelectionMode { get; internal set; }
    }
}

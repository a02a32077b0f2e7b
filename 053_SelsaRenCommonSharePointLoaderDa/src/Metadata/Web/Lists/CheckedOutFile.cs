/*
 * Metadata for a checked-out file, recording the user who holds the checkout.
 */
using SelsaRen.Common.SharePointLoader.Data.Metadata.Security;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Web.Lists
{
    public class CheckedOutFile : BaseMetadata
    {
        public CheckedOutFile(object spObject) : base(spObject)
        {
        }
        public User CheckedOutBy { get; internal set; }
    }
}

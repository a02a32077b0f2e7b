/*
 * Persisted item for a usage receiver that adds no members of its own. Everything it exposes comes
 * from the base class.
 */
using Microsoft.SharePoint.Administration;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.UsageService
{
    public class UsageReceiverDefinition : PersistedBaseItem
    {
        public UsageReceiverDefinition(object spObject)
            : base(spObject)
        {
        }
    }
}

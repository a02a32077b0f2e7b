/*
 * Wraps an event throttling object and adds no properties; anything it exposes comes from
 * BaseMetadata.
 */
using SelsaRen.Common.SharePointLoader.Data.Metadata;
using Microsoft.SharePoint.Administration.Health;

namespace SelsaRen.Common.SharePointLoader.Data.Settings.Monitoring
{
    public class EventThrottling : BaseMetadata
    {
        internal EventThrottling(object spObject) : base(spObject) { }
    }
}

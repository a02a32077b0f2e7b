/*
 * Metadata record for a property as defined on a profile type. It points to its CoreProperty and
 * holds flags for visibility, replication, event log, system and section, plus the maximum number
 * of values shown.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.UserProfile
{
    public class ProfileTypeProperty : BaseMetadata
    {
        public ProfileTypeProperty(object spObject)
            : base(spObject)
        {
        }

        public CoreProperty CoreProperty { get; internal set; }

        public bool IsEventLog { get; internal set; }

        public bool IsReplicable { get; internal set; }

        public bool IsSection { get; internal set; }

        public bool IsSystem { get; internal set; }

        public bool IsVisibleOnEditor { get; internal set; }

        public bool IsVisibleOnViewer { get; internal set; }

        public int MaximumShown { get; internal set; }

        public string Name { get; internal set; }
    }
}

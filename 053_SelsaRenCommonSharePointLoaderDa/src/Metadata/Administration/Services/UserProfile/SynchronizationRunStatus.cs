/*
 * Record of one synchronization run holding its stage and state. It derives from
 * AutoSerializingBaseItem rather than the BaseMetadata base used by the neighbouring records.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.UserProfile
{
    public class SynchronizationRunStatus : AutoSerializingBaseItem
    {
        public SynchronizationRunStatus(object spObject)
            : base(spObject)
        {
        }

        public SynchronizationStage Stage { get; internal set; }

        public SynchronizationState State { get; internal set; }
    }
}

/*
 * Propagation statuses numbered 0 to 6. Initializing is zero and the default, Idle is 1, and the
 * four names after Propagating take 3 to 6.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.SearchService
{
    public enum QueryComponentPropagationStatus
    {
        Initializing = 0,
        Idle = 1,
        Propagating = 2,
        UnavailableToSender = 3,
        CorruptionDetected = 4,
        NotCompletingTask = 5,
        Abandoned = 6
    }
}

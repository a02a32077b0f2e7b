/*
 * Two severities with implicit values: Neutral is 0 and Failure is 1.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.MobileMessage
{
    public enum MobileMessageSeverity
    {
        Neutral,
        Failure
    }
}

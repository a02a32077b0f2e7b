/*
 * Holds result codes: Ok is 0, followed by a general error and three index-related outcomes.
 */
namespace SelsaRen.Monitor.Web.Model.PresentationModel
{
    public enum CommunicationStatusCodes
    {
        Ok,
        UnknownError,
        IndexMonitoringDisabled,
        NoAvailableIndexes,
        NoAvailableIndexesWithSpecifiedSize
    }
}

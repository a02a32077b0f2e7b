/*
 * Synchronization modes: Default is 0, Synchronous is 1 and Asynchronous is 2.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Site
{
    public enum EventReceiverSynchronization
    {
        Default = 0,
        Synchronous = 1,
        Asynchronous = 2
    }
}

/*
 * Abstract base for serializable status parts. IExtensibleDataObject keeps unknown data members
 * through a serialization round trip.
 */
using System.Runtime.Serialization;

namespace SelsaRen.Comply.Shared.SystemStatus.StatusTypes
{
    [DataContract]
    public abstract class Status : IExtensibleDataObject
    {
        public abstract StatusType Type { get; }

        public abstract void Refresh();

        public ExtensionDataObject ExtensionData { get; set; }
    }
}

/*
 * Abstract base for status kinds: each reports a fixed StatusType and refreshes itself, and
 * ExtensionData keeps members this contract does not know when data round-trips.
 */
namespace SelsaRen.Audit.Shared.SystemStatus.StatusTypes
{
    using System.Runtime.Serialization;
    
    [DataContract]
    public abstract class Status : IExtensibleDataObject
    {
        #region Properties

        public abstract StatusType Type { get; }
        #region Implementation of IExtensibleDataObject

        public ExtensionDataObject ExtensionData { get; set; }

        #endregion

        #endregion

        #region Methods

        public abstract void Refresh();

        #endregion Methods
    }
}

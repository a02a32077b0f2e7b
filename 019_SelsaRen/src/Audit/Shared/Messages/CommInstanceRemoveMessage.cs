using System;

namespace SelsaRen.Audit.Shared.Messages
{
    /// <summary>
    /// Represents the message sent from central to instance/central and from instance/central to central
    /// with information that instance will be removed.
    /// </summary>
    [Serializable]
    public class CommInstanceRemoveMessage : CommMessageBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CommInstanceRemoveMessage" /> class.
        /// </summary>
        public CommInstanceRemoveMessage()
        {
            // keep it
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CommInstanceRemoveMessage" /> class.
        /// </summary>
        public CommInstanceRemoveMessage(InstanceId instance)
        {
            // A null instance is accepted and sent as is.
            Instance = instance;
        }

        /// <summary>
        /// Gets or sets the instance which will be removed.
        /// </summary>
        /// <value>The instance.</value>
        public InstanceId Instance { get; set; }
   }

}

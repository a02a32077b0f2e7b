using System;

namespace SelsaRen.Audit.Shared.Messages
{
    /// <summary>
    /// Represents message sent from client to instance to start archiving
    /// </summary>
    [Serializable]
    public class CommStartArchiving : CommMessageBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CommStartArchiving"/> class.
        /// </summary>
        public CommStartArchiving()
        {
        }

        /// <summary>
        /// Gets or sets error message.
        /// </summary>
        public string ErrorMessage { get; set; }

        /// <summary>
        /// Gets or sets value indicating whether archiving was successful. 
        /// </summary>
        public bool Success { get; set; }
    }
}

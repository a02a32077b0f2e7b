namespace SelsaRen.Common.SourceControl.UI.Core.Enum
{
    /// <summary>
    /// Represents a message type that is sent to user
    /// </summary>
    public enum MessageType
    {
        /// <summary>
        /// None
        /// </summary>
        None = 0,

        /// <summary>
        /// Info
        /// </summary>
        Info = 1,

        /// <summary>
        /// Message
        /// </summary>
        Message = 2,

        /// <summary>
        /// Warning
        /// </summary>
        Warning = 3,

        /// <summary>
        /// Error
        /// </summary>
        Error = 4
    }
}

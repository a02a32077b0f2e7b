using System;
using SelsaRen.Audit.Shared.Settings;

namespace SelsaRen.Audit.Shared.Messages
{
    /// <summary>
    /// Message which is sent from central to client and opposite when there are changes in the system settings.
    /// </summary>
    [Serializable]
    public class CommSystemSettingsChangedMessage : CommMessageBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CommSystemSettingsChangedMessage" /> class.
        /// </summary>
        public CommSystemSettingsChangedMessage()
        {
            // keep it
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CommSystemSettingsChangedMessage" /> class.
        /// </summary>
        /// <param name="systemSettings">The system settings.</param>
        public CommSystemSettingsChangedMessage(SystemSettings systemSettings)
        {
            // The settings object is stored by reference, not copied.
            SystemSettings = systemSettings;
        }

        /// <summary>
        /// System settings
        /// </summary>
        public SystemSettings SystemSettings { get; set; }
    }
}

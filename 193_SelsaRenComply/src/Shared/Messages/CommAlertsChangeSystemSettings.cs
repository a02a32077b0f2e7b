using System;
using inner = SelsaRen.Comply.Shared.Settings;



namespace SelsaRen.Comply.Shared.Messages
{
    /// <summary>
    /// Serializable message that carries changed system settings between the tool's services. The
    /// settings may be null when the parameterless constructor is used.
    /// </summary>
    [Serializable]
    [System.Reflection.Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class CommAlertsChangeSystemSettings : CommMessageBase
    {
        public inner.SystemSettings SystemSettings { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="T:CommAlertsChangeSystemSettings"/> class.
        /// </summary>
        public CommAlertsChangeSystemSettings():base(){}


        /// <summary>
        /// Initializes a new instance of the <see cref="T:CommAlertsChangeSystemSettings"/> class.
        /// </summary>
        /// <param name="systemSettings">The system settings.</param>
        public CommAlertsChangeSystemSettings(inner.SystemSettings systemSettings) 
        { 
            SystemSettings = systemSettings;
        }

    }
}

using SelsaRen.Audit.Shared.Settings;
using System;
using System.Collections.Generic;

namespace SelsaRen.Audit.Shared.Messages
{
    /// <summary>
    /// Message sent from client to central to request configuration
    /// </summary>
    [Serializable]
    public class CommRequestConfigurationMessage : CommMessageBase
    {
        #region Constructors and Destructor

        /// <summary>
        /// Initializes a new instance of the <see cref="CommRequestConfigurationMessage"/> class.
        /// </summary>
        public CommRequestConfigurationMessage(IEnumerable<ConfigurationInfo> configInfo)
        {
            // The sequence is stored as given. Null is allowed and is left to the receiver.
            Configurations = configInfo;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CommRequestConfigurationMessage"/> class.
        /// </summary>
        public CommRequestConfigurationMessage()
        {
            // Keep it
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the configuration.
        /// </summary>
        /// <value>The configuration.</value>
        public IEnumerable<ConfigurationInfo> Configurations { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is activated.
        /// Penetrated maximum number of licences means that new activation is needed
        /// </summary>
        /// <value><c>true</c> if this instance is activated; otherwise, <c>false</c>.</value>
        public bool IsActivated { get; set; }

        /// <summary>
        /// Gets or sets the maximum number of licences.
        /// </summary>
        /// <value>The maximum number of licences.</value>
        public int MaximumNumberOfLicences { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [penetrated maximum num of licences].
        /// </summary>
        /// <value>
        /// <c>true</c> if [penetrated maximum num of licences]; otherwise, <c>false</c>.
        /// </value>
        public bool PenetratedMaximumNumOfLicences { get; set; }

        /// <summary>
        /// Gets or sets the system settings.
        /// </summary>
        /// <value>The system settings.</value>
        public SystemSettings SystemSettings { get; set; }

        #endregion
    }
}

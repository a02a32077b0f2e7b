using System;

namespace SelsaRen.Audit.Shared.Messages
{
    /// <summary>
    /// Message to update configuration on server side
    /// </summary>
    [Serializable]
    public class CommUpdateConfigurationMessage : CommMessageBase
    {
        #region Constructors and destructor

        /// <summary>
        /// Initializes a new instance of the <see cref="CommUpdateConfigurationMessage"/> class.
        /// </summary>
        public CommUpdateConfigurationMessage()
        {
            // Keep it
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CommUpdateConfigurationMessage"/> class.
        /// </summary>
        /// <param name="configuration">The configuration.</param>
        public CommUpdateConfigurationMessage(Configuration configuration)
        {
            // InstanceId, Username and WarningMessage stay null unless they are set afterwards.
            Configuration = configuration;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the configuration.
        /// </summary>
        /// <value>The configuration.</value>
        public Configuration Configuration { get; set; }

        /// <summary>
        /// Gets or sets the instance id.
        /// </summary>
        /// <value>The instance id.</value>
        public InstanceId InstanceId { get; set; }

        /// <summary>
        /// Gets or sets the username.
        /// </summary>
        /// <value>The username.</value>
        public string Username { get; set; }

        /// <summary>
        /// Gets or sets the warning message.
        /// </summary>
        /// <value>The warning message.</value>
        public string WarningMessage { get; set; }

        #endregion
    }
}

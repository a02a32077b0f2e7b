/*
 * Message pairing a before/after configuration with an instance id, plus a free-text warning
 * string.
 */
using System;

namespace SelsaRen.Audit.Shared.Messages
{
    [Serializable]
    public class CommBeforeAfterSendConfiguration : CommMessageBase
    {
        #region Constructors

        /// <summary>
        /// Leaves all three properties at their defaults.
        /// </summary>
        public CommBeforeAfterSendConfiguration()
        {
        }

        /// <summary>
        /// WarningMessage is not set here and stays null until it is assigned.
        /// </summary>
        public CommBeforeAfterSendConfiguration(BeforeAfterConfiguration configuration, InstanceId instanceId)
        {
            Configuration = configuration;
            InstanceId = instanceId;
        }

        #endregion

        #region Public Properties

        public BeforeAfterConfiguration Configuration { get; set; }

        public InstanceId InstanceId { get; set; }

        public string WarningMessage { get; set; }

        #endregion
    }
}

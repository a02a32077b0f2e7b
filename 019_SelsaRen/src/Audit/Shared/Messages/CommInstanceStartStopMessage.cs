using System;

namespace SelsaRen.Audit.Shared.Messages
{
    /// <summary>
    /// Represents the message that is received from instance with information that instance data should or
    /// shouldn't be collected.
    /// </summary>
    [Serializable]
    public class CommInstanceStartStopMessage : CommMessageBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CommInstanceStartStopMessage" /> class.
        /// </summary>
        /// <param name="session">Instance with information whether it will be collected or not.</param>
        /// <param name="stop">if set to <c>true</c> instance data shouldn't be collected.</param>
        public CommInstanceStartStopMessage(
            InstanceId session,
            bool stop
            )
        {
            // When stop is true, collecting for this instance halts. When false, it resumes.
            Instance = session;
            Stop = stop;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CommInstanceStartStopMessage"/> class.
        /// </summary>
        public CommInstanceStartStopMessage()
        {
            // Keep it
        }

        #region Properties

        /// <summary>
        /// Gets or sets the instance.
        /// </summary>
        /// <value>The instance.</value>
        public InstanceId Instance { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether instance data collecting should be stopped.
        /// </summary>
        /// <value><c>true</c> for instance data shouldn't be collected and false for instance data should
        /// be collected</value>
        public bool Stop { get; set; }

        #endregion
    }

}

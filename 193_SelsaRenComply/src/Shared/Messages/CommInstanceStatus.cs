using System;



namespace SelsaRen.Comply.Shared.Messages
{
    /// <summary>
    /// Deals with retrieving Instance Status
    /// </summary>
    [Serializable]
    [System.Reflection.Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class CommInstanceStatus : CommMessageBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="T:CommInstanceStatus"/> class.
        /// </summary>
        /// <param name="instanceId">The instance id.</param>
        /// <param name="isRunning">if set to <c>true</c> [is running].</param>
        public CommInstanceStatus(InstanceId instanceId, bool isRunning)
        {
            // Both values can also be set later through the properties, because serialization
            // needs the parameterless constructor.
            this.InstanceId = instanceId;
            this.IsRunning = isRunning;
        }

		/// <summary>
		/// Initializes a new instance of the <see cref="T:CommInstanceStatus"/> class.
		/// </summary>
        public CommInstanceStatus(){ }

		/// <summary>
		/// Gets or sets the instance id.
		/// </summary>
		/// <value>
		/// The instance id.
		/// </value>
        public InstanceId InstanceId { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether this instance is running.
		/// </summary>
		/// <value>
		///   <c>true</c> if this instance is running; otherwise, <c>false</c>.
		/// </value>
        public bool IsRunning { get; set; }
    }
}

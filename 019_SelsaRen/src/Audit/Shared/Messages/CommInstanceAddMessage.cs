/*
 * Carries one instance's data together with a flag saying whether the maximum number of instances
 * was reached, as a serializable message derived from CommMessageBase.
 */
using System;

namespace SelsaRen.Audit.Shared.Messages
{
	[Serializable]
	public class CommInstanceAddMessage : CommMessageBase
	{
        public CommInstanceAddMessage(InstanceData instance, bool maximumreached)
        {
            this.Instance = instance;
            this.MaximumNumberOfInstancesReached = maximumreached;
        }

        /// <summary>
        /// Defaults the limit flag to false.
        /// </summary>
        public CommInstanceAddMessage(InstanceData instance) : this(instance, false)
        {
        }

        /// <summary>
        /// Leaves Instance null and the flag false.
        /// </summary>
        public CommInstanceAddMessage()
        {
        }

        public InstanceData Instance { get; set; }
        public bool MaximumNumberOfInstancesReached { get; set; }
    }
}

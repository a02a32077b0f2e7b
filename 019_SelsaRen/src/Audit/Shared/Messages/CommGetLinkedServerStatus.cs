/*
 * Message naming an instance and carrying whether a linked server exists for it.
 */
using System;

namespace SelsaRen.Audit.Shared.Messages
{
    [Serializable]
    public class CommGetLinkedServerStatus : CommMessageBase
    {
        public CommGetLinkedServerStatus()
        {
        }

        /// <summary>
        /// LinkedServerExists stays false until it is assigned.
        /// </summary>
        public CommGetLinkedServerStatus(InstanceName instanceName)
        {
            InstanceName = instanceName;
        }

        public InstanceName InstanceName { get; set; }

        public bool LinkedServerExists { get; set; }
    }
}

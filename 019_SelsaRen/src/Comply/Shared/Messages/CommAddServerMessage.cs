using System;

namespace SelsaRen.Comply.Shared.Messages
{
    [Serializable]
    [System.Reflection.Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class CommAddServerMessage : CommMessageBase
    {
        public CommAddServerMessage()
        {
        }

        /// <summary>
        /// Neither constructor sets TempFolder, so it stays null until assigned.
        /// </summary>
        public CommAddServerMessage(InstanceId instance)
        {
            Instance = instance;
        }

        /// <summary>
        /// Gets or sets the SQL Server instance which generated this message.
        /// </summary>
        /// <value>The instance.</value>
        public InstanceId Instance { get; set; }

        public string TempFolder { get; set; }
    }
}

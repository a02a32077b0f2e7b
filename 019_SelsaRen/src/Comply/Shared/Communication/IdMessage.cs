/*
 * Serializable message carrying a communication id, the product version read from
 * Constants.VersionString at construction, and a settable update-needed flag.
 */
using System;
using System.Reflection;
using SelsaRen.Comply.Shared.Messages;

namespace SelsaRen.Comply.Shared.Communication
{
    [Serializable]
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class IdMessage : CommMessageBase
    {
        public IdMessage(CommunicationId id)
            : base()
        {
            Id = id;
            ProductVersion = Constants.VersionString;
        }

        public CommunicationId Id { get; set; }

        public string ProductVersion { get; set; }

        /// <summary>
        /// Starts false; the constructor leaves it unset.
        /// </summary>
        public bool IsUpdateNeeded { get; set; }
    }
}

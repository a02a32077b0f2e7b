/*
 * Serializable message carrying an array of BeforeAfterAuditEvent objects. The array is stored as
 * passed, so later changes to it show in the message.
 */
using System;
using System.Reflection;
using SelsaRen.Comply.Shared.Event;

namespace SelsaRen.Comply.Shared.Messages
{
    [Serializable]
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class CommBeforeAfterPackageMessage : CommMessageBase
    {
        public BeforeAfterAuditEvent[] Events { get; set; }

        public CommBeforeAfterPackageMessage()
        {
        }

        public CommBeforeAfterPackageMessage(BeforeAfterAuditEvent[] events)
        {
            this.Events = events;
        }
    }
}

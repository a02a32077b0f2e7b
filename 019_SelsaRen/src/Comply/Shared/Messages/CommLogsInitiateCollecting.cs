/*
 * Serializable message that adds no members to CommMessageBase, so only its type carries meaning.
 */
using System;
using System.Reflection;

namespace SelsaRen.Comply.Shared.Messages
{
    [Serializable]
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class CommLogsInitiateCollecting : CommMessageBase
    {
        public CommLogsInitiateCollecting() { }
    }
}

/*
 * Serializable message with no data beyond CommMessageBase, so its type alone is the content.
 */
using System;
using System.Reflection;

namespace SelsaRen.Comply.Shared.Messages
{
    [Serializable]
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class CommLogsCollectFromAuditing : CommMessageBase
    {
        public CommLogsCollectFromAuditing() { }
    }
}

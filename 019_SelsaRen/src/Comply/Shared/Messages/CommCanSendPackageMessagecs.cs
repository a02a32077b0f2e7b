/*
 * Serializable message with one flag, CanSend, which is false until set.
 */
using System;
using System.Reflection;

namespace SelsaRen.Comply.Shared.Messages
{
    [Serializable]
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class CommCanSendPackageMessagecs : CommMessageBase
    {
        public bool CanSend { get; set; }
    }
}

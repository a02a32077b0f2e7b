/*
 * Serializable message declaring no members beyond those of CommMessageBase.
 */
using System;
using System.Reflection;

namespace SelsaRen.Comply.Shared.Messages
{
    [Serializable]
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class CommPrepareForUninstall : CommMessageBase
    {
    }
}

/*
 * Serializable message pairing an InstanceId with a list of login names. Both stay at their
 * defaults until set.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace SelsaRen.Comply.Shared.Messages
{
    [Serializable]
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class CommGetLoginNamesMessage : CommMessageBase
    {
        public CommGetLoginNamesMessage()
        {
        }

        public InstanceId Id { get; set; }

        public List<string> LoginNames { get; set; }
    }
}

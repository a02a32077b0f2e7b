/*
 * Serializable message pairing an InstanceId with a list of application names. Both start at their
 * defaults until their setters run.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace SelsaRen.Comply.Shared.Messages
{
    [Serializable]
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class CommGetApplicationNamesMessage : CommMessageBase
    {
        public CommGetApplicationNamesMessage()
        {
        }

        public InstanceId Id { get; set; }

        public List<string> ApplicationNames { get; set; }
    }
}

/*
 * Serializable message naming an instance and a database, with a list of schema names. All three
 * start at their defaults and are set through setters.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace SelsaRen.Comply.Shared.Messages
{
    [Serializable]
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class CommGetSchemaNamesMessage : CommMessageBase
    {
        public CommGetSchemaNamesMessage()
        {
            
        }

        public InstanceId Id { get; set; }

        public string DatabaseName { get; set; }

        public List<string> SchemaNames { get; set; }
    }
}

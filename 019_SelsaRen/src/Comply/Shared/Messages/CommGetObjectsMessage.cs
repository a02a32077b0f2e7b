/*
 * Serializable message naming an instance and a database, with a list of SqlObjectName entries.
 * Every member starts at its default and is set through its setter.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using SelsaRen.Comply.Shared.Types;

namespace SelsaRen.Comply.Shared.Messages
{
    [Serializable]
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class CommGetObjectsMessage : CommMessageBase
    {
        public CommGetObjectsMessage()
        {

        }

        public InstanceId Id { get; set; }

        public string DatabaseName { get; set; }

        public List<SqlObjectName> Objects { get; set; }
    }
}

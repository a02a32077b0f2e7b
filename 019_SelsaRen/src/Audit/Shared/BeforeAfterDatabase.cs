/*
 * Names a database and lists its before/after tables. Both members carry DataMember, so
 * data-contract serialization includes them alongside the class's Serializable attribute.
 */
using System;
using System.Runtime.Serialization;
using SelsaRen.Audit.Shared.Alerts;

namespace SelsaRen.Audit.Shared
{
    [Serializable]
    [DataContract]
    public class BeforeAfterDatabase
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public BeforeAfterTable[] Tables { get; set; }
    }
}

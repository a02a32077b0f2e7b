/*
 * Carries a result sequence over WCF data contracts; KnownType lets MonitorAlert instances inside
 * the object-typed Result be serialized.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SelsaRen.Monitor.Shared.Classes
{
    [System.Serializable]
    [DataContract]
    [KnownType(typeof(MonitorAlert))]
    public class WcfWrapperObject
    {
        [DataMember]
        public IEnumerable<object> Result { get; set; }
    }
}

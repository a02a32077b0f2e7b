/*
 * Alert record extended with its measured Value and an optional wait type Guid.
 */
using SelsaRen.Monitor.Shared.CRD.Types;
using System;
using System.Runtime.Serialization;

namespace SelsaRen.Monitor.Shared
{
    [Serializable]
    [DataContract]
    public class MonitorAlertData : MonitorAlert
    {
        [DataMember] public double Value { get; set; }

        [DataMember] public Guid? WaitTypeId { get; set; }
    }
}

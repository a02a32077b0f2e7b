using SelsaRen.Manage.Shared.Classes;
using SelsaRen.Manage.Shared.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace SelsaRen.Manage.Shared.Activities
{
    /// <summary>
    /// Activity record carried between components; serialization is inherited from
    /// EncryptedSerializer, so members marked DataMember travel with it.
    /// </summary>
    public class Activity : EncryptedSerializer<Activity>
    {
        /// <summary>
        /// With EmitDefaultValue false, the first enum member, zero and null are omitted when
        /// serialized and come back as defaults.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public ActionType Action { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public DateTime? DateFinished { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public DateTime? DateStarted { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public int Id { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public InitializationType Initialization { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string Message { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public List<string> Instances { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public StatusType Status { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public List<string> Arguments { get; set; }
        /// <summary>
        /// An empty list gives an empty text, and a null list throws; one item yields that item
        /// alone.
        /// </summary>
        public string ArgumentsDisplay => string.Join(", ", Arguments);
        /// <summary>
        /// Instances must hold at least one entry: Aggregate without a seed throws on an empty list.
        /// </summary>
        public string InstancesDisplay => Instances.Aggregate((a, b) => a + ", " + b);

        public override string ToString()
        {
            // Gives "Snapshot : 7" for a snapshot activity with Id 7, using the Description text.
            return string.Format("{0} : {1}", Action.GetDescription(), Id);
        }

        /// <summary>
        /// Has no DataMember attribute, so it is not part of the serialized data.
        /// </summary>
        public bool Checker { get; set; } = false;
    }
}

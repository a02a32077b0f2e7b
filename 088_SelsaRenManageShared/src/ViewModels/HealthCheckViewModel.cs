/*
 * Carries one health-check result for a server as a data contract persisted through the
 * EncryptedSerializer base. It holds the category, severity, result, database and rule text, plus
 * an optional list of result-set items. The constructors cover an empty instance for
 * deserialization, a server id with result rows stamped with the current time, and a full
 * field-by-field form.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System;
using SelsaRen.Manage.Shared.Classes;
using SelsaRen.Manage.Shared.Enums;

namespace SelsaRen.Manage.Shared.ViewModels
{
    [DataContract]
    public class HealthCheckViewModel : EncryptedSerializer<HealthCheckViewModel>
    {
        /// <summary>
        /// Holds the sequence passed to the first constructor, while the other constructors leave
        /// it null. It is not a data member, so it is never serialized.
        /// </summary>
        private IEnumerable<HealthCheckViewModel> m_enumerable;
        public HealthCheckViewModel(IEnumerable<HealthCheckViewModel> enumerable)
        {
            m_enumerable = enumerable;
        }

        public HealthCheckViewModel()
        {
        }

        public HealthCheckViewModel(int serverID, List<ResultSetItemViewModel> res)
        {
            ServerId = serverID;
            ResultSet = res;
            // Uses local time from DateTime.Now, not UTC, so the stamp follows the machine's time
            // zone.
            Time = DateTime.Now;
        }

        [DataMember(EmitDefaultValue = false)]
        public List<ResultSetItemViewModel> ResultSet { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public HealthCheckCategoryEnum Category { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string Database { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string Description { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string Error { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string FixSQL { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public int Id { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public bool IsFromSnapshot { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public bool IsIgnored { get; set; }

        /// <summary>
        /// Message has no DataMember attribute, so it is not serialized and is empty after a round
        /// trip even when the full constructor set it.
        /// </summary>
        public string Message { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string Name { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string Owner { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public HealthCheckResultEnum Result { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public int ServerId { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public HealthCheckSeverityEnum Severity { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public DateTime Time { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string Violation { get; set; }

        /// <summary>
        /// Sets every data member except Id, Result and ResultSet. Those keep their defaults until
        /// assigned: 0, the enum's zero value and null.
        /// </summary>
        public HealthCheckViewModel(HealthCheckCategoryEnum category, string database, string description,
            string error, string fixsql, bool isFromSnapshot,
            bool isIgnored, string name, string owner, int serverId,
            HealthCheckSeverityEnum severity, DateTime time, string violation, string message)
        {
            Category = category;
            Database = database;
            Description = description;
            Error = error;
            FixSQL = fixsql;
            IsFromSnapshot = isFromSnapshot;
            IsIgnored = isIgnored;
            Name = name;
            Owner = owner;
            ServerId = serverId;
            Severity = severity;
            Time = time;
            Violation = violation;
            Message = message;

        }

    }
}

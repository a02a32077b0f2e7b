/*
 * Describes one database on a monitored server as a serializable data contract record under a
 * parent. It exposes DatabaseName as Name and classifies the database as system or user by a fixed
 * list of names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace SelsaRen.Monitor.Shared
{
    [Serializable]
    [DataContract]
    public sealed class MonitorDatabase : MonitorPoco<MonitorDatabase>, IParent, IName, IEnabled
    {
        [DataMember]
        public override System.Guid Id { get; set; }
        [DataMember]
        public System.Guid ParentId { get; set; }

        [DataMember]
        [Updatable]
        public int DatabaseId { get; set; }
        [DataMember]
        public string DatabaseName { get; set; }

        [DataMember]
        [Updatable]
        public bool Enabled { get; set; }
        /// <summary>
        /// Has no DataMember attribute, so State is left out when the record goes through the data
        /// contract serializer.
        /// </summary>
        [IgnoreBulk]
        public int State { get; set; }
        [DataMember]
        [Updatable]
        public bool Synchronized { get; set; }


        public string Name
        {
            get
            {
                return DatabaseName;
            }
        }

        /// <summary>
        ///     Gets whether this is a system database.
        /// </summary>
        public bool IsSystemDatabase
        {
            // List.Contains uses ordinal, case-sensitive string equality. So "msdb" is a system
            // database but "MSDB" is not, and a null name gives false.
            get
            {
                return s_systemDatbaseNames.Contains(DatabaseName);
            }
        }
        public bool IsNotSystemDatabase
        {
            get
            {
                return !IsSystemDatabase;
            }
        }
        public MonitorDatabase()
        {
        }
        /// <summary>
        /// Static, so it belongs to the type and is never serialized with an instance.
        /// </summary>
        public static string TABLE_NAME = "SelsaRen.MonitorDatabases";

        #region internal fields
        /// <summary>
        ///     Gets a collection of the system excluded databases.
        /// </summary>
        private static readonly List<string> s_systemDatbaseNames = new List<string>
        {
            "Resource", "master", "model", "msdb", "tempdb"
        };
        #endregion
    }
}

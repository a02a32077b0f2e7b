/*
 * Holds one custom-report datasource record, with its input parameters, output parameters and
 * metadata kept as strings and marked for data-contract serialization, plus a static table name
 * string.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

namespace SelsaRen.Monitor.Shared
{
    [Serializable]
    [DataContract]
    public class MonitorCustomReportsDatasource : MonitorPoco<MonitorCustomReportsDatasource>
    {
        /// <summary>
        /// Overrides the base Id so it carries DataMember and is serialized with the other members.
        /// </summary>
        [DataMember]
        public override Guid Id { get; set; }
        [DataMember]
        public string InParams { get; set; }

        [DataMember]
        public string OutParams { get; set; }

        [DataMember]
        public string Metadata { get; set; }

        public static string TABLE_NAME = "SelsaRen.MonitorCustomReportsDatasources";

        public MonitorCustomReportsDatasource()
        {
        }
    }
}

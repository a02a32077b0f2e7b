/*
 * Serializable message identifying a data source by Guid. Without the constructor argument,
 * DataSourceId remains Guid.Empty until set.
 */
using System;
using System.Reflection;

namespace SelsaRen.Comply.Shared.Messages
{
    [Serializable]
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class CommReportDataSourceDeleteMessage : CommMessageBase
    {
        public CommReportDataSourceDeleteMessage(Guid dataSourceId)
        {
            DataSourceId = dataSourceId;
        }

        public CommReportDataSourceDeleteMessage()
        {
        }

        public Guid DataSourceId { get; set; }
    }
}

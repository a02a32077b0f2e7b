/*
 * Serializable message carrying one DataSource object and a TestStatus string. The constructor
 * stores the given DataSource reference, while TestStatus stays null until set.
 */
using System;
using System.Reflection;
using SelsaRen.Comply.Shared.Types;

namespace SelsaRen.Comply.Shared.Messages
{
    [Serializable]
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class CommReportDataSourceSaveMessage : CommMessageBase
    {
        public CommReportDataSourceSaveMessage(DataSource dataSource)
        {
            DataSource = dataSource;
        }

        public CommReportDataSourceSaveMessage()
        {
        }

        public DataSource DataSource { get; set; }

        public string TestStatus { get; set; }
    }
}

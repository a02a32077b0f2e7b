using System;

namespace SelsaRen.Trigger.TriggerReports
{
    /// <summary>
    /// A report's query or filter table failed on the server
    /// </summary>
    public class ReportException : Exception
    {
        public ReportException(string message) : base(message)
        {
        }
    }
}

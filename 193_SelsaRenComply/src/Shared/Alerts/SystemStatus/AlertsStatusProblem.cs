/*
 * Records one system-status problem as a serializable problem id and start date; its duration is
 * computed on each read rather than stored.
 */
using System;
using System.Runtime.Serialization;

namespace SelsaRen.Comply.Shared.Alerts.SystemStatus
{
    [DataContract]
    public class AlertsStatusProblem
    {
        public AlertsStatusProblem(ProblemId problemId, DateTimeOffset problemStartDate)
        {
            this.ProblemId = problemId;
            this.ProblemStartDate = problemStartDate;
        }

        [DataMember]
        public ProblemId ProblemId { get; set; }

        [DataMember]
        public DateTimeOffset ProblemStartDate { get; set; }

        public TimeSpan ProblemDuration
        {
            get
            { 
                // Measured against local now, so the value grows with each read, and a start date
                // in the future gives a negative span.
                return DateTimeOffset.Now - ProblemStartDate;
            }
        }
    }
}

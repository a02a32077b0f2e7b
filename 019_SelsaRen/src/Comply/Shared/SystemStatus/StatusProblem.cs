/*
 * Describes one status problem: which alert raised it, its cause, description, solution text and
 * link, and when it started. These are serialized through DataContract.
 */
using System;

namespace SelsaRen.Comply.Shared.SystemStatus
{
    [System.Runtime.Serialization.DataContract]
    public class StatusProblem
    {
        public StatusProblem(ProblemId problemId)
        {
            this.ProblemId = problemId;
            // The start date is the moment of construction, and TrimProblems compares it with the
            // alert's DateModified.
            this.ProblemStartDate = DateTimeOffset.Now;
        }

        [System.Runtime.Serialization.DataMember]
        public Guid AlertThatRaisedTheProblem { get; set; }
        
        [System.Runtime.Serialization.DataMember]
        public string ProblemCause { get; set; }
        
        [System.Runtime.Serialization.DataMember]
        public string ProblemDescription { get; set; }

        /// <summary>
        /// The duration is recomputed from the current time on each read, and it is not a
        /// DataMember.
        /// </summary>
        public TimeSpan ProblemDuration { get { return DateTimeOffset.Now - this.ProblemStartDate; } }
        
        [System.Runtime.Serialization.DataMember]
        public ProblemId ProblemId { get; set; }
        
        [System.Runtime.Serialization.DataMember]
        public string ProblemSolution { get; set; }
        
        [System.Runtime.Serialization.DataMember]
        public DateTimeOffset ProblemStartDate { get; set; }
        
        [System.Runtime.Serialization.DataMember]
        public string SolutionLink { get; set; }
    }
}

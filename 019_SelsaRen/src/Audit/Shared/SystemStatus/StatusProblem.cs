/*
 * Describes one detected problem: its cause, description, solution and link, the alert that raised
 * it, and when it started.
 */
namespace SelsaRen.Audit.Shared.SystemStatus
{
    using System;
    using System.Runtime.Serialization;

    [DataContract]
    public class StatusProblem
    {
        #region Constructors

        public StatusProblem(ProblemId problemId)
        {
            this.ProblemId = problemId;
            // The start is the creation time. Deserialization skips this constructor, so received
            // problems keep their serialized start date.
            this.ProblemStartDate = DateTimeOffset.Now;
        }

        #endregion Constructors

        #region Properties

        [DataMember]
        public Guid AlertThatRaisedTheProblem { get; set; }

        [DataMember]
        public string ProblemCause { get; set; }

        [DataMember]
        public string ProblemDescription { get; set; }

        /// <summary>
        /// Not a data member: it is computed from the current clock on each read, so it keeps
        /// growing and is recomputed on the receiving side from the serialized start date.
        /// </summary>
        public TimeSpan ProblemDuration => DateTimeOffset.Now - this.ProblemStartDate;

        [DataMember]
        public ProblemId ProblemId { get; set; }

        [DataMember]
        public string ProblemSolution { get; set; }

        [DataMember]
        public DateTimeOffset ProblemStartDate { get; set; }

        [DataMember]
        public string SolutionLink { get; set; }

        #endregion Properties
    }
}

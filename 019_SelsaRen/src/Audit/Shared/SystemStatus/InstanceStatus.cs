/*
 * Base for per-instance status sent through data contracts: an instance id plus a list of
 * problems, kept to one per ProblemId when added through AddProblem or TryToAddProblem. AddProblem
 * replaces an existing entry, while TryToAddProblem keeps it. CopyFromProblem carries only the
 * start date across. TrimProblems drops problems whose raising alert is gone, disabled or edited
 * since they began.
 */
namespace SelsaRen.Audit.Shared.SystemStatus
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.Serialization;

    using SelsaRen.Audit.Shared.Alerts;
    using SelsaRen.Audit.Shared.SystemStatus.StatusTypes;

    /// <summary>
    /// The known types let the data contract serializer read AuditingInstanceStatus and
    /// CentralInstanceStatus where an InstanceStatus is declared.
    /// </summary>
    [DataContract]
    [KnownType(typeof(AuditingInstanceStatus))]
    [KnownType(typeof(CentralInstanceStatus))]
    public abstract class InstanceStatus
    {
        #region Constructors

        /// <summary>
        /// The data contract serializer does not run constructors, so a deserialized object's
        /// Problems comes only from the data.
        /// </summary>
        protected InstanceStatus(InstanceId instanceId)
        {
            this.InstanceId = instanceId;
            this.Problems = new List<StatusProblem>();
        }

        #endregion Constructors

        #region Properties

        [DataMember]
        public InstanceId InstanceId { get; set; }

        [DataMember]
        public List<StatusProblem> Problems { get; set; }

        #endregion Properties

        #region Methods

        public void AddProblem(StatusProblem problem)
        {
            // Removing first keeps one entry per id, but the old entry and its start date are
            // lost; TryToAddProblem keeps them instead.
            this.RemoveProblem(problem.ProblemId);
            this.Problems.Add(problem);
        }

        public void CopyFromProblem(StatusProblem problem)
        {
            if (!this.HasProblem(problem.ProblemId))
            {
                return;
            }

            // Only the start date is copied, so the existing problem keeps its own text while its
            // duration is measured from the given problem's start.
            this.GetProblem(problem.ProblemId).ProblemStartDate = problem.ProblemStartDate;
        }

        public StatusProblem GetProblem(ProblemId problemId)
        {
            return this.Problems.FirstOrDefault(p => p.ProblemId == problemId);
        }

        public bool HasProblem(ProblemId problemId)
        {
            return this.Problems.FirstOrDefault(p => p.ProblemId == problemId) != null;
        }

        public void RemoveProblem(ProblemId problemId)
        {
            if (!this.HasProblem(problemId))
            {
                return;
            }

            this.Problems.Remove(this.Problems.FirstOrDefault(p => p.ProblemId == problemId));
        }

        public void TrimProblems(List<AlertsMonitor> newAlerts)
        {
            // Walks backwards so that each removal does not shift entries still to be visited.
            for (int i = this.Problems.Count - 1; i >= 0; i--)
            {
                var problem = this.Problems[i];
                var alert = newAlerts.FirstOrDefault(a => a.Id == problem.AlertThatRaisedTheProblem);
                // A problem survives only if its alert is still present, enabled and unchanged
                // since the problem started. For example, an alert modified at 10:05 drops a
                // problem that started at 10:00.
                if (alert == null || !alert.Enabled || alert.DateModified > problem.ProblemStartDate)
                {
                    this.Problems.Remove(problem);
                }
            }
        }

        public void TryToAddProblem(StatusProblem problem)
        {
            if (this.HasProblem(problem.ProblemId))
            {
                return;
            }

            this.AddProblem(problem);
        }

        #endregion
    }
}

/*
 * Keeps, for one instance, a serializable list of status problems keyed by ProblemId, with at most
 * one entry per id when entries are added through these methods. The AddProblem overloads replace
 * any entry with the same id, TryToAddProblem keeps an existing one, and CopyFromProblem only
 * copies a start date onto an entry that is already present.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace SelsaRen.Comply.Shared.Alerts.SystemStatus
{
    [DataContract]
    public class AlertsSystemStatus
    { 
        [DataMember]
        public InstanceId InstanceId { get; set; }

        public AlertsSystemStatus(InstanceId instanceId)
        {
            this.InstanceId = instanceId;
            this.Problems = new List<AlertsStatusProblem>();
        }

        [DataMember]
        public List<AlertsStatusProblem> Problems { get; set; }

        public bool HasProblem(ProblemId problemId)
        {
            return this.Problems.FirstOrDefault(p => p.ProblemId == problemId) != null;
        }

        public AlertsStatusProblem GetProblem(ProblemId problemId)
        {
            return this.Problems.FirstOrDefault(p => p.ProblemId == problemId);
        }

        /// <summary>
        /// Unlike AddProblem, leaves an existing entry untouched, so repeated reports of an ongoing
        /// problem keep its first start date and its duration keeps growing.
        /// </summary>
        public void TryToAddProblem(ProblemId problemId)
        {
            if (HasProblem(problemId))
            {
                return;
            }
            AddProblem(problemId);
        }

        public void AddProblem(ProblemId problemId)
        {
            AddProblem(problemId, DateTimeOffset.Now);
        }

        public void AddProblem(ProblemId problemId, DateTimeOffset problemStartDate)
        {
            AlertsStatusProblem newProblem = new AlertsStatusProblem(problemId, problemStartDate);
            // Removing first keeps one entry per id; the replacement is appended at the end of the
            // list with the new start date.
            RemoveProblem(problemId);

            this.Problems.Add(newProblem);
        }

        public void RemoveProblem(ProblemId problemId)
        {
            if (!HasProblem(problemId))
            {
                return;
            }

            this.Problems.Remove(this.Problems.FirstOrDefault(p => p.ProblemId == problemId));
        }

        public void CopyFromProblem(AlertsStatusProblem problem)
        {
            if (!HasProblem(problem.ProblemId))
            {
                return;
            }

            AlertsStatusProblem thisProblem = this.GetProblem(problem.ProblemId);
            thisProblem.ProblemStartDate = problem.ProblemStartDate;
        }
    }
}

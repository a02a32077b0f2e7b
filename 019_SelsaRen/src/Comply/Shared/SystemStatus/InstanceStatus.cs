/*
 * Defines the serializable status records for central and auditing instances. The KnownType
 * attributes let a DataContract serializer handle either derived type through an InstanceStatus
 * reference. The base class keeps a list of StatusProblem entries matched by ProblemId. AddProblem
 * and TryToAddProblem keep one entry per id, and TrimProblems drops entries whose raising alert is
 * no longer valid. The derived classes add component statuses and return copies made by Clone.
 */
using System.Collections.Generic;
using System.Linq;

namespace SelsaRen.Comply.Shared.SystemStatus
{
    [System.Runtime.Serialization.DataContract]
    [System.Runtime.Serialization.KnownType(typeof(AuditingInstanceStatus))]
    [System.Runtime.Serialization.KnownType(typeof(CentralInstanceStatus))]
    public abstract class InstanceStatus
    {
        protected InstanceStatus(InstanceId instanceId)
        {
            this.InstanceId = instanceId;
            this.Problems = new List<StatusProblem>();
        }

        [System.Runtime.Serialization.DataMember]
        public InstanceId InstanceId { get; set; }

        [System.Runtime.Serialization.DataMember]
        public List<StatusProblem> Problems { get; set; }

        /// <summary>
        /// An existing entry with the same id is replaced and the new one is appended at the end.
        /// The old start date is lost unless CopyFromProblem is called afterwards.
        /// </summary>
        public void AddProblem(StatusProblem problem)
        {
            this.RemoveProblem(problem.ProblemId);
            this.Problems.Add(problem);
        }

        public void CopyFromProblem(StatusProblem problem)
        {
            // If no problem with this id exists, nothing happens. Only the start date is copied
            // onto the existing entry.
            if (!this.HasProblem(problem.ProblemId))
            {
                return;
            }

            StatusProblem existingProblem = this.GetProblem(problem.ProblemId);
            existingProblem.ProblemStartDate = problem.ProblemStartDate;
        }

        public StatusProblem GetProblem(ProblemId problemId)
        {
            return (from p in this.Problems
                    where p.ProblemId == problemId
                    select p).FirstOrDefault();
        }

        public bool HasProblem(ProblemId problemId)
        {
            return (from p in this.Problems
                    where p.ProblemId == problemId
                    select p).FirstOrDefault() != null;
        }

        public void RemoveProblem(ProblemId problemId)
        {
            if (!this.HasProblem(problemId))
            {
                return;
            }

            // Only the first entry with a matching id is removed.
            this.Problems.Remove((from p in this.Problems
                                  where p.ProblemId == problemId
                                  select p).FirstOrDefault());
        }

        public void TrimProblems(List<SelsaRen.Comply.Shared.Alerts.AlertsMonitor> newAlerts)
        {
            // The loop runs backwards so that removing an entry does not skip the next one.
            for (int i = this.Problems.Count - 1; i >= 0; i--)
            {
                StatusProblem problem = this.Problems[i];

                Alerts.AlertsMonitor a = (from al in newAlerts
                                          where al.Id == problem.AlertThatRaisedTheProblem
                                          select al).FirstOrDefault();

                // A problem is kept only if its alert is present, enabled, and unchanged since the
                // problem started. For example, an alert modified at 10:05 removes a problem that
                // started at 10:00.
                if (a != null &&
                    a.Enabled &&
                    a.DateModified <= problem.ProblemStartDate)
                {
                    continue;
                }

                this.Problems.Remove(problem);
            }
        }

        public void TryToAddProblem(StatusProblem problem)
        {
            // Unlike AddProblem, an existing entry and its start date are left untouched.
            if (this.HasProblem(problem.ProblemId))
            {
                return;
            }

            this.AddProblem(problem);
        }
    }

    [System.Runtime.Serialization.DataContract]
    public class CentralInstanceStatus : InstanceStatus
    {
        public CentralInstanceStatus(InstanceId instanceId)
            : base(instanceId)
        {
            this.Problems = new List<StatusProblem>();
        }

        [System.Runtime.Serialization.DataMember]
        public StatusTypes.CentralApplicationStatus CentralApplicationStatus { get; set; }

        [System.Runtime.Serialization.DataMember]
        public StatusTypes.SqlServerStatus SqlServerStatus { get; set; }

        [System.Runtime.Serialization.DataMember]
        public StatusTypes.DiskStatus PackagesFolderDiskStatus { get; set; }

        public StatusTypes.DiskStatus GetDiskStatusInfo()
        {
            // This throws a NullReferenceException if PackagesFolderDiskStatus was never set.
            return this.PackagesFolderDiskStatus.Clone();
        }

        public StatusTypes.SqlServerStatus GetSqlServerStatusInfo()
        {
            return this.SqlServerStatus.Clone();
        }
    }

    [System.Runtime.Serialization.DataContract]
    public class AuditingInstanceStatus : InstanceStatus
    {
        public AuditingInstanceStatus(InstanceId instanceId)
            : base(instanceId)
        {
            this.Problems = new List<StatusProblem>();
        }

        [System.Runtime.Serialization.DataMember]
        public StatusTypes.AuditingApplicationStatus AuditingApplicationStatus { get; set; }

        [System.Runtime.Serialization.DataMember]
        public StatusTypes.SqlServerStatus SqlServerStatus { get; set; }

        [System.Runtime.Serialization.DataMember]
        public StatusTypes.DiskStatus TempFolderDiskStatus { get; set; }

        public StatusTypes.DiskStatus GetDiskStatusInfo()
        {
            // This throws a NullReferenceException if TempFolderDiskStatus was never set.
            return this.TempFolderDiskStatus.Clone();
        }

        public StatusTypes.SqlServerStatus GetSqlServerStatusInfo()
        {
            return this.SqlServerStatus.Clone();
        }
    }
}

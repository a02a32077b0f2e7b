/*
 * An availability replica source whose query parameters are its replica and group ids, combined
 * with the parent's parameters when the parent has any.
 */
using System;

using SelsaRen.Monitor.Core.Sql;

namespace SelsaRen.Monitor.Core.Sources
{
    public class AvailabilityReplicaSource : SourceBase
    {
        public AvailabilityReplicaSource(Guid id, Guid availabilityReplicaId, Guid availabilityGroupId)
            : base(id)
        {
            Type = SourceType.AvailabilityReplica;
            AvailabilityGroupId = availabilityGroupId;
            AvailabilityReplicaId = availabilityReplicaId;
        }

        public Guid AvailabilityGroupId { get; set; }
        public Guid AvailabilityReplicaId { get; set; }

        public override object Params
        {
            get
            {
                var myParams = new { AvailabilityGroupId = AvailabilityGroupId, AvailabilityReplicaId = AvailabilityReplicaId };
                if (Parent == null || Parent.Params == null)
                    return myParams;

                return myParams.Combine(Parent.Params);
            }
        }

        /// <summary>
        /// Copies the parent's own IsAvailable flag without running a query or looking past the
        /// direct parent.
        /// </summary>
        public override bool CheckAvailable()
        {
            return Parent.IsAvailable;
        }
    }
}

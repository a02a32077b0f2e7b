/*
 * Row shape for a query that returns one value per availability replica and group.
 */
using System;

namespace SelsaRen.Monitor.Core.Results
{
    public class AvailabilityReplicaMultiQuery
    {
        public Guid AvailabilityReplicaId { get; set; }
        public Guid AvailabilityGroupId { get; set; }
        public double Value { get; set; }
    }
}

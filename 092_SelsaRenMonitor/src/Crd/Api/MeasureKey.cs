/*
 * Identifies a measurement by its source and measurement GUID pair, with value equality so keys
 * holding equal pairs match in hashed collections.
 */
using System;

namespace SelsaRen.Monitor.Crd.Api
{
    [Serializable()]
    public class MeasureKey
    {
        public Guid SourceId { get; set; }
        public Guid MeasurmentId { get; set; }

        public override int GetHashCode()
        {
            // The sum ignores order, so swapped GUIDs hash alike; Equals still separates them.
            return SourceId.GetHashCode() + MeasurmentId.GetHashCode();
        }

        public override bool Equals(Object rhs)
        {
            var comparer = rhs as MeasureKey;
            if (comparer == null)
                return false;
            return SourceId == comparer.SourceId && MeasurmentId == comparer.MeasurmentId;
        }
    }
}

/*
 * Holds the filter conditions and a flag for excluding system objects used to configure auditing,
 * with a copy constructor that builds new condition instances and an order-sensitive equality
 * check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Comply.Shared.Alerts;
using SelsaRen.Comply.Shared.Packages;

namespace SelsaRen.Comply.Shared
{
    [Serializable]
    public class AuditingConfiguration
    {
        public List<Condition> FilterConditions { get; set; }

        public bool ExcludeSystemObjects { get; set; }

        public AuditingConfiguration()
        {
            this.FilterConditions = new List<Condition>();
        }

        public AuditingConfiguration(AuditingConfiguration other)
        {
            // A new list of new Condition instances is built, so adding or removing items in the
            // copy does not change the source list.
            this.FilterConditions = new List<Condition>(other.FilterConditions.Select(p => new Condition(p)));
            this.ExcludeSystemObjects = other.ExcludeSystemObjects;
        }

        public bool IsEqualTo(AuditingConfiguration other)
        {
            if (other == null)
            {
                return false;
            }

            if (this.ExcludeSystemObjects != other.ExcludeSystemObjects)
            {
                return false;
            }

            if (this.FilterConditions.Count != other.FilterConditions.Count)
            {
                return false;
            }

            // Comparison is positional, so the same conditions in a different order make the
            // configurations unequal.
            for (int i = 0; i < this.FilterConditions.Count; i++)
            {
                if (!this.FilterConditions[i].IsEqualTo(other.FilterConditions[i]))
                {
                    return false;
                }
            }

            return true;
        }
    }
}

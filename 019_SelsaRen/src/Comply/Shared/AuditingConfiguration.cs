/*
 * Holds an audit filter as a list of conditions, and copies or compares it condition by condition.
 * The copy constructor clones each condition, and IsEqualTo walks both lists in step and ignores
 * ConstructedFromAdvancedFilter.
 */
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Comply.Shared.Alerts;

namespace SelsaRen.Comply.Shared
{
    [System.Serializable]
    public class AuditingConfiguration
    {
        public AuditingConfiguration()
        {
            // An empty list rather than null lets Count and indexing work on a fresh instance.
            FilterConditions = new List<Condition>();
        }

        public AuditingConfiguration(AuditingConfiguration other)
        {
            // Cloning every condition keeps later edits to the copy's conditions from reaching the
            // source's conditions.
            FilterConditions = new List<Condition>(other.FilterConditions.Select(p => new Condition(p)));
        }

        public List<Condition> FilterConditions { get; set; }
        public bool ConstructedFromAdvancedFilter { get; set; }

        public bool IsEqualTo(AuditingConfiguration other)
        {
            if (other == null) return false;

            // The comparison below goes by index, so equal conditions in a different order make
            // the configurations unequal.
            if (FilterConditions.Count != other.FilterConditions.Count)
            {
                return false;
            }

            for (var i = 0; i < FilterConditions.Count; i++)
            {
                if (!FilterConditions[i].IsEqualTo(other.FilterConditions[i]))
                {
                    return false;
                }
            }

            return true;
        }

        public static AuditingConfiguration CreateDefaultConfiguration()
        {
            var r = new AuditingConfiguration();
            return r;
        }
        
        public static AuditingConfiguration CreateTamperedConfiguration()
        {
            var r = new AuditingConfiguration(); 
            return r;
        }
    }
}

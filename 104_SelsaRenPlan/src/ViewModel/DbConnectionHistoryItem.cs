/*
 * Records one remembered server and database pair with its login name and usage count. Equality
 * and hashing look only at server and database, ignoring case, so a list can find an existing
 * entry for the same pair.
 */
using System;

namespace SelsaRen.Plan.ViewModel
{
    public class DbConnectionHistoryItem
    {

        public int UsedTimes { get; set; }
        public string Server { get; set; }
        public string Database { get; set; }
        public string User { get; set; }

        public override string ToString()
        {
            return string.Format("{0}, {1}", Server, Database);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            var history = obj as DbConnectionHistoryItem;

            if (history == null)
            {
                return false;
            }

            return Equals(history);
        }

        /// <summary>
        /// User and UsedTimes are ignored, so an entry for SRV and Sales equals one for srv and
        /// sales whatever their users.
        /// </summary>
        protected bool Equals(DbConnectionHistoryItem other)
        {
            return string.Equals(Server, other.Server, StringComparison.OrdinalIgnoreCase)
                && string.Equals(Database, other.Database, StringComparison.OrdinalIgnoreCase);
        }

        public override int GetHashCode()
        {
            // Uses the same case-insensitive comparer as Equals so that equal items hash alike; a
            // null part contributes 0.
            return ((Server != null ? StringComparer.OrdinalIgnoreCase.GetHashCode(Server) : 0) * 397)
                ^ (Database != null ? StringComparer.OrdinalIgnoreCase.GetHashCode(Database) : 0);
        }
    }
}

/*
 * Records one previously used database connection whose identity is its server and database name
 * alone, compared case-insensitively.
 */
using System;

namespace SelsaRen.QueryExecutionPlan.ViewModel
{
    public class DbConnectionHistoryItem
    {
        public int UsedTimes { get; set; }
        public string Database { get; set; }
        public bool LastUsed { get; set; }
        public string Procedure { get; set; }
        public string Server { get; set; }
        public string User { get; set; }

        /// <summary>
        /// Returns true for the same instance and false for null or another type; otherwise it
        /// compares server and database. Usage count, last-used flag, procedure and user are
        /// ignored, so "SRV1"/"Sales" equals "srv1"/"SALES".
        /// </summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            DbConnectionHistoryItem item = obj as DbConnectionHistoryItem;
            if (item == null)
            {
                return false;
            }

            return Equals(item);
        }

        public override int GetHashCode()
        {
            // Hashes the same two fields with the same case-insensitive comparer, so equal items
            // get equal hashes. A null name contributes 0, and unchecked lets the multiply by 397
            // wrap on overflow.
            unchecked
            {
                return ((Server != null ? StringComparer.OrdinalIgnoreCase.GetHashCode(Server) : 0) * 397) ^
                       (Database != null ? StringComparer.OrdinalIgnoreCase.GetHashCode(Database) : 0);
            }
        }

        public override string ToString()
        {
            return $"{Server}, {Database}";
        }

        protected bool Equals(DbConnectionHistoryItem other)
        {
            // Reads other without a null check, so callers must filter out null first, as the
            // object overload does.
            return string.Equals(Server, other.Server, StringComparison.OrdinalIgnoreCase) && 
                   string.Equals(Database, other.Database, StringComparison.OrdinalIgnoreCase);
        }
    }
}

/*
 * Groups saved connection credentials and past connection entries into one object; both lists
 * start empty rather than null, so callers can add to them directly.
 */
using System.Collections.Generic;

namespace SelsaRen.QueryExecutionPlan.ViewModel
{
    public class DbConnectionHistory
    {
        public List<DbConnectionCredential> Credentials { get; set; } = new List<DbConnectionCredential>();
        public List<DbConnectionHistoryItem> Items { get; set; } = new List<DbConnectionHistoryItem>();
    }
}

/*
 * Serializable container that pairs the remembered server and database connections with the stored
 * credentials for SQL Server logins.
 */
using System.Collections.Generic;

namespace SelsaRen.Plan.ViewModel
{
    public class DbConnectionHistory
    {
        public List<DbConnectionHistoryItem> Items { get; set; } = new List<DbConnectionHistoryItem>();
        public List<DbConnectionCredential> Credentials { get; set; } = new List<DbConnectionCredential>();
    }
}

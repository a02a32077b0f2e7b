/*
 * Pairs a database name with a checked flag and reports whether the name is one of four fixed
 * system database names.
 */
using System.Linq;

namespace SelsaRen.Comply.Gui.Filter.DatabasesContainer
{
    public class CheckableDatabase:Checkable<string>
    {
        public CheckableDatabase(string data, bool isChecked = false) : base(data, isChecked)
        {

        }

        public bool IsSystem
        {
            get
            {
                // The match is exact and case-sensitive, so "Master" does not count as a system
                // database.
                return SystemDatabases.Contains(Data);
            }
        }

        private static readonly string[] SystemDatabases = new[] {"master", "model", "msdb", "tempdb"};
    }
}

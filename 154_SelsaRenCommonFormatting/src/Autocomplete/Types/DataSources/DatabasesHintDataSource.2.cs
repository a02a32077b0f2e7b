/*
 * Keeps one DatabaseHint per database description and brings the hint list in line with a new set
 * of databases. Databases are matched by a key built from server name and database name. Hints
 * whose key is still present stay in place and are reported as modified. Hints whose key is gone
 * are removed and reported as deleted, and keys with no hint yet get new hints reported as added.
 * The events go out through the base class's GenerateUpdateEvents.
 */
using System.Collections.Generic;
using System.Globalization;
using SelsaRen.Common.Formatting.Autocomplete.Types.Hints;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.DataSources
{
    internal class DatabasesHintDataSource : HintDataSource
    {
        private List<DbDescription> m_databases;
        private readonly Autocomplete m_autoComplete;

        /// <summary>
        /// The constructor fills the hints at once. No handler can be attached to Updated yet, so
        /// this first fill raises nothing that anyone observes.
        /// </summary>
        public DatabasesHintDataSource(Autocomplete autoComplete, 
            IEnumerable<DbDescription> databases)
        {
            m_autoComplete = autoComplete;

            ChangeConnection(databases);
        }

        internal List<DbDescription> Databases
        {
            get { return m_databases; }
        }

        /// <summary>
        /// Copies the enumerable into a new list, so the stored Databases list is not the caller's
        /// sequence.
        /// </summary>
        public void ChangeConnection(IEnumerable<DbDescription> inDatabases)
        {
            Update(new List<DbDescription>(inDatabases));
        }

        /// <summary>
        /// Diffs the current hints against newDatabases. Every entry left in the dictionary after
        /// the walk over Hints has no hint yet.
        /// </summary>
        public void Update(List<DbDescription> newDatabases)
        {
            List<IHint> deletedHints = new List<IHint>();
            List<IHint> addedHints = new List<IHint>();
            List<IHint> modifiedHints = new List<IHint>();
            Dictionary<string, DbDescription> data = new Dictionary<string, DbDescription>();
            foreach (DbDescription dbDescription in newDatabases)
            {
                // Dictionary.Add throws ArgumentException when two descriptions share the same
                // server and name.
                data.Add(GenerateKey(dbDescription), dbDescription);
            }

            // The index advances only when nothing was removed, because RemoveAt shifts the next
            // hint into the current slot.
            for (int index = 0; index < Hints.Count; )
            {
                DatabaseHint hint = Hints[index] as DatabaseHint;
                // Entries that are not DatabaseHint are left in place and never reported.
                if (hint != null)
                {
                    string key = GenerateKey(hint.DbDescription);
                    if (data.ContainsKey(key))
                    {
                        modifiedHints.Add(hint);
                        data.Remove(key);
                    }
                    else
                    {
                        deletedHints.Add(hint);
                        Hints.RemoveAt(index);
                        continue;
                    }
                }
                index++;
            }

            foreach (KeyValuePair<string, DbDescription> pair in data)
            {
                DatabaseHint hint = new DatabaseHint(m_autoComplete, pair.Value, this, null);
                addedHints.Add(hint);
                Hints.Add(hint);
            }

            // Stores the list reference that was passed in; a later change to that list shows
            // through Databases.
            m_databases = newDatabases;

            GenerateUpdateEvents(modifiedHints, deletedHints, addedHints);
        }

        /// <summary>
        /// Empties the hints without raising any event and leaves Databases unchanged.
        /// </summary>
        internal void Free()
        {
            Hints.Clear();
        }

        /// <summary>
        /// Example: ServerName "srv" and Name "db" give "[srv][db]". The brackets keep the two
        /// parts apart when they are joined.
        /// </summary>
        private static string GenerateKey(DbDescription dbDescription)
        {
            return string.Format(CultureInfo.InvariantCulture, "[{0}][{1}]",
                dbDescription.ServerName, dbDescription.Name);
        }
    }
}

/*
 * Keeps one DatabaseHint per server and database pair and diffs it against each new database list.
 * Update keys both sides by server and name and keeps hints whose key is still present. It removes
 * the rest, creates hints for keys left over, and raises Deleted, Added and Modified events
 * through the base class. The constructor runs the first diff.
 */
using SelsaRen.Common.Formatting.Autocomplete.Types.Hints;
using SelsaRen.Common.Scripting;
using System.Collections.Generic;
using System.Globalization;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.DataSources
{
    internal class DatabasesHintDataSource : HintDataSource
    {
        #region Fields

        readonly Autocomplete m_autoComplete;

        #endregion       

        #region Constructors

        public DatabasesHintDataSource(Autocomplete autoComplete, IEnumerable<DbDescription> databases)
        {
            m_autoComplete = autoComplete;
            ChangeConnection(databases);
        }

        #endregion

        #region Methods

        internal List<DbDescription> Databases { get; private set; }

        public void ChangeConnection(IEnumerable<DbDescription> inDatabases)
        {
            Update(new List<DbDescription>(inDatabases));
        }


        /// <summary>
        /// Example: hints for A and B with a new list of B and C. A is deleted, B is kept and
        /// reported as modified, and C is created and added. Entries in Hints that are not
        /// DatabaseHint are left in place.
        /// </summary>
        public void Update(List<DbDescription> newDatabases)
        {
            List<IHint> deletedHints = new List<IHint>();
            List<IHint> addedHints = new List<IHint>();
            List<IHint> modifiedHints = new List<IHint>();

            Dictionary<string, DbDescription> newDbs = new Dictionary<string, DbDescription>();

            foreach (DbDescription db in newDatabases)
            {
                // Add throws on a duplicate server and database pair in the new list.
                newDbs.Add(GenerateKey(db), db);
            }

            int i = 0;

            while (i < Hints.Count)
            {
                if (Hints[i] is DatabaseHint hint)
                {
                    string key = GenerateKey(hint.DbDescription);

                    if (newDbs.ContainsKey(key))
                    {
                        modifiedHints.Add(hint);
                        newDbs.Remove(key);
                    }
                    else
                    {
                        deletedHints.Add(hint);
                        Hints.RemoveAt(i);
                        // Skips the increment because RemoveAt shifted the next hint into index i.
                        continue;
                    }
                }

                i++;
            }

            foreach (KeyValuePair<string, DbDescription> pair in newDbs)
            {
                DatabaseHint hint = new DatabaseHint(m_autoComplete, pair.Value, this);
                addedHints.Add(hint);
                Hints.Add(hint);
            }

            Databases = newDatabases;

            GenerateUpdateEvents(modifiedHints, deletedHints, addedHints);
        }

        /// <summary>
        /// Empties the list without raising events.
        /// </summary>
        internal void Free()
        {
            Hints.Clear();
        }


        static string GenerateKey(DbDescription dbDescription)
        {
            return string.Format(CultureInfo.InvariantCulture, "[{0}][{1}]", dbDescription.ServerName, dbDescription.Name);
        }

        #endregion
    }
}

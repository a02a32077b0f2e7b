/*
 * Builds an index hint for every index of every table and view in the scripting found for the
 * current database description, with no filter by table. ChangeDbDescription stores the
 * description and runs Update. Update snapshots the current hints, then clears and refills them
 * through AddNewHints. It then raises one update event that carries the old list as removed and a
 * copy of the new list as added.
 */
using System.Collections.Generic;
using System.Threading;
using SelsaRen.Common.Formatting.Autocomplete.Helpers;
using SelsaRen.Common.Formatting.Autocomplete.Types.Hints;
using SelsaRen.Common.Refactoring.Enums;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.DataSources
{
    internal class AllIndexHintDataSource : HintDataSource
    {
        private const string DEFAULT_SCHEMA = "dbo";

        private readonly Autocomplete m_autoComplete;

        private DbDescription m_dbDescription;

        public AllIndexHintDataSource(Autocomplete autoComplete)
        {
            m_autoComplete = autoComplete;
        }

        /// <summary>
        /// Returns null, so callers get no wait handle; the hint list has already been rebuilt when
        /// the call returns.
        /// </summary>
        public override WaitHandle ChangeDbDescription(DbDescription dbDescription)
        {
            m_dbDescription = dbDescription;
            Update();
            return null;
        }

        private void Update()
        {
            List<IHint> oldHints = new List<IHint>(Hints);
            Hints.Clear();

            AddNewHints();
		
            // No event is raised when both lists are empty, e.g. switching between two databases
            // that have no indexes reports nothing.
            if (oldHints.Count > 0 || Hints.Count > 0)
                GenerateUpdateEvents(new List<IHint>(), oldHints, new List<IHint>(Hints));
        }

        private void AddNewHints()
        {
            // A null table name is passed, so the scripting is chosen from the description alone;
            // when none is found the list stays empty after the clear in Update, and any earlier
            // hints are reported as removed.
            global::SelsaRen.Common.Scripting.Scripting scripting = SqlObjectHelper.GetScripting(null, m_dbDescription, m_autoComplete);
            if (null == scripting)
                return;

            // Indexes are loaded into the scripting before the loops below read the Indexes of
            // each table and view.
            ReloadOnDemandHelper.LoadIndexes(scripting);
            foreach (SqlTable table in scripting.Tables)
            {
                foreach (SqlIndex index in table.Indexes)
                {
                    Hints.Add(new IndexHint(m_dbDescription, index, this, /*bigHintValue:*/ null));
                }
            }

            foreach (SqlView table in scripting.Views)
            {
                foreach (SqlIndex index in table.Indexes)
                {
                    Hints.Add(new IndexHint(m_dbDescription, index, this, /*bigHintValue:*/ null));
                }
            }
        }
    }
}

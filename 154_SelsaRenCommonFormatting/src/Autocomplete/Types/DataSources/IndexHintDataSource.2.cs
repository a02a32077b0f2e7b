/*
 * Provides index hints for the single table named at construction. ChangeDbDescription stores the
 * description and calls Update. Update rebuilds the hint list through AddNewHints and raises one
 * update event with the old and new lists, unless both are empty.
 */
using System.Collections.Generic;
using System.Threading;
using SelsaRen.Common.Formatting.Autocomplete.Helpers;
using SelsaRen.Common.Formatting.Autocomplete.Types.Hints;
using SelsaRen.Common.Refactoring.Enums;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.DataSources
{
    internal class IndexHintDataSource : HintDataSource
    {
        private readonly ObjectName m_tableName;
        private readonly Autocomplete m_autoComplete;

        private DbDescription m_dbDescription;
        

        public IndexHintDataSource(Autocomplete autoComplete, ObjectName tableName)
        {
            m_autoComplete = autoComplete;
            m_tableName = tableName;
        }

        /// <summary>
        /// Returns null; the rebuild is finished when the call returns.
        /// </summary>
        public override WaitHandle ChangeDbDescription(DbDescription dbDescription)
        {
            m_dbDescription = dbDescription;
            Update();
            return null;
        }

        private void Update()
        {
            // The snapshot is taken before the hints are cleared, so the event reports both
            // removals and additions.
            List<IHint> oldHints = new List<IHint>(Hints);
            Hints.Clear();
            AddNewHints();

            if (oldHints.Count > 0 || Hints.Count > 0)
                GenerateUpdateEvents(new List<IHint>(), oldHints, new List<IHint>(Hints));
        }

        private void AddNewHints()
        {
            // With no table name, or when no scripting or table is found, the list stays empty
            // after the clear, so an earlier non-empty list is reported as entirely removed.
            if (null == m_tableName)
            {
                return;
            }

            Scripting.Scripting scripting = SqlObjectHelper.GetScripting(m_tableName, m_dbDescription, m_autoComplete);
            if (null == scripting)
                return;

            // Only SqlTypes.Table is searched, and the result must cast to SqlTable; anything else
            // gives null and no hints.
            SqlTable tableOrView =
                SqlObjectHelper.FindSqlObject(m_tableName, scripting, SqlTypes.Table) as SqlTable;

            if (null == tableOrView)
                return;

            // Indexes are loaded for the whole scripting before this table's Indexes are read.
            ReloadOnDemandHelper.LoadIndexes(scripting);
            foreach (SqlIndex index in tableOrView.Indexes)
            {
                Hints.Add(new IndexHint(m_dbDescription, index, this, /*bigHintValue:*/ null));
            }
        }
    }
}

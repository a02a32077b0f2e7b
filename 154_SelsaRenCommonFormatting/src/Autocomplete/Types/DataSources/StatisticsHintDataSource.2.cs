/*
 * Lists the statistics of one table or view as hints, rebuilt each time the database description
 * changes. The configured object name is resolved against the current scripting, and statistics
 * are loaded on demand. One StatisticHint is added per entry. Every old hint is reported as
 * deleted and every new one as added.
 */
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Autocomplete.Helpers;
using SelsaRen.Common.Formatting.Autocomplete.Types.Hints;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.DataSources
{
    internal class StatisticsHintDataSource : HintDataSource
    {
        private readonly ObjectName m_objectName;
        private DbDescription m_dbDescription;
        private readonly Autocomplete m_autoComplete;

        public StatisticsHintDataSource(Autocomplete autoComplete, ObjectName objectName)
        {
            m_autoComplete = autoComplete;
            m_objectName = objectName;
        }

        public override System.Threading.WaitHandle ChangeDbDescription(DbDescription inDbDescription)
        {
            m_dbDescription = inDbDescription;
            Update();
            return null;
        }

        private void Update()
        {
            List<IHint> deletedHints = new List<IHint>(Hints);
            Hints.Clear();
            AddNewHints();
            // Nothing is reported as modified. Events fire only for whichever list is non-empty.
            GenerateUpdateEvents(new List<IHint>(), deletedHints, Hints);
        }

        private void AddNewHints()
        {
            // Each early return leaves the hint list empty, so the update reports only deletions.
            if (m_objectName == null)
            {
                return;
            }

            // The scripting is looked up by description alone, since no object name is passed.
            SelsaRen.Common.Scripting.Scripting scripting = SqlObjectHelper.GetScripting(null, m_dbDescription, m_autoComplete);
            if (scripting == null)
            {
                return;
            }

            // MoveRight is applied to the clone, not to m_objectName, so later rebuilds start from
            // the configured name again.
            ObjectName objToSearch = m_objectName.Clone();
            objToSearch.MoveRight();

            // Only tables and views are searched, since both kinds can hold statistics.
            SqlObject sqlObject = SqlObjectHelper.FindSqlObject(objToSearch, scripting,
                SelsaRen.Common.Refactoring.Enums.SqlTypes.Table | SelsaRen.Common.Refactoring.Enums.SqlTypes.View);
            if (sqlObject == null)
            {
                return;
            }

            // Statistics are loaded before the Statistics collections are read.
            ReloadOnDemandHelper.LoadStatistics(scripting);
            SubObjectsCollection stats = null;
            SqlTable table = sqlObject as SqlTable;
            if (table != null)
            {
                stats = table.Statistics;
            }
            SqlView view = sqlObject as SqlView;
            if (view != null)
            {
                stats = view.Statistics;
            }

            if (stats == null)
            {
                return;
            }

            foreach (SqlStatistics sqlStatistics in stats)
            {
                Hints.Add(new StatisticHint(m_dbDescription, sqlStatistics, this, null));
            }
        }
    }
}

/*
 * Lists the statistics of one table or view as autocomplete hints. Each description change
 * rebuilds the whole list and reports the old hints as removed. The rebuild fetches the scripting
 * for the description, resolves the owning table or view from the object name, loads its
 * statistics on demand and turns each one into a hint.
 */
using SelsaRen.Common.Formatting.Autocomplete.Helpers;
using SelsaRen.Common.Formatting.Autocomplete.Types.Hints;
using SelsaRen.Common.Refactoring.Enums;
using SelsaRen.Common.Scripting;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.DataSources
{
    internal class StatisticsHintDataSource : HintDataSource
    {
        #region Private fields

        private readonly Autocomplete m_autoComplete;
        private readonly ObjectName m_objectName;
        private DbDescription m_dbDescription;

        #endregion

        #region Constructors

        /// <summary>
        /// Core constructor
        /// </summary>
        public StatisticsHintDataSource(Autocomplete autoComplete, ObjectName objectName)
        {
            m_autoComplete = autoComplete;
            m_objectName = objectName;
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Sets description of the database where statistics hints come from
        /// </summary>
        /// <param name="inDbDescription">Database description</param>
        /// <returns>Null value is always returned</returns>
        public override WaitHandle ChangeDbDescription(DbDescription inDbDescription)
        {
            m_dbDescription = inDbDescription;
            Update();
            return null;
        }

        #endregion

        #region Private methods

        private void AddNewHints()
        {
            if (m_objectName == null)
            {
                return;
            }

            // Each early return below leaves the list empty: a missing name, no scripting, an
            // unresolved object, or absent statistics.
            Common.Scripting.Scripting scripting = (Common.Scripting.Scripting)SqlObjectHelper
                .GetScripting(null, m_dbDescription, m_autoComplete);

            if (scripting == null)
            {
                return;
            }

            // MoveRight acts on the clone rather than on m_objectName, which each later rebuild
            // starts from again.
            ObjectName statisticsOwner = m_objectName.Clone();
            statisticsOwner.MoveRight();

            // Only tables and views are searched, because these are the two types whose statistics
            // are read below.
            SqlObject objectToStatisticsFor = SqlObjectHelper.FindSqlObject(statisticsOwner, scripting,
                SqlTypes.Table | SqlTypes.View);

            if (objectToStatisticsFor == null)
            {
                return;
            }

            // Statistics are loaded into the scripting before the Statistics property of the table
            // or view is read.
            ReloadOnDemandHelper.LoadStatistics(scripting);

            SubObjectsCollection statistics = null;

            if (objectToStatisticsFor is SqlTable table)
            {
                statistics = table.Statistics;
            }

            if (objectToStatisticsFor is SqlView view)
            {
                statistics = view.Statistics;
            }

            if (statistics == null)
            {
                return;
            }

            foreach (SqlStatistics stat in statistics)
            {
                Hints.Add(new StatisticHint(m_dbDescription, stat, this));
            }
        }

        private void Update()
        {
            List<IHint> modifiedHints = new List<IHint>(Hints);
            Hints.Clear();
            AddNewHints();
            // The old hints are reported as deleted and the rebuilt ones as added, and none are
            // reported as modified.
            GenerateUpdateEvents(new List<IHint>(), modifiedHints, Hints);
        }

        #endregion
    }
}

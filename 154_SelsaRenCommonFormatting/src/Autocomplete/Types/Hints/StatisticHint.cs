/*
 * Represents a statistics object as a hint whose display name is the statistic's name. It has no
 * children and allows quoted names.
 */
using SelsaRen.Common.Formatting.Autocomplete.Helpers;
using SelsaRen.Common.Formatting.Autocomplete.Types.DataSources;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.Hints
{
    internal class StatisticHint : BaseHint
    {
        public StatisticHint(DbDescription dbDescription, SqlStatistics statistic,
            HintDataSource dataSource, IHint parent)
            : base(HintType.Statistics, dataSource, parent) {
            DbDescription = dbDescription;
            Statistic = statistic;
        }

        /// <summary>
        /// Context passed to each name check in CheckOnObjectName.
        /// </summary>
        public DbDescription DbDescription { get; }

        public override string Description {
            get { return string.Empty; }
        }

        public override string DisplayName {
            get { return Statistic.Name; }
        }

        public override bool HasChilds {
            get { return false; }
        }

        internal override bool IsAllowedQuoteName {
            get { return true; }
        }

        public SqlStatistics Statistic { get; }

        /// <summary>
        /// Matches the object name against the statistic's parent, not the statistic itself.
        /// Server, database, schema and name must all agree, and a parent that isn't a SqlObject
        /// never matches.
        /// </summary>
        internal override bool CheckOnObjectName(ObjectName name) {
            var statisticObject = Statistic.Parent as SqlObject;

            if (statisticObject == null) {
                return false;
            }

            return CheckServerName(DbDescription, name) &&
                   CheckDatabaseName(DbDescription, name) &&
                   CheckSchemaName(DbDescription, statisticObject, name) &&
                   CheckName(DbDescription, statisticObject, name);
        }

        /// <summary>
        /// Unlike CheckOnObjectName, partial-name matching uses the statistic's own name.
        /// </summary>
        internal override bool CheckOnPartialName(string partialName, bool isQuotedName) {
            return CheckOnPartialName(Statistic.Name, partialName, true, isQuotedName);
        }

        internal override void LoadSubItems() {
        }
    }
}

using System;
using SelsaRen.Common.Formatting.Autocomplete.Types.DataSources;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.Hints
{
	/// <summary>
	/// Completion entry for a statistics object on a table or view.
	/// </summary>
	internal class StatisticHint : BaseHint
	{
		private readonly DbDescription dbDescription;
		private readonly SqlStatistics statistic;

		public StatisticHint(DbDescription dbDescription, SqlStatistics statistic, HintDataSource dataSource, IHint parent = null)
			: base(HintType.Statistics, dataSource, parent)
		{
			this.dbDescription = dbDescription;
			this.statistic = statistic;
		}

		public override string DisplayName
		{
			get { return Statistic.Name; }
		}

		public override string Description
		{
			get { return String.Empty; }
		}

		public override bool HasChilds
		{
			get { return false; }
		}

		internal override bool IsAllowedQuoteName
		{
			get { return true; }
		}

		public SqlStatistics Statistic
		{
			get { return statistic; }
		}

		public DbDescription DbDescription
		{
			get { return dbDescription; }
		}

		internal override void LoadSubItems()
		{
		}

		internal override bool CheckOnPartialName(string partialName, bool isQuotedName)
		{
			// Always case-insensitive, unlike ObjectHint, which follows the database collation.
			return CheckOnPartialName(Statistic.Name, partialName, true, isQuotedName);
		}

		internal override bool CheckOnObjectName(ObjectName name)
		{
			var parentSqlObject = Statistic.Parent as SqlObject;

			// Matching goes through the parent object, because a statistic has no schema of its
			// own. A statistic without a SqlObject parent never matches.
			return parentSqlObject != null
				&& CheckServerName(DbDescription, name)
				&& CheckDatabaseName(DbDescription, name)
				&& CheckSchemaName(DbDescription, parentSqlObject, name)
				&& CheckName(DbDescription, parentSqlObject, name);
		}
	}
}

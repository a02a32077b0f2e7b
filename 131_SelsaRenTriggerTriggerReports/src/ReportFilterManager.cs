/*
 * Keeps a session temporary table, #Filter, that holds one row per checked value of each report
 * filter, keyed by filter name. It also fills each filter's item list by running that filter's
 * SQL, joined against the #Filter rows of the filters it depends on. The constructor connects,
 * creates the table and then loads every filter with all items checked. SetCheckedValues rewrites
 * one filter's rows and then re-queries the filters whose NeedUpdate is set, carrying each item's
 * previous check state over by value. Database errors and server messages are surfaced as
 * ReportException.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Text.RegularExpressions;
using SelsaRen.Common.Db;
using SelsaRen.Trigger.SharedUI;
using SharedUI;

namespace SelsaRen.Trigger.TriggerReports
{
	public class ReportFilterManager : IDisposable
	{
		#region CtorDtor

		public ReportFilterManager(Database database, IEnumerable<ReportFilter> filters)
		{
			m_database = database;
			m_filters = filters;

			// The table must exist before ResetFilters, because SetCheckedValuesInternal writes
			// into it.
			CreateFilterTable();
			ResetFilters();
		}

		#endregion

		#region Properties

		public IEnumerable<ReportFilter> Filters
		{
			get
			{
				return m_filters;
			}
		}

		public TriggerProgressInfo Progress
		{
			get
			{
				return m_progress;
			}
		}

		#endregion

		#region Public Methods

		void IDisposable.Dispose()
		{
			m_database.Connection.Dispose();
		}

		/// <summary>
		/// FilterSource is emptied first, so the '%' wildcard row is stored and the fetched items
		/// get no earlier checks to restore; the inner loop then checks them all.
		/// </summary>
		public void ResetFilters()
		{
			foreach (ReportFilter filter in m_filters)
			{
				filter.FilterSource = new List<ReportFilterItem>();
				SetCheckedValuesInternal(filter);
				FetchFilterData(filter);

				foreach (ReportFilterItem item in filter.FilterSource)
				{
					item.Checked = true;
				}
			}
		}

		public void SetCheckedValues(ReportFilter filter)
		{
			SetCheckedValuesInternal(filter);
			UpdateFilters();
		}

		public void UpdateFilters()
		{
			foreach (ReportFilter filter in Filters)
			{
				if (filter.NeedUpdate)
				{
					FetchFilterData(filter);
				}
			}
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Any server message after CREATE is taken to mean #Filter already exists in this session.
		/// The table is then probed with a throwaway insert and delete, and only a failure of that
		/// probe throws.
		/// </summary>
		private void CreateFilterTable()
		{
			m_database.Connect();
			m_database.Execute("CREATE TABLE #Filter([index] nvarchar(200), [value] nvarchar(2000))");
			m_database.Execute("CREATE INDEX idx_#Filter ON #Filter([index])");
			if (m_database.SQLServerMessages.Count > 0)
			{
				//if we have message (#Filter exists), but dropping is too permitive, check for SelsaRenTEST
				m_database.Execute("INSERT #Filter([index], [value]) VALUES ('SelsaRenTEST', 'TEST')");
				m_database.Execute("DELETE FROM #Filter WHERE [index] = 'SelsaRenTEST'");
				if (m_database.SQLServerMessages.Count > 0)
				{
					throw new ReportException(m_database.SQLServerMessages[0].Message);
				}
			}
		}

		/// <summary>
		/// The SQL is built on first use and cached in filter.Sql; version 70 is passed on so the
		/// COLLATE clause is left out.
		/// </summary>
		private void FetchFilterData(ReportFilter filter)
		{
			try
			{
				if (filter.Sql == null)
				{
					UpdateFilterSqlString(filter, m_database.DBVersion == 70);
				}
				using (SqlDataReader reader = (SqlDataReader)m_database.ExecuteReader(filter.Sql))
				{
					List<ReportFilterItem> values = new List<ReportFilterItem>();
					if (reader.HasRows)
					{
						while (reader.Read())
						{
							ReportFilterItem value;
							// Only the first column is read. A NULL becomes an unchecked
							// empty-string item, but RestoreOldChecks below overwrites every
							// item's check state.
							if (reader[0] == DBNull.Value)
							{
								value = new ReportFilterItem(String.Empty, filter, false);
							}
							else
							{
								value = new ReportFilterItem(reader.GetString(0), filter, true);
							}
							values.Add(value);
						}
					}
					// Must run before FilterSource is replaced, because it needs the old list.
					RestoreOldChecks(filter.FilterSource, values);
					filter.FilterSource = values;
					filter.NeedUpdate = false;
				}
			}
			catch (SqlException ex)
			{
				throw new ReportException(ex.Message);
			}
		}

		/// <summary>
		/// The first occurrence of a duplicate value decides its state, and new values absent from
		/// the old list end up unchecked. For example, old {A checked, B unchecked} and new {A, C}
		/// give A checked and C unchecked.
		/// </summary>
		private void RestoreOldChecks(ICollection<ReportFilterItem> oldList, ICollection<ReportFilterItem> newList)
		{
			// consider no previous filter
			if (oldList == null || newList == null)
			{
				return;
			}

			//remove duplicit values first
			SortedList<string, bool> distinctOldList = new SortedList<string, bool>();
			foreach (ReportFilterItem item in oldList)
			{
				if (distinctOldList.ContainsKey(item.Item) == false)
				{
					distinctOldList.Add(item.Item, item.Checked);
				}
			}
			//using sorted list and binary search for speeding things up
			foreach (ReportFilterItem item in newList)
			{
				bool res;
				distinctOldList.TryGetValue(item.Item, out res);
				item.Checked = res;
			}
		}

		/// <summary>
		/// Quotes are doubled in names and values. With nothing checked, a single '%' row is
		/// stored, which as a LIKE pattern matches every non-null value. The old rows for this
		/// filter name are deleted before the new batch is inserted.
		/// </summary>
		private void SetCheckedValuesInternal(ReportFilter filter)
		{
			StringBuilder strFilterCreate = new StringBuilder();
			bool hasChecked = false;
			if (filter.FilterSource.Count > 0)
			{
				foreach (ReportFilterItem item in filter.FilterSource)
				{
					if (item.Checked == true)
					{
						hasChecked = true;
						strFilterCreate.AppendFormat("INSERT INTO #Filter([index], [value]) VALUES ('{0}', '{1}') \n", filter.Name.Replace("'", "''"), item.Item.Replace("'", "''"));
					}
				}
			}
			if (hasChecked == false)
			{
				strFilterCreate.AppendFormat("INSERT INTO #Filter([index], [value]) VALUES ('{0}', '%') \n", filter.Name.Replace("'", "''"));
			}
			m_database.Execute(String.Format("DELETE FROM #Filter WHERE [index] = '{0}'", filter.Name.Replace("'", "''")));
			m_database.Execute(strFilterCreate.ToString());
			if (m_database.SQLServerMessages.Count > 0)
			{
				throw new ReportException(m_database.SQLServerMessages[0].Message);
			}
			// Marks this filter so the next UpdateFilters re-queries it.
			filter.NeedUpdate = true;
		}

		private void UpdateFilterSqlString(ReportFilter filter, bool ver70)
		{
			StringBuilder fullSql = new StringBuilder(Regex.Replace(filter.SqlTemplate, @"\/\*.*\*/", String.Empty));

			Int32 oi = 0;
			foreach (ReportFilter deps in filter.Dependencies)
			{
				string pattern = String.Format(@"\/\*filter:{0}:(.*\[\w+\])\*/", deps.Name);
				Match match = Regex.Match(filter.SqlTemplate, pattern);
				//a little hack for men who can't write from sql: AddColumnsToAudit.sql (exceptional case)
				if (match.Success && !filter.SqlTemplate.Contains("from AUDIT_LOG_DDL"))
				{
					string matched = match.Groups[1].Value;
					string ofilteralias = String.Format("f{0}", oi++);
					string collate = ver70 ? String.Empty : "COLLATE DATABASE_DEFAULT";
					// Replacing '[' with '[[]' makes a bracket in a stored value match literally
					// rather than open a LIKE character class. Because the joins go at the end,
					// the stripped template must end where a JOIN can follow.
					fullSql.AppendFormat(" INNER JOIN #Filter {0} ON {0}.[index]='{1}' AND {2} LIKE REPLACE({0}.[value] {3}, '[', '[[]') ",
						 ofilteralias, deps.Name.Replace("'", "''"), matched, collate);
				}
			}
			filter.Sql = fullSql.ToString();
		}
		#endregion

		#region Private Fields
		private Database m_database;

		private IEnumerable<ReportFilter> m_filters;
		private TriggerProgressInfo m_progress = new TriggerProgressInfo();

		#endregion
	}

	/// <summary>
	/// A string choice with a check state that also remembers which filter it belongs to.
	/// </summary>
	public class ReportFilterItem : Utility.CheckableItem<String>
	{
		#region Properties

		public ReportFilter Filter
		{
			get;
			private set;
		}

		#endregion

		public ReportFilterItem(string item, ReportFilter filter)
			: base(item)
		{
			this.Filter = filter;
		}

		public ReportFilterItem(string item, ReportFilter filter, bool check)
			: base(item, check)
		{
			this.Filter = filter;
		}
	}
}

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Complete.Helpers;
using SelsaRen.Complete.Types;

namespace SelsaRen.Complete.ExecutedQueries
{
	/// <summary>
	/// The query history window (AddinIntegrator.ExecutedQueries): one form at a time, listing
	/// the queries logged in the executed-queries folder (a folder per day), newest first; a double-click focuses the
	/// query window that already holds the query, or opens it in a new one on its connection.
	/// </summary>
	public class ExecutedQueriesForm : XtraForm
	{
		private static ExecutedQueriesForm s_form;
		private readonly DataGridView m_grid;
		private readonly List<ExecutedQuery> m_queries = new List<ExecutedQuery>();

		private ExecutedQueriesForm()
		{
			Text = "Query history";
			Width = 900;
			Height = 500;
			StartPosition = FormStartPosition.CenterParent;
			m_grid = new DataGridView
			{
				Dock = DockStyle.Fill,
				ReadOnly = true,
				AllowUserToAddRows = false,
				AllowUserToDeleteRows = false,
				RowHeadersVisible = false,
				SelectionMode = DataGridViewSelectionMode.FullRowSelect,
				AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill
			};
			m_grid.Columns.Add("ExecDate", "Executed on");
			m_grid.Columns.Add("ServerName", "Server");
			m_grid.Columns.Add("ExecAgainst", "Database");
			m_grid.Columns.Add("ExecBy", "Executed by");
			m_grid.Columns.Add("QueryDuration", "Duration");
			m_grid.Columns.Add("ExecStatus", "Status");
			m_grid.Columns.Add("QueryText", "Query");
			m_grid.CellDoubleClick += GridCellDoubleClick;
			Controls.Add(m_grid);
			LoadQueries();
		}

		public Action<string, string, Session> NewQueryWindow { get; set; }

		public Func<string, string, bool> QueryWindowExcist { get; set; }

		/// <summary>
		/// Whether the history window is open
		/// </summary>
		public bool IsActivated
		{
			get { return Visible && !IsDisposed; }
		}

		public static ExecutedQueriesForm GetForm()
		{
			if (s_form == null || s_form.IsDisposed)
			{
				s_form = new ExecutedQueriesForm();
			}

			return s_form;
		}

		internal IList<ExecutedQuery> Queries
		{
			get { return m_queries; }
		}

		private void LoadQueries()
		{
			m_queries.Clear();
			string folder = CompleteOptions.Instance.ExecutedQueriesLogFolder;
			if (!string.IsNullOrEmpty(folder) && Directory.Exists(folder))
			{
				foreach (string dayFolder in Directory.GetDirectories(folder))
				{
					var queries = XmlHelperComplete.DeserializeFile<List<ExecutedQuery>>(Path.Combine(dayFolder, FileHelper.ExecutedQueriesFileName));
					if (queries != null)
					{
						m_queries.AddRange(queries);
					}
				}
			}

			m_queries.Sort((x, y) => y.ExecDate.CompareTo(x.ExecDate));
			m_grid.Rows.Clear();
			foreach (var query in m_queries)
			{
				m_grid.Rows.Add(query.ExecDate, query.ServerName, query.ExecAgainst, query.ExecBy, query.QueryDuration, query.ExecStatus, query.QueryText);
			}
		}

		private void GridCellDoubleClick(object sender, DataGridViewCellEventArgs e)
		{
			if (e.RowIndex < 0 || e.RowIndex >= m_queries.Count)
			{
				return;
			}

			var query = m_queries[e.RowIndex];
			if (QueryWindowExcist != null && QueryWindowExcist(query.Connection, query.QueryText))
			{
				return;
			}

			if (NewQueryWindow != null)
			{
				NewQueryWindow(query.ExecAgainst, query.QueryText, string.IsNullOrEmpty(query.Connection) ? new Session() : new Session(query.Connection));
			}
		}
	}
}

/*
 * Backs several tabs of an options form: editing global aliases, tab-coloring rules keyed by
 * server, database and environment, and alert rules, including import from a ZIP file. Each tab's
 * data sits in a dataSet1 table bound to a Janus grid. Clicking a row copies its values into the
 * combos or text boxes and remembers that row; save and add then check for duplicates against the
 * table, skipping the remembered row only when editing it. Alerts are edited as copies held in
 * m_rules and mirrored into the Alert table. SaveAlerts pushes those copies into the
 * AlertsManager.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ActiproSoftware.SyntaxEditor;
using SelsaRen.Common.Formatting;
using SelsaRen.Common.Formatting.Alerts;
using SelsaRen.Common.Formatting.Autocomplete;
using System.Data;
using SelsaRen.Common.Formatting.Snippets;
using SelsaRen.Common.Metro;
using SelsaRen.Common.UI;
using SelsaRen.Complete.Helpers;
using SelsaRen.Complete.Properties;
using SelsaRen.Complete.Types;
using Janus.Windows.GridEX;
using Janus.Windows.GridEX.EditControls;
using SelsaRen.Common.Compress.Zip;

namespace SelsaRen.Complete
{
	public partial class CompleteOptionsForm : MetroForm
	{
		/// <summary>
		/// Replaces every case-insensitive match of pattern with replacement, keeping the original
		/// casing of the text between matches. The buffer is sized for the worst case of
		/// back-to-back matches: for original "abcabc", pattern "b" and replacement "XY", inc is
		/// 6/1*(2-1)=6, so 12 chars are reserved, and the result "aXYcaXYc" uses 8. When
		/// replacement is shorter, inc is negative and the buffer stays at the original length.
		/// </summary>
		private static string ReplaceEx(string original, string pattern, string replacement)
		{
			int count, position0, position1;
			count = position0 = position1 = 0;
			string upperString = original.ToUpper();
			string upperPattern = pattern.ToUpper();
			int inc = (original.Length / pattern.Length) * (replacement.Length - pattern.Length);
			char[] chars = new char[original.Length + Math.Max(0, inc)];
			while ((position0 = upperString.IndexOf(upperPattern, position1)) != -1)
			{
				for (int i = position1; i < position0; ++i)
					chars[count++] = original[i];
				for (int i = 0; i < replacement.Length; ++i)
					chars[count++] = replacement[i];
				position1 = position0 + pattern.Length;
			}
			// position1 only stays 0 when no match was found, because any match moves it past a
			// pattern of nonzero length, so the input is returned unchanged.
			if (position1 == 0)
				return original;
			for (int i = position1; i < original.Length; ++i)
				chars[count++] = original[i];
			return new string(chars, 0, count);
		}

		/// <summary>
		/// The controls are reloaded only when a different row is clicked; clicking the same row
		/// again keeps any unsaved typing in the text boxes.
		/// </summary>
		private void DataGridAliasesClick(object sender, EventArgs e)
		{
			if (dataGridAliases.CurrentRow == null)
				return;

			if (m_currentAliasRow != null)
			{
				if (!m_currentAliasRow.Equals(dataGridAliases.CurrentRow))
				{
					m_currentAliasRow = dataGridAliases.CurrentRow;
					SetGuiFromGrid(m_currentAliasRow);
					// FieldsChanged is cleared after loading, so the values just copied from the
					// grid do not count as user edits.
					EditMode = true;
					FieldsChanged = false;
				}
			}
			else
			{
				m_currentAliasRow = dataGridAliases.CurrentRow;
				SetGuiFromGrid(m_currentAliasRow);
				EditMode = true;
				FieldsChanged = false;
			}
		}

		void SetGuiFromGrid(GridEXRow row)
		{
			if (row == null)
				return;

			// Each line sets the control and the backing property from the same cell; a non-string
			// or DBNull cell becomes null through the as-cast.
			ServerAlias = (cbServerAliases.Text = row.Cells["Server"].Value as string);
			DbAlias = (cbDbAliases.Text = row.Cells["Database"].Value as string);
			ObjectAlias = (txtBoxObjectName.Text = row.Cells["Object"].Value as string);
			NameAlias = (txtBoxAliasName.Text = row.Cells["Alias"].Value as string);
		}

		private void txtBoxObjectName_TextChanged(object sender, EventArgs e)
		{
			ObjectAlias = txtBoxObjectName.Text;
		}

		private void txtBoxAliasName_TextChanged(object sender, EventArgs e)
		{
			NameAlias = txtBoxAliasName.Text;
		}

		private void btnSave_Click(object sender, EventArgs e)
		{
			// Runs with add=false, so the row being edited is skipped and saving it under its own
			// values is not reported as a duplicate.
			if (aliasExists(ServerAlias, DbAlias, ObjectAlias, NameAlias))
			{
				AddinMessage.Instance.Message(GuiStrings.ALIAS_ALREADY_EXISTS,
											  MessageBoxButtons.OK,
											  MessageBoxIcon.Information);
				return;
			}
			if (m_currentAliasRow == null)
			{
				AddinMessage.Instance.Message("Please specify alias to edit",
											  MessageBoxButtons.OK,
											  MessageBoxIcon.Information);
				return;
			}
			if (string.IsNullOrEmpty(txtBoxObjectName.Text) || string.IsNullOrEmpty(txtBoxAliasName.Text))
			{
				AddinMessage.Instance.Message("Please specify object and alias",
											  MessageBoxButtons.OK,
											  MessageBoxIcon.Information);
				return;
			}

			// The bound DataRowView gives the DataTable row, whatever order the grid shows.
			DataRow row = ((System.Data.DataRowView)m_currentAliasRow.DataRow).Row;
			// Writes go straight into the bound DataRow, so the grid reflects them without a
			// rebind; the DataTable column indexer falls back to a case-insensitive name match,
			// which makes "DataBase" find a "Database" column.
			row["Server"] = cbServerAliases.Text;
			row["DataBase"] = cbDbAliases.Text;
			row["Object"] = txtBoxObjectName.Text;
			row["Alias"] = txtBoxAliasName.Text;

			FieldsChanged = false;
		}

		/// <summary>
		/// An alias counts as taken when another row already uses the same alias name, or already
		/// maps the same server, database and object triple. With add=true no row is skipped, so a
		/// new entry is checked against every row.
		/// </summary>
		private bool aliasExists(string server, string db, string obj, string name, bool add = false)
		{
			var aliases = m_autocomplete.GlobalAliases;
			var rows = dataSet1.Tables["GlobalAliases"].Rows;

			foreach (DataRow row in rows)
			{
				if (m_currentAliasRow != null)
				{
					var rowView = m_currentAliasRow.DataRow as System.Data.DataRowView;
					if (rowView != null && !add && row == rowView.Row)
						continue;
				}
				var sever = row["Server"] as string;
				var database = row["DataBase"] as string;
				var objName = row["Object"] as string;
				var aliasName = row["Alias"] as string;

				if (string.Equals(name, aliasName) ||
				    (string.Equals(obj, objName) && string.Equals(db, database) && string.Equals(server, sever)))
					return true;
			}
			return false;
		}

		private void dataGridAliases_RowCountChanged(object sender, EventArgs e)
		{
			// Each column is sized to its widest data and then capped at 350 pixels, so one long
			// value cannot stretch the grid off screen.
			foreach (GridEXColumn column in dataGridAliases.RootTable.Columns)
			{
				column.AutoSizeMode = ColumnAutoSizeMode.DataWidth;
				column.AutoSize();
				if (column.Width > 350)
					column.Width = 350;
			}
		}

		private void dataGridCache_RowCountChanged(object sender, EventArgs e)
		{
			foreach (GridEXColumn column in dataGridCache.RootTable.Columns)
			{
				column.AutoSizeMode = ColumnAutoSizeMode.DataWidth;
				column.AutoSize();
				if (column.Width > 350)
					column.Width = 350;
			}
		}

		private void contextMenuSnippets_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{
			// Select all and copy act on the snippet editor's current view, not on the grid.
			if (e.ClickedItem == contextSnippetsSelectAll)
			{
				textBoxSnippetText.SelectedView.Selection.SelectAll();
			}
			else if (e.ClickedItem == contextSnippetsCopy)
			{
				textBoxSnippetText.SelectedView.CopyToClipboard();
			}
		}

		#region Tab coloring

		/// <summary>
		/// The getter turns null into an empty string for callers. The setter raises
		/// FieldsChangedColoring only when the value actually differs, so rewriting the same text
		/// does not mark the form dirty.
		/// </summary>
		private string ServerColoring
		{
			get
			{
				return m_serverColoring ?? "";
			}
			set
			{
				if (m_serverColoring != value)
				{
					m_serverColoring = value;
					FieldsChangedColoring = true;
				}
			}
		}

		private string DatabaseColoring
		{
			get
			{
				return m_databaseColoring ?? "";
			}
			set
			{
				if (m_databaseColoring != value)
				{
					m_databaseColoring = value;
					FieldsChangedColoring = true;
				}
			}
		}

		private string EnvironmentColoring
		{
			get
			{
				return m_environmentColoring ?? "";
			}
			set
			{
				if (m_environmentColoring != value)
				{
					m_environmentColoring = value;
					FieldsChangedColoring = true;
				}
			}
		}

		private bool EditModeColoring
		{
			get
			{
				return m_editModeColoring;
			}
			set
			{
				m_editModeColoring = value;
			}
		}

		private bool FieldsChangedColoring
		{
			get
			{
				return m_fieldsChangedColoring;
			}
			set
			{
				m_fieldsChangedColoring = value;
			}
		}

		#endregion

		private void ToolStripBtnAddColoringClick(object sender, EventArgs e)
		{
			
			// All three combos must hold text before a coloring rule can be added.
			if (!IsServerInTabColoring() || !IsDatabaseInTabColoring() || !IsEnvironmentInTabColoring())
			{
				AddinMessage.Instance.Warning(GuiStrings.WARNING_FILDS_NEEDS_TO_BE_FILLED, MessageBoxButtons.OK);
				return;
			}
			// add=true means the selected grid row is not skipped, so a new rule must differ from
			// every existing server, database and environment combination.
			if (!TabColoringExists(ServerColoring, DatabaseColoring, EnvironmentColoring, true))
			{
				// The new row takes the environment's current color through GetEnvironmentColor,
				// which gives 0 when the environment is not found.
				AddTabColoring(cbServersColoring.Text, cbDatabasesColoring.Text, cbEnvironmentColoring.Text);
				errorProviderEmptyFields.Dispose();
				EditModeColoring = FieldsChangedColoring = false;
			}
			else
			{
				AddinMessage.Instance.Message(GuiStrings.TABCOLORING_ALREADY_EXIST,
											  MessageBoxButtons.OK,
											  MessageBoxIcon.Information);
			}
		}

		private void ToolStripButtonRemoveColoringClick(object sender, EventArgs e)
		{
			if (dataGridColoring.CurrentRow != null)
			{
				RemoveGlobalColoring();
				// The combos are emptied, and edit mode is left, whether or not the user confirmed
				// the removal in RemoveGlobalColoring.
				cbServersColoring.SelectedIndex = -1;
				cbDatabasesColoring.SelectedIndex = -1;
				cbEnvironmentColoring.SelectedIndex = -1;
				EditModeColoring = FieldsChangedColoring = false;
			}
			else
			{
				AddinMessage.Instance.Info(GuiStrings.SELECT_TAB_COLORING_TO_DELETE);
			}
		}

		private void btnSaveColoring_Click(object sender, EventArgs e)
		{
			if (m_currentColoringRow != null)
			{
				// Nothing is written unless a row was loaded by clicking the grid and a field has
				// changed since then; otherwise the click does nothing and shows no message.
				if (EditModeColoring && FieldsChangedColoring)
				{
					if (!IsServerInTabColoring() || !IsDatabaseInTabColoring() || !IsEnvironmentInTabColoring())
					{
						AddinMessage.Instance.Warning(GuiStrings.WARNING_FILDS_NEEDS_TO_BE_FILLED, MessageBoxButtons.OK);
						return;
					}
					// add=false skips the selected row, so only clashes with other rules block the
					// save.
					if(m_currentColoringRow != null && !TabColoringExists(ServerColoring, DatabaseColoring, EnvironmentColoring, false))
					{
						DataRow row = ((System.Data.DataRowView)m_currentColoringRow.DataRow).Row;
						row["Server"] = cbServersColoring.Text;
						row["Database"] = cbDatabasesColoring.Text;
						row["Environment"] = cbEnvironmentColoring.Text;

						FieldsChangedColoring = false;
					}
					else
					{
						AddinMessage.Instance.Message(GuiStrings.TABCOLORING_ALREADY_EXIST,
													MessageBoxButtons.OK,
													MessageBoxIcon.Information);
					
					}
				}
			}
			else
			{
				AddinMessage.Instance.Info(GuiStrings.SELECT_TAB_COLORING_TO_SAVE);
			}
		}

		private void EditEnvironmentColoring_Click(object sender, EventArgs e)
		{
			// The dialog works on the live environments and coloring tables. OK accepts the
			// environment edits and refreshes the combo. Cancel rolls back only the environments
			// table.
			var frmEditEnvironment = new EditEnvironmentForm(dataSet1.Tables["GlobalEnvironments"],
															  dataSet1.Tables["GlobalColoring"]);

			if (frmEditEnvironment.ShowDialog(this) == DialogResult.OK)
			{
				dataSet1.Tables["GlobalEnvironments"].AcceptChanges();
				FillEnvironments();
				// Each coloring rule gets its environment's current color again. Rules whose
				// environment no longer exists keep their old color.
				foreach (DataRow coloringRow in dataSet1.Tables["GlobalColoring"].Rows)
				{
					var environment = coloringRow["Environment"] as string;
					var environmentRow = IsEnvironmentExist(environment);
					if (environmentRow != null)
					{
						coloringRow["Color"] = environmentRow["Color"];
					}
				}
			}
			else
			{
				dataSet1.Tables["GlobalEnvironments"].RejectChanges();
			}

		}


		private void ServersColoring_TextChanged(object sender, EventArgs e)
		{
			// The database list is rebuilt first, which also blanks the database text, and only
			// then is the new server recorded.
			FillColoringDatabases();
			ServerColoring = cbServersColoring.Text;
		}

		private void DatabaseColoring_TextChanged(object sender, EventArgs e)
		{
			DatabaseColoring = cbDatabasesColoring.Text;
		}

		private void EnvironmentColoring_TextChanged(object sender, EventArgs e)
		{
			EnvironmentColoring = cbEnvironmentColoring.Text;
		}

		/// <summary>
		/// Mirrors DataGridAliasesClick. FieldsChangedColoring is reset after
		/// UpdateGuiFromColoringGrid, because that method's property setters raise it whenever the
		/// loaded values differ.
		/// </summary>
		private void DataGridTabColoringClick(object sender, EventArgs e)
		{
			if (dataGridColoring.CurrentRow == null)
				return;
			
			if (m_currentColoringRow != null)
			{
				if (!m_currentColoringRow.Equals(dataGridColoring.CurrentRow))
				{
					m_currentColoringRow = dataGridColoring.CurrentRow;
					UpdateGuiFromColoringGrid(m_currentColoringRow);
					EditModeColoring = true;
					FieldsChangedColoring = false;
				}
			}
			else
			{
				m_currentColoringRow = dataGridColoring.CurrentRow;
				UpdateGuiFromColoringGrid(m_currentColoringRow);
				EditModeColoring = true;
				FieldsChangedColoring = false;
			}
		}

		private void ContextMenuTabColoringItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{
			if (dataGridColoring.CurrentRow == null)
				return;
			
			if (contextMenuTabColoringRemove == e.ClickedItem)
			{
				RemoveGlobalColoring();
			}
		}

		private void ContextMenuAlertsItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{
			if (dataGridAlerts.CurrentRow == null)
				return;

			// These checks are independent ifs on the clicked item, and even Add requires a
			// selected row because of the early return above.
			if (contextMenuAlertsRemove == e.ClickedItem)
			{
				RemoveAlert();
			}
			if (contextMenuAlertsEdit == e.ClickedItem)
			{
				EditAlert();
			}
			if (contextMenuAlertsAdd == e.ClickedItem)
			{
				ToolStripButtonAlertAddClick(sender, null);
			}
		}

		private void GridColoringSelectionChanged(object sender, EventArgs e)
		{
		}

		private void GridColoringFormattingRow(object sender, RowLoadEventArgs e)
		{
		}

		private void OnGridControlDrawGridArea(object sender, DrawGridAreaEventArgs e)
		{
			// Only the Color column is drawn by hand: the stored integer is treated as ARGB, so
			// -65536 (0xFFFF0000) paints opaque red. Null or DBNull paints the window background.
			// Handled stops the grid drawing the raw number on top.
			if (e.Column.Key.CompareTo("Color") == 0)
			{
				Color color = Color.FromKnownColor(KnownColor.Window);
				object colorInt = e.Row.Cells[e.Column].Value;
				if (colorInt != null && colorInt != DBNull.Value)
					color = Color.FromArgb(Convert.ToInt32(colorInt));
				using (Brush brush = new SolidBrush(color))
					e.Graphics.FillRectangle(brush, e.Bounds);
				e.Handled = true;
			}
		}

		bool IsServerInTabColoring()
		{
			return !string.IsNullOrEmpty(cbServersColoring.Text);
		}

		bool IsDatabaseInTabColoring()
		{
			return !string.IsNullOrEmpty(cbDatabasesColoring.Text);
		}

		bool IsEnvironmentInTabColoring()
		{
			return !string.IsNullOrEmpty(cbEnvironmentColoring.Text);
		}

		/// <summary>
		/// Matches only when server, database and environment are all equal, using an ordinal,
		/// case-sensitive comparison. With add=false the currently selected row is skipped, so an
		/// edited rule does not clash with itself.
		/// </summary>
		bool TabColoringExists(string server, string db, string environment, bool add = false)
		{
			foreach (DataRow row in dataSet1.Tables["GlobalColoring"].Rows)
			{
				if (m_currentColoringRow != null)
				{
					var rowView = m_currentColoringRow.DataRow as System.Data.DataRowView;
					if (rowView != null && !add && row == rowView.Row)
						continue;
				}
				var sever = row["Server"] as string;
				var database = row["Database"] as string;
				var env = row["Environment"] as string;

				if ((string.Equals(environment, env) && string.Equals(db, database) && string.Equals(server, sever)))
					return true;
			}
			return false;
		}

		void UpdateGuiFromColoringGrid(GridEXRow row)
		{
			if (row == null)
				return;

			ServerColoring = cbServersColoring.Text = row.Cells["Server"].Value as string;
			DatabaseColoring = cbDatabasesColoring.Text = row.Cells["Database"].Value as string;
			EnvironmentColoring = cbEnvironmentColoring.Text = row.Cells["Environment"].Value as string;
		}

		void AddTabColoring(string server, string database, string environment)
		{
			dataSet1.Tables["GlobalColoring"].Rows.Add(new object[] { server, database, environment, GetEnvironmentColor(environment) });
		}

		/// <summary>
		/// An unknown environment gives 0, which as ARGB is fully transparent black. The cast
		/// requires the Color column to hold boxed Int32 values.
		/// </summary>
		int GetEnvironmentColor(string environment)
		{
			var color = 0;
			var row = IsEnvironmentExist(environment);
			if (row != null)
				color = (int)row["Color"];
			return color;
		}

		DataRow IsEnvironmentExist(string environment)
		{
			// The name goes into a DataTable.Select filter, so single quotes are doubled to keep
			// it a literal: "Dev'Test" becomes Name='Dev''Test'. Null is searched as an empty
			// name, and the first match wins.
			var foundRows = dataSet1.Tables["GlobalEnvironments"].Select(String.Format("Name='{0}'", (environment ?? string.Empty).Replace("'", "''")));
			if (foundRows == null || foundRows.Length < 1)
				return null;
			return foundRows[0];
		}

		void RemoveGlobalColoring()
		{
			if (dataGridColoring.CurrentRow != null)
			{
				if (AddinMessage.Instance.Question(GuiStrings.WARNING_REMOVE_TABCOLORING, MessageBoxButtons.YesNo) == DialogResult.Yes)
					RemoveRowInTable(dataGridColoring);
			}
		}

		void FillEnvironments()
		{
			cbEnvironmentColoring.Items.Clear();

			foreach (DataRow row in dataSet1.Tables["GlobalEnvironments"].Rows)
			{
				var server = row["Name"] as string;
				// Each environment name is used as both the display text and the value.
				cbEnvironmentColoring.Items.Add(server, server);
			}

			cbEnvironmentColoring.Items.Sort();
		}

		void FillColoringServers()
		{
			cbServersColoring.Items.Clear();

			// Items show the server name and carry the collector object as their value; the
			// database list is cleared because no server is chosen yet.
			foreach (DatabaseCollector dbName in m_servers.ServerList)
			{
				cbServersColoring.Items.Add(dbName.ServerName, dbName);
			}

			cbServersColoring.Items.Sort();
		
			cbDatabasesColoring.Items.Clear();

			// A single known server is selected automatically, so the user does not have to pick
			// it.
			if (cbServersColoring.Items.Count == 1)
			{
				cbServersColoring.SelectedIndex = 0;
			}
		}

		void FillColoringDatabases()
		{
			IEnumerable<string> databases = m_servers.GetDatabases(cbServersColoring.Text);

			cbDatabasesColoring.Items.Clear();
			cbDatabasesColoring.Text = string.Empty;

			// When GetDatabases returns null for the typed server, the database list is left empty
			// and the all-databases entry is not offered.
			if (databases == null) return;

			// The all-databases entry is added alongside the real names, and the final Sort places
			// it among them.
			cbDatabasesColoring.Items.Add(GuiStrings.TAB_COLORING_ALL_DATABASES);

			var sortedList = new List<string>(databases);
			sortedList.Sort();

			foreach (var database in sortedList)
				cbDatabasesColoring.Items.Add(database);

			cbDatabasesColoring.Items.Sort();
		}

		private void cbServerCache_MouseDown(object sender, MouseEventArgs e)
		{
			try
			{
				//If right mouse button is pressed and clipboard contains data
				if (((e.Button & MouseButtons.Right) != 0) && Clipboard.ContainsText(TextDataFormat.Text))
				{
					var clipboardText = Clipboard.GetText(TextDataFormat.Text);
					//Check for 'clear' and 'refresh' commands and clear clipboard
					if ((clipboardText.Contains("Refresh") || clipboardText.Contains("Clear")))
					{
						Clipboard.Clear();
					}
				}
			}
			catch (Exception xc)
			{
				Console.WriteLine(xc);
				throw;
			}
		}

		void tlpShortcuts_Click(object sender, EventArgs e)
		{
			chkEnableAutoComplete.Focus();
		}

		#region Alerts

		/// <summary>
		/// m_rules holds copies made with the Rule copy constructor, so edits in the dialogs do not
		/// touch the manager's rules until SaveAlerts. The table gets one row per rule: name,
		/// description, enabled.
		/// </summary>
		private void LoadAlerts()
		{
			m_rules.Clear();
			dataSet1.Tables["Alert"].Rows.Clear();

			foreach (var rule in m_autocomplete.AlertsManager.Rules)
			{
				m_rules.Add(new Rule(rule));
			}

			foreach (var rule in m_rules)
			{
				dataSet1.Tables["Alert"].Rows.Add(new object[] { rule.Name, rule.Description, rule.Enabled });
			}
		}

		void EmptyAlertsTable()
		{
			dataSet1.Tables["Alert"].Rows.Clear();
		}

		/// <summary>
		/// Order matters. First, rules named in m_listOfAlerts are removed from the manager. Then
		/// the manager is cleared, unless the alert came from a selection. Then every table row is
		/// added back as a fresh copy of its m_rules entry with the grid's Enabled value. First
		/// throws if a name has no match, so every table row must have a rule of the same name in
		/// m_rules.
		/// </summary>
		void SaveAlerts(bool alertCreatedFromSelection = false, string filePath = null)
		{
			foreach (var alertForDelete in m_listOfAlerts)
			{
				var rule = m_autocomplete.AlertsManager.Rules.First((rr) => rr.Name.Equals(alertForDelete));
				m_autocomplete.AlertsManager.RemoveAlert(rule, true);
			}

			if (!alertCreatedFromSelection)
			{
				m_autocomplete.AlertsManager.ClearAlerts();
			}

			foreach (DataRow row in dataSet1.Tables["Alert"].Rows)
			{
				var alert = row["Alert"] as string;
				var enabled = (bool)row["Enabled"];

				// Setting enabled rule 
				var srchRule = m_rules.First((rr) => rr.Name.Equals(alert));
				srchRule.Enabled = enabled;

				m_autocomplete.AlertsManager.AddAlert(new Rule(srchRule), false);
			}

			// The manager writes its alerts only when no file path is given.
			if (string.IsNullOrEmpty(filePath))
			{
				m_autocomplete.AlertsManager.SaveAlerts();
			}
		}

		void RemoveAlert()
		{
			if (dataGridAlerts.CurrentRow == null)
				return;

			if (AddinMessage.Instance.Message(
					GuiStrings.WARNING_REMOVE_ALERT,
					MessageBoxButtons.YesNo,
					MessageBoxIcon.Question) ==
				DialogResult.Yes)
			{
				// Column 0 holds the alert name, which is the key used to find the rule in
				// m_rules.
				DeleteAlert(dataGridAlerts.CurrentRow.Cells[0].Value as string);
			}
		}

		void DeleteAlert(string alertToDelete)
		{
			// The rule is removed from the working list, from the manager and from the grid, so
			// all three stay in step.
			var rule = m_rules.First((r) => r.Name.Equals(alertToDelete));

			m_rules.Remove(rule);
			m_autocomplete.AlertsManager.RemoveAlert(rule, true);
			RemoveRowInTable(dataGridAlerts);
		}

		void AddAlert(string name, Rule rule)
		{
			dataSet1.Tables["Alert"].Rows.Add(new object[] { name, rule.Description, rule.Enabled });
			m_rules.Add(rule);
		}

		/// <summary>
		/// The dialog edits a copy. On OK the copy replaces the old rule at the same index in
		/// m_rules, and the grid and manager are updated under the old name.
		/// </summary>
		void EditAlert()
		{
			if (dataGridAlerts.CurrentRow == null)
				return;

			var name = dataGridAlerts.CurrentRow.Cells[0].Value as string;

			var oldRule = m_rules.First((r) => r.Name.Equals(name));
			var newRule = new Rule(oldRule);
			var editAlertFrm = new EditAlertForm(newRule, ExistsAlert, m_servers);

			if (editAlertFrm.ShowDialog(this) == DialogResult.OK)
			{
				m_rules[m_rules.IndexOf(oldRule)] = newRule;

				EditAlert(newRule, editAlertFrm.OldName);
			}

			// This check runs whatever the dialog result: any difference between AlertName and
			// OldName adds the old name to m_listOfSnippets.
			if (editAlertFrm.AlertName != editAlertFrm.OldName)
			{
				m_listOfSnippets.Add(editAlertFrm.OldName);
			}
		}

		/// <summary>
		/// Both the bound DataRowView and the visible cells are written, so the grid shows the new
		/// values at once. Columns 0, 1 and 2 are Alert, Description and Enabled.
		/// </summary>
		void EditAlert(Rule rule, string oldName)
		{
			if (dataGridAlerts.CurrentRow != null)
			{
				((System.Data.DataRowView)(dataGridAlerts.CurrentRow.DataRow))["Alert"] = rule.Name;
				dataGridAlerts.CurrentRow.Cells[0].Value = rule.Name;
				((System.Data.DataRowView)(dataGridAlerts.CurrentRow.DataRow))["Description"] = rule.Description;
				dataGridAlerts.CurrentRow.Cells[1].Value = rule.Description;
				((System.Data.DataRowView)(dataGridAlerts.CurrentRow.DataRow))["Enabled"] = rule.Enabled;
				dataGridAlerts.CurrentRow.Cells[2].Value = rule.Enabled;
			}
			m_autocomplete.AlertsManager.EditAlert(rule, oldName, true);
		}

		/// <summary>
		/// Passed to EditAlertForm as the name-uniqueness check against the grid's table. Empty
		/// names are ignored, and the comparison rules come from
		/// SnippetsManager.EqualsSnippetsNames.
		/// </summary>
		bool ExistsAlert(string alertName)
		{
			foreach (DataRow row in dataSet1.Tables["Alert"].Rows)
			{
				var name = row["Alert"] as string;
				if (!string.IsNullOrEmpty(name) && SnippetsManager.EqualsSnippetsNames(name, alertName))
					return true;
			}
			return false;
		}

		bool ExistsAlertFromSelection(string alertName)
		{
			// Same test as ExistsAlert, but against the working rule list instead of the table.
			return m_rules.Select(tempSnippet => tempSnippet.Name).Any(name => !string.IsNullOrEmpty(name) && SnippetsManager.EqualsSnippetsNames(name, alertName));
		}

		private void ToolStripButtonAlertAddClick(object sender, EventArgs e)
		{
			EditAlertForm frmEditAlert = new EditAlertForm(ExistsAlert, m_servers);

			if (frmEditAlert.ShowDialog(this) == DialogResult.OK)
			{
				AddAlert(frmEditAlert.AlertName, frmEditAlert.AlertRule);
			}
		}

		private void ToolStripButtonAlertEditClick(object sender, EventArgs e)
		{
			EditAlert();
		}

		private void ToolStripButtonAlertDeleteClick(object sender, EventArgs e)
		{
			RemoveAlert();
		}

		/// <summary>
		/// Both paths are made absolute, and the base gets a trailing separator so that "C:\Alerts"
		/// does not accept "C:\AlertsOld\a.xml". An empty folder means the current directory, and
		/// the comparison ignores case.
		/// </summary>
		private static bool IsPathInsideFolder(string folder, string filePath)
		{
			string baseFull = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder);
			if (!baseFull.EndsWith(Path.DirectorySeparatorChar.ToString()))
				baseFull += Path.DirectorySeparatorChar;
			string full = Path.GetFullPath(filePath);
			return full.StartsWith(baseFull, StringComparison.OrdinalIgnoreCase);
		}

		private void btnAlertsImport_Click(object sender, EventArgs e)
		{
			using (new WaitingOperation(this))
			{
				var dlg = new OpenFileDialog
					{
						Filter = "Zip Files|*.zip",
						InitialDirectory = FileHelper.DocumentsFolder,
						FileName = "Alerts.zip",
						AutoUpgradeEnabled = false
					};

				var result = dlg.ShowDialog(this);

				if (result == DialogResult.OK)
				{
					try
					{
						byte[] data = new byte[2048];
						// Entries are read one after another from the ZIP stream in 2048-byte
						// chunks. Each entry's bytes are read from zipinputstream until Read
						// returns 0.
						ZipInputStream zipinputstream = new ZipInputStream(new FileStream(dlg.FileName, FileMode.Open));
						bool importSuccess = false;
						ZipEntry entry;
						while ((entry = zipinputstream.GetNextEntry()) != null)
						{
							// entry.Name is appended straight to XmlPath, so XmlPath must already
							// end with a separator for the file to land inside that folder.
							string alertFilePath = m_autocomplete.AlertsManager.XmlPath + entry.Name;

							FileStream fileStream = null;
							try
							{
								// Entries whose resolved path leaves the alerts folder, for
								// example through "..\" segments, are logged and skipped.
								if (!IsPathInsideFolder(m_autocomplete.AlertsManager.XmlPath, alertFilePath))
								{
									AddinLogger.Instance.Warning(GuiStrings.ALERTS_IMPORT_FILE_WARNING + entry.Name);
									continue;
								}

								// CreateNew throws when the file already exists. That failure is
								// caught below, logged with the entry name, and the import moves
								// on to the next entry.
								fileStream = new FileStream(alertFilePath, FileMode.CreateNew, FileAccess.Write);

								int available;
								while ((available = zipinputstream.Read(data, 0, data.Length)) > 0)
								{
									fileStream.Write(data, 0, available);
									// importSuccess is set only once some bytes are written, so a
									// ZIP with only empty, skipped or failed entries triggers no
									// reload.
									importSuccess = true;
								}
							}
							catch (Exception ex)
							{
								AddinLogger.Instance.Warning(GuiStrings.ALERTS_IMPORT_FILE_WARNING + entry.Name + " - " + ex.Message);
							}
							finally
							{
								if (fileStream != null)
									fileStream.Close();
							}
						}

						if (importSuccess)
						{
							// The manager reloads from the folder, and the table and m_rules are
							// rebuilt from it, replacing any unsaved edits made on this tab.
							m_autocomplete.AlertsManager.LoadAlertsFromXmlFolder();
							EmptyAlertsTable();
							LoadAlerts();
						}
					}
					catch (Exception ex)
					{
						// Reached when the archive itself cannot be opened or read; failures of a
						// single entry are handled inside the loop.
						AddinLogger.Instance.Exception(ex);
						AddinMessage.Instance.Warning(GuiStrings.ALERTS_IMPORT_WARNING, MessageBoxButtons.OK);
					}
				}
			}
		}

		#endregion
	}
}

/*
 * Moves option values both ways between the form's controls and DataSet tables on one side, and
 * the CompleteOptions singleton and the autocomplete object's global aliases on the other. Each
 * Load method copies stored values into controls or table rows. Each Save method writes them back,
 * and for list-valued options it clears the stored collection first and rebuilds it from the
 * current table rows. The server and database combo boxes narrow the alias grid through a filter
 * expression on its binding source. The shortcut text boxes record a key combination on KeyDown,
 * compare it on Validated with the text captured on Enter, and then raise SetShortcuts.
 */
namespace SelsaRen.Complete
{
	using System;
	using System.Data;
	using System.Text;
	using System.Xml;
	using System.Collections.Generic;
	using System.Windows.Forms;
	using System.Drawing;
	using Types;
	using ExcludeFiltersType = Common.Formatting.UI.Types.ExcludeFilters;
	using DataExplorerType=Common.Formatting.Autocomplete.Types.DataExplorer;
	using System.Collections;
	using System.Globalization;
	using Common.Formatting.Utils;
	using Properties;
	using SelsaRen.Complete.Events.Engine;
	using SelsaRen.Common.Formatting.UI;
	using Common.Formatting.UI.Controls;
	using Common.Formatting.UI.UserControl;
	using Common.Formatting.Autocomplete.Types;
	using SelsaRen.Complete.Snippets;
	
	public partial class CompleteOptionsForm : SelsaRen.Common.Metro.MetroForm
	{
        /// <summary>
        /// Adds one GlobalAliases row per stored alias, in the order Server, Database, Object,
        /// Alias. Schema and name are joined by GenerateObjectName into the single Object column,
        /// which SaveGlobalAliases later splits again.
        /// </summary>
        private void LoadGlobalAliases()
        {
            foreach (KeyValuePair<GlobalAliasKey, string> alias in m_autocomplete.GlobalAliases.GetAliases())
            {
                GlobalAliasKey key = alias.Key;
                string value = alias.Value;

                dataSet1.Tables["GlobalAliases"].Rows.Add(new object[]
                                                              {
                                                                  key.Server,
                                                                  key.Database,
                                                                  GenerateObjectName(key.Schema, key.Name),
                                                                  value
                                                              });
            }
        }

        /// <summary>
        /// Rebuilds the stored alias collection from the grid table. It clears the collection
        /// before the loop, so a row that is skipped here is dropped from the saved aliases.
        /// </summary>
        private void SaveGlobalAliases()
        {
            GlobalAliases globalAliases = m_autocomplete.GlobalAliases;
            globalAliases.Clear();
            foreach (DataRow dataRow in (dataSet1.Tables["GlobalAliases"]).Rows)
            {
                string name = string.Empty;
                string schema = string.Empty;
                // The "as string" cast gives null for a DBNull cell, and such a row is skipped by
                // the empty check below.
                string obj = dataRow["Object"] as string;

                if (StringExtension.IsNullOrEmpty(obj) == false)
                {
                    // The parts are read from the last one backwards, so the final part is the
                    // name and the one before it is the schema. If SplitNameString gives
                    // ["dbo","Orders"], then i=0 and j=1 set name to "Orders", and i=1 and j=0 set
                    // schema to "dbo". With three parts ["a","b","c"], name becomes "c", schema
                    // becomes "b" and "a" is ignored. With one part, the schema stays empty.
                    List<string> parts = SplitNameString(obj);
                    int i = 0;
                    for (int j = parts.Count - 1; j >= 0; i++, j--)
                    {
                        switch (i)
                        {
                            case 0:
                                name = parts[j];
                                break;
                            case 1:
                                schema = parts[j];
                                break;
                        }
                    }

                    string alias = dataRow["Alias"] as string;
                    // An alias is saved only when both the object name and the alias text are
                    // present. Server and database may be null or empty.
                    if (StringExtension.IsNullOrEmpty(name) == false &&
                        StringExtension.IsNullOrEmpty(alias) == false)
                    {
                        globalAliases.Add(dataRow["Server"] as string, dataRow["DataBase"] as string, schema, name, alias);
                    }
                }

            }
        }

        /// <summary>
        /// Rebuilds both the tab-coloring list and the environment list from their tables, clearing
        /// each stored list before it is refilled.
        /// </summary>
        private void SaveGlobalTabColorings()
        {
            List<TabColoringItem> tabColoringItems = CompleteOptions.Instance.GlobalTabColorings;
            tabColoringItems.Clear();

            foreach (DataRow dataRow in (dataSet1.Tables["GlobalColoring"]).Rows)
            {
                // The Color column must hold a boxed int. A row whose Color is DBNull makes the
                // cast throw InvalidCastException and stops the save partway.
                tabColoringItems.Add(new TabColoringItem(dataRow["Server"] as string, dataRow["DataBase"] as string,
                                                         dataRow["Environment"] as string, (int)dataRow["Color"]));
            }

            List<EnvironmentItem> environmentItems = CompleteOptions.Instance.GlobalEnvironments;
            environmentItems.Clear();

            foreach (DataRow dataRow in (dataSet1.Tables["GlobalEnvironments"]).Rows)
            {
                environmentItems.Add(new EnvironmentItem(dataRow["Name"] as string, (int)dataRow["Color"]));
            }
        
        }

        /// <summary>
        /// Environments are loaded before colorings, and FillEnvironments runs only after both
        /// tables hold their rows.
        /// </summary>
        private void LoadGlobalTabColorings()
        {
            foreach (EnvironmentItem environmentItem in CompleteOptions.Instance.GlobalEnvironments)
            {
                dataSet1.Tables["GlobalEnvironments"].Rows.Add(new object[] { environmentItem.EnvironmentName, environmentItem.Color });
            }
            // AcceptChanges marks the loaded rows as Unchanged, so that only the user's later
            // edits count as changes in the table.
            dataSet1.Tables["GlobalEnvironments"].AcceptChanges();

            foreach (TabColoringItem tabColoringItem in CompleteOptions.Instance.GlobalTabColorings)
            {
                dataSet1.Tables["GlobalColoring"].Rows.Add(new object[] { tabColoringItem.ServerName, tabColoringItem.DatabaseName, tabColoringItem.EnvironmentName, tabColoringItem.Color});
            }
            dataSet1.Tables["GlobalColoring"].AcceptChanges();

            FillEnvironments();
        }

		/// <summary>
		/// Rebuilds the server combo from the server list, sorted by name, and empties the database
		/// combo because its entries belonged to the earlier server.
		/// </summary>
		private void FillAliasServers()
		{
			cbServerAliases.Items.Clear();

			// fill combobox with all available servers
			foreach (DatabaseCollector dbcollector in m_servers.ServerList)
			{
				// Each item stores the server name as its text and the collector object as its
				// value.
				cbServerAliases.Items.Add(dbcollector.ServerName, dbcollector);
			}

			cbServerAliases.Items.Sort();

			// clear database list
			cbDbAliases.Items.Clear();

			// select server if there is only one in the list
			if (cbServerAliases.Items.Count == 1)
			{
				// With exactly one server, it is selected automatically. With none or several, the
				// user picks one.
				cbServerAliases.SelectedIndex = 0;
			}
		}

		/// <summary>
		/// Lists the databases for the server whose name is currently in the server combo.
		/// </summary>
		private void FillAliasDatabases()
		{
            IEnumerable<string> dbStrings = m_servers.GetDatabases(cbServerAliases.Text);

			cbDbAliases.Items.Clear();

			// do nothing if database enumerator has been reset
			if (dbStrings == null)
			{
				return;
			}

		    // The enumerable is copied into a list so that it can be sorted before the items are
		    // added.
		    var sortedListDb = new List<string>(dbStrings);
			sortedListDb.Sort();

            foreach (string db in sortedListDb)
			{
                cbDbAliases.Items.Add(db);
			}

			cbDbAliases.Items.Sort();
		}

		/// <summary>
		/// Builds the row filter for the alias grid from the two combo boxes. An empty string, when
		/// neither filter applies, shows every row.
		/// </summary>
		private void FilterAliasesTable()
		{
			StringBuilder sb = new StringBuilder();

			// server filter
			if (IsServerFilterInAliases() && cbServerAliases.Text!=null)
			{
                // "." and "(local)" are treated as the same server, so either choice matches rows
                // stored under either spelling. Any other server name is put inside quotes, its
                // own quotes doubled.
                var filter = String.Compare(cbServerAliases.Text, ".", StringComparison.OrdinalIgnoreCase) == 0 || String.Compare(cbServerAliases.Text, "(local)", StringComparison.OrdinalIgnoreCase) == 0 ? "(Server = '.' OR Server = '(local)')" : String.Format(CultureInfo.InvariantCulture, "Server = '{0}'", cbServerAliases.Text.Replace("'", "''"));
				// The text is used as a format string, with no arguments.
				sb.AppendFormat(CultureInfo.InvariantCulture, filter);
			}

			// database filter
			if (IsDatabaseFilterInAliases())
			{
				// " AND " is added only when a server clause already precedes the database clause.
				// With both set, the filter reads "Server = 'X' AND DataBase = 'Y'".
				if (sb.Length>0)
				{
					sb.Append(" AND ");
				}

				// Single quotes in the database name are doubled so that the filter expression
				// stays valid: "O'Hara" becomes DataBase = 'O''Hara'.
				sb.AppendFormat(CultureInfo.InvariantCulture, "DataBase = '{0}'", cbDbAliases.Text.Replace("'", "''"));
			}

			bindingSourceAliases.Filter = sb.ToString();
		}

		/// <summary>
		/// The server filter applies only when the combo text is not empty and is not the
		/// ANY_SERVER entry, compared ignoring case.
		/// </summary>
		private bool IsServerFilterInAliases()
		{
			return (cbServerAliases.Text.IsNotNullOrEmpty() && String.Compare(ANY_SERVER, cbServerAliases.Text, StringComparison.OrdinalIgnoreCase)!=0);
		}

		/// <summary>
		/// Works the same way as the server test, against ANY_DATABASE.
		/// </summary>
		private bool IsDatabaseFilterInAliases()
		{
			return (cbDbAliases.Text.IsNotNullOrEmpty() && String.Compare(ANY_DATABASE, cbDbAliases.Text, StringComparison.OrdinalIgnoreCase)!=0);
		}

		/// <summary>
		/// Does nothing when the grid has no current row. Otherwise the row is removed only after
		/// the user answers Yes.
		/// </summary>
		private void RemoveGlobalAlias()
		{
			if (dataGridAliases.CurrentRow == null)
			{
				return;
			}

			if (AddinMessage.Instance.Question(GuiStrings.WARNING_REMOVE_ALIAS, MessageBoxButtons.YesNo) == DialogResult.Yes)
			{
				RemoveRowInTable(dataGridAliases);
			};
		}

		/// <summary>
		/// Copies each shortcut's text and its enabled flag from the options into the matching text
		/// box and check box.
		/// </summary>
		private void LoadShortcuts()
		{
			// Load autocomplete service toggling shortcut
			txtEnableAutoComplete.Text = CompleteOptions.Instance.EnableAutoCompleteShortcutText;
			chkEnableAutoComplete.Checked = CompleteOptions.Instance.EnableAutoCompleteShortcut;

			// Load auto replacements toggling shortcut
			txtEnableAutoRep.Text = CompleteOptions.Instance.EnableAutoRepShortcutText;
			chkEnableAutoRep.Checked = CompleteOptions.Instance.EnableAutoRepShortcut;

			// Load refresh cache shortcut
			txtRefreshCache.Text = CompleteOptions.Instance.RefreshCacheShortcutText;
			chkRefreshCache.Checked = CompleteOptions.Instance.RefreshCacheShortcut;

			// Code structure shortcut load
			txtCodeStructure.Text = CompleteOptions.Instance.CodeStructureShortcutText;
			chkCodeStructure.Checked = CompleteOptions.Instance.CodeStructureShortcut;

			// AutoReplacements shortcut load
			txtManageAutoRep.Text = CompleteOptions.Instance.ManageAutoRepShortcutText;
			chkManageAutoRep.Checked = CompleteOptions.Instance.ManageAutoRepShortcut;

            // Snippets shortcut load
            txtManageSnippets.Text = CompleteOptions.Instance.ManageSnippetsShortcutText;
            chkManageSnippets.Checked = CompleteOptions.Instance.ManageSnippetsShortcut;
            txtInsertSnippet.Text = CompleteOptions.Instance.InsertSnippetShortcutText;
            chkInsertSnippet.Checked = CompleteOptions.Instance.InsertSnippetShortcut;
            txtCreateSnippet.Text = CompleteOptions.Instance.CreateSnippetShortcutText;
            chkCreateSnippet.Checked = CompleteOptions.Instance.CreateSnippetShortcut;

		    // Executed queries shortcut load
            txtExecutedQueries.Text = CompleteOptions.Instance.ExecutedQueriesShortcutText;
			chkExecutedQueries.Checked = CompleteOptions.Instance.ExecutedQueriesShortcut;

			// Tab navigation shortcut load
            txtTabNavigation.Text = CompleteOptions.Instance.TabNavigationShortcutText;
            chkTabNavigation.Checked = CompleteOptions.Instance.TabNavigationShortcut;

            // Search results grid shortcut load
            txtSearchResultsGrid.Text = CompleteOptions.Instance.SearchResultsGridShortcutText;
            chkSearchResultsGrid.Checked = CompleteOptions.Instance.SearchResultsGridShortcut;

			txtGoToObject.Text = CompleteOptions.Instance.GoToObjectShortcutText;
			chkGoToObject.Checked = CompleteOptions.Instance.GoToObjectShortcut;

			txtTestMode.Text = CompleteOptions.Instance.TestModeShortcutText;
			chkTestMode.Checked = CompleteOptions.Instance.TestModeShortcut;
			// Reset after every control has been filled, so that the loaded values form the
			// unchanged starting point.
			shortcutsChanged = false;
		}

		/// <summary>
		/// Loads the executed-query logging options. The stored default period in days maps to a
		/// combo index.
		/// </summary>
		private void LoadExecutedQueries()
		{
			checkLogExecQueries.Checked = CompleteOptions.Instance.EnableExecutedQueries;
			txtExecutedQueriesLogFolder.Value = CompleteOptions.Instance.ExecutedQueriesLogFolder;
            numericMaxNumOfLines.Value = CompleteOptions.Instance.ExecutedQueriesMaxLines;

            // 1 day maps to index 0, 3 days to index 1 and 7 days to index 2. Any other stored
            // value leaves the combo's selection as it was.
            switch (CompleteOptions.Instance.ExecutedQueriesDefaultFilterByDays)
            {
                case 1: cbDefaultPeriod.SelectedIndex = 0;
                    break;
                case 3: cbDefaultPeriod.SelectedIndex = 1;
                    break;
                case 7: cbDefaultPeriod.SelectedIndex = 2;
                    break;
            }
		}

		/// <summary>
		/// Loads the tab-navigation options. The two radio buttons choose between restoring
		/// predefined tabs and restoring the last session.
		/// </summary>
		private void LoadTabNavigation()
		{
			checkEnableTabNavigation.Checked = CompleteOptions.Instance.EnableTabNavigation;
			txtTabNavigationLogFolder.Value = CompleteOptions.Instance.TabNavigationLogFolder;
			numericRecentTabsPeriod.Value = CompleteOptions.Instance.RecentlyClosedTabsPeriod;
            numericTabStoringTimeInterval.Value = CompleteOptions.Instance.TabsStoringTimeInterval;
		    chkRecoverSessionAfterCrash.Checked = CompleteOptions.Instance.RecoverPreviousSession;
            chkRestoreWorkspaceOnStartup.Checked = CompleteOptions.Instance.RestoreWorkspaceOnStartup;
            chkSaveBlankQueries.Checked = CompleteOptions.Instance.SaveBlankQueries;
            axRdBtnRestorePredefinedTabs.Checked = CompleteOptions.Instance.RestorePredefinedTabs;
            axRdBtnRestoreLastSession.Checked = CompleteOptions.Instance.RestoreLastSession;
		}

		/// <summary>
		/// Mirror of LoadShortcuts. It writes each text box and check box back to the options, with
		/// no validation at this point.
		/// </summary>
		private void SaveShortcuts()
		{
			// Store selected shortcuts
			CompleteOptions.Instance.EnableAutoCompleteShortcutText = txtEnableAutoComplete.Text;
			CompleteOptions.Instance.EnableAutoCompleteShortcut = chkEnableAutoComplete.Checked;
			
			CompleteOptions.Instance.EnableAutoRepShortcutText = txtEnableAutoRep.Text;
			CompleteOptions.Instance.EnableAutoRepShortcut = chkEnableAutoRep.Checked;
			
			CompleteOptions.Instance.RefreshCacheShortcutText = txtRefreshCache.Text;
			CompleteOptions.Instance.RefreshCacheShortcut = chkRefreshCache.Checked;

			CompleteOptions.Instance.CodeStructureShortcutText = txtCodeStructure.Text;
			CompleteOptions.Instance.CodeStructureShortcut = chkCodeStructure.Checked;

			CompleteOptions.Instance.ManageAutoRepShortcutText = txtManageAutoRep.Text;
			CompleteOptions.Instance.ManageAutoRepShortcut = chkManageAutoRep.Checked;

            CompleteOptions.Instance.ManageSnippetsShortcutText = txtManageSnippets.Text;
            CompleteOptions.Instance.ManageSnippetsShortcut = chkManageSnippets.Checked;
            CompleteOptions.Instance.InsertSnippetShortcutText = txtInsertSnippet.Text;
            CompleteOptions.Instance.InsertSnippetShortcut = chkInsertSnippet.Checked;
            CompleteOptions.Instance.CreateSnippetShortcutText = txtCreateSnippet.Text;
            CompleteOptions.Instance.CreateSnippetShortcut = chkCreateSnippet.Checked;

			CompleteOptions.Instance.ExecutedQueriesShortcutText = txtExecutedQueries.Text;
			CompleteOptions.Instance.ExecutedQueriesShortcut = chkExecutedQueries.Checked;

			CompleteOptions.Instance.TabNavigationShortcutText = txtTabNavigation.Text;
            CompleteOptions.Instance.TabNavigationShortcut = chkTabNavigation.Checked;

            CompleteOptions.Instance.GoToObjectShortcutText = txtGoToObject.Text;
            CompleteOptions.Instance.GoToObjectShortcut = chkGoToObject.Checked;
			CompleteOptions.Instance.TestModeShortcutText = txtTestMode.Text;
			CompleteOptions.Instance.TestModeShortcut = chkTestMode.Checked;

		    CompleteOptions.Instance.SearchResultsGridShortcutText = txtSearchResultsGrid.Text;
            CompleteOptions.Instance.SearchResultsGridShortcut = chkSearchResultsGrid.Checked;
		}

		/// <summary>
		/// Mirror of LoadExecutedQueries, including the index-to-days mapping.
		/// </summary>
		private void SaveExecutedQueriesOptions()
		{
			// Store executed queries options.
			CompleteOptions.Instance.EnableExecutedQueries = checkLogExecQueries.Checked;
			CompleteOptions.Instance.ExecutedQueriesLogFolder = txtExecutedQueriesLogFolder.Value;
			CompleteOptions.Instance.ExecutedQueriesMaxLines = numericMaxNumOfLines.Value;

            // Index 0 saves 1 day, 1 saves 3 and 2 saves 7. With no selection (-1), the stored
            // value keeps its previous value.
            switch (cbDefaultPeriod.SelectedIndex)
            {
                case 0: CompleteOptions.Instance.ExecutedQueriesDefaultFilterByDays = 1;
                    break;
                case 1: CompleteOptions.Instance.ExecutedQueriesDefaultFilterByDays = 3;
                    break;
                case 2: CompleteOptions.Instance.ExecutedQueriesDefaultFilterByDays = 7;
                    break;
            }
		}

		/// <summary>
		/// Mirror of LoadTabNavigation. It writes every control back to the matching option.
		/// </summary>
		private void SaveTabNavigation()
		{
			CompleteOptions.Instance.EnableTabNavigation = checkEnableTabNavigation.Checked;
			CompleteOptions.Instance.TabNavigationLogFolder = txtTabNavigationLogFolder.Value;
			CompleteOptions.Instance.RecentlyClosedTabsPeriod = numericRecentTabsPeriod.Value;
            CompleteOptions.Instance.TabsStoringTimeInterval = numericTabStoringTimeInterval.Value;
		    CompleteOptions.Instance.RecoverPreviousSession = chkRecoverSessionAfterCrash.Checked;
            CompleteOptions.Instance.RestoreWorkspaceOnStartup = chkRestoreWorkspaceOnStartup.Checked;
            CompleteOptions.Instance.SaveBlankQueries = chkSaveBlankQueries.Checked;
            CompleteOptions.Instance.RestorePredefinedTabs = axRdBtnRestorePredefinedTabs.Checked;
            CompleteOptions.Instance.RestoreLastSession = axRdBtnRestoreLastSession.Checked;
		}

	    #region TextBoxes
		/// <summary>
		/// Turns a key press in a shortcut box into shortcut text. Only presses with Ctrl, Shift or
		/// Alt held produce a combination.
		/// </summary>
		private void allTextBoxes_KeyDown(object sender, KeyEventArgs e)
		{
			Janus.Windows.GridEX.EditControls.EditBox txt = sender as Janus.Windows.GridEX.EditControls.EditBox;
			if (txt == null)
			{
				return;
			}

			if (e.Control || e.Shift || e.Alt)
			{
				// For example, Ctrl+Shift+K gives a HotKey with Ctrl and Shift set and Key K. The
				// box then shows that HotKey's string form.
				HotKey key = new HotKey()
				{
					Ctrl = e.Control,
					Alt = e.Alt,
					Shift = e.Shift,
					Key = e.KeyCode
				};
				txt.Text = key.ToString();
			}
			else
			{
				// A plain key with no modifier clears the box, so a single key cannot be entered
				// as a shortcut.
				txt.Text=String.Empty;
			}
		}

		/// <summary>
		/// Keeps the box holding only modifier-led text. Any non-empty text that does not begin
		/// with "Shift", "Ctrl" or "Alt" loses its first character on each change.
		/// </summary>
		private void allTextBoxes_TextChanged(object sender, EventArgs e)
		{
			Janus.Windows.GridEX.EditControls.EditBox txt = sender as Janus.Windows.GridEX.EditControls.EditBox;
			if (txt == null)
			{
				return;
			}

			if(!txt.Text.StartsWith("Shift") &&
				!txt.Text.StartsWith("Ctrl") &&
				!txt.Text.StartsWith("Alt") &&
				txt.Text.Length>0)
			{
				txt.Text = txt.Text.Remove(0, 1);
			}
		}

		/// <summary>
		/// Runs when a shortcut box loses focus. The checks run only when the text differs from the
		/// value captured in AllTextBoxesEnter.
		/// </summary>
		private void AllTxtBoxesValidated(object sender, EventArgs e)
		{
			Janus.Windows.GridEX.EditControls.EditBox txt = sender as Janus.Windows.GridEX.EditControls.EditBox;
			if (txt == null)
			{
				return;
			}

			if (txt.Text != m_oldValue)
			{
				// Dispatches on the control's name, so a renamed text box falls through to no
				// case. SetShortcuts below is still raised for it.
				switch (txt.Name)
				{
					case "txtEnableAutoComplete":
                        // Each case skips the check when the new text equals the shortcut already
                        // stored in the options, or when the box is empty. Otherwise the check box
                        // takes the result of CheckExistingShortcut.
                        if (txt.Text != CompleteOptions.Instance.EnableAutoCompleteShortcutText && txtEnableAutoComplete.Text.Length > 0)
                        {
                            chkEnableAutoComplete.Checked = CheckExistingShortcut(chkEnableAutoComplete.Checked, txtEnableAutoComplete);
                        }
						break;
					case "txtEnableAutoRep":
                        if (txt.Text != CompleteOptions.Instance.EnableAutoRepShortcutText && txtEnableAutoRep.Text.Length > 0)
                        {
                            chkEnableAutoRep.Checked = CheckExistingShortcut(chkEnableAutoRep.Checked, txtEnableAutoRep);
                        }
						break;
					case "txtRefreshCache":
                        if (txt.Text != CompleteOptions.Instance.RefreshCacheShortcutText && txtRefreshCache.Text.Length > 0)
                        {
                            chkRefreshCache.Checked = CheckExistingShortcut(chkRefreshCache.Checked, txtRefreshCache);
                        }
						break;
					case "txtCodeStructure":
                        if (txt.Text != CompleteOptions.Instance.CodeStructureShortcutText && txtCodeStructure.Text.Length > 0)
                        {
                            chkCodeStructure.Checked = CheckExistingShortcut(chkCodeStructure.Checked, txtCodeStructure);
                        }
                        if (m_autocompleteProvider.GetVersion() == VS2010 || m_autocompleteProvider.GetVersion() == VS2012 || m_autocompleteProvider.GetVersion() == VS2013 ||
                            m_autocompleteProvider.GetVersion() == VS2015)
						{
                            if (txt.Text != CompleteOptions.Instance.CodeStructureShortcutText && txtCodeStructure.Text.Length > 0)
                            {
                                chkCodeStructure.Checked = CheckExistingShortcut(chkCodeStructure.Checked, txtCodeStructure);
                            }
						}
						else
						{
                            if (txt.Text != CompleteOptions.Instance.CodeStructureShortcutText && txtCodeStructure.Text.Length > 0)
                            {
                                chkCodeStructure.Checked = CheckExistingShortcut(chkCodeStructure.Checked, txtCodeStructure);
                            }
						}
						break;
					case "txtGoToObject":
                        if (txt.Text != CompleteOptions.Instance.GoToObjectShortcutText && txtGoToObject.Text.Length > 0)
                        {
                            chkGoToObject.Checked = CheckExistingShortcut(chkGoToObject.Checked, txtGoToObject);
                        }
						break;
                    case "txtTestMode":
                        if (txt.Text != CompleteOptions.Instance.TestModeShortcutText && txtTestMode.Text.Length > 0)
                        {
                            chkTestMode.Checked = CheckExistingShortcut(chkTestMode.Checked, txtTestMode);
                        }
                        break;
                    case "txtManageAutoRep":
                        if (txt.Text != CompleteOptions.Instance.ManageAutoRepShortcutText && txtManageAutoRep.Text.Length > 0)
                        {
                            chkManageAutoRep.Checked = CheckExistingShortcut(chkManageAutoRep.Checked, txtManageAutoRep);
                        }
                        break;
                    case "txtManageSnippets":
                        if (txt.Text != CompleteOptions.Instance.ManageSnippetsShortcutText && txtManageSnippets.Text.Length > 0)
                        {
                            chkManageSnippets.Checked = CheckExistingShortcut(chkManageSnippets.Checked, txtManageSnippets);
                        }
                        break;
                    case "txtInsertSnippet":
                        if (txt.Text != CompleteOptions.Instance.InsertSnippetShortcutText && txtInsertSnippet.Text.Length > 0)
                        {
                            chkInsertSnippet.Checked = CheckExistingShortcut(chkInsertSnippet.Checked, txtInsertSnippet);
                        }
                        break;
                    case "txtCreateSnippet":
                        if (txt.Text != CompleteOptions.Instance.CreateSnippetShortcutText && txtCreateSnippet.Text.Length > 0)
                        {
                            chkCreateSnippet.Checked = CheckExistingShortcut(chkCreateSnippet.Checked, txtCreateSnippet);
                        }
                        break;
					case "txtExecutedQueries":
						if (m_autocompleteProvider.GetVersion() == VS2010 || m_autocompleteProvider.GetVersion() == VS2012 || m_autocompleteProvider.GetVersion() == VS2013 ||
                            m_autocompleteProvider.GetVersion() == VS2015)
						{
                            if (txt.Text != CompleteOptions.Instance.ExecutedQueriesShortcutText && txtExecutedQueries.Text.Length > 0)
                            {
                                chkExecutedQueries.Checked = CheckExistingShortcut(chkExecutedQueries.Checked, txtExecutedQueries);
                            }
						}
						else
						{
                            if (txt.Text != CompleteOptions.Instance.ExecutedQueriesShortcutText && txtExecutedQueries.Text.Length > 0)
                            {
                                chkExecutedQueries.Checked = CheckExistingShortcut(chkExecutedQueries.Checked, txtExecutedQueries);
                            }
						}
						break;
					case "txtTabNavigation":
						if (m_autocompleteProvider.GetVersion() == VS2010 || m_autocompleteProvider.GetVersion() == VS2012 || m_autocompleteProvider.GetVersion() == VS2013 ||
                            m_autocompleteProvider.GetVersion() == VS2015)
						{
                            if (txt.Text != CompleteOptions.Instance.TabNavigationShortcutText && txtTabNavigation.Text.Length > 0)
                            {
                                chkTabNavigation.Checked = CheckExistingShortcut(chkTabNavigation.Checked, txtTabNavigation);
                            }
						}
						else
						{
                            if (txt.Text != CompleteOptions.Instance.TabNavigationShortcutText && txtTabNavigation.Text.Length > 0)
                            {
                                chkTabNavigation.Checked = CheckExistingShortcut(chkTabNavigation.Checked, txtTabNavigation);
                            }
						}
						break;
                    case "txtSearchResultsGrid":
                        if (m_autocompleteProvider.GetVersion() == VS2010 || m_autocompleteProvider.GetVersion() == VS2012 || m_autocompleteProvider.GetVersion() == VS2013 || m_autocompleteProvider.GetVersion() == VS2015)
                        {
                            if (txt.Text != CompleteOptions.Instance.SearchResultsGridShortcutText && txtSearchResultsGrid.Text.Length > 0)
                            {
                                chkSearchResultsGrid.Checked = CheckExistingShortcut(chkSearchResultsGrid.Checked, txtSearchResultsGrid);
                            }
                        }
                        else
                        {
                            if (txt.Text != CompleteOptions.Instance.SearchResultsGridShortcutText && txtSearchResultsGrid.Text.Length > 0)
                            {
                                chkSearchResultsGrid.Checked = CheckExistingShortcut(chkSearchResultsGrid.Checked, txtSearchResultsGrid);
                            }
                        }
                        break;
				}

                // SetShortcuts is raised after any changed box is handled, and only when a handler
                // is attached.
                if (SetShortcuts != null)
                {
                    SetShortcuts();
                }
			}
			// Cleared so that the next comparison relies on the text captured at the next Enter.
			m_oldValue = String.Empty;
		}

		/// <summary>
		/// Records the box's text on focus, so that AllTxtBoxesValidated can tell whether the user
		/// changed it.
		/// </summary>
		private void AllTextBoxesEnter(object sender, EventArgs e)
		{
			Janus.Windows.GridEX.EditControls.EditBox txt = sender as Janus.Windows.GridEX.EditControls.EditBox;
			if (txt != null)
			{
				m_oldValue = txt.Text;
			}
		}

		/// <summary>
		/// Rejects a shortcut that has Shift without Ctrl or Alt, by showing a warning and
		/// returning false. "Shift+K" fails, while "Ctrl+Shift+K" and "Alt+K" pass. The tests are
		/// plain substring matches on the shortcut text.
		/// </summary>
		private bool CheckShiftKeyShortcut(string shortcut)
		{
			// if shortcut contains Shift, check if there is at least Ctrl or Alt in shortcut
			if (shortcut.Contains("Shift") && (!(shortcut.Contains("Alt") || shortcut.Contains("Ctrl"))))
			{
				AddinMessage.Instance.Warning(GuiStrings.WARNING_WRONG_SHORTCUT, MessageBoxButtons.OK);
				return false;
			}

			return true;
		}
	    #endregion TextBoxes
	}
}

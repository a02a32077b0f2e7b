/*
 * Moves add-in settings between the autocomplete engine, the form's controls and the DataSet
 * tables behind its grids (GlobalAliases, Cache, Snippet). LoadOptions fills every section from
 * m_autocomplete, and SaveOptions writes the sections back in a fixed order. ResetOptions only
 * puts defaults into the controls and rebuilds the alert rules; the engine's option values change
 * only when a save runs. The Cache table is rebuilt from the engine's list of loaded databases, on
 * the UI thread and under a lock on dataSet1, and is filtered by a server combo. Snippet edits
 * happen in the Snippet table; SaveSnippets copies them into SnippetsManager and deletes the XML
 * files of names queued in m_listOfSnippets.
 */
#region #GuiStrings

#region Using Directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using SelsaRen.Activation;
using SelsaRen.Common.Formatting.Alerts;
using SelsaRen.Common.Formatting.Autocomplete;
using SelsaRen.Common.Formatting.Logging;
using SelsaRen.Common.Formatting.Rules;
using SelsaRen.Common.Formatting.Snippets;
using SelsaRen.Common.Formatting.UI.Controls;
using SelsaRen.Common.Metro;
using SelsaRen.Complete.Activation;
using SelsaRen.Complete.Helpers;
using SelsaRen.Complete.Properties;
using SelsaRen.Complete.Types;
using ClosedXML.Excel;
using SelsaRen.Common.Formatting.Autocomplete.Types;
using SelsaRen.Common.Formatting.Autocomplete.Codecompletion.Types;
using Janus.Windows.GridEX;
using SelsaRen.Complete.Codecompletion;
using SelsaRen.Common.Formatting.UI.Codecompletion;

#endregion

#endregion

#pragma warning disable 168

namespace SelsaRen.Complete
{
    public partial class CompleteOptionsForm : MetroForm
    {
        #region Object member methods

        /// <summary>
		/// Determines whether the speciefied string is a SQL identifier
		/// </summary>
		/// <param name="text">String that should be idendtified</param>
        /// <returns>
        ///   True or false
        /// </returns>
        private static bool IsIdentifier(string text)
        {
            // The word identity, in any letter case, is rejected before any other check, so it
            // never counts as an identifier even though its letters would pass the plain-name test
            // below.
            if (String.Compare("identity", text, StringComparison.OrdinalIgnoreCase) == 0)
            {
                return false;
            }

            // i is the scan position used by the two delimited branches; after the switch it tells
            // whether the closing delimiter was the last character.
            int i = 0;

            // An empty string is rejected here, before text[0] is read, because that read would
            // throw an IndexOutOfRangeException.
            if (text.Length == 0)
            {
                return false;
            }

            // The first character picks the rule: a double quote or an opening bracket starts a
            // delimited name, and anything else is checked as a plain name.
            switch (text[0])
            {
                // check for delimited name, for example,  [x x], "x""x"
                case '\"':
                    // Skip the opening quote. A quote in the last position closes the name and
                    // gives true, and a doubled quote is an escaped quote, so i jumps over both.
                    // Trace for "a""b" wrapped in quotes: a quote is found at index 2, index 3 is
                    // also a quote, so i moves to 3 and the loop step moves it to 4; the quote at
                    // 5 is the last character, so the result is true.
                    i++;
                    for (; i < text.Length; i++)
                    {
                        if (text[i] == '\"')
                        {
                            if (i == text.Length - 1)
                            {
                                return true;
                            }
                            else if (text[i + 1] != '\"')
                            {
                                // A closing quote followed by more text, such as a quoted a
                                // followed by .b, stops the scan with i still inside the string;
                                // the switch then exits and the method returns false at the end.
                                i++;
                                break;
                            }
                            else
                            {
                                i++;
                            }
                        }
                    }
                    // The loop ran off the end without finding an unescaped closing quote, as with
                    // a lone quote or an unterminated "abc, so the text is not an identifier.
                    if (i == text.Length)
                    {
                        return false;
                    }
                    break;
                // The same scan for bracket names, where ] closes the name and ]] is an escaped
                // bracket. Spaces are allowed inside, so [a b] and [a]]b] both give true, while
                // [a]b gives false because text follows the first closing bracket.
                case '[':
                    i++;
                    for (; i < text.Length; i++)
                    {
                        if (text[i] == ']')
                        {
                            if (i == text.Length - 1)
                            {
                                return true;
                            }
                            else if (text[i + 1] != ']')
                            {
                                i++;
                                break;
                            }
                            else
                            {
                                i++;
                            }
                        }
                    }
                    if (i == text.Length)
                    {
                        return false;
                    }
                    break;

                // Plain name: every character, the first included, must pass IsSqlLeterOrDigit,
                // which accepts letters, digits, _, #, @ and $. Any other character, such as a
                // space or a dot, returns false at once.
                default:
                    i = 0;
                    if (!IsSqlLeterOrDigit(text[i]))
                    {
                        return false;
                    }
                    i++;
                    for (; i < text.Length; i++)
                    {
                        if (!IsSqlLeterOrDigit(text[i]))
                        {
                            return false;
                        }
                    }
                    return true;
            }
            // Only the delimited branches get here, and only when text follows the closing
            // delimiter.
            return false;
        }

        /// <summary>
        /// Determines whether the specified character is first letter.
        /// </summary>
        /// <param name="ch">The char.</param>
        /// <returns>
        /// 	<c>true</c> if the specified character is first sql letter; otherwise, <c>false</c>.
        /// </returns>
        private static bool IsFirstSqlLeter(char ch) => char.IsLetter(ch) || ch == '_' || ch == '#';

        /// <summary>
        /// Determines whether the specified character is sql leter or digit.
        /// </summary>
        /// <param name="ch">The char.</param>
        /// <returns>
        /// 	<c>true</c> if the specified character is sql leter or digit; otherwise, <c>false</c>.
        /// </returns>
        private static bool IsSqlLeterOrDigit(char ch) => Char.IsLetterOrDigit(ch) || ch == '_'
            || ch == '#' || ch == '@' || ch == '$';

        /// <summary>
        /// Generates the database object qualified name.
        /// </summary>
        /// <param name="schemaName">Name of the schema.</param>
        /// <param name="name">The name.</param>
        /// <returns></returns>
        private static string GenerateObjectName(string schemaName, string name)
        {
            // Builds schema.name with each part passed through EscapeStringIfNeed, so a part that
            // needs delimiting keeps its delimiters in the result.
            StringBuilder sb = new StringBuilder();

            // A null or empty schema adds no prefix, so the result is just the escaped name.
            if (!String.IsNullOrEmpty(schemaName))
            {
                sb.AppendFormat(CultureInfo.InvariantCulture, "{0}.", EscapeStringIfNeed(schemaName));
            }

            // The name is required. With an empty name the method returns an empty string even
            // when a schema was given, so ("dbo", "") gives "" and not "dbo.".
            if (!String.IsNullOrEmpty(name))
            {
                sb.Append(EscapeStringIfNeed(name));
            }
            else
            {
                return String.Empty;
            }

            return sb.ToString();
        }

        /// <summary>
        /// Shows the warning
        /// </summary>
        /// <param name="text">text to show</param>
        private static void ShowWarning(string text)
        {
            // Shown through the shared AddinMessage instance with an OK button only, so the caller
            // gets no choice back.
            AddinMessage.Instance.Warning(text, MessageBoxButtons.OK);
        }

        /// <summary>
        /// Resets the options.
        /// </summary>
        private void ResetOptions()
        {
            // A new CompleteOptions supplies the default values. Each property page reads its
            // fields from it, so m_autocomplete.Options stays unchanged until a save runs.
            var defaultValues = new CompleteOptions();
            pgGeneral.FetchProfile(defaultValues);
            pgInserts.FetchProfile(defaultValues);
            pgHints.FetchProfile(defaultValues);
            pgSelect.FetchProfile(defaultValues);
            pgInsert.FetchProfile(defaultValues);
            pgUpdate.FetchProfile(defaultValues);
            pgDelete.FetchProfile(defaultValues);
            // Turns on every shortcut checkbox under pnlShortcuts. The key texts below are set by
            // hand and are not read from defaultValues.
            ResetShortcuts(pnlShortcuts);
            txtEnableAutoComplete.Text = "Ctrl+Shift+A";
            txtEnableAutoRep.Text = "Ctrl+Shift+Alt+J";
            txtRefreshCache.Text = "Ctrl+Shift+Alt+I";
            txtCodeStructure.Text = "Ctrl+Shift+Alt+S";
            txtTabNavigation.Text = "Alt+Z, Alt+T";
            txtExecutedQueries.Text = "Alt+Z, Alt+E";
            txtManageAutoRep.Text = "Shift+Alt+R";
            txtCreateSnippet.Text = "Ctrl+Alt+T";
            txtInsertSnippet.Text = "Ctrl+Shift+Alt+N";
            txtManageSnippets.Text = "Ctrl+Shift+Alt+R";
            txtGoToObject.Text = "Ctrl+Alt+Y";
            txtTestMode.Text = "Ctrl+Alt+Q";
            checkLogExecQueries.Checked = true;
            // The settings folder and the subfolder name are joined by plain concatenation, so any
            // path separator has to come from the values themselves.
            txtExecutedQueriesLogFolder.Value = FileHelper.SettingsFolder
                +FileHelper.ExecutedQueriesFolderName;
            // In SaveSettingsToProfile, combo index 0 stands for a one-day filter period.
            numericMaxNumOfLines.Value = 4000;
            cbDefaultPeriod.SelectedIndex = 0;
            checkEnableTabNavigation.Checked = false;
            txtTabNavigationLogFolder.Value = FileHelper.SettingsFolder+FileHelper.TabNavigationFolderName;
            // These defaults put 3 in the recently-closed-tabs period and 1 in the tab storing
            // interval.
            numericRecentTabsPeriod.Value = 3;
            numericTabStoringTimeInterval.Value = 1;
            chkRecoverSessionAfterCrash.Checked = false;
            chkRestoreWorkspaceOnStartup.Checked = false;
            axRdBtnRestoreLastSession.Checked = false;
            // The restore-predefined-tabs button is set and the restore-last-session button is
            // cleared, so the two radio buttons never end up both checked.
            axRdBtnRestorePredefinedTabs.Checked = true;

            // The rules are copied to a separate list before removal, so the loop never enumerates
            // the collection that RemoveAlert changes.
            var currentRules = new List<Rule>();
            currentRules.AddRange(m_autocomplete.AlertsManager.Rules);
            foreach (var alert in currentRules)
            {
                m_autocomplete.AlertsManager.RemoveAlert(alert, true);
            }

            //add alerts
            Rule rule = new Rule
            {
                Name = "UPDATE without WHERE clause",
                Description =
                    "Prevent query execution that contains UPDATE statement without WHERE clause"
            };

            // The first default rule has three parts: it matches UPDATE statements, its WHERE
            // check uses the DoesNotContain condition, and its object-scope part uses
            // DoesNotContain with no objects listed.
            rule.BasicRules.Add(new BasicRule()
            {
                Type = AlertType.IncludedStatements,
                Statement = AlretRuleStatement.Update
            });
            rule.BasicRules.Add(new BasicRule()
            {
                Type = AlertType.IncludedClausesInStatement,
                SpecificClause = AlretRuleClause.WHERE,
                RuleCondition = AlertRuleCondition.DoesNotContain
            });
            rule.BasicRules.Add(new BasicRule()
            {
                Type = AlertType.ApplyOnlyForSpeciefiedObjects,
                RuleCondition = AlertRuleCondition.DoesNotContain
            });
            // The rule is registered with the alerts manager here; the grid shows it only after
            // LoadAlerts runs at the end of this method.
            m_autocomplete.AlertsManager.AddAlert(rule, false);

            // Same three-part structure as the UPDATE rule, applied to DELETE statements.
            Rule rule1 = new Rule
            {
                Name = "DELETE without WHERE clause",
                Description =
                    "Prevent query execution that contains DELETE statement without WHERE clause"
            };

            rule1.BasicRules.Add(new BasicRule()
            {
                Type = AlertType.IncludedStatements,
                Statement = AlretRuleStatement.Delete
            });
            rule1.BasicRules.Add(new BasicRule()
            {
                Type = AlertType.IncludedClausesInStatement,
                SpecificClause = AlretRuleClause.WHERE,
                RuleCondition = AlertRuleCondition.DoesNotContain
            });
            rule1.BasicRules.Add(new BasicRule()
            {
                Type = AlertType.ApplyOnlyForSpeciefiedObjects,
                RuleCondition = AlertRuleCondition.DoesNotContain
            });
            m_autocomplete.AlertsManager.AddAlert(rule1, false);

            // This rule matches CREATE statements and uses Contains on the ON clause, where the
            // two rules above use DoesNotContain on WHERE.
            Rule rule2 = new Rule
            {
                Name = "CREATE ON PRIMARY FILEGROUP",
                Description =
                    "Prevent query execution that creates objects on primary server filegroup"
            };

            rule2.BasicRules.Add(new BasicRule()
            {
                Type = AlertType.IncludedStatements,
                Statement = AlretRuleStatement.Create
            });
            rule2.BasicRules.Add(new BasicRule()
            {
                Type = AlertType.IncludedClausesInStatement,
                SpecificClause = AlretRuleClause.ON,
                RuleCondition = AlertRuleCondition.Contains
            });
            rule2.BasicRules.Add(new BasicRule()
            {
                Type = AlertType.ApplyOnlyForSpeciefiedObjects,
                RuleCondition = AlertRuleCondition.DoesNotContain
            });
            m_autocomplete.AlertsManager.AddAlert(rule2, false);

            // Reloads the alerts display so it shows the three default rules that replaced the
            // removed ones.
            LoadAlerts();
        }

        /// <summary>
        /// Resets the shortcuts.
        /// </summary>
        /// <param name="controlContainer">The control container.</param>
        private void ResetShortcuts(Control controlContainer)
        {
            // Recursive walk of the control tree. Each UICheckBox is set to checked and not
            // searched further, and every other control is searched for nested checkboxes, so
            // checkboxes inside child panels are reached too.
            foreach (Control ctrl in controlContainer.Controls)
            {
                if (ctrl is Janus.Windows.EditControls.UICheckBox)
                {
                    (ctrl as Janus.Windows.EditControls.UICheckBox).Checked = true;
                }
                else
                {
                    ResetShortcuts(ctrl);
                }
            }
        }

        /// <summary>
        /// Loads the options.
        /// </summary>
        private void LoadOptions()
        {
            // Each section reads its current state from m_autocomplete. The alias and coloring
            // server lists are filled after their tables are loaded.
            LoadValueOptions();
            LoadGlobalAliases();
            FillAliasServers();
            LoadSchemaCache();
            LoadSnippets();
            LoadAlerts();
            LoadShortcuts();
            LoadExecutedQueries();
            LoadTabNavigation();
            LoadGlobalTabColorings();
            FillColoringServers();
        }

        /// <summary>
        /// Loads the value options.
        /// </summary>
        private void LoadValueOptions()
        {
            // All seven property pages read their own fields from the single shared Options
            // object.
            pgGeneral.FetchProfile(m_autocomplete.Options);
            pgInserts.FetchProfile(m_autocomplete.Options);
            pgHints.FetchProfile(m_autocomplete.Options);
            pgSelect.FetchProfile(m_autocomplete.Options);
            pgInsert.FetchProfile(m_autocomplete.Options);
            pgUpdate.FetchProfile(m_autocomplete.Options);
            pgDelete.FetchProfile(m_autocomplete.Options);
        }

        /// <summary>
        /// Saves the options.
        /// </summary>
        private void SaveOptions()
        {
            SaveValueOptions();
            SaveGlobalAliases();

            // Shortcuts are written only when shortcutsChanged has been set, so unchanged
            // shortcuts are not saved again.
            if (shortcutsChanged)
            {
                SaveShortcuts();
            }

            SaveExecutedQueriesOptions();
            SaveTabNavigation();
            SaveGlobalTabColorings();
            // Alerts are saved last, after the value, alias, shortcut, executed-query,
            // tab-navigation and coloring settings.
            SaveAlerts(false, null);
        }

        /// <summary>
        /// Saves the value options.
        /// </summary>
        private void SaveValueOptions()
        {
            // options is a local variable so that it can be passed by ref; a page that assigned a
            // new object through the ref would change only this local.
            var options = m_autocomplete.Options;
            // The old decrypt setting is saved before the pages write their values, so a change
            // made by the pages can be detected afterwards.
            var decrypt = options.DecryptEncryptedObjects;
            pgGeneral.StoreProfile(ref options);
            pgInserts.StoreProfile(ref options);
            pgHints.StoreProfile(ref options);
            pgSelect.StoreProfile(ref options);
            pgInsert.StoreProfile(ref options);
            pgUpdate.StoreProfile(ref options);
            pgDelete.StoreProfile(ref options);
            // When the decrypt setting changed, the cache of every loaded database is reset and
            // then loaded again, so cached objects follow the new setting.
            if (options.DecryptEncryptedObjects != decrypt)
            {
                foreach (DatabaseInfo db in m_autocomplete.GetLoadedDatabases())
                {
                    m_autocomplete.ResetCache(db.ServerName, db.DatabaseName);
                    m_autocomplete.LoadCache(db.ServerName, db.DatabaseName);
                }
            }
        }

        /// <summary>
        /// Saves the settings to profile.
        /// </summary>
        /// <param name="options">The options.</param>
        private void SaveSettingsToProfile(CompleteOptions options)
        {
            // Copies the form state into the given options object instead of
            // m_autocomplete.Options. Any exception is wrapped in a CompleteException, so callers
            // see one exception type.
            try
            {
                //settings
                AutocompleteOptions aOptions = options;

                // options is stored in an AutocompleteOptions variable because a ref argument must
                // be a variable of exactly the parameter's type.
                pgGeneral.StoreProfile(ref aOptions);
                pgInserts.StoreProfile(ref aOptions);
                pgHints.StoreProfile(ref aOptions);
                pgSelect.StoreProfile(ref aOptions);
                pgInsert.StoreProfile(ref aOptions);
                pgUpdate.StoreProfile(ref aOptions);
                pgDelete.StoreProfile(ref aOptions);

                // Rows missing an Object or an Alias value are skipped, including the empty
                // new-row placeholder.
                foreach (DataRow aliasRow in dataSet1.Tables["GlobalAliases"].Rows)
                {
                    if (!String.IsNullOrEmpty(aliasRow["Object"] as string) && 
                        !String.IsNullOrEmpty(aliasRow["Alias"] as string))
                    {
                        string tableName = string.Empty;
                        string schemaName = string.Empty;

                        // The split parts are read from the end: the last part becomes the table
                        // name and the one before it the schema. For parts [a, b, c], the table is
                        // c, the schema is b, and a is ignored.
                        List<String> splitted = SplitNameString(aliasRow["Object"] as string);
                        for (int i = splitted.Count - 1, order = 0; 
                            i >= 0; order++, i--)
                        {
                            if (order == 0)
                            {
                                tableName = splitted[i];
                            }
                            else if (order == 1)
                            {
                                schemaName = splitted[i];
                            }
                        }

                        string alias = aliasRow["Alias"] as string;

                        // The table name is checked again because the split can give no parts.
                        // Entries are added to the existing GlobalAliases list, which this method
                        // does not clear.
                        if (!String.IsNullOrEmpty(tableName) && !String.IsNullOrEmpty(alias))
                        {
                            options.GlobalAliases.Add(new AliasItem(
                                    aliasRow["Server"] as string,
                                    aliasRow["DataBase"] as string,
                                    schemaName,
                                    tableName,
                                    alias)
                                );

                        }
                    }

                }
                //shortcuts
                options.EnableAutoCompleteShortcutText = txtEnableAutoComplete.Text;
                // Each shortcut is stored as a pair: the key text from a text box and the enabled
                // flag from its checkbox.
                options.EnableAutoCompleteShortcut
                    = chkEnableAutoComplete.Checked;
                options.EnableAutoRepShortcutText = txtEnableAutoRep.Text;
                options.EnableAutoRepShortcut = chkEnableAutoRep.Checked;
                options.RefreshCacheShortcutText = txtRefreshCache.Text;
                options.RefreshCacheShortcut = chkRefreshCache.Checked;
                options.CodeStructureShortcutText = txtCodeStructure.Text;
                options.CodeStructureShortcut = chkCodeStructure.Checked;
                options.ManageAutoRepShortcutText = txtManageAutoRep.Text;
                options.ManageAutoRepShortcut = chkManageAutoRep.Checked;
                options.ManageSnippetsShortcutText = txtManageSnippets.Text;
                options.ManageSnippetsShortcut = chkManageSnippets.Checked;
                options.InsertSnippetShortcutText = txtInsertSnippet.Text;
                options.InsertSnippetShortcut = chkInsertSnippet.Checked;
                options.CreateSnippetShortcutText = txtCreateSnippet.Text;
                options.CreateSnippetShortcut = chkCreateSnippet.Checked;
                options.ExecutedQueriesShortcutText = txtExecutedQueries.Text;
                options.ExecutedQueriesShortcut = chkExecutedQueries.Checked;
                options.TabNavigationShortcutText = txtTabNavigation.Text;
                options.TabNavigationShortcut = chkTabNavigation.Checked;
                options.GoToObjectShortcutText = txtGoToObject.Text;
                options.GoToObjectShortcut = chkGoToObject.Checked;
                options.TestModeShortcutText = txtTestMode.Text;
                options.TestModeShortcut = chkTestMode.Checked;
                options.SearchResultsGridShortcutText = txtSearchResultsGrid.Text;
                options.SearchResultsGridShortcut = chkSearchResultsGrid.Checked;
                //executed queries
                options.EnableExecutedQueries = checkLogExecQueries.Checked;
                options.ExecutedQueriesLogFolder
                    = txtExecutedQueriesLogFolder.Value;
                options.ExecutedQueriesMaxLines
                    = numericMaxNumOfLines.Value;
                // The combo index maps to a day count: 0 gives 1, 1 gives 3 and 2 gives 7. Any
                // other index, such as -1 when nothing is selected, leaves the existing value in
                // place.
                switch (cbDefaultPeriod.SelectedIndex)
                {
                    case 0:
                        options.ExecutedQueriesDefaultFilterByDays = 1;
                        break;
                    case 1:
                        options.ExecutedQueriesDefaultFilterByDays = 3;
                        break;
                    case 2:
                        options.ExecutedQueriesDefaultFilterByDays = 7;
                        break;
                }

                //tabnavigation
                options.EnableTabNavigation = checkEnableTabNavigation.Checked;
                options.TabNavigationLogFolder
                    = txtTabNavigationLogFolder.Value;
                options.RecentlyClosedTabsPeriod
                    = numericRecentTabsPeriod.Value;
                options.TabsStoringTimeInterval = numericTabStoringTimeInterval.Value;
                
                //save workspace on exit
                options.RecoverPreviousSession = chkRecoverSessionAfterCrash.Checked;
                options.RestoreWorkspaceOnStartup = chkRestoreWorkspaceOnStartup.Checked;
                options.SaveBlankQueries = chkSaveBlankQueries.Checked;
                options.RestorePredefinedTabs = axRdBtnRestorePredefinedTabs.Checked;
                options.RestoreLastSession = axRdBtnRestoreLastSession.Checked;
            }

            catch (Exception ex)
            {
                throw new CompleteException(ex);
            }

        }

        /// <summary>
        /// Loads the settings from profile.
        /// </summary>
        /// <param name="options">The options.</param>
        private void LoadSettingsFromProfile(CompleteOptions options)
        {
            // Reverses SaveSettingsToProfile, moving the values from options back into the pages
            // and controls.
            pgGeneral.FetchProfile(options);
            pgInserts.FetchProfile(options);
            pgHints.FetchProfile(options);
            pgSelect.FetchProfile(options);
            pgInsert.FetchProfile(options);
            pgUpdate.FetchProfile(options);
            pgDelete.FetchProfile(options);

            // The alias table is cleared first, so loading twice does not create duplicate rows.
            dataSet1.Tables["GlobalAliases"].Clear();
            foreach (AliasItem item in options.GlobalAliases)
            {
                if (!String.IsNullOrEmpty(item.ObjectName) &&
                    !String.IsNullOrEmpty(item.Alias))
                {
                    // The Object column shows the schema-qualified, escaped name built by
                    // GenerateObjectName, which SaveSettingsToProfile later splits back into
                    // schema and table.
                    dataSet1.Tables["GlobalAliases"].Rows.Add(new Object[]{
                                item.ServerName,
                                item.DatabaseName,
                                GenerateObjectName(item.SchemaName, item.ObjectName),
                                item.Alias
                            });
                }
            }
            //shortcuts
            txtEnableAutoComplete.Text
                = options.EnableAutoCompleteShortcutText;
            chkEnableAutoComplete.Checked
                = options.EnableAutoCompleteShortcut;
            txtEnableAutoRep.Text
                = options.EnableAutoRepShortcutText;
            chkEnableAutoRep.Checked = options.EnableAutoRepShortcut;
            txtRefreshCache.Text
                = options.RefreshCacheShortcutText;
            chkRefreshCache.Checked = options.RefreshCacheShortcut;
            txtCodeStructure.Text
                = options.CodeStructureShortcutText;
            chkCodeStructure.Checked = options.CodeStructureShortcut;
            txtManageAutoRep.Text
                = options.ManageAutoRepShortcutText;
            chkManageAutoRep.Checked = options.ManageAutoRepShortcut;
            txtManageSnippets.Text
                = options.ManageSnippetsShortcutText;
            chkManageSnippets.Checked = options.ManageSnippetsShortcut;
            txtInsertSnippet.Text
                = options.InsertSnippetShortcutText;
            chkInsertSnippet.Checked = options.InsertSnippetShortcut;
            txtCreateSnippet.Text
                = options.CreateSnippetShortcutText;
            chkCreateSnippet.Checked = options.CreateSnippetShortcut;
            txtExecutedQueries.Text
                = options.ExecutedQueriesShortcutText;
            chkExecutedQueries.Checked = options.ExecutedQueriesShortcut;
            txtTabNavigation.Text
                = options.TabNavigationShortcutText;
            chkTabNavigation.Checked = options.TabNavigationShortcut;
            txtGoToObject.Text
                = options.GoToObjectShortcutText;
            chkGoToObject.Checked = options.GoToObjectShortcut;
            txtTestMode.Text = options.TestModeShortcutText;
            chkTestMode.Checked = options.TestModeShortcut;
            txtSearchResultsGrid.Text
                = options.SearchResultsGridShortcutText;
            chkSearchResultsGrid.Checked = options.SearchResultsGridShortcut;

            //executed queries
            checkLogExecQueries.Checked = options.EnableExecutedQueries;
            txtExecutedQueriesLogFolder.Value
                = options.ExecutedQueriesLogFolder;
            numericMaxNumOfLines.Value = options.ExecutedQueriesMaxLines;
            // Only the day counts 1, 3 and 7 have a combo entry. Any other stored value leaves the
            // combo selection as it was.
            switch (options.ExecutedQueriesDefaultFilterByDays)
            {
                case 1:
                    cbDefaultPeriod.SelectedIndex = 0;
                    break;
                case 3:
                    cbDefaultPeriod.SelectedIndex = 1;
                    break;
                case 7:
                    cbDefaultPeriod.SelectedIndex = 2;
                    break;
            }

            //tabnavigation
            checkEnableTabNavigation.Checked
                = options.EnableTabNavigation;
            txtTabNavigationLogFolder.Value
                = options.TabNavigationLogFolder;
            numericRecentTabsPeriod.Value = options.RecentlyClosedTabsPeriod;
            numericTabStoringTimeInterval.Value
                = options.TabsStoringTimeInterval;

            //save workspace on exit
            chkRecoverSessionAfterCrash.Checked = options.RecoverPreviousSession;
            chkRestoreWorkspaceOnStartup.Checked = options.RestoreWorkspaceOnStartup;
            chkSaveBlankQueries.Checked = options.SaveBlankQueries;
            axRdBtnRestorePredefinedTabs.Checked = options.RestorePredefinedTabs;
            axRdBtnRestoreLastSession.Checked = options.RestoreLastSession;
        }

        #region Cache methods

        /// <summary>
        /// Loads the schema cache.
        /// </summary>
        private void LoadSchemaCache()
        {
            // Returns early when the grid is already disposed, which covers calls that arrive
            // after the form has closed.
            if (dataGridCache.IsDisposed)
            {
                return;
            }

            // The method can be called from a thread other than the UI thread. It then runs itself
            // again on the grid's thread through Invoke, which waits for that call to finish.
            if (dataGridCache.InvokeRequired)
            {
                dataGridCache.Invoke(new LoadSchemaCacheDelegate(LoadSchemaCache));
                return;
            }

            var servers = new List<String>();
            // The lock on dataSet1 keeps two rebuilds of the Cache table from running at the same
            // time.
            lock (dataSet1)
            {
                dataSet1.Tables["Cache"].Rows.Clear();
                foreach (var dbInfo in m_autocomplete.GetLoadedDatabases())
                {
                    // Only databases with a positive object count get a row, so databases with no
                    // objects do not appear in the grid.
                    if (dbInfo.ObjectsCount > 0)
                    {
                        dataSet1.Tables["Cache"].Rows.Add(new Object[]
                        {
                            dbInfo.ServerName,
                            dbInfo.DatabaseName,
                            dbInfo.ObjectsCount < 0 ? "Loading..." : dbInfo.ObjectsCount.ToString(CultureInfo.InvariantCulture)
                        });

                        // Server names are collected without duplicates for the filter combo.
                        if (!servers.Contains(dbInfo.ServerName))
                            servers.Add(dbInfo.ServerName);
                    }
                }

                FillCacheServers(servers);
            }
        }


        /// <summary>
        /// Fills the server names in cache combobox
        /// </summary>
        /// <param name="servers">The servers.</param>
        private void FillCacheServers(IEnumerable<String> servers)
        {
            // Replaces the combo items with the sorted server names and sets the text to
            // ANY_SERVER, which FilterCacheTable treats as no filter.
            cbServerCache.Items.Clear();
            foreach (var server in servers)
                cbServerCache.Items.Add(server);
            cbServerCache.Items.Sort();
            cbServerCache.Text = ANY_SERVER;
        }

        /// <summary>
        /// Unloads the cache.
        /// </summary>
        /// <param name="serverName">Name of the server.</param>
        /// <param name="databaseName">Name of the database.</param>
        private void UnloadCache(string serverName, string databaseName)
        {
            // A missing server or database name means unload everything: the whole cache is reset
            // and the highlighter metadata is refreshed for all databases.
            if (String.IsNullOrEmpty(serverName) || String.IsNullOrEmpty(databaseName))
            {
                m_autocomplete.ResetCache();

                if (m_syntaxHighlighterTabs != null)
                {
                    m_syntaxHighlighterTabs.RefreshMetadata();
                }
            }
            else
            {
                // For one database the highlighter metadata is refreshed, the cache is reset, and
                // the current grid row is removed. That row is not looked up by name, so the
                // caller must have it selected.
                if (m_syntaxHighlighterTabs != null)
                {
                    m_syntaxHighlighterTabs.RefreshMetadata(serverName, databaseName);
                }

                m_autocomplete.ResetCache(serverName, databaseName);
                RemoveRowInTable(dataGridCache);
            }

            // The Cache table is rebuilt in both cases, so the grid matches the engine again.
            LoadSchemaCache();
        }

        /// <summary>
        /// Refreshes the cache.
        /// </summary>
        /// <param name="serverName">Name of the server.</param>
        /// <param name="databaseName">Name of the database.</param>
        private void RefreshCache(string serverName, string databaseName)
        {
            // The highlighter metadata is refreshed before the connection test, so this step runs
            // even when the connection fails.
            if (m_syntaxHighlighterTabs != null)
            {
                m_syntaxHighlighterTabs.RefreshMetadata(serverName, databaseName);
            }

            if (m_autocomplete != null)
            {
                Cursor.Current = Cursors.WaitCursor;
                // When the connection test fails, the method shows a warning and returns, leaving
                // the cache as it was.
                if (!m_autocomplete.TestConnection(serverName, databaseName))
                {
                    AddinMessage.Instance.Warning(
                        string.Format("Could not connect to server {0}", serverName),
                        MessageBoxButtons.OK);
                    return;
                }
                // The cache is reset and then loaded again, and the grid is rebuilt to show the
                // new object count.
                m_autocomplete.ResetCache(serverName, databaseName);
                m_autocomplete.LoadCache(serverName, databaseName);
                LoadSchemaCache();
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Filters the cache table.
        /// </summary>
        private void FilterCacheTable()
        {
            // Builds a DataView row filter for the cache binding source; an empty filter shows
            // every row.
            StringBuilder filter = new StringBuilder();
            if (IsServerFilterInCache())
            {
                if (cbServerCache.Text != null)
                {
                    string expression;
                    // "." and "(local)" both name the local server, so choosing either one shows
                    // the rows of both.
                    if (String.Compare(cbServerCache.Text, ".", StringComparison.OrdinalIgnoreCase) == 0 ||
                        String.Compare(cbServerCache.Text, "(local)", StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        expression = "Server = '.' OR Server = '(local)'";
                    }
                    else
                    {
                        // Single quotes are doubled so the name stays inside the filter literal;
                        // for example, a'b becomes 'a''b'.
                        expression = string.Format(CultureInfo.InvariantCulture, "Server = '{0}'", cbServerCache.Text.Replace("'", "''"));
                    }
                    filter.AppendFormat(CultureInfo.InvariantCulture, expression);
                }
            }

            bindingSourceCache.Filter = filter.ToString();
        }

        #endregion

        /// <summary>
        /// Determines whether [is server filter in cache].
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if [is server filter in cache]; otherwise, <c>false</c>.
        /// </returns>
        private bool IsServerFilterInCache()
        {
            // A server filter applies only when the combo text is not empty and is not ANY_SERVER,
            // compared without regard to letter case.
            return !String.IsNullOrEmpty(cbServerCache.Text) &&
                String.Compare(ANY_SERVER, cbServerCache.Text, StringComparison.OrdinalIgnoreCase) != 0;
        }

        /// <summary>
        /// Processes the loaded database.
        /// </summary>
        /// <param name="srv">The SRV.</param>
        /// <param name="db">The db.</param>
        /// <param name="objectsCount">The objects count.</param>
        private void ProcessLoadedDatabase(string srv, string db, int objectsCount)
        {
            // The arguments are not used; the whole Cache table is rebuilt from the engine's list
            // of loaded databases.
            LoadSchemaCache();
        }

        #region Snippet methods

        /// <summary>
		/// Load snippets
		/// </summary>
		private void LoadSnippets()
		{
            // Rows are appended without clearing the table first; EmptySnippetsTable does the
            // clearing. The column order is name, description, text.
            foreach (var snippet in m_autocomplete.SnippetsManager.Snippets)
            {
                dataSet1.Tables["Snippet"].Rows.Add(new Object[]
				    {
					    snippet.Name,
					    snippet.Description,
					    snippet.Text
				    });
            }
		}

		/// <summary>
		/// Empties the snippets table.
		/// </summary>
		private void EmptySnippetsTable()
		{
			// Clears only the grid's table; the snippets in SnippetsManager and their files are
			// not affected.
			dataSet1.Tables["Snippet"].Rows.Clear();
		}

        /// <summary>
        /// Saves the snippets.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <param name="snippetCreatedFromSelection">if set to <c>true</c> indicates snippet creation from editor selection.</param>
        private void SaveSnippets(bool snippetCreatedFromSelection = false, string filePath = null)
	    {
            // On a normal save the manager is emptied and rebuilt from the table. For a snippet
            // created from a selection, the manager's current snippets are kept and the table rows
            // are added to them.
            if (!snippetCreatedFromSelection)
            {
                m_autocomplete.SnippetsManager.ClearSnippets();
            }

            foreach (DataRow snippetRow in dataSet1.Tables["Snippet"].Rows)
            {
                string name = snippetRow["Snippet"] as string;
                string description = snippetRow["Description"] as string;
                string text = snippetRow["Text"] as string;
                // Rows without a name or a text are skipped; the description may be empty.
                if (!String.IsNullOrEmpty(name) && !String.IsNullOrEmpty(text))
                {
                    m_autocomplete.SnippetsManager.AddSnippet(name, description, text);
                }
            }

            // The snippets are written through SnippetsManager only when no file path is given; a
            // given path skips this write.
            if (string.IsNullOrEmpty(filePath))
            {
                m_autocomplete.SnippetsManager.SaveSnippets();
            }

            //deletes snippets that are not selected from the grid
            foreach (var snippetToDelete in m_listOfSnippets)
            {
                // A queued name, such as the old name after a rename, has its XML file deleted
                // only when no table row still uses that name.
                if (!ExistsSnippet(snippetToDelete))
                {
                    File.Delete(m_autocomplete.SnippetsManager.XmlPath + snippetToDelete + ".xml");
                }
            }
            // The queue is emptied so the same names are not processed again on the next save.
            m_listOfSnippets.Clear();
	    }

        /// <summary>
        /// Removes the snippet.
        /// </summary>
        private void RemoveSnippet()
        {
            // Does nothing when no grid row is selected.
            if (dataGridSnippets.CurrentRow == null)
            {
                return;
            }

            if (AddinMessage.Instance.Question(GuiStrings.WARNING_REMOVE_SNIPPET, MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                // Cell 0 holds the snippet name, which DeleteSnippet uses to build the file path.
                DeleteSnippet(dataGridSnippets.CurrentRow.Cells[0].Value as string);
            }
        }

        /// <summary>
        /// Delete snippet from the list and snippet file
        /// </summary>
        /// <param name="snippetToDelete"></param>
        private void DeleteSnippet(string snippetToDelete)
        {
            string name = snippetToDelete;
            // The snippet file path is the manager's XmlPath followed by the snippet name and
            // .xml.
            string file = m_autocomplete.SnippetsManager.XmlPath + name + ".xml";

            // Removes the current grid row and not a row found by name, so the row must still be
            // selected when this runs.
            RemoveRowInTable(dataGridSnippets);
            textBoxSnippetText.Text = String.Empty;
            if (!String.IsNullOrEmpty(file))
            {
                // File.Delete does not throw when the file does not exist, so deleting a snippet
                // that was never saved works.
                File.Delete(file);
            }
        }

        /// <summary>
        /// Adds the snippet.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="description">The description.</param>
        /// <param name="text">The text.</param>
        private void AddSnippet(string name, string description, string text)
	    {
            // Only adds a row to the table; nothing is stored in SnippetsManager or on disk until
            // SaveSnippets runs.
            dataSet1.Tables["Snippet"].Rows.Add(new Object[]
				    {
					    name,
					    description,
					    text
				    });

	    }

        /// <summary>
        /// Edit snippet
        /// </summary>
        private void EditSnippet()
        {
            // The new-record placeholder row has no snippet to edit, so it is skipped along with
            // an empty selection.
            if (dataGridSnippets.CurrentRow == null || dataGridSnippets.CurrentRow.RowType == RowType.NewRecord)
            {
                return;
            }
            // Cells 0, 1 and 2 hold the name, description and text, the same order as the Snippet
            // table columns.
            string oldName = dataGridSnippets.CurrentRow.Cells[0].Value as string;
            string oldDesc = dataGridSnippets.CurrentRow.Cells[1].Value as string;
            string oldText = dataGridSnippets.CurrentRow.Cells[2].Value as string;
            // ExistsSnippet is passed as a delegate so the dialog can check a new name against the
            // rows in the table.
            EditSnippetForm editSnippet = new EditSnippetForm(oldName, oldDesc,
                oldText, ExistsSnippet);
            if (editSnippet.ShowDialog(this) == DialogResult.OK)
            {
                EditSnippet(editSnippet.SnippetName, editSnippet.SnippetDescription,
                    editSnippet.SnippetText);
                // After a rename, the old name is queued so that SaveSnippets deletes its file.
                if(editSnippet.SnippetName != editSnippet.OldName)
                {
                    m_listOfSnippets.Add(editSnippet.OldName);
                }
                // Saves at once, which rebuilds the manager from the table and deletes the queued
                // old file, and then updates the text viewer.
                SaveSnippets();
                UpdateTextSnippetViewer();
            }
        }

        /// <summary>
        /// Edits the snippet.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="description">The description.</param>
        /// <param name="text">The text.</param>
        private void EditSnippet(string name, string description, string text)
        {
            // Both the bound DataRowView and the grid cells are written, so the table that
            // SaveSnippets reads and the visible grid show the same values.
            if (dataGridSnippets.CurrentRow != null)
            {
                (dataGridSnippets.CurrentRow.DataRow as DataRowView)["Snippet"] = name;
                dataGridSnippets.CurrentRow.Cells[0].Value = name;
                (dataGridSnippets.CurrentRow.DataRow as DataRowView)["Description"] = description;
                dataGridSnippets.CurrentRow.Cells[1].Value = description;
                (dataGridSnippets.CurrentRow.DataRow as DataRowView)["Text"] = text;
                dataGridSnippets.CurrentRow.Cells[2].Value = text;
            }
        }

        /// <summary>
        /// Determines weather a snippet exists with the given name.
        /// </summary>
        /// <param name="snippetName">Name of the snippet.</param>
        private bool ExistsSnippet(string snippetName)
        {
            // Names are compared with SnippetsManager.EqualsSnippetsNames, and rows with an empty
            // name never match.
            foreach (DataRow itemRow in dataSet1.Tables["Snippet"].Rows)
            {
                string snippet = itemRow["Snippet"] as string;
                if (!String.IsNullOrEmpty(snippet) && SnippetsManager.EqualsSnippetsNames(snippet, snippetName))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Determines  whether exists snippet from selection
        /// </summary>
        /// <param name="snippetName"></param>
        /// <returns>bool</returns>
        private bool ExistsSnippetFromSelection(string snippetName)
        {
            // Unlike ExistsSnippet, this checks the snippets already held by SnippetsManager, not
            // the rows in the grid's table.
            return m_autocomplete.SnippetsManager.Snippets.
                Select(tempSnippet => tempSnippet.Name).
                Any(name => !string.IsNullOrEmpty(name) &&
                    SnippetsManager.EqualsSnippetsNames(name, snippetName));
        }

        #endregion

        #endregion

    }
}

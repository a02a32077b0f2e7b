/*
 * Drives the shortcut, alias, cache, snippet and import/export pages of the options form. Shortcut
 * boxes on the shortcuts page get shared Enter, TextChanged, KeyDown and Validated handlers when
 * the form loads, and lose them when it closes. Their validation runs against m_allShortcuts, a
 * name-to-text snapshot that LoadTempData rebuilds after each check. Form load sets icons and
 * tooltips and hooks those handlers. Closing stores the window bounds that the next Shown event
 * applies again. The other handlers pass grid rows and field values to helpers in other parts of
 * the class.
 */
using System.Linq;

namespace SelsaRen.Complete
{
    /// <summary>
    /// SelsaRen Complete options form
    /// </summary>
    public partial class CompleteOptionsForm : SelsaRen.Common.Metro.MetroForm
    {
        #region Methods

        #region Development environment methods

        /// <summary>
        /// Validation  for check existing shortcuts
        /// </summary>
        private bool CheckExistingShortcut(bool check, Janus.Windows.GridEX.EditControls.EditBox editBox)
        {
            // A failed Shift-key check returns false at once and leaves the box's text in place,
            // unlike the branches below, which clear it.
            if (!CheckShiftKeyShortcut(editBox.Text))
            {
                return false;
            }

            // A reserved Windows shortcut is wiped and rejected before any duplicate test runs.
            if (CheckWinShortcutsCheck(editBox))
            {
                editBox.Text = string.Empty;
                return false;
            }
            // With no IsShortcutAvilable delegate set, check2 stays true, so the external test can
            // never mark the text as taken.
            bool check2 = true;
            if (IsShortcutAvilable != null)
            {
                check2 = IsShortcutAvilable(editBox.Text);
            }

            // Because && binds tighter than ||, this reads (check && !check2) ||
            // CheckCompleteShortcuts(...). Another shortcut box holding the same text always
            // triggers the prompt. The external delegate's answer counts only when check is true.
            if (check && !check2 || CheckCompleteShortcuts(editBox))
            {
                // The prompt names the duplicate combination. If the user answers No, this box is
                // cleared. If the user answers Yes, the key stays here and is taken from every
                // other box that holds it.
                if (AddinMessage.Instance.Question(SelsaRen.Common.Formatting.Helpers.StringUtility.Format(Complete.Properties.GuiStrings.WARNING_SHORTCUT_EXISTS,
                    editBox.Text), System.Windows.Forms.MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.No)
                {
                    editBox.Text = string.Empty;
                    return false;
                }
                ChangeDuplicateShortcut(editBox);
                // The snapshot is rebuilt after the other boxes are cleared, so later
                // CheckCompleteShortcuts calls see the new assignments.
                m_allShortcuts = LoadTempData();
                return true;
            }

            m_allShortcuts = LoadTempData();
            // With no duplicate, the result is true only when every shortcut box has a non-empty
            // value. A single empty box makes the check fail even if this box is valid.
            return m_allShortcuts.All(shortcut => !string.IsNullOrEmpty(shortcut.Value));
        }

        /// <summary>
        /// Check Windows shortcut for
        /// (Save, Delete, Undo, Select All...)
        /// </summary>
        private bool CheckWinShortcutsCheck(
            Janus.Windows.GridEX.EditControls.EditBox editBox)
        {
            // The ten Ctrl combinations are compared without regard to case, so "ctrl+c" matches
            // "Ctrl+C". Any other text falls through to false.
            if (string.Compare("Ctrl+C", editBox.Text, System.StringComparison.OrdinalIgnoreCase) == 0 ||
                string.Compare("Ctrl+X", editBox.Text, System.StringComparison.OrdinalIgnoreCase) == 0 ||
                string.Compare("Ctrl+V", editBox.Text, System.StringComparison.OrdinalIgnoreCase) == 0 ||
                string.Compare("Ctrl+A", editBox.Text, System.StringComparison.OrdinalIgnoreCase) == 0 ||
                string.Compare("Ctrl+Z", editBox.Text, System.StringComparison.OrdinalIgnoreCase) == 0 ||
                string.Compare("Ctrl+Y", editBox.Text, System.StringComparison.OrdinalIgnoreCase) == 0 ||
                string.Compare("Ctrl+D", editBox.Text, System.StringComparison.OrdinalIgnoreCase) == 0 ||
                string.Compare("Ctrl+S", editBox.Text, System.StringComparison.OrdinalIgnoreCase) == 0 ||
                string.Compare("Ctrl+F", editBox.Text, System.StringComparison.OrdinalIgnoreCase) == 0 ||
                string.Compare("Ctrl+P", editBox.Text, System.StringComparison.OrdinalIgnoreCase) == 0
                )
            {
                // If the box already held this reserved key when it was entered (m_oldValue), no
                // warning appears and false is returned, so an unchanged value passes.
                if (editBox.Text != m_oldValue)
                {
                    AddinMessage.Instance.Warning(Complete.Properties.GuiStrings.WARNING_WRONG_SHORTCUT_WIN, System.Windows.Forms.MessageBoxButtons.OK);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Check existing Complete shortcuts
        /// </summary>
        private bool CheckCompleteShortcuts(Janus.Windows.GridEX.EditControls.EditBox editBox)
        {
            // m_allShortcuts was taken before the current edit, so the entry for editBox.Name may
            // still hold its previous text.
            if (!m_allShortcuts.ContainsValue(editBox.Text))
            {
                return false;
            }

            // Collects the names of every box whose snapshot value equals the text just typed.
            var results =
                m_allShortcuts.Where(
                    p => p.Value == editBox.Text).Select(p => p.Key);

            // Two or more owners mean a duplicate, whoever they are. For example, {txtA: "Ctrl+K",
            // txtB: "Ctrl+K"} returns true for any box.
            if (results.Count() > 1)
            {
                return true;
            }
            // A single owner is a conflict only when it is some other box. If the only match is
            // this box's own earlier value, it is not a duplicate.
            if (results.Contains(editBox.Name))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Change duplicate shortcut
        /// </summary>
        private void ChangeDuplicateShortcut(Janus.Windows.GridEX.EditControls.EditBox textBox)
        {
            // Walks every control on the whole form, not only the shortcuts page, so any EditBox
            // with matching text is cleared.
            foreach (System.Windows.Forms.Control control in GetControls(this))
            {
                // Boxes are told apart by Name. The box being validated keeps its text, and every
                // other box with exactly the same text is emptied.
                if (control is Janus.Windows.GridEX.EditControls.EditBox && control.Text == textBox.Text && control.Name != textBox.Name)
                {
                    control.Text = string.Empty;
                }
            }
        }

        /// <summary>
        /// Get all child controls recursively
        /// </summary>
        private static System.Collections.Generic.IEnumerable<System.Windows.Forms.Control> GetControls(System.Windows.Forms.Control form)
        {
            // Builds a flat, depth-first list. Each child's descendants are added before the
            // child, and the starting control itself is not included.
            System.Collections.Generic.List<System.Windows.Forms.Control> list = new System.Collections.Generic.List<System.Windows.Forms.Control>();
            foreach (System.Windows.Forms.Control item in form.Controls)
            {
                // The recursion has no depth limit and builds a new list at every level, which it
                // then merges upward.
                list.AddRange(GetControls(item));
                list.Add(item);
            }

            return list;
        }

        #endregion /* Development environment methods */

        /// <summary>
        /// Load all data from shortcuts tab to Dictionary
        /// </summary>
        private System.Collections.Generic.Dictionary<string, string> LoadTempData()
        {
            // Keys are EditBox names and values are their current texts. Add throws if two boxes
            // on the page share a Name.
            System.Collections.Generic.Dictionary<string, string> tempData = new System.Collections.Generic.Dictionary<string, string>();

            // Only the shortcuts page is scanned, including boxes nested inside its panels.
            System.Collections.Generic.IEnumerable<System.Windows.Forms.Control> controls = GetControls(this.tabShortcuts);
            // Matches text whose last character is a digit. For example, "Ctrl+1" matches and
            // "Ctrl+K" does not.
            System.Text.RegularExpressions.Regex digits = new System.Text.RegularExpressions.Regex(@"\d$");
            foreach (Janus.Windows.GridEX.EditControls.EditBox editBox in controls.OfType<Janus.Windows.GridEX.EditControls.EditBox>())
            {
                // A digit-ending shortcut is cleared, with one information message for each such
                // box. The emptied text is what gets recorded below.
                if (digits.IsMatch(editBox.Text))
                {
                    editBox.Text = string.Empty;
                    AddinMessage.Instance.Message(Complete.Properties.GuiStrings.ERROR_DIGIT_SHORTCUT,
                        System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                }
                tempData.Add(editBox.Name, editBox.Text);
            }
            return tempData;
        }

        /// <summary>
        /// This method setup tooltips
        /// </summary>
        private void InitializeTooltips()
        {
            // Tooltip texts come from the GUI string resources, grouped here by executed-queries
            // log, tab navigation and workspace restore.
            try
            {
                this.checkLogExecQueries.ToolTipText = SelsaRen.Complete.Properties.GuiStrings.ENABLE_EXEC_QUERIES_TOOLTIP;
                this.txtExecutedQueriesLogFolder.ToolTipText = SelsaRen.Complete.Properties.GuiStrings.EXEC_QUERIES_FOLDER_TOOLTIP;
                this.numericMaxNumOfLines.ToolTipText = SelsaRen.Complete.Properties.GuiStrings.EXEC_QUERIES_MAX_LINES_TOOLTIP;
                this.cbDefaultPeriod.ToolTipText = SelsaRen.Complete.Properties.GuiStrings.EXEC_QUERIES_DEFAULT_PERIOD_TOOLTIP;

                this.checkEnableTabNavigation.ToolTipText = SelsaRen.Complete.Properties.GuiStrings.ENABLE_TAB_NAVIGATION_TOOLTIP;
                this.txtTabNavigationLogFolder.ToolTipText = SelsaRen.Complete.Properties.GuiStrings.TAB_NAVIG_FOLDER_TOOLTIP;
                this.numericTabStoringTimeInterval.ToolTipText = SelsaRen.Complete.Properties.GuiStrings.TAB_NAVIG_MIN_INTERVAL_TOOLTIP;
                this.numericRecentTabsPeriod.ToolTipText = SelsaRen.Complete.Properties.GuiStrings.TAB_NAVIG_RECENTLY_CLOSED_TAB_PERIOD_TOOLTIP;

                this.chkRestoreWorkspaceOnStartup.ToolTipText = SelsaRen.Complete.Properties.GuiStrings.RESTORE_WORKSPACE_ON_STARTUP;
                this.chkRecoverSessionAfterCrash.ToolTipText = SelsaRen.Complete.Properties.GuiStrings.RESTORE_SESSION_AFTER_CRASH;
                this.chkSaveBlankQueries.ToolTipText = SelsaRen.Complete.Properties.GuiStrings.SAVE_BLANK_QUERIES;
            }
            catch (System.Exception ex)
            {
                // Any failure is wrapped in CompleteException and then caught and dropped at once.
                // Tooltips assigned before the failing line stay set, and later ones are left
                // unset.
                try
                {
                    throw new Complete.Types.CompleteException(ex);
                }
                catch (Complete.Types.CompleteException)
                {
                }
            }
        }

        #region Event handling

        /// <summary>
        /// De-Assign events for all EditBox shortcuts
        /// </summary>     
        private void DeAssignCommonEvents(System.Windows.Forms.Control sender)
        {
            // A null sender means start from the form itself. Recursive calls pass the container
            // to descend into.
            foreach (System.Windows.Forms.Control ctrl in (sender ?? this).Controls)
            {
                //Do not handle common controls
                if (ctrl is System.Windows.Forms.Label || ctrl is System.Windows.Forms.PictureBox)
                {
                    // Labels and picture boxes are skipped outright, since they hold no shortcut
                    // boxes.
                    continue; //Do nothing
                }

                // TableLayoutPanel is tested before Panel. Both recurse into the control, so which
                // test matches first does not change the result.
                var tlPanel = ctrl as System.Windows.Forms.TableLayoutPanel;
                if (tlPanel != null)
                {
                    DeAssignCommonEvents(tlPanel);
                    continue;
                }

                //Process tab-page
                var tPage = ctrl as System.Windows.Forms.TabPage;
                if (tPage != null)
                {
                    DeAssignCommonEvents(tPage);
                    continue;
                }

                //recursively process all tab-pages
                var tabs = ctrl as System.Windows.Forms.TabControl;
                if (tabs != null)
                {
                    foreach (System.Windows.Forms.TabPage tabPage in tabs.TabPages)
                    {
                        DeAssignCommonEvents(tabPage);
                    }
                    continue;
                }

                //recursively process all panels
                var panel = ctrl as System.Windows.Forms.Panel;
                if (panel != null)
                {
                    DeAssignCommonEvents(panel);
                    continue;
                }

                //process group-box
                var gBox = ctrl as System.Windows.Forms.GroupBox;
                if (gBox != null)
                {
                    DeAssignCommonEvents(gBox);
                    continue;
                }

                //process split-container
                var splitter = ctrl as System.Windows.Forms.SplitContainer;
                if (splitter != null)
                {
                    DeAssignCommonEvents(splitter.Panel1);
                    DeAssignCommonEvents(splitter.Panel2);
                    continue;
                }

                //De-Assign events for EditBox
                var editBox = ctrl as Janus.Windows.GridEX.EditControls.EditBox;
                if (editBox != null)
                {
                    // Handlers are removed only from boxes whose direct parent is a Panel that
                    // sits directly on a TabPage named "tabShortcuts". Boxes in any other layout
                    // keep their handlers.
                    var onPanel = editBox.Parent as System.Windows.Forms.Panel;
                    if (onPanel != null)
                    {
                        var onTabPage = onPanel.Parent as System.Windows.Forms.TabPage;
                        if (onTabPage != null && onTabPage.Name == "tabShortcuts")
                        {
                            // Removing a handler that was never added does nothing in .NET, so
                            // calling this more than once is harmless.
                            editBox.Enter -= AllTextBoxesEnter;
                            editBox.TextChanged -= allTextBoxes_TextChanged;
                            editBox.KeyDown -= allTextBoxes_KeyDown;
                            editBox.Validated -= AllTxtBoxesValidated;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Assign events for all EditBox shortcuts
        /// </summary>     
        private void AssignCommonEvents(System.Windows.Forms.Control sender)
        {
            // Same walk as DeAssignCommonEvents, but labels and picture boxes are not skipped
            // early. They fail every cast below and so are left alone.
            foreach (System.Windows.Forms.Control ctrl in (sender ?? this).Controls)
            {
                var tlPanel = ctrl as System.Windows.Forms.TableLayoutPanel;
                if (tlPanel != null)
                {
                    AssignCommonEvents(tlPanel);
                    continue;
                }

                //Process tab-page
                var tPage = ctrl as System.Windows.Forms.TabPage;
                if (tPage != null)
                {
                    AssignCommonEvents(tPage);
                    continue;
                }

                //recursively process all tab-pages
                var tabs = ctrl as System.Windows.Forms.TabControl;
                if (tabs != null)
                {
                    foreach (System.Windows.Forms.TabPage tabPage in tabs.TabPages)
                    {
                        AssignCommonEvents(tabPage);
                    }
                    continue;
                }

                //recursively process all panels
                var panel = ctrl as System.Windows.Forms.Panel;
                if (panel != null)
                {
                    AssignCommonEvents(panel);
                    continue;
                }

                //process group-box
                var gBox = ctrl as System.Windows.Forms.GroupBox;
                if (gBox != null)
                {
                    AssignCommonEvents(gBox);
                    continue;
                }

                //process split-container
                var splitter = ctrl as System.Windows.Forms.SplitContainer;
                if (splitter != null)
                {
                    AssignCommonEvents(splitter.Panel1);
                    AssignCommonEvents(splitter.Panel2);
                    continue;
                }

                //Assign events for EditBox
                var editBox = ctrl as Janus.Windows.GridEX.EditControls.EditBox;
                // This type test is the same as a null check on the result of the as cast above.
                if (editBox is Janus.Windows.GridEX.EditControls.EditBox)
                {
                    var onPanel = editBox.Parent as System.Windows.Forms.Panel;
                    if (onPanel != null)
                    {
                        // Handlers are added only when the box's parent Panel has a parent named
                        // "pnlShortcuts". A box is subscribed each time this runs, so calling it
                        // twice attaches every handler twice.
                        if (onPanel.Parent != null && onPanel.Parent.Name == "pnlShortcuts")
                        {
                            editBox.Enter += AllTextBoxesEnter;
                            editBox.TextChanged += allTextBoxes_TextChanged;
                            editBox.KeyDown += allTextBoxes_KeyDown;
                            editBox.Validated += AllTxtBoxesValidated;
                        }
                    }
                }
            }
        }
        private void CompleteOptionsFormLoad(object sender,
            System.EventArgs e)
        {
            // The general help topic is the default for m_help when the form opens.
            m_help = Complete.Properties.HelpUrls.TOPIC_GENERAL;
            // The form icon is built from a handle taken from the 16-pixel options bitmap.
            this.Icon = System.Drawing.Icon.FromHandle(SelsaRen.Common.Formatting.UI.Properties.CommonIcons.Options_16.GetHicon());
            this.contextCacheRefresh.Image = SelsaRen.Common.Formatting.UI.Properties.CommonIcons.Refresh_16;
            this.contextCacheUnload.Image = SelsaRen.Common.Formatting.UI.Properties.CommonIcons.Clear_16;
            this.contextMenuAliasesRemove.Image = SelsaRen.Common.Formatting.UI.Properties.CommonIcons.Delete_16;
            this.contextMenuTabColoringRemove.Image = SelsaRen.Common.Formatting.UI.Properties.CommonIcons.Delete_16;
            this.contextMenuAlertsRemove.Image = SelsaRen.Common.Formatting.UI.Properties.CommonIcons.Delete_16;
            this.contextMenuAlertsEdit.Image = SelsaRen.Common.Formatting.UI.Properties.CommonIcons.Edit_16;
            this.contextMenuAlertsAdd.Image = SelsaRen.Common.Formatting.UI.Properties.CommonIcons.Add_16;
            this.btnAdd.TitleImage = SelsaRen.Common.Formatting.UI.Properties.CommonIcons.Add_16;
            this.btnRemove.TitleImage = SelsaRen.Common.Formatting.UI.Properties.CommonIcons.Delete_16;
            this.btnSave.TitleImage = SelsaRen.Common.Formatting.UI.Properties.CommonIcons.Save_16;

            InitializeTooltips();

            // The wheel handler is added in code. TabInsertsMouseEnter gives the control focus so
            // that wheel messages reach it.
            this.tabInserts.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.TabInsertsMouseWheel);

            SetupGui();
            setIcons();

            //remove a trailing dot
            RemoveDotFromJanusGridBuiltInText(dataGridAliases);
            // The same built-in text adjustment is applied to the aliases, cache and snippets
            // grids.
            RemoveDotFromJanusGridBuiltInText(dataGridCache);
            RemoveDotFromJanusGridBuiltInText(dataGridSnippets);

            //Load SQL syntax highlighting for the snippet viewer
            textBoxSnippetText.Document.LoadLanguageFromXml(SelsaRen.Common.Formatting.Helpers.BackwardCompatibilityHelper.StringToStream(
                SelsaRen.Common.Formatting.UI.Properties.CommonIcons.SQLEditor), 0);

            // Shortcut handlers are attached only after setup and icon loading have finished.
            AssignCommonEvents(null); //Assign events for all controls

            // The row-count handlers are called directly with null arguments to refresh their
            // displays once at load, so they must not rely on sender or e.
            dataGridAliases_RowCountChanged(null, null);
            dataGridCache_RowCountChanged(null, null);

            // Shows the line count of the viewer's current document. SelectionChanged updates it
            // later.
            this.lblLinesCount.Text = textBoxSnippetText.Document.Lines.Count.ToString();
        }

        private void CompleteOptionsFormShown(object sender, System.EventArgs e)
        {
            // Bounds are restored on Shown, after loading has finished, and the options tabs
            // become visible only after that.
            LoadSizeAndLocation();

            this.tabsFormattingOptions.Visible = true;
        }

        private void CompleteOptionsFormFormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            // Clears ProcessLoadedDatabase on the autocomplete object while the form is closing,
            // if one is set.
            if (m_autocomplete != null)
            {
                m_autocomplete.ProcessLoadedDatabase = null;
            }

            SaveSizeAndLocation();

            // Shortcut handlers are removed after the bounds are saved. Because of the filter in
            // DeAssignCommonEvents, only boxes placed directly on the tabShortcuts page lose them.
            DeAssignCommonEvents(null); //De-Assign events for all shortcuts controls

        }

        private void LoadSizeAndLocation()
        {
            // If any one of the four stored values is zero or more, all four are applied together.
            // For example, X = 10 with Y = -1 still moves the form to (10, -1).
            if (s_locationX >= 0 || s_locationY >= 0 || s_width >= 0 || s_heigh >= 0)
            {
                this.Location = new System.Drawing.Point(s_locationX, s_locationY);

                this.Width = s_width;
                this.Height = s_heigh;
            }
        }

        private void SaveSizeAndLocation()
        {
            // Keeps the position and size from when the form closed, for LoadSizeAndLocation on
            // the next Shown.
            s_locationX = this.Location.X;
            s_locationY = this.Location.Y;

            s_width = this.Width;
            s_heigh = this.Height;
        }
        #endregion

        #region "Alias tab"

        private void ToolStripButtonRemoveAliasClick(object sender, System.EventArgs e)
        {
            // Removal needs a selected alias row. Without one, the user gets an information
            // message and nothing changes.
            if (m_currentAliasRow == null)
            {
                AddinMessage.Instance.Message(Complete.Properties.GuiStrings.SPECIFY_ALIAS_TO_DELETE,
                                          System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                return;
            }
            // Once the alias is removed, the edit fields, both combos (text and selection) and the
            // edit flags are reset.
            RemoveGlobalAlias();
            this.txtBoxObjectName.Text = string.Empty;
            this.txtBoxAliasName.Text = string.Empty;
            this.cbServerAliases.ResetText();
            this.cbServerAliases.SelectedIndex = -1;
            this.cbDbAliases.ResetText();
            this.cbDbAliases.SelectedIndex = -1;
            this.errorProviderEmptyFields.Dispose();
            // The chained assignment sets FieldsChanged to false and then EditMode to that same
            // false.
            EditMode = FieldsChanged = false;
        }
        private void ComboServerAliasesTextChanged(object sender, System.EventArgs e)
        {
            // The database list is refilled for the new server before the table is filtered, so
            // the filter uses the updated choices.
            FillAliasDatabases();
            FilterAliasesTable();
            ServerAlias = this.cbServerAliases.Text;
        }

        private void ComboDbAliasesTextChanged(object sender, System.EventArgs e)
        {
            // The table is filtered first, then the typed database text is stored in DbAlias.
            FilterAliasesTable();
            DbAlias = this.cbDbAliases.Text;
        }
        private void ToolStripBtnAddAliasClick(object sender, System.EventArgs e)
        {

            // Server and database must pass their filter checks, and both alias name and object
            // name must be non-empty, before anything is added.
            if (!IsServerFilterInAliases() || !IsDatabaseFilterInAliases() || string.IsNullOrEmpty(txtBoxAliasName.Text) || string.IsNullOrEmpty(txtBoxObjectName.Text))
            {
                AddinMessage.Instance.Info(Complete.Properties.GuiStrings.ALIAS_ALL_MUST_FILED);
                return;
            }
            // The duplicate test uses the ServerAlias, DbAlias, ObjectAlias and NameAlias
            // properties. The row that is added takes the live control texts.
            if (!aliasExists(ServerAlias, DbAlias, ObjectAlias, NameAlias, true))
            {
                AddAlias(this.cbServerAliases.Text, this.cbDbAliases.Text, this.txtBoxObjectName.Text, this.txtBoxAliasName.Text);
                this.txtBoxObjectName.Text = string.Empty;
                this.txtBoxAliasName.Text = string.Empty;
                this.cbServerAliases.ResetText();
                this.cbServerAliases.SelectedIndex = -1;
                this.cbDbAliases.ResetText();
                this.cbDbAliases.SelectedIndex = -1;
                this.errorProviderEmptyFields.Dispose();
                EditMode = FieldsChanged = false;
            }
            else
            {
                AddinMessage.Instance.Message(Complete.Properties.GuiStrings.ALIAS_ALREADY_EXISTS,
                                          System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
            }
        }

        private void AddAlias(string Server, string Database, string Object, string Name)
        {
            // The object name is split into parts, and only the last two are used below.
            System.Collections.Generic.List<string> tempList = SplitNameString(Object);

            int i = 0;
            string tempDatabase = string.Empty;
            string tempSchema = string.Empty;
            // Walks from the last part backwards, with i counting steps. For parts [a, b, c], c
            // becomes tempDatabase, b becomes tempSchema, and a is ignored.
            for (int tempCount = tempList.Count - 1; tempCount >= 0; i++, tempCount--)
            {
                switch (i)
                {
                    case 0:
                        tempDatabase = tempList[tempCount];
                        break;
                    case 1:
                        tempSchema = tempList[tempCount];
                        break;
                    default:
                        break;
                }
            }
            // Adds the row as server, database, the object name generated from the schema and the
            // last part, and alias name, in the GlobalAliases table's column order.
            dataSet1.Tables["GlobalAliases"].Rows.Add(new object[] { Server, Database, GenerateObjectName(tempSchema, tempDatabase), Name });
        }

        #region "Context menu"
        private void ContextMenuAliasesItemClicked(object sender, System.Windows.Forms.ToolStripItemClickedEventArgs e)
        {
            if (contextMenuAliasesRemove == e.ClickedItem)
            {
                // The menu is closed before RemoveGlobalAlias runs.
                contextMenuAliases.Hide();
                RemoveGlobalAlias();
            }
        }
        #endregion

        #endregion

        #region "Cache tab"

        private void ComboServerCacheTextChanged(object sender, System.EventArgs e)
        {
            FilterCacheTable();
        }

        private void ContextMenuCacheItemClicked(object sender, System.Windows.Forms.ToolStripItemClickedEventArgs e)
        {
            if (e.ClickedItem == contextCacheRefresh)
            {
                // Both of the first two cells must be filled. Each is read with as string, so a
                // value that is not a string reaches RefreshCache as null.
                if (dataGridCache.CurrentRow != null && dataGridCache.CurrentRow.Cells[0].Value != null && dataGridCache.CurrentRow.Cells[1].Value != null)
                {
                    RefreshCache(dataGridCache.CurrentRow.Cells[0].Value as string, dataGridCache.CurrentRow.Cells[1].Value as string);
                }
            }
            else
            {
                // Menu items other than refresh and unload are ignored.
                if (e.ClickedItem != contextCacheUnload)
                {
                    return;
                }

                if (dataGridCache.CurrentRow != null && dataGridCache.CurrentRow.Cells[0].Value != null && dataGridCache.CurrentRow.Cells[1].Value != null)
                {
                    UnloadCache(dataGridCache.CurrentRow.Cells[0].Value as string, dataGridCache.CurrentRow.Cells[1].Value as string);
                }
            }
        }
        #endregion


        private void ButtonDefaultsClick(object sender, System.EventArgs e)
        {
            ResetOptions();
        }

        private void ToolStripCacheUnloadClick(object sender, System.EventArgs e)
        {
            // Same guard as the context-menu unload: a current row with both key cells filled.
            if (dataGridCache.CurrentRow != null && dataGridCache.CurrentRow.Cells[0].Value != null && dataGridCache.CurrentRow.Cells[1].Value != null)
            {
                UnloadCache(dataGridCache.CurrentRow.Cells[0].Value as string, dataGridCache.CurrentRow.Cells[1].Value as string);
            }
        }

        private void ToolStripCacheRefreshClick(object sender, System.EventArgs e)
        {
            if (dataGridCache.CurrentRow != null && dataGridCache.CurrentRow.Cells[0].Value != null && dataGridCache.CurrentRow.Cells[1].Value != null)
            {
                RefreshCache(dataGridCache.CurrentRow.Cells[0].Value as string, dataGridCache.CurrentRow.Cells[1].Value as string);
            }
        }


        private void ButtonExportClick(object sender, System.EventArgs e)
        {
            // Everything below, including the file dialog, runs inside a WaitingOperation scope
            // for this form.
            using (new SelsaRen.Common.UI.WaitingOperation(this))
            {
                System.Windows.Forms.SaveFileDialog dialog = new System.Windows.Forms.SaveFileDialog();
                dialog.Filter = "XML files|*.xml";
                dialog.Title = "Save as";
                // When the last file still exists, only its file name is suggested and not its
                // folder. Otherwise the Documents folder and a default name are used.
                if (System.IO.File.Exists(LastUsedFileName))
                {
                    dialog.FileName = System.IO.Path.GetFileName(LastUsedFileName);
                }
                else
                {
                    dialog.InitialDirectory = Complete.Helpers.FileHelper.DocumentsFolder;
                    dialog.FileName = "SelsaRen Complete options.xml";
                }
                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    try
                    {
                        var options = new Complete.Types.CompleteOptions
                        {
                            FilePath = dialog.FileName
                        };
                        // The form's settings are copied into a new options object that targets
                        // the chosen path. LastUsedFileName is set before Save, so it changes even
                        // if saving then throws.
                        SaveSettingsToProfile(options);
                        LastUsedFileName = dialog.FileName;
                        options.Save();
                    }
                    catch (Complete.Types.CompleteException ex)
                    {
                        // Only CompleteException is handled here, with a warning and a log entry.
                        // Any other exception is not caught.
                        ShowWarning(Complete.Properties.GuiStrings.OPTIONS_EXPORT_ERROR);
                        AddinLogger.Instance.Exception(ex);
                    }
                }
            }
        }

        private void ButtonImportClick(object sender, System.EventArgs e)
        {
            using (new SelsaRen.Common.UI.WaitingOperation(this))
            {
                System.Windows.Forms.OpenFileDialog dialog = new System.Windows.Forms.OpenFileDialog();
                dialog.Filter = "XML files|*.xml";
                if (System.IO.File.Exists(LastUsedFileName))
                {
                    // Unlike export, import suggests the full path of the last file.
                    dialog.FileName = LastUsedFileName;
                }
                else
                {
                    dialog.InitialDirectory = Complete.Helpers.FileHelper.DocumentsFolder;
                    dialog.FileName = "SelsaRen Complete options.xml";
                }
                // AutoUpgradeEnabled = false makes the open dialog use the older Windows style.
                dialog.AutoUpgradeEnabled = false;
                if (dialog.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                {
                    try
                    {
                        if (System.IO.File.Exists(dialog.FileName))
                        {
                            var options = Complete.Types.CompleteOptions.Load(dialog.FileName);

                            // Load returning null counts as an invalid file. The user is warned,
                            // the warning is logged, and the form's settings stay as they were.
                            if (options != null)
                            {
                                LoadSettingsFromProfile(options);
                                // The last-used path is remembered only after a successful import.
                                LastUsedFileName = dialog.FileName;
                            }
                            else
                            {
                                AddinLogger.Instance.Warning(Complete.Properties.GuiStrings.OPTIONS_IMPORT_INVALID_FILE);
                                AddinMessage.Instance.Warning(Complete.Properties.GuiStrings.OPTIONS_IMPORT_INVALID_FILE, System.Windows.Forms.MessageBoxButtons.OK);
                            }
                        }
                        else
                        {
                            AddinLogger.Instance.Warning(Complete.Properties.GuiStrings.OPTIONS_IMPORT_NOT_FILE);
                            AddinMessage.Instance.Warning(Complete.Properties.GuiStrings.OPTIONS_IMPORT_NOT_FILE, System.Windows.Forms.MessageBoxButtons.OK);
                        }
                    }
                    catch (System.Exception ex)
                    {
                        AddinLogger.Instance.Exception(ex);
                        AddinMessage.Instance.Warning(Complete.Properties.GuiStrings.OPTIONS_IMPORT_INVALID_FILE, System.Windows.Forms.MessageBoxButtons.OK);
                    }
                }
            }
        }

        #region Snippets

        #region Toolbar
        private void ToolStripButtonSnippetAddClick(object sender,
            System.EventArgs e)
        {
            // ExistsSnippet is passed to the edit dialog as a delegate.
            EditSnippetForm editSnippet = new EditSnippetForm(ExistsSnippet);
            if (editSnippet.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
            {
                AddSnippet(editSnippet.SnippetName, editSnippet.SnippetDescription, editSnippet.SnippetText);
            }

            // Snippets are saved whether the dialog was confirmed or cancelled.
            SaveSnippets(false, null);
        }

        private void ToolStripButtonSnippetEditClick(object sender,
            System.EventArgs e)
        {
            EditSnippet();
        }

        private void ToolStripButtonSnippetDeleteClick(object sender,
            System.EventArgs e)
        {
            RemoveSnippet();
        }
        #endregion

        #region Grid handling

        private void DeleteKeyEventHandler(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Delete on the grid removes the current snippet, the same as the toolbar delete
            // button.
            if (e.KeyCode == System.Windows.Forms.Keys.Delete)
            {
                RemoveSnippet();
            }
        }

        private void DataGridSnippetsSelectionChanged(object sender,
            System.EventArgs e)
        {
            UpdateTextSnippetViewer();
            this.lblLinesCount.Text = textBoxSnippetText.Document.Lines.Count.ToString();
            // "~" stands in until a click in the viewer shows the caret line.
            this.lblLineCount.Text = "~";
        }

        private void UpdateTextSnippetViewer()
        {
            if (dataGridSnippets.CurrentRow != null)
            {
                // Cell 2 holds the snippet text and cell 1 the description. The description also
                // becomes the tooltip of its own cell.
                string text = dataGridSnippets.CurrentRow.Cells[2].Value as string;
                textBoxSnippetText.Text = text;
                string description = dataGridSnippets.CurrentRow.Cells[1].Value as string;
                dataGridSnippets.CurrentRow.Cells[1].ToolTipText = description;
            }
        }
        #endregion

        #endregion

        private void TabInsertsMouseEnter(object sender, System.EventArgs e)
        {
            // WinForms sends wheel messages to the focused control, so the tab control takes focus
            // on mouse enter in order to receive them.
            this.tabInserts.Focus();
        }

        private void TabInsertsMouseWheel(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // One notch is Delta 120. With 3 scroll lines per notch this gives i = 3, and with
            // 8.25 per row dy = (int)24.75 = 24.
            int i = (int)(e.Delta * System.Windows.Forms.SystemInformation.MouseWheelScrollLines / 120);
            System.Drawing.Drawing2D.GraphicsPath graphPath = new System.Drawing.Drawing2D.GraphicsPath();
            int dy = (int)(i * 8.25f); //rowHeight
            if (dy != 0)
            {
                System.Drawing.Drawing2D.Matrix oMatrix = new System.Drawing.Drawing2D.Matrix();
                oMatrix.Translate(0, dy);
                graphPath.Transform(oMatrix);
            }
            // The tab control is repainted after each wheel event.
            this.tabInserts.Invalidate();
        }

        private void ChooseTabNavigationLogFolder(object sender, System.EventArgs e)
        {
            this.txtTabNavigationLogFolder.Value = ChooseFolder(this.txtTabNavigationLogFolder.Value);
        }

        private void ChooseExecutedQueriesLogFolder(object sender, System.EventArgs e)
        {
            this.txtExecutedQueriesLogFolder.Value = ChooseFolder(this.txtExecutedQueriesLogFolder.Value);
        }

        /// <summary>
        /// Returns the chosen folder, or the starting value unchanged if the dialog is cancelled.
        /// </summary>
        private string ChooseFolder(string editBox)
        {
            var dialog = new Complete.Helpers.FolderSelectDialog.FolderSelectDialog();
            dialog.Title = "Choose a folder";
            dialog.InitialDirectory = editBox;
            // The dialog is owned by this form's window handle and returns true on confirmation.
            if (dialog.ShowDialog(base.Handle))
            {
                editBox = dialog.FileName;
            }

            return editBox;
        }

        private void ComboDbAliasesSelectedIndexChanged(object sender, System.EventArgs e)
        {
        }

        private void TextBoxSnippetTextKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // The viewer is read-only to the keyboard. Ctrl+C passes through for copying, and
            // every other Ctrl combination and every plain key is suppressed.
            if (e.Control)
            {
                switch (e.KeyCode)
                {
                    case System.Windows.Forms.Keys.C:
                        break;
                    default:
                        e.SuppressKeyPress = true;
                        break;
                }
            }
            else
            {
                e.SuppressKeyPress = true;
            }
        }

        private void textBoxSnippetText_Click(object sender, System.EventArgs e)
        {
            // A click shows the caret's line in the displayed document next to the total line
            // count.
            this.lblLineCount.Text = textBoxSnippetText.Caret.DisplayDocumentPosition.Line.ToString();
        }

        #endregion Methods
    }
}

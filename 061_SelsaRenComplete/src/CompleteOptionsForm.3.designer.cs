namespace SelsaRen.Complete
{
    public partial class CompleteOptionsForm : SelsaRen.Common.Metro.MetroForm
    {

        private void InitializeComponentPart4()
        {
          System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CompleteOptionsForm));
          Janus.Windows.EditControls.UIComboBoxItem _ExecutedQueriesPeriodLabel = new Janus.Windows.EditControls.UIComboBoxItem();
          Janus.Windows.EditControls.UIComboBoxItem _ExecutedQueriesPeriodValue = new Janus.Windows.EditControls.UIComboBoxItem();
          Janus.Windows.EditControls.UIComboBoxItem _ExecutedQueriesPeriodValue1 = new Janus.Windows.EditControls.UIComboBoxItem();
          Janus.Windows.GridEX.GridEXLayout dataGridColoring_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
          this.chkRefreshCache.Name = "chkRefreshCache";
          this.chkRefreshCache.ShowFocusRectangle = false;
          this.chkRefreshCache.Size = new System.Drawing.Size(92, 19);
          this.chkRefreshCache.TabIndex = 8;
          this.chkRefreshCache.Text = "Refresh cache";
          this.chkRefreshCache.UseThemes = false;
          this.chkRefreshCache.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
          //
          // txtRefreshCache
          //
          this.txtRefreshCache.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
          this.txtRefreshCache.ControlStyle.ButtonAppearance = Janus.Windows.GridEX.ButtonAppearance.Regular;
          this.txtRefreshCache.DisabledBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(246)))), ((int)(((byte)(246)))));
          this.txtRefreshCache.DisabledForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(160)))), ((int)(((byte)(160)))), ((int)(((byte)(160)))));
          this.txtRefreshCache.FlatBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(171)))), ((int)(((byte)(171)))), ((int)(((byte)(171)))));
          this.txtRefreshCache.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
          this.txtRefreshCache.Location = new System.Drawing.Point(210, 265);
          this.txtRefreshCache.Name = "txtRefreshCache";
          this.txtRefreshCache.Size = new System.Drawing.Size(140, 22);
          this.txtRefreshCache.TabIndex = 9;
          this.txtRefreshCache.TextChanged += new System.EventHandler(this.TxtEnableAutoCompleteTextChanged);
          //
          // btnResetSsmsToDefaultShortcuts
          //
          this.btnResetSsmsToDefaultShortcuts.BackColor = System.Drawing.Color.White;
          this.btnResetSsmsToDefaultShortcuts.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(171)))), ((int)(((byte)(171)))), ((int)(((byte)(171)))));
          this.btnResetSsmsToDefaultShortcuts.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(187)))), ((int)(((byte)(187)))), ((int)(((byte)(187)))));
          this.btnResetSsmsToDefaultShortcuts.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(223)))), ((int)(((byte)(223)))));
          this.btnResetSsmsToDefaultShortcuts.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
          this.btnResetSsmsToDefaultShortcuts.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
          this.btnResetSsmsToDefaultShortcuts.Location = new System.Drawing.Point(210, 377);
          this.btnResetSsmsToDefaultShortcuts.MaximumSize = new System.Drawing.Size(200, 25);
          this.btnResetSsmsToDefaultShortcuts.MinimumSize = new System.Drawing.Size(200, 25);
          this.btnResetSsmsToDefaultShortcuts.Name = "btnResetSsmsToDefaultShortcuts";
          this.btnResetSsmsToDefaultShortcuts.Size = new System.Drawing.Size(200, 25);
          this.btnResetSsmsToDefaultShortcuts.TabIndex = 27;
          this.btnResetSsmsToDefaultShortcuts.Text = "Restore SSMS shortcuts";
          this.tooltipFormattingOptions.SetToolTip(this.btnResetSsmsToDefaultShortcuts, "Restore SSMS default shortcuts");
          this.btnResetSsmsToDefaultShortcuts.UseVisualStyleBackColor = false;
          this.btnResetSsmsToDefaultShortcuts.Visible = false;
          this.btnResetSsmsToDefaultShortcuts.Click += new System.EventHandler(this.BtnResetSsmsToDefaultShortcutsClick);
          //
          // txtTestMode
          //
          this.txtTestMode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
          this.txtTestMode.ControlStyle.ButtonAppearance = Janus.Windows.GridEX.ButtonAppearance.Regular;
          this.txtTestMode.DisabledBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(246)))), ((int)(((byte)(246)))));
          this.txtTestMode.DisabledForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(160)))), ((int)(((byte)(160)))), ((int)(((byte)(160)))));
          this.txtTestMode.FlatBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(171)))), ((int)(((byte)(171)))), ((int)(((byte)(171)))));
          this.txtTestMode.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
          this.txtTestMode.Location = new System.Drawing.Point(210, 321);
          this.txtTestMode.Name = "txtTestMode";
          this.txtTestMode.Size = new System.Drawing.Size(140, 22);
          this.txtTestMode.TabIndex = 27;
          this.txtTestMode.TextChanged += new System.EventHandler(this.TxtEnableAutoCompleteTextChanged);
          //
          // chkTabNavigation
          //
          this.chkTabNavigation.AutoSize = true;
          this.chkTabNavigation.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
          this.chkTabNavigation.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
          this.chkTabNavigation.Location = new System.Drawing.Point(23, 349);
          this.chkTabNavigation.Name = "chkTabNavigation";
          this.chkTabNavigation.ShowFocusRectangle = false;
          this.chkTabNavigation.Size = new System.Drawing.Size(97, 19);
          this.chkTabNavigation.TabIndex = 14;
          this.chkTabNavigation.Text = "Tab navigation";
          this.chkTabNavigation.UseThemes = false;
          this.chkTabNavigation.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
          //
          // chkTestMode
          //
          this.chkTestMode.AutoSize = true;
          this.chkTestMode.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
          this.chkTestMode.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
          this.chkTestMode.Location = new System.Drawing.Point(23, 321);
          this.chkTestMode.Name = "chkTestMode";
          this.chkTestMode.ShowFocusRectangle = false;
          this.chkTestMode.Size = new System.Drawing.Size(73, 19);
          this.chkTestMode.TabIndex = 26;
          this.chkTestMode.Text = "Test mode";
          this.chkTestMode.UseThemes = false;
          this.chkTestMode.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
          //
          // chkSearchResultsGrid
          //
          this.chkSearchResultsGrid.AutoSize = true;
          this.chkSearchResultsGrid.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
          this.chkSearchResultsGrid.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
          this.chkSearchResultsGrid.Location = new System.Drawing.Point(23, 293);
          this.chkSearchResultsGrid.Name = "chkSearchResultsGrid";
          this.chkSearchResultsGrid.ShowFocusRectangle = false;
          this.chkSearchResultsGrid.Size = new System.Drawing.Size(116, 19);
          this.chkSearchResultsGrid.TabIndex = 28;
          this.chkSearchResultsGrid.Text = "Search results grid";
          this.chkSearchResultsGrid.UseThemes = false;
          this.chkSearchResultsGrid.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
          //
          // txtTabNavigation
          //
          this.txtTabNavigation.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
          this.txtTabNavigation.ControlStyle.ButtonAppearance = Janus.Windows.GridEX.ButtonAppearance.Regular;
          this.txtTabNavigation.DisabledBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(246)))), ((int)(((byte)(246)))));
          this.txtTabNavigation.DisabledForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(160)))), ((int)(((byte)(160)))), ((int)(((byte)(160)))));
          this.txtTabNavigation.FlatBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(171)))), ((int)(((byte)(171)))), ((int)(((byte)(171)))));
          this.txtTabNavigation.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
          this.txtTabNavigation.Location = new System.Drawing.Point(210, 349);
          this.txtTabNavigation.Name = "txtTabNavigation";
          this.txtTabNavigation.Size = new System.Drawing.Size(140, 22);
          this.txtTabNavigation.TabIndex = 15;
          this.txtTabNavigation.TextChanged += new System.EventHandler(this.TxtEnableAutoCompleteTextChanged);
          //
          // txtSearchResultsGrid
          //
          this.txtSearchResultsGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
          this.txtSearchResultsGrid.ControlStyle.ButtonAppearance = Janus.Windows.GridEX.ButtonAppearance.Regular;
          this.txtSearchResultsGrid.DisabledBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(246)))), ((int)(((byte)(246)))));
          this.txtSearchResultsGrid.DisabledForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(160)))), ((int)(((byte)(160)))), ((int)(((byte)(160)))));
          this.txtSearchResultsGrid.FlatBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(171)))), ((int)(((byte)(171)))), ((int)(((byte)(171)))));
          this.txtSearchResultsGrid.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
          this.txtSearchResultsGrid.Location = new System.Drawing.Point(210, 293);
          this.txtSearchResultsGrid.Name = "txtSearchResultsGrid";
          this.txtSearchResultsGrid.Size = new System.Drawing.Size(140, 22);
          this.txtSearchResultsGrid.TabIndex = 29;
          // 
          // tabExecutedQueries
          // 
          this.tabExecutedQueries.BackColor = System.Drawing.Color.White;
          this.tabExecutedQueries.Controls.Add(this.cbDefaultPeriod);
          this.tabExecutedQueries.Controls.Add(this.numericMaxNumOfLines);
          this.tabExecutedQueries.Controls.Add(this.txtExecutedQueriesLogFolder);
          this.tabExecutedQueries.Controls.Add(this.checkLogExecQueries);
          this.tabExecutedQueries.Controls.Add(this.pnlExecQueries);
          this.tabExecutedQueries.Location = new System.Drawing.Point(44, 4);
          this.tabExecutedQueries.Name = "tabExecutedQueries";
          this.tabExecutedQueries.Size = new System.Drawing.Size(581, 527);
          this.tabExecutedQueries.TabIndex = 7;
          this.tabExecutedQueries.TabStop = true;
          this.tabExecutedQueries.Text = "Executed queries";
          // 
          // cbDefaultPeriod
          // 
          this.cbDefaultPeriod.AutoSize = false;
          this.cbDefaultPeriod.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
          this.cbDefaultPeriod.AxParent = null;
          this.cbDefaultPeriod.BackColor = System.Drawing.Color.Transparent;
          this.cbDefaultPeriod.Checked = true;
          this.cbDefaultPeriod.Dock = System.Windows.Forms.DockStyle.Top;
          _ExecutedQueriesPeriodLabel.FormatStyle.Alpha = 0;
          _ExecutedQueriesPeriodLabel.IsSeparator = false;
          _ExecutedQueriesPeriodLabel.Text = "1 day";
          _ExecutedQueriesPeriodLabel.Value = 1;
          _ExecutedQueriesPeriodValue.FormatStyle.Alpha = 0;
          _ExecutedQueriesPeriodValue.IsSeparator = false;
          _ExecutedQueriesPeriodValue.Text = "3 day";
          _ExecutedQueriesPeriodValue.Value = 3;
          _ExecutedQueriesPeriodValue1.FormatStyle.Alpha = 0;
          _ExecutedQueriesPeriodValue1.IsSeparator = false;
          _ExecutedQueriesPeriodValue1.Text = "7 day";
          _ExecutedQueriesPeriodValue1.Value = 7;
          this.cbDefaultPeriod.Items.AddRange(new Janus.Windows.EditControls.UIComboBoxItem[] {
            _ExecutedQueriesPeriodLabel,
            _ExecutedQueriesPeriodValue,
            _ExecutedQueriesPeriodValue1});
          this.cbDefaultPeriod.Location = new System.Drawing.Point(0, 88);
          this.cbDefaultPeriod.Margin = new System.Windows.Forms.Padding(0);
          this.cbDefaultPeriod.MaximumSize = new System.Drawing.Size(225, 26);
          this.cbDefaultPeriod.MinimumSize = new System.Drawing.Size(205, 26);
          this.cbDefaultPeriod.Name = "cbDefaultPeriod";
          this.cbDefaultPeriod.Padding = new System.Windows.Forms.Padding(40, 0, 0, 1);
          this.cbDefaultPeriod.Size = new System.Drawing.Size(205, 26);
          this.cbDefaultPeriod.TabIndex = 3;
          this.cbDefaultPeriod.TextLeft = "Default period:";
          this.cbDefaultPeriod.TextRight = "";
          this.cbDefaultPeriod.ToolTipVisible = true;
          // 
          // numericMaxNumOfLines
          // 
          this.numericMaxNumOfLines.AutoSize = false;
          this.numericMaxNumOfLines.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
          this.numericMaxNumOfLines.AxParent = null;
          this.numericMaxNumOfLines.BackColor = System.Drawing.Color.Transparent;
          this.numericMaxNumOfLines.Checked = true;
          this.numericMaxNumOfLines.Dock = System.Windows.Forms.DockStyle.Top;
          this.numericMaxNumOfLines.IntUpDownWidth = 50;
          this.numericMaxNumOfLines.Location = new System.Drawing.Point(0, 59);
          this.numericMaxNumOfLines.Margin = new System.Windows.Forms.Padding(0);
          this.numericMaxNumOfLines.Maximum = 20000;
          this.numericMaxNumOfLines.MaximumSize = new System.Drawing.Size(295, 29);
          this.numericMaxNumOfLines.Minimum = 1;
          this.numericMaxNumOfLines.MinimumSize = new System.Drawing.Size(260, 29);
          this.numericMaxNumOfLines.Name = "numericMaxNumOfLines";
          this.numericMaxNumOfLines.Padding = new System.Windows.Forms.Padding(20, 1, 0, 1);
          this.numericMaxNumOfLines.Size = new System.Drawing.Size(260, 29);
          this.numericMaxNumOfLines.TabIndex = 2;
          this.numericMaxNumOfLines.TextLeft = "Max lines:";
          this.numericMaxNumOfLines.TextRight = "";
          this.numericMaxNumOfLines.ToolTipVisible = true;
          this.numericMaxNumOfLines.Value = 4000;
          // 
          // txtExecutedQueriesLogFolder
          // 
          this.txtExecutedQueriesLogFolder.AutoSize = false;
          this.txtExecutedQueriesLogFolder.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
          this.txtExecutedQueriesLogFolder.AxParent = null;
          this.txtExecutedQueriesLogFolder.BackColor = System.Drawing.Color.Transparent;
          this.txtExecutedQueriesLogFolder.Checked = true;
          this.txtExecutedQueriesLogFolder.Dock = System.Windows.Forms.DockStyle.Top;
          this.txtExecutedQueriesLogFolder.Location = new System.Drawing.Point(0, 30);
          this.txtExecutedQueriesLogFolder.Margin = new System.Windows.Forms.Padding(0);
          this.txtExecutedQueriesLogFolder.MaximumSize = new System.Drawing.Size(565, 29);
          this.txtExecutedQueriesLogFolder.MinimumSize = new System.Drawing.Size(565, 29);
          this.txtExecutedQueriesLogFolder.Name = "txtExecutedQueriesLogFolder";
          this.txtExecutedQueriesLogFolder.Padding = new System.Windows.Forms.Padding(40, 2, 0, 0);
          this.txtExecutedQueriesLogFolder.Size = new System.Drawing.Size(565, 29);
          this.txtExecutedQueriesLogFolder.TabIndex = 1;
          this.txtExecutedQueriesLogFolder.TextLeft = "Log folder:";
          this.txtExecutedQueriesLogFolder.ToolTipVisible = true;
          // 
          // checkLogExecQueries
          // 
          this.checkLogExecQueries.AutoSize = false;
          this.checkLogExecQueries.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
          this.checkLogExecQueries.AxParent = null;
          this.checkLogExecQueries.BackColor = System.Drawing.Color.Transparent;
          this.checkLogExecQueries.CheckBoxManualWidth = 130;
          this.checkLogExecQueries.Checked = false;
          this.checkLogExecQueries.Dock = System.Windows.Forms.DockStyle.Top;
          this.checkLogExecQueries.Location = new System.Drawing.Point(0, 0);
          this.checkLogExecQueries.Margin = new System.Windows.Forms.Padding(0);
          this.checkLogExecQueries.MaximumSize = new System.Drawing.Size(0, 30);
          this.checkLogExecQueries.MinimumSize = new System.Drawing.Size(0, 30);
          this.checkLogExecQueries.Name = "checkLogExecQueries";
          this.checkLogExecQueries.Padding = new System.Windows.Forms.Padding(20, 10, 0, 1);
          this.checkLogExecQueries.Size = new System.Drawing.Size(0, 30);
          this.checkLogExecQueries.TabIndex = 0;
          this.checkLogExecQueries.TextLeft = "Log executed queries";
          this.checkLogExecQueries.ToolTipVisible = true;
          // 
          // pnlExecQueries
          // 
          this.pnlExecQueries.Dock = System.Windows.Forms.DockStyle.Fill;
          this.pnlExecQueries.Location = new System.Drawing.Point(0, 0);
          this.pnlExecQueries.Name = "pnlExecQueries";
          this.pnlExecQueries.Size = new System.Drawing.Size(40, 92);
          this.pnlExecQueries.TabIndex = 340;
          // 
          // tabTabNavigation
          // 
          this.tabTabNavigation.BackColor = System.Drawing.Color.White;
          this.tabTabNavigation.Controls.Add(this.axRdBtnRestoreLastSession);
          this.tabTabNavigation.Controls.Add(this.axRdBtnRestorePredefinedTabs);
          this.tabTabNavigation.Controls.Add(this.chkRestoreWorkspaceOnStartup);
          this.tabTabNavigation.Controls.Add(this.chkSaveBlankQueries);
          this.tabTabNavigation.Controls.Add(this.chkRecoverSessionAfterCrash);
          this.tabTabNavigation.Controls.Add(this.numericRecentTabsPeriod);
          this.tabTabNavigation.Controls.Add(this.numericTabStoringTimeInterval);
          this.tabTabNavigation.Controls.Add(this.txtTabNavigationLogFolder);
          this.tabTabNavigation.Controls.Add(this.checkEnableTabNavigation);
          this.tabTabNavigation.Controls.Add(this.pnlTabNav);
          this.tabTabNavigation.Location = new System.Drawing.Point(44, 4);
          this.tabTabNavigation.Name = "tabTabNavigation";
          this.tabTabNavigation.Size = new System.Drawing.Size(581, 527);
          this.tabTabNavigation.TabIndex = 8;
          this.tabTabNavigation.TabStop = true;
          this.tabTabNavigation.Text = "Tab navigation";
          // 
          // axRdBtnRestoreLastSession
          // 
          this.axRdBtnRestoreLastSession.BackColor = System.Drawing.Color.Transparent;
          this.axRdBtnRestoreLastSession.Dock = System.Windows.Forms.DockStyle.Top;
          this.axRdBtnRestoreLastSession.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
          this.axRdBtnRestoreLastSession.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
          this.axRdBtnRestoreLastSession.Location = new System.Drawing.Point(0, 191);
          this.axRdBtnRestoreLastSession.Margin = new System.Windows.Forms.Padding(0);
          this.axRdBtnRestoreLastSession.MaximumSize = new System.Drawing.Size(0, 17);
          this.axRdBtnRestoreLastSession.MinimumSize = new System.Drawing.Size(0, 17);
          this.axRdBtnRestoreLastSession.Name = "axRdBtnRestoreLastSession";
          this.axRdBtnRestoreLastSession.Padding = new System.Windows.Forms.Padding(60, 0, 0, 0);
          this.axRdBtnRestoreLastSession.Size = new System.Drawing.Size(0, 17);
          this.axRdBtnRestoreLastSession.TabIndex = 0;
          this.axRdBtnRestoreLastSession.Text = "Last session";
          this.axRdBtnRestoreLastSession.UseVisualStyleBackColor = false;
          // 
          // axRdBtnRestorePredefinedTabs
          // 
          this.axRdBtnRestorePredefinedTabs.BackColor = System.Drawing.Color.Transparent;
          this.axRdBtnRestorePredefinedTabs.Dock = System.Windows.Forms.DockStyle.Top;
          this.axRdBtnRestorePredefinedTabs.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
          this.axRdBtnRestorePredefinedTabs.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
          this.axRdBtnRestorePredefinedTabs.Location = new System.Drawing.Point(0, 174);
          this.axRdBtnRestorePredefinedTabs.Margin = new System.Windows.Forms.Padding(0);
          this.axRdBtnRestorePredefinedTabs.MaximumSize = new System.Drawing.Size(0, 17);
          this.axRdBtnRestorePredefinedTabs.MinimumSize = new System.Drawing.Size(0, 17);
          this.axRdBtnRestorePredefinedTabs.Name = "axRdBtnRestorePredefinedTabs";
          this.axRdBtnRestorePredefinedTabs.Padding = new System.Windows.Forms.Padding(60, 0, 0, 0);
          this.axRdBtnRestorePredefinedTabs.Size = new System.Drawing.Size(0, 17);
          this.axRdBtnRestorePredefinedTabs.TabIndex = 1;
          this.axRdBtnRestorePredefinedTabs.Text = "Saved workspace";
          this.axRdBtnRestorePredefinedTabs.UseVisualStyleBackColor = false;
          // 
          // chkRestoreWorkspaceOnStartup
          // 
          this.chkRestoreWorkspaceOnStartup.AutoSize = false;
          this.chkRestoreWorkspaceOnStartup.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
          this.chkRestoreWorkspaceOnStartup.AxParent = null;
          this.chkRestoreWorkspaceOnStartup.BackColor = System.Drawing.Color.Transparent;
          this.chkRestoreWorkspaceOnStartup.CheckBoxManualWidth = 169;
          this.chkRestoreWorkspaceOnStartup.Checked = false;
          this.chkRestoreWorkspaceOnStartup.Dock = System.Windows.Forms.DockStyle.Top;
          this.chkRestoreWorkspaceOnStartup.Location = new System.Drawing.Point(0, 153);
          this.chkRestoreWorkspaceOnStartup.Margin = new System.Windows.Forms.Padding(0);
          this.chkRestoreWorkspaceOnStartup.MaximumSize = new System.Drawing.Size(0, 21);
          this.chkRestoreWorkspaceOnStartup.MinimumSize = new System.Drawing.Size(0, 21);
          this.chkRestoreWorkspaceOnStartup.Name = "chkRestoreWorkspaceOnStartup";
          this.chkRestoreWorkspaceOnStartup.Padding = new System.Windows.Forms.Padding(40, 1, 0, 1);
          this.chkRestoreWorkspaceOnStartup.Size = new System.Drawing.Size(0, 21);
          this.chkRestoreWorkspaceOnStartup.TabIndex = 4;
          this.chkRestoreWorkspaceOnStartup.TextLeft = "Restore tabs on startup from";
          this.chkRestoreWorkspaceOnStartup.ToolTipVisible = true;
          // 
          // chkSaveBlankQueries
          // 
          this.chkSaveBlankQueries.AutoSize = false;
          this.chkSaveBlankQueries.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
          this.chkSaveBlankQueries.AxParent = null;
          this.chkSaveBlankQueries.BackColor = System.Drawing.Color.Transparent;
          this.chkSaveBlankQueries.CheckBoxManualWidth = 117;
          this.chkSaveBlankQueries.Checked = false;
          this.chkSaveBlankQueries.Dock = System.Windows.Forms.DockStyle.Top;
          this.chkSaveBlankQueries.Location = new System.Drawing.Point(0, 132);
          this.chkSaveBlankQueries.Margin = new System.Windows.Forms.Padding(0);
          this.chkSaveBlankQueries.MaximumSize = new System.Drawing.Size(0, 21);
          this.chkSaveBlankQueries.MinimumSize = new System.Drawing.Size(0, 21);
          this.chkSaveBlankQueries.Name = "chkSaveBlankQueries";
          this.chkSaveBlankQueries.Padding = new System.Windows.Forms.Padding(40, 1, 0, 1);
          this.chkSaveBlankQueries.Size = new System.Drawing.Size(0, 21);
          this.chkSaveBlankQueries.TabIndex = 6;
          this.chkSaveBlankQueries.TextLeft = "Save blank queries";
          this.chkSaveBlankQueries.ToolTipVisible = true;
          // 
          // chkRecoverSessionAfterCrash
          // 
          this.chkRecoverSessionAfterCrash.AutoSize = false;
          this.chkRecoverSessionAfterCrash.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
          this.chkRecoverSessionAfterCrash.AxParent = null;
          this.chkRecoverSessionAfterCrash.BackColor = System.Drawing.Color.Transparent;
          this.chkRecoverSessionAfterCrash.CheckBoxManualWidth = 206;
          this.chkRecoverSessionAfterCrash.Checked = false;
          this.chkRecoverSessionAfterCrash.Dock = System.Windows.Forms.DockStyle.Top;
          this.chkRecoverSessionAfterCrash.Location = new System.Drawing.Point(0, 111);
          this.chkRecoverSessionAfterCrash.Margin = new System.Windows.Forms.Padding(0);
          this.chkRecoverSessionAfterCrash.MaximumSize = new System.Drawing.Size(0, 21);
          this.chkRecoverSessionAfterCrash.MinimumSize = new System.Drawing.Size(0, 21);
          this.chkRecoverSessionAfterCrash.Name = "chkRecoverSessionAfterCrash";
          this.chkRecoverSessionAfterCrash.Padding = new System.Windows.Forms.Padding(40, 1, 0, 1);
          this.chkRecoverSessionAfterCrash.Size = new System.Drawing.Size(0, 21);
          this.chkRecoverSessionAfterCrash.TabIndex = 5;
          this.chkRecoverSessionAfterCrash.TextLeft = "Recover previous session after crash";
          this.chkRecoverSessionAfterCrash.ToolTipVisible = true;
          // 
          // numericRecentTabsPeriod
          // 
          this.numericRecentTabsPeriod.AutoSize = false;
          this.numericRecentTabsPeriod.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
          this.numericRecentTabsPeriod.AxParent = null;
          this.numericRecentTabsPeriod.BackColor = System.Drawing.Color.Transparent;
          this.numericRecentTabsPeriod.Checked = true;
          this.numericRecentTabsPeriod.Dock = System.Windows.Forms.DockStyle.Top;
          this.numericRecentTabsPeriod.IntUpDownWidth = 50;
          this.numericRecentTabsPeriod.Location = new System.Drawing.Point(0, 87);
          this.numericRecentTabsPeriod.Margin = new System.Windows.Forms.Padding(0);
          this.numericRecentTabsPeriod.Maximum = 5;
          this.numericRecentTabsPeriod.MaximumSize = new System.Drawing.Size(0, 22);
          this.numericRecentTabsPeriod.Minimum = 1;
          this.numericRecentTabsPeriod.MinimumSize = new System.Drawing.Size(0, 24);
          this.numericRecentTabsPeriod.Name = "numericRecentTabsPeriod";
          this.numericRecentTabsPeriod.Padding = new System.Windows.Forms.Padding(20, 0, 0, 0);
          this.numericRecentTabsPeriod.Size = new System.Drawing.Size(0, 24);
          this.numericRecentTabsPeriod.TabIndex = 3;
          this.numericRecentTabsPeriod.TextLeft = "Delete tabs older than:";
          this.numericRecentTabsPeriod.TextRight = "days";
          this.numericRecentTabsPeriod.ToolTipVisible = true;
          this.numericRecentTabsPeriod.Value = 5;
          // 
          // numericTabStoringTimeInterval
          // 
          this.numericTabStoringTimeInterval.AutoSize = false;
          this.numericTabStoringTimeInterval.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
          this.numericTabStoringTimeInterval.AxParent = null;
          this.numericTabStoringTimeInterval.BackColor = System.Drawing.Color.Transparent;
          this.numericTabStoringTimeInterval.Checked = true;
          this.numericTabStoringTimeInterval.Dock = System.Windows.Forms.DockStyle.Top;
          this.numericTabStoringTimeInterval.IntUpDownWidth = 50;
          this.numericTabStoringTimeInterval.Location = new System.Drawing.Point(0, 58);
          this.numericTabStoringTimeInterval.Margin = new System.Windows.Forms.Padding(0);
          this.numericTabStoringTimeInterval.Maximum = 30;
          this.numericTabStoringTimeInterval.MaximumSize = new System.Drawing.Size(0, 22);
          this.numericTabStoringTimeInterval.Minimum = 1;
          this.numericTabStoringTimeInterval.MinimumSize = new System.Drawing.Size(0, 29);
          this.numericTabStoringTimeInterval.Name = "numericTabStoringTimeInterval";
          this.numericTabStoringTimeInterval.Padding = new System.Windows.Forms.Padding(20, 1, 0, 0);
          this.numericTabStoringTimeInterval.Size = new System.Drawing.Size(0, 29);
          this.numericTabStoringTimeInterval.TabIndex = 2;
          this.numericTabStoringTimeInterval.TextLeft = "Time interval for storing tab information:";
          this.numericTabStoringTimeInterval.TextRight = "mins";
          this.numericTabStoringTimeInterval.ToolTipVisible = true;
          this.numericTabStoringTimeInterval.Value = 30;
          // 
          // txtTabNavigationLogFolder
          // 
          this.txtTabNavigationLogFolder.AutoSize = false;
          this.txtTabNavigationLogFolder.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
          this.txtTabNavigationLogFolder.AxParent = null;
          this.txtTabNavigationLogFolder.BackColor = System.Drawing.Color.Transparent;
          this.txtTabNavigationLogFolder.Checked = true;
          this.txtTabNavigationLogFolder.Dock = System.Windows.Forms.DockStyle.Top;
          this.txtTabNavigationLogFolder.Location = new System.Drawing.Point(0, 30);
          this.txtTabNavigationLogFolder.Margin = new System.Windows.Forms.Padding(0);
          this.txtTabNavigationLogFolder.MaximumSize = new System.Drawing.Size(565, 24);
          this.txtTabNavigationLogFolder.MinimumSize = new System.Drawing.Size(565, 28);
          this.txtTabNavigationLogFolder.Name = "txtTabNavigationLogFolder";
          this.txtTabNavigationLogFolder.Padding = new System.Windows.Forms.Padding(40, 1, 0, 1);
          this.txtTabNavigationLogFolder.Size = new System.Drawing.Size(565, 28);
          this.txtTabNavigationLogFolder.TabIndex = 1;
          this.txtTabNavigationLogFolder.TextLeft = "Log folder:";
          this.txtTabNavigationLogFolder.ToolTipVisible = true;
          // 
          // checkEnableTabNavigation
          // 
          this.checkEnableTabNavigation.AutoSize = false;
          this.checkEnableTabNavigation.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
          this.checkEnableTabNavigation.AxParent = null;
          this.checkEnableTabNavigation.BackColor = System.Drawing.Color.Transparent;
          this.checkEnableTabNavigation.CheckBoxManualWidth = 96;
          this.checkEnableTabNavigation.Checked = false;
          this.checkEnableTabNavigation.Dock = System.Windows.Forms.DockStyle.Top;
          this.checkEnableTabNavigation.Location = new System.Drawing.Point(0, 0);
          this.checkEnableTabNavigation.Margin = new System.Windows.Forms.Padding(0);
          this.checkEnableTabNavigation.MaximumSize = new System.Drawing.Size(0, 30);
          this.checkEnableTabNavigation.MinimumSize = new System.Drawing.Size(0, 30);
          this.checkEnableTabNavigation.Name = "checkEnableTabNavigation";
          this.checkEnableTabNavigation.Padding = new System.Windows.Forms.Padding(20, 10, 0, 1);
          this.checkEnableTabNavigation.Size = new System.Drawing.Size(0, 30);
          this.checkEnableTabNavigation.TabIndex = 0;
          this.checkEnableTabNavigation.TextLeft = "Tab navigation";
          this.checkEnableTabNavigation.ToolTipVisible = true;
          // 
          // pnlTabNav
          // 
          this.pnlTabNav.Dock = System.Windows.Forms.DockStyle.Fill;
          this.pnlTabNav.Location = new System.Drawing.Point(0, 0);
          this.pnlTabNav.Name = "pnlTabNav";
          this.pnlTabNav.Size = new System.Drawing.Size(21, 92);
          this.pnlTabNav.TabIndex = 346;
          //
          // tabTabColoring
          //
          this.tabTabColoring.Controls.Add(this.tlpColoringSets);
          this.tabTabColoring.Location = new System.Drawing.Point(44, 4);
          this.tabTabColoring.Name = "tabTabColoring";
          this.tabTabColoring.Padding = new System.Windows.Forms.Padding(3);
          this.tabTabColoring.Size = new System.Drawing.Size(581, 527);
          this.tabTabColoring.TabIndex = 9;
          this.tabTabColoring.Text = "Tab coloring";
          this.tabTabColoring.UseVisualStyleBackColor = true;
          //
          // tlpColoringSets
          //
          this.tlpColoringSets.ColumnCount = 5;
          this.tlpColoringSets.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
          this.tlpColoringSets.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
          this.tlpColoringSets.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
          this.tlpColoringSets.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
          this.tlpColoringSets.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
          this.tlpColoringSets.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
          this.tlpColoringSets.Controls.Add(this.btnSaveColoring, 2, 4);
          this.tlpColoringSets.Controls.Add(this.labelServersColoring, 0, 0);
          this.tlpColoringSets.Controls.Add(this.labelDatabasesColoring, 0, 1);
          this.tlpColoringSets.Controls.Add(this.labelEnvironmentColoring, 0, 2);
          this.tlpColoringSets.Controls.Add(this.dataGridColoring, 0, 5);
          this.tlpColoringSets.Controls.Add(this.btnAddColoring, 0, 4);
          this.tlpColoringSets.Controls.Add(this.btnDeleteColoring, 1, 4);
          this.tlpColoringSets.Controls.Add(this.cbServersColoring, 1, 0);
          this.tlpColoringSets.Controls.Add(this.cbDatabasesColoring, 1, 1);
          this.tlpColoringSets.Controls.Add(this.cbEnvironmentColoring, 1, 2);
          this.tlpColoringSets.Controls.Add(this.btnEditEnvironmentColoring, 3, 4);
          this.tlpColoringSets.Dock = System.Windows.Forms.DockStyle.Fill;
          this.tlpColoringSets.Location = new System.Drawing.Point(3, 3);
          this.tlpColoringSets.Name = "tlpColoringSets";
          this.tlpColoringSets.Padding = new System.Windows.Forms.Padding(0, 0, 4, 0);
          this.tlpColoringSets.RowCount = 6;
          this.tlpColoringSets.RowStyles.Add(new System.Windows.Forms.RowStyle());
          this.tlpColoringSets.RowStyles.Add(new System.Windows.Forms.RowStyle());
          this.tlpColoringSets.RowStyles.Add(new System.Windows.Forms.RowStyle());
          this.tlpColoringSets.RowStyles.Add(new System.Windows.Forms.RowStyle());
          this.tlpColoringSets.RowStyles.Add(new System.Windows.Forms.RowStyle());
          this.tlpColoringSets.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
          this.tlpColoringSets.Size = new System.Drawing.Size(0, 86);
          this.tlpColoringSets.TabIndex = 3;
          //
          // btnSaveColoring
          //
          this.btnSaveColoring.Anchor = System.Windows.Forms.AnchorStyles.Left;
          this.btnSaveColoring.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
          this.btnSaveColoring.BackColor = System.Drawing.Color.Transparent;
          this.btnSaveColoring.Location = new System.Drawing.Point(172, 87);
          this.btnSaveColoring.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
          this.btnSaveColoring.MaximumSize = new System.Drawing.Size(75, 25);
          this.btnSaveColoring.MinimumSize = new System.Drawing.Size(75, 25);
          this.btnSaveColoring.Name = "btnSaveColoring";
          this.btnSaveColoring.Padding = new System.Windows.Forms.Padding(4, 2, 0, 0);
          this.btnSaveColoring.ReducedSpacing = true;
          this.btnSaveColoring.Size = new System.Drawing.Size(75, 25);
          this.btnSaveColoring.TabIndex = 8;
          this.btnSaveColoring.Tag = "Save";
          this.btnSaveColoring.Text = "Save";
          this.btnSaveColoring.TitleImage = ((System.Drawing.Image)(resources.GetObject("btnSaveColoring.TitleImage")));
          this.btnSaveColoring.ToolTip = null;
          this.btnSaveColoring.Click += new System.EventHandler(this.btnSaveColoring_Click);
          //
          // labelServersColoring
          //
          this.labelServersColoring.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
          this.labelServersColoring.AutoSize = true;
          this.labelServersColoring.BackColor = System.Drawing.Color.Transparent;
          this.labelServersColoring.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
          this.labelServersColoring.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
          this.labelServersColoring.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
          this.labelServersColoring.Location = new System.Drawing.Point(3, 3);
          this.labelServersColoring.Margin = new System.Windows.Forms.Padding(3);
          this.labelServersColoring.Name = "labelServersColoring";
          this.labelServersColoring.Size = new System.Drawing.Size(41, 22);
          this.labelServersColoring.TabIndex = 0;
          this.labelServersColoring.Text = "Server:";
          this.labelServersColoring.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
          //
          // labelDatabasesColoring
          //
          this.labelDatabasesColoring.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
          this.labelDatabasesColoring.AutoSize = true;
          this.labelDatabasesColoring.BackColor = System.Drawing.Color.Transparent;
          this.labelDatabasesColoring.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
          this.labelDatabasesColoring.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
          this.labelDatabasesColoring.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
          this.labelDatabasesColoring.Location = new System.Drawing.Point(3, 31);
          this.labelDatabasesColoring.Margin = new System.Windows.Forms.Padding(3);
          this.labelDatabasesColoring.Name = "labelDatabasesColoring";
          this.labelDatabasesColoring.Size = new System.Drawing.Size(58, 22);
          this.labelDatabasesColoring.TabIndex = 0;
          this.labelDatabasesColoring.Text = "Database:";
          this.labelDatabasesColoring.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
          //
          // labelEnvironmentColoring
          //
          this.labelEnvironmentColoring.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
          this.labelEnvironmentColoring.AutoSize = true;
          this.labelEnvironmentColoring.BackColor = System.Drawing.Color.Transparent;
          this.labelEnvironmentColoring.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
          this.labelEnvironmentColoring.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
          this.labelEnvironmentColoring.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
          this.labelEnvironmentColoring.Location = new System.Drawing.Point(3, 59);
          this.labelEnvironmentColoring.Margin = new System.Windows.Forms.Padding(3);
          this.labelEnvironmentColoring.Name = "labelEnvironmentColoring";
          this.labelEnvironmentColoring.Size = new System.Drawing.Size(75, 22);
          this.labelEnvironmentColoring.TabIndex = 0;
          this.labelEnvironmentColoring.Text = "Environment:";
          this.labelEnvironmentColoring.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
          //
          // dataGridColoring
          //
          this.dataGridColoring.AlternatingRowFormatStyle.BackColor = System.Drawing.Color.White;
          this.dataGridColoring.BackColor = System.Drawing.Color.White;
          this.dataGridColoring.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
          this.dataGridColoring.CardBorders = false;
          this.dataGridColoring.CardCaptionFormatStyle.BackColor = System.Drawing.Color.White;
          this.dataGridColoring.CardCaptionFormatStyle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
          this.dataGridColoring.CardColumnHeaderFormatStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(234)))), ((int)(((byte)(234)))));
          this.dataGridColoring.CardColumnHeaderFormatStyle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
          this.dataGridColoring.ColumnAutoResize = true;
          this.tlpColoringSets.SetColumnSpan(this.dataGridColoring, 5);
          this.dataGridColoring.ContextMenuStrip = this.contextMenuTabColoring;
          this.dataGridColoring.ControlStyle.ButtonAppearance = Janus.Windows.GridEX.ButtonAppearance.Regular;
          this.dataGridColoring.ControlStyle.ControlColor = System.Drawing.Color.White;
          this.dataGridColoring.ControlStyle.ControlTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
          this.dataGridColoring.ControlStyle.HoverBaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(223)))), ((int)(((byte)(223)))));
          this.dataGridColoring.ControlStyle.HoverBlendColor = System.Drawing.Color.White;
          this.dataGridColoring.ControlStyle.ScrollBarColor = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(223)))), ((int)(((byte)(223)))));
          this.dataGridColoring.ControlStyle.WindowColor = System.Drawing.Color.White;
          this.dataGridColoring.ControlStyle.WindowTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
          this.dataGridColoring.DataSource = this.bindingSourceColoring;
          dataGridColoring_DesignTimeLayout.LayoutString = resources.GetString("dataGridColoring_DesignTimeLayout.LayoutString");
          this.dataGridColoring.DesignTimeLayout = dataGridColoring_DesignTimeLayout;
          this.dataGridColoring.Dock = System.Windows.Forms.DockStyle.Fill;
          this.dataGridColoring.FilterRowFormatStyle.BackColor = System.Drawing.Color.White;
          this.dataGridColoring.FilterRowFormatStyle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
          this.dataGridColoring.FlatBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(171)))), ((int)(((byte)(171)))), ((int)(((byte)(171)))));
          this.dataGridColoring.FocusCellDisplayMode = Janus.Windows.GridEX.FocusCellDisplayMode.UseFormatStyle;
          this.dataGridColoring.FocusCellFormatStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(223)))), ((int)(((byte)(223)))));
          this.dataGridColoring.FocusCellFormatStyle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
          this.dataGridColoring.FocusStyle = Janus.Windows.GridEX.FocusStyle.Dotted;
          this.dataGridColoring.Font = new System.Drawing.Font("Segoe UI", 8.25F);
          this.dataGridColoring.GridLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(234)))), ((int)(((byte)(234)))));
          this.dataGridColoring.GridLines = Janus.Windows.GridEX.GridLines.None;
          this.dataGridColoring.GridLineStyle = Janus.Windows.GridEX.GridLineStyle.Solid;
          this.dataGridColoring.GroupByBoxFormatStyle.BackColor = System.Drawing.Color.White;
          this.dataGridColoring.GroupByBoxFormatStyle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
          this.dataGridColoring.GroupByBoxInfoFormatStyle.BackColor = System.Drawing.Color.White;
          this.dataGridColoring.GroupByBoxInfoFormatStyle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
          this.dataGridColoring.GroupByBoxVisible = false;
          this.dataGridColoring.GroupRowVisualStyle = Janus.Windows.GridEX.GroupRowVisualStyle.UseFormatStyle;
          this.dataGridColoring.HeaderFormatStyle.Appearance = Janus.Windows.GridEX.Appearance.Flat;
          this.dataGridColoring.HeaderFormatStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(234)))), ((int)(((byte)(234)))));
          this.dataGridColoring.HeaderFormatStyle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
          this.dataGridColoring.LinkFormatStyle.BackColor = System.Drawing.Color.White;
          this.dataGridColoring.LinkFormatStyle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(43)))), ((int)(((byte)(87)))), ((int)(((byte)(154)))));
          this.dataGridColoring.Location = new System.Drawing.Point(3, 118);
          this.dataGridColoring.Margin = new System.Windows.Forms.Padding(3, 3, 4, 3);
          this.dataGridColoring.Name = "dataGridColoring";
          this.dataGridColoring.NewRowFormatStyle.BackColor = System.Drawing.Color.White;
          this.dataGridColoring.NewRowFormatStyle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
          this.dataGridColoring.PreviewRowFormatStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
          this.dataGridColoring.PreviewRowFormatStyle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(200)))), ((int)(((byte)(200)))));
          this.dataGridColoring.RightToLeft = System.Windows.Forms.RightToLeft.No;
          this.dataGridColoring.RowCheckStateBehavior = Janus.Windows.GridEX.RowCheckStateBehavior.SelectedRows;
          this.dataGridColoring.RowFormatStyle.BackColor = System.Drawing.Color.White;
          this.dataGridColoring.RowFormatStyle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
          this.dataGridColoring.RowHeaderFormatStyle.BackColor = System.Drawing.Color.White;
          this.dataGridColoring.RowHeaderFormatStyle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
          this.dataGridColoring.RowWithErrorsFormatStyle.BackColor = System.Drawing.Color.White;
          this.dataGridColoring.RowWithErrorsFormatStyle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(184)))), ((int)(((byte)(59)))), ((int)(((byte)(29)))));
          this.dataGridColoring.SelectedFormatStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(223)))), ((int)(((byte)(223)))));
          this.dataGridColoring.SelectedFormatStyle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
          this.dataGridColoring.SelectedInactiveFormatStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(223)))), ((int)(((byte)(223)))));
          this.dataGridColoring.SelectedInactiveFormatStyle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
          this.dataGridColoring.Size = new System.Drawing.Size(1, 1);
          this.dataGridColoring.TabIndex = 3;
          this.dataGridColoring.TabKeyBehavior = Janus.Windows.GridEX.TabKeyBehavior.ControlNavigation;
          this.dataGridColoring.TableHeaderFormatStyle.BackColor = System.Drawing.Color.White;
          this.dataGridColoring.ThemedAreas = Janus.Windows.GridEX.ThemedArea.None;
          this.dataGridColoring.TotalRowFormatStyle.BackColor = System.Drawing.Color.White;
          this.dataGridColoring.TotalRowFormatStyle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
          this.dataGridColoring.TreeLines = false;
          this.dataGridColoring.FormattingRow += new Janus.Windows.GridEX.RowLoadEventHandler(this.GridColoringFormattingRow);
          this.dataGridColoring.SelectionChanged += new System.EventHandler(this.GridColoringSelectionChanged);
          this.dataGridColoring.DrawGridArea += new Janus.Windows.GridEX.DrawGridAreaEventHandler(this.OnGridControlDrawGridArea);
          this.dataGridColoring.Click += new System.EventHandler(this.DataGridTabColoringClick);
          //
          // btnAddColoring
          //
          this.btnAddColoring.Anchor = System.Windows.Forms.AnchorStyles.Left;
          this.btnAddColoring.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
          this.btnAddColoring.BackColor = System.Drawing.Color.Transparent;
          this.btnAddColoring.Location = new System.Drawing.Point(3, 87);
          this.btnAddColoring.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
          this.btnAddColoring.MaximumSize = new System.Drawing.Size(75, 25);
          this.btnAddColoring.MinimumSize = new System.Drawing.Size(75, 25);
          this.btnAddColoring.Name = "btnAddColoring";
          this.btnAddColoring.Padding = new System.Windows.Forms.Padding(4, 2, 0, 0);
          this.btnAddColoring.ReducedSpacing = true;
          this.btnAddColoring.Size = new System.Drawing.Size(75, 25);
          this.btnAddColoring.TabIndex = 6;
          this.btnAddColoring.Tag = "Add";
          this.btnAddColoring.Text = "Add";
          this.btnAddColoring.TitleImage = ((System.Drawing.Image)(resources.GetObject("btnAddColoring.TitleImage")));
          this.btnAddColoring.ToolTip = null;
          this.btnAddColoring.Click += new System.EventHandler(this.ToolStripBtnAddColoringClick);
          //
          // btnDeleteColoring
          //
          this.btnDeleteColoring.Anchor = System.Windows.Forms.AnchorStyles.Left;
          this.btnDeleteColoring.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
          this.btnDeleteColoring.BackColor = System.Drawing.Color.Transparent;
          this.btnDeleteColoring.Location = new System.Drawing.Point(84, 87);
          this.btnDeleteColoring.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
          this.btnDeleteColoring.MaximumSize = new System.Drawing.Size(85, 25);
          this.btnDeleteColoring.MinimumSize = new System.Drawing.Size(85, 25);
          this.btnDeleteColoring.Name = "btnDeleteColoring";
          this.btnDeleteColoring.Padding = new System.Windows.Forms.Padding(4, 2, 0, 0);
          this.btnDeleteColoring.ReducedSpacing = true;
          this.btnDeleteColoring.Size = new System.Drawing.Size(85, 25);
          this.btnDeleteColoring.TabIndex = 7;
          this.btnDeleteColoring.Tag = "Remove";
          this.btnDeleteColoring.Text = "Delete";
          this.btnDeleteColoring.TitleImage = ((System.Drawing.Image)(resources.GetObject("btnDeleteColoring.TitleImage")));
          this.btnDeleteColoring.ToolTip = null;
          this.btnDeleteColoring.Click += new System.EventHandler(this.ToolStripButtonRemoveColoringClick);
          //
          // cbServersColoring
          //
          this.cbServersColoring.BackColor = System.Drawing.Color.White;
          this.cbServersColoring.BorderStyle = Janus.Windows.UI.BorderStyle.Flat;
          this.tlpColoringSets.SetColumnSpan(this.cbServersColoring, 2);
          this.cbServersColoring.ControlAppearance.ButtonAppearance = Janus.Windows.EditControls.ButtonAppearance.Regular;
          this.cbServersColoring.ControlAppearance.ControlColor = System.Drawing.Color.White;
          this.cbServersColoring.ControlAppearance.ControlTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
          this.cbServersColoring.ControlAppearance.HoverBaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(223)))), ((int)(((byte)(223)))));
          this.cbServersColoring.ControlAppearance.ScrollBarColor = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(223)))), ((int)(((byte)(223)))));
          this.cbServersColoring.ControlAppearance.WindowColor = System.Drawing.Color.White;
          this.cbServersColoring.ControlAppearance.WindowTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
          this.cbServersColoring.Dock = System.Windows.Forms.DockStyle.Fill;
          this.cbServersColoring.FlatBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(171)))), ((int)(((byte)(171)))), ((int)(((byte)(171)))));
          this.cbServersColoring.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
          this.cbServersColoring.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
          this.cbServersColoring.Location = new System.Drawing.Point(84, 3);
          this.cbServersColoring.MaximumSize = new System.Drawing.Size(0, 22);
          this.cbServersColoring.Name = "cbServersColoring";
        }
    }
}

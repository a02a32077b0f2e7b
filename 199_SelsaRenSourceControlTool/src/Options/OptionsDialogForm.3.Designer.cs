namespace SelsaRen.SourceControlTool.Options
{
    public partial class OptionsDialogForm
    {
        void InitializeComponentPart3() {
            npFiltering.Size = new System.Drawing.Size(582, 579);
            npFiltering.TabStop = true;
            // 
            // pnlObjectFilteringConnection
            // 
            this.pnlObjectFilteringConnection.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlObjectFilteringConnection.Controls.Add(this.lblConnectionObjectFiltering);
            this.pnlObjectFilteringConnection.Location = new System.Drawing.Point(3, 1);
            this.pnlObjectFilteringConnection.MinimumSize = new System.Drawing.Size(450, 27);
            this.pnlObjectFilteringConnection.Name = "pnlObjectFilteringConnection";
            this.pnlObjectFilteringConnection.Size = new System.Drawing.Size(491, 27);
            this.pnlObjectFilteringConnection.TabIndex = 19;
            // 
            // lblConnectionObjectFiltering
            // 
            this.lblConnectionObjectFiltering.Appearance.Font = new System.Drawing.Font("Tahoma", 11.25F);
            this.lblConnectionObjectFiltering.Appearance.Options.UseFont = true;
            this.lblConnectionObjectFiltering.Location = new System.Drawing.Point(2, 2);
            this.lblConnectionObjectFiltering.Name = "lblConnectionObjectFiltering";
            this.lblConnectionObjectFiltering.Size = new System.Drawing.Size(71, 18);
            this.lblConnectionObjectFiltering.TabIndex = 0;
            this.lblConnectionObjectFiltering.Text = "Connection";
            // 
            // objectFilterOptions
            // 
            this.objectFilterOptions.CustomScriptFiles = null;
            this.objectFilterOptions.IsWizard = false;
            this.objectFilterOptions.Location = new System.Drawing.Point(26, 100);
            this.objectFilterOptions.Margin = new System.Windows.Forms.Padding(0);
            this.objectFilterOptions.Modified = false;
            this.objectFilterOptions.Name = "objectFilterOptions";
            this.objectFilterOptions.Size = new System.Drawing.Size(556, 474);
            this.objectFilterOptions.TabIndex = 0;
            // 
            // npAction
            // 
            this.npAction.AutoScroll = true;
            this.npAction.Caption = "npAction";
            this.npAction.Controls.Add(this.layoutControlCustomScriptDatabase);
            this.npAction.Controls.Add(this.layoutControl6);
            this.npAction.Controls.Add(this.tlpWarningNoLinkedDB);
            this.npAction.Controls.Add(this.pnlCustomScripts);
            this.npAction.Controls.Add(this.tlpCustomSctiptLocation);
            this.npAction.Controls.Add(this.tlpDifferences);
            this.npAction.Controls.Add(this.pnlComparison);
            this.npAction.Controls.Add(this.tlpRequireComment);
            this.npAction.Controls.Add(this.tlpCommentBlock);
            this.npAction.Controls.Add(this.pnlMerge);
            this.npAction.Controls.Add(this.pnlCommentOptions);
            this.npAction.Controls.Add(this.tlpDifferencesOptions);
            this.npAction.Controls.Add(this.tlpDefaultTool);
            this.npAction.Name = "npAction";
            this.npAction.Padding = new System.Windows.Forms.Padding(8);
            this.npAction.Size = new System.Drawing.Size(582, 579);
            // 
            // layoutControlCustomScriptDatabase
            // 
            this.layoutControlCustomScriptDatabase.AllowCustomization = false;
            this.layoutControlCustomScriptDatabase.Controls.Add(this.pbDatabasesCustomScripts);
            this.layoutControlCustomScriptDatabase.Controls.Add(this.cbDatabasesCustomScripts);
            this.layoutControlCustomScriptDatabase.Controls.Add(this.lblDatabaseCustomScripts);
            this.layoutControlCustomScriptDatabase.Location = new System.Drawing.Point(30, 321);
            this.layoutControlCustomScriptDatabase.Name = "layoutControlCustomScriptDatabase";
            this.layoutControlCustomScriptDatabase.Root = this.layoutControlGroup10;
            this.layoutControlCustomScriptDatabase.Size = new System.Drawing.Size(464, 24);
            this.layoutControlCustomScriptDatabase.TabIndex = 255;
            this.layoutControlCustomScriptDatabase.Text = "layoutControl9";
            // 
            // pbDatabasesCustomScripts
            // 
            this.pbDatabasesCustomScripts.BackColor = System.Drawing.Color.Transparent;
            this.pbDatabasesCustomScripts.ControlSize = SelsaRen.Common.SourceControl.UI.Controls.ComparisonOptions.axInfoTip.TipSize.Small;
            this.pbDatabasesCustomScripts.Cursor = System.Windows.Forms.Cursors.Default;
            this.pbDatabasesCustomScripts.Description = "";
            this.pbDatabasesCustomScripts.HeaderText = "";
            this.pbDatabasesCustomScripts.Location = new System.Drawing.Point(311, 2);
            this.pbDatabasesCustomScripts.Name = "pbDatabasesCustomScripts";
            this.pbDatabasesCustomScripts.Size = new System.Drawing.Size(100, 20);
            this.pbDatabasesCustomScripts.TabIndex = 253;
            // 
            // cbDatabasesCustomScripts
            // 
            this.cbDatabasesCustomScripts.Location = new System.Drawing.Point(76, 2);
            this.cbDatabasesCustomScripts.Margin = new System.Windows.Forms.Padding(0, 2, 0, 2);
            this.cbDatabasesCustomScripts.Name = "cbDatabasesCustomScripts";
            this.cbDatabasesCustomScripts.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbDatabasesCustomScripts.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cbDatabasesCustomScripts.Size = new System.Drawing.Size(231, 20);
            this.cbDatabasesCustomScripts.StyleController = this.layoutControlCustomScriptDatabase;
            this.cbDatabasesCustomScripts.TabIndex = 5;
            this.cbDatabasesCustomScripts.SelectedIndexChanged += new System.EventHandler(this.CbDatabasesCustomScriptsSelectedIndexChanged);
            // 
            // lblDatabaseCustomScripts
            // 
            this.lblDatabaseCustomScripts.Location = new System.Drawing.Point(2, 2);
            this.lblDatabaseCustomScripts.Name = "lblDatabaseCustomScripts";
            this.lblDatabaseCustomScripts.Padding = new System.Windows.Forms.Padding(0, 2, 3, 3);
            this.lblDatabaseCustomScripts.Size = new System.Drawing.Size(53, 18);
            this.lblDatabaseCustomScripts.StyleController = this.layoutControlCustomScriptDatabase;
            this.lblDatabaseCustomScripts.TabIndex = 0;
            this.lblDatabaseCustomScripts.Text = "Database:";
            // 
            // layoutControlGroup10
            // 
            this.layoutControlGroup10.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup10.GroupBordersVisible = false;
            this.layoutControlGroup10.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem48,
            this.layoutControlItem49,
            this.layoutControlItem50,
            this.emptySpaceItem35,
            this.emptySpaceItem36});
            this.layoutControlGroup10.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup10.Name = "layoutControlGroup10";
            this.layoutControlGroup10.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup10.Size = new System.Drawing.Size(464, 24);
            this.layoutControlGroup10.TextVisible = false;
            // 
            // layoutControlItem48
            // 
            this.layoutControlItem48.Control = this.lblDatabaseCustomScripts;
            this.layoutControlItem48.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem48.Name = "layoutControlItem48";
            this.layoutControlItem48.Size = new System.Drawing.Size(57, 24);
            this.layoutControlItem48.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem48.TextVisible = false;
            // 
            // layoutControlItem49
            // 
            this.layoutControlItem49.Control = this.cbDatabasesCustomScripts;
            this.layoutControlItem49.Location = new System.Drawing.Point(74, 0);
            this.layoutControlItem49.Name = "layoutControlItem49";
            this.layoutControlItem49.Size = new System.Drawing.Size(235, 24);
            this.layoutControlItem49.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem49.TextVisible = false;
            // 
            // layoutControlItem50
            // 
            this.layoutControlItem50.Control = this.pbDatabasesCustomScripts;
            this.layoutControlItem50.Location = new System.Drawing.Point(309, 0);
            this.layoutControlItem50.Name = "layoutControlItem50";
            this.layoutControlItem50.Size = new System.Drawing.Size(104, 24);
            this.layoutControlItem50.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem50.TextVisible = false;
            // 
            // emptySpaceItem35
            // 
            this.emptySpaceItem35.AllowHotTrack = false;
            this.emptySpaceItem35.Location = new System.Drawing.Point(57, 0);
            this.emptySpaceItem35.Name = "emptySpaceItem35";
            this.emptySpaceItem35.Size = new System.Drawing.Size(17, 24);
            this.emptySpaceItem35.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem36
            // 
            this.emptySpaceItem36.AllowHotTrack = false;
            this.emptySpaceItem36.Location = new System.Drawing.Point(413, 0);
            this.emptySpaceItem36.Name = "emptySpaceItem36";
            this.emptySpaceItem36.Size = new System.Drawing.Size(51, 24);
            this.emptySpaceItem36.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControl6
            // 
            this.layoutControl6.AllowCustomization = false;
            this.layoutControl6.Controls.Add(this.pbServersCustomScripts);
            this.layoutControl6.Controls.Add(this.cmbServersCustomScripts);
            this.layoutControl6.Controls.Add(this.lblServersCustomScripts);
            this.layoutControl6.Location = new System.Drawing.Point(30, 297);
            this.layoutControl6.Name = "layoutControl6";
            this.layoutControl6.Root = this.layoutControlGroup7;
            this.layoutControl6.Size = new System.Drawing.Size(464, 24);
            this.layoutControl6.TabIndex = 254;
            this.layoutControl6.Text = "layoutControl6";
            // 
            // pbServersCustomScripts
            // 
            this.pbServersCustomScripts.BackColor = System.Drawing.Color.Transparent;
            this.pbServersCustomScripts.ControlSize = SelsaRen.Common.SourceControl.UI.Controls.ComparisonOptions.axInfoTip.TipSize.Small;
            this.pbServersCustomScripts.Cursor = System.Windows.Forms.Cursors.Default;
            this.pbServersCustomScripts.Description = "";
            this.pbServersCustomScripts.HeaderText = "";
            this.pbServersCustomScripts.Location = new System.Drawing.Point(311, 2);
            this.pbServersCustomScripts.Name = "pbServersCustomScripts";
            this.pbServersCustomScripts.Size = new System.Drawing.Size(100, 20);
            this.pbServersCustomScripts.TabIndex = 253;
            // 
            // cmbServersCustomScripts
            // 
            this.cmbServersCustomScripts.Location = new System.Drawing.Point(76, 2);
            this.cmbServersCustomScripts.Margin = new System.Windows.Forms.Padding(0, 2, 0, 2);
            this.cmbServersCustomScripts.Name = "cmbServersCustomScripts";
            this.cmbServersCustomScripts.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbServersCustomScripts.Properties.NullText = global::SelsaRen.SourceControlTool.Properties.Resources.CHOOSE_SERVER;
            this.cmbServersCustomScripts.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cmbServersCustomScripts.Size = new System.Drawing.Size(231, 20);
            this.cmbServersCustomScripts.StyleController = this.layoutControl6;
            this.cmbServersCustomScripts.TabIndex = 5;
            // 
            // lblServersCustomScripts
            // 
            this.lblServersCustomScripts.Location = new System.Drawing.Point(2, 2);
            this.lblServersCustomScripts.Name = "lblServersCustomScripts";
            this.lblServersCustomScripts.Padding = new System.Windows.Forms.Padding(0, 2, 3, 3);
            this.lblServersCustomScripts.Size = new System.Drawing.Size(39, 18);
            this.lblServersCustomScripts.StyleController = this.layoutControl6;
            this.lblServersCustomScripts.TabIndex = 0;
            this.lblServersCustomScripts.Text = "Server:";
            // 
            // layoutControlGroup7
            // 
            this.layoutControlGroup7.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup7.GroupBordersVisible = false;
            this.layoutControlGroup7.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem45,
            this.layoutControlItem46,
            this.emptySpaceItem33,
            this.layoutControlItem47,
            this.emptySpaceItem34});
            this.layoutControlGroup7.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup7.Name = "layoutControlGroup7";
            this.layoutControlGroup7.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup7.Size = new System.Drawing.Size(464, 24);
            this.layoutControlGroup7.TextVisible = false;
            // 
            // layoutControlItem45
            // 
            this.layoutControlItem45.Control = this.lblServersCustomScripts;
            this.layoutControlItem45.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem45.Name = "layoutControlItem45";
            this.layoutControlItem45.Size = new System.Drawing.Size(43, 24);
            this.layoutControlItem45.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem45.TextVisible = false;
            // 
            // layoutControlItem46
            // 
            this.layoutControlItem46.Control = this.cmbServersCustomScripts;
            this.layoutControlItem46.Location = new System.Drawing.Point(74, 0);
            this.layoutControlItem46.Name = "layoutControlItem46";
            this.layoutControlItem46.Size = new System.Drawing.Size(235, 24);
            this.layoutControlItem46.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem46.TextVisible = false;
            // 
            // emptySpaceItem33
            // 
            this.emptySpaceItem33.AllowHotTrack = false;
            this.emptySpaceItem33.Location = new System.Drawing.Point(43, 0);
            this.emptySpaceItem33.Name = "emptySpaceItem33";
            this.emptySpaceItem33.Size = new System.Drawing.Size(31, 24);
            this.emptySpaceItem33.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem47
            // 
            this.layoutControlItem47.Control = this.pbServersCustomScripts;
            this.layoutControlItem47.Location = new System.Drawing.Point(309, 0);
            this.layoutControlItem47.Name = "layoutControlItem47";
            this.layoutControlItem47.Size = new System.Drawing.Size(104, 24);
            this.layoutControlItem47.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem47.TextVisible = false;
            // 
            // emptySpaceItem34
            // 
            this.emptySpaceItem34.AllowHotTrack = false;
            this.emptySpaceItem34.Location = new System.Drawing.Point(413, 0);
            this.emptySpaceItem34.Name = "emptySpaceItem34";
            this.emptySpaceItem34.Size = new System.Drawing.Size(51, 24);
            this.emptySpaceItem34.TextSize = new System.Drawing.Size(0, 0);
            // 
            // tlpWarningNoLinkedDB
            // 
            this.tlpWarningNoLinkedDB.ColumnCount = 3;
            this.tlpWarningNoLinkedDB.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpWarningNoLinkedDB.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpWarningNoLinkedDB.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 94.56067F));
            this.tlpWarningNoLinkedDB.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpWarningNoLinkedDB.Controls.Add(this.pbWarningNoLinkedDB, 1, 0);
            this.tlpWarningNoLinkedDB.Controls.Add(this.lblWarningNoLinkedDB, 2, 0);
            this.tlpWarningNoLinkedDB.Location = new System.Drawing.Point(30, 348);
            this.tlpWarningNoLinkedDB.Name = "tlpWarningNoLinkedDB";
            this.tlpWarningNoLinkedDB.RowCount = 1;
            this.tlpWarningNoLinkedDB.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpWarningNoLinkedDB.Size = new System.Drawing.Size(500, 27);
            this.tlpWarningNoLinkedDB.TabIndex = 253;
            // 
            // pbWarningNoLinkedDB
            // 
            this.pbWarningNoLinkedDB.Cursor = System.Windows.Forms.Cursors.Default;
            this.pbWarningNoLinkedDB.Location = new System.Drawing.Point(3, 3);
            this.pbWarningNoLinkedDB.Name = "pbWarningNoLinkedDB";
            this.pbWarningNoLinkedDB.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pbWarningNoLinkedDB.Properties.Appearance.Options.UseBackColor = true;
            this.pbWarningNoLinkedDB.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pbWarningNoLinkedDB.Properties.ShowMenu = false;
            this.pbWarningNoLinkedDB.Properties.ZoomAccelerationFactor = 1D;
            this.pbWarningNoLinkedDB.Size = new System.Drawing.Size(15, 15);
            this.pbWarningNoLinkedDB.TabIndex = 253;
            // 
            // lblWarningNoLinkedDB
            // 
            this.lblWarningNoLinkedDB.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblWarningNoLinkedDB.Location = new System.Drawing.Point(24, 3);
            this.lblWarningNoLinkedDB.Name = "lblWarningNoLinkedDB";
            this.lblWarningNoLinkedDB.Padding = new System.Windows.Forms.Padding(0, 2, 3, 3);
            this.lblWarningNoLinkedDB.Size = new System.Drawing.Size(473, 21);
            this.lblWarningNoLinkedDB.TabIndex = 0;
            this.lblWarningNoLinkedDB.Text = "No linked databases found. Link at least one database in order to add custom scri" +
    "pts";
            // 
            // pnlCustomScripts
            // 
            this.pnlCustomScripts.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlCustomScripts.Controls.Add(this.lblCustomScripts);
            this.pnlCustomScripts.Location = new System.Drawing.Point(3, 265);
            this.pnlCustomScripts.MinimumSize = new System.Drawing.Size(450, 27);
            this.pnlCustomScripts.Name = "pnlCustomScripts";
            this.pnlCustomScripts.Size = new System.Drawing.Size(491, 27);
            this.pnlCustomScripts.TabIndex = 14;
            // 
            // lblCustomScripts
            // 
            this.lblCustomScripts.Appearance.Font = new System.Drawing.Font("Tahoma", 11F);
            this.lblCustomScripts.Appearance.Options.UseFont = true;
            this.lblCustomScripts.Location = new System.Drawing.Point(2, 2);
            this.lblCustomScripts.Name = "lblCustomScripts";
            this.lblCustomScripts.Size = new System.Drawing.Size(96, 18);
            this.lblCustomScripts.TabIndex = 0;
            this.lblCustomScripts.Text = "Custom scripts";
            // 
            // tlpCustomSctiptLocation
            // 
            this.tlpCustomSctiptLocation.ColumnCount = 6;
            this.tlpCustomSctiptLocation.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpCustomSctiptLocation.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpCustomSctiptLocation.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpCustomSctiptLocation.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpCustomSctiptLocation.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpCustomSctiptLocation.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 41F));
            this.tlpCustomSctiptLocation.Controls.Add(this.lblCustomFolderLocation, 0, 0);
            this.tlpCustomSctiptLocation.Controls.Add(this.txtFolderLocation, 1, 0);
            this.tlpCustomSctiptLocation.Controls.Add(this.pbCustomScriptsFolderLocation, 4, 0);
            this.tlpCustomSctiptLocation.Controls.Add(this.btnBrowseForLocation, 2, 0);
            this.tlpCustomSctiptLocation.Controls.Add(this.btnClearCustomScriptsPath, 3, 0);
            this.tlpCustomSctiptLocation.Location = new System.Drawing.Point(30, 358);
            this.tlpCustomSctiptLocation.Name = "tlpCustomSctiptLocation";
            this.tlpCustomSctiptLocation.RowCount = 1;
            this.tlpCustomSctiptLocation.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpCustomSctiptLocation.Size = new System.Drawing.Size(484, 27);
            this.tlpCustomSctiptLocation.TabIndex = 20;
            // 
            // lblCustomFolderLocation
            // 
            this.lblCustomFolderLocation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblCustomFolderLocation.Location = new System.Drawing.Point(3, 3);
            this.lblCustomFolderLocation.Name = "lblCustomFolderLocation";
            this.lblCustomFolderLocation.Padding = new System.Windows.Forms.Padding(0, 2, 3, 3);
            this.lblCustomFolderLocation.Size = new System.Drawing.Size(67, 21);
            this.lblCustomFolderLocation.TabIndex = 0;
            this.lblCustomFolderLocation.Text = "Folder:";
            // 
            // txtFolderLocation
            // 
            this.txtFolderLocation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtFolderLocation.Location = new System.Drawing.Point(76, 3);
            this.txtFolderLocation.Name = "txtFolderLocation";
            this.txtFolderLocation.Size = new System.Drawing.Size(295, 20);
            this.txtFolderLocation.TabIndex = 20;
            // 
            // pbCustomScriptsFolderLocation
            // 
            this.pbCustomScriptsFolderLocation.BackColor = System.Drawing.Color.Transparent;
            this.pbCustomScriptsFolderLocation.ControlSize = SelsaRen.Common.SourceControl.UI.Controls.ComparisonOptions.axInfoTip.TipSize.Small;
            this.pbCustomScriptsFolderLocation.Cursor = System.Windows.Forms.Cursors.Default;
            this.pbCustomScriptsFolderLocation.Description = "";
            this.pbCustomScriptsFolderLocation.HeaderText = "";
            this.pbCustomScriptsFolderLocation.Location = new System.Drawing.Point(425, 3);
            this.pbCustomScriptsFolderLocation.Name = "pbCustomScriptsFolderLocation";
            this.pbCustomScriptsFolderLocation.Size = new System.Drawing.Size(15, 15);
            this.pbCustomScriptsFolderLocation.TabIndex = 253;
            // 
            // btnBrowseForLocation
            // 
            this.btnBrowseForLocation.Enabled = false;
            this.btnBrowseForLocation.Location = new System.Drawing.Point(377, 3);
            this.btnBrowseForLocation.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.btnBrowseForLocation.Name = "btnBrowseForLocation";
            this.btnBrowseForLocation.Size = new System.Drawing.Size(21, 20);
            this.btnBrowseForLocation.StyleController = this.layoutControlMain;
            this.btnBrowseForLocation.TabIndex = 254;
            this.btnBrowseForLocation.Click += new System.EventHandler(this.BtnBrowseCustomScriptsFolderLocationClick);
            // 
            // btnClearCustomScriptsPath
            // 
            this.btnClearCustomScriptsPath.ImageOptions.Image = global::SelsaRen.SourceControlTool.Properties.Resources.Unlink;
            this.btnClearCustomScriptsPath.Location = new System.Drawing.Point(401, 3);
            this.btnClearCustomScriptsPath.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.btnClearCustomScriptsPath.Name = "btnClearCustomScriptsPath";
            this.btnClearCustomScriptsPath.Size = new System.Drawing.Size(21, 20);
            this.btnClearCustomScriptsPath.StyleController = this.layoutControlMain;
            this.btnClearCustomScriptsPath.TabIndex = 254;
            this.btnClearCustomScriptsPath.Click += new System.EventHandler(this.BtnClearCustomScriptsPathClick);
            // 
            // tlpDifferences
            // 
            this.tlpDifferences.ColumnCount = 2;
            this.tlpDifferences.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 60F));
            this.tlpDifferences.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 40F));
            this.tlpDifferences.Controls.Add(this.cbDifferences, 0, 0);
            this.tlpDifferences.Controls.Add(this.pbDifferences, 1, 0);
            this.tlpDifferences.Location = new System.Drawing.Point(30, 131);
            this.tlpDifferences.Name = "tlpDifferences";
            this.tlpDifferences.RowCount = 1;
            this.tlpDifferences.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpDifferences.Size = new System.Drawing.Size(242, 24);
            this.tlpDifferences.TabIndex = 18;
            // 
            // cbDifferences
            // 
            this.cbDifferences.Location = new System.Drawing.Point(3, 3);
            this.cbDifferences.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.cbDifferences.Name = "cbDifferences";
            this.cbDifferences.Properties.Caption = "Show different rows only";
            this.cbDifferences.Size = new System.Drawing.Size(142, 19);
            this.cbDifferences.TabIndex = 257;
            // 
            // pbDifferences
            // 
            this.pbDifferences.BackColor = System.Drawing.Color.Transparent;
            this.pbDifferences.ControlSize = SelsaRen.Common.SourceControl.UI.Controls.ComparisonOptions.axInfoTip.TipSize.Small;
            this.pbDifferences.Cursor = System.Windows.Forms.Cursors.Default;
            this.pbDifferences.Description = "";
            this.pbDifferences.HeaderText = "";
            this.pbDifferences.Location = new System.Drawing.Point(145, 6);
            this.pbDifferences.Margin = new System.Windows.Forms.Padding(0, 6, 3, 0);
            this.pbDifferences.Name = "pbDifferences";
            this.pbDifferences.Size = new System.Drawing.Size(14, 15);
            this.pbDifferences.TabIndex = 256;
            // 
            // pnlComparison
            // 
            this.pnlComparison.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlComparison.Controls.Add(this.lblStaticDataComp);
            this.pnlComparison.Location = new System.Drawing.Point(3, 95);
            this.pnlComparison.MinimumSize = new System.Drawing.Size(450, 27);
            this.pnlComparison.Name = "pnlComparison";
            this.pnlComparison.Size = new System.Drawing.Size(491, 27);
            this.pnlComparison.TabIndex = 17;
            // 
            // lblStaticDataComp
            // 
            this.lblStaticDataComp.Appearance.Font = new System.Drawing.Font("Tahoma", 11.25F);
            this.lblStaticDataComp.Appearance.Options.UseFont = true;
            this.lblStaticDataComp.Location = new System.Drawing.Point(2, 2);
            this.lblStaticDataComp.Name = "lblStaticDataComp";
            this.lblStaticDataComp.Size = new System.Drawing.Size(148, 18);
            this.lblStaticDataComp.TabIndex = 0;
            this.lblStaticDataComp.Text = "Static data comparison";
            // 
            // tlpRequireComment
            // 
            this.tlpRequireComment.ColumnCount = 2;
            this.tlpRequireComment.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 52.08333F));
            this.tlpRequireComment.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 47.91667F));
            this.tlpRequireComment.Controls.Add(this.cbRequireComment, 0, 0);
            this.tlpRequireComment.Controls.Add(this.pbRequireComment, 1, 0);
            this.tlpRequireComment.Location = new System.Drawing.Point(30, 37);
            this.tlpRequireComment.Name = "tlpRequireComment";
            this.tlpRequireComment.RowCount = 1;
            this.tlpRequireComment.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpRequireComment.Size = new System.Drawing.Size(218, 24);
            this.tlpRequireComment.TabIndex = 16;
            // 
            // cbRequireComment
            // 
            this.cbRequireComment.Location = new System.Drawing.Point(3, 3);
            this.cbRequireComment.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.cbRequireComment.Name = "cbRequireComment";
            this.cbRequireComment.Properties.Caption = global::SelsaRen.SourceControlTool.Properties.Resources.REQUIERE_COMMENTS;
            this.cbRequireComment.Size = new System.Drawing.Size(110, 19);
            this.cbRequireComment.TabIndex = 257;
            this.cbRequireComment.CheckedChanged += new System.EventHandler(this.CbRequireCommentCheckedChanged);
            // 
            // pbRequireComment
            // 
            this.pbRequireComment.BackColor = System.Drawing.Color.Transparent;
            this.pbRequireComment.ControlSize = SelsaRen.Common.SourceControl.UI.Controls.ComparisonOptions.axInfoTip.TipSize.Small;
            this.pbRequireComment.Cursor = System.Windows.Forms.Cursors.Default;
            this.pbRequireComment.Description = "";
            this.pbRequireComment.HeaderText = "";
            this.pbRequireComment.Location = new System.Drawing.Point(113, 6);
            this.pbRequireComment.Margin = new System.Windows.Forms.Padding(0, 6, 3, 0);
            this.pbRequireComment.Name = "pbRequireComment";
            this.pbRequireComment.Size = new System.Drawing.Size(14, 15);
            this.pbRequireComment.TabIndex = 256;
            // 
            // tlpCommentBlock
            // 
            this.tlpCommentBlock.ColumnCount = 2;
            this.tlpCommentBlock.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 60F));
            this.tlpCommentBlock.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 40F));
            this.tlpCommentBlock.Controls.Add(this.cbCommentBlock, 0, 0);
            this.tlpCommentBlock.Controls.Add(this.pbCommentBlock, 1, 0);
            this.tlpCommentBlock.Location = new System.Drawing.Point(30, 62);
            this.tlpCommentBlock.Name = "tlpCommentBlock";
            this.tlpCommentBlock.RowCount = 1;
            this.tlpCommentBlock.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpCommentBlock.Size = new System.Drawing.Size(209, 24);
            this.tlpCommentBlock.TabIndex = 15;
            // 
            // cbCommentBlock
            // 
            this.cbCommentBlock.Location = new System.Drawing.Point(3, 3);
            this.cbCommentBlock.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.cbCommentBlock.Name = "cbCommentBlock";
            this.cbCommentBlock.Properties.Caption = "Show comment block";
            this.cbCommentBlock.Size = new System.Drawing.Size(122, 19);
            this.cbCommentBlock.TabIndex = 257;
            this.cbCommentBlock.CheckedChanged += new System.EventHandler(this.CbCommentBlockCheckedChanged);
            // 
            // pbCommentBlock
            // 
            this.pbCommentBlock.BackColor = System.Drawing.Color.Transparent;
            this.pbCommentBlock.ControlSize = SelsaRen.Common.SourceControl.UI.Controls.ComparisonOptions.axInfoTip.TipSize.Small;
            this.pbCommentBlock.Cursor = System.Windows.Forms.Cursors.Default;
            this.pbCommentBlock.Description = "";
            this.pbCommentBlock.HeaderText = "";
            this.pbCommentBlock.Location = new System.Drawing.Point(125, 6);
            this.pbCommentBlock.Margin = new System.Windows.Forms.Padding(0, 6, 3, 0);
            this.pbCommentBlock.Name = "pbCommentBlock";
            this.pbCommentBlock.Size = new System.Drawing.Size(14, 15);
            this.pbCommentBlock.TabIndex = 256;
            // 
            // pnlMerge
            // 
            this.pnlMerge.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlMerge.Controls.Add(this.lblMerge);
            this.pnlMerge.Location = new System.Drawing.Point(3, 164);
            this.pnlMerge.MinimumSize = new System.Drawing.Size(450, 27);
            this.pnlMerge.Name = "pnlMerge";
            this.pnlMerge.Size = new System.Drawing.Size(491, 27);
            this.pnlMerge.TabIndex = 13;
            // 
            // lblMerge
            // 
            this.lblMerge.Appearance.Font = new System.Drawing.Font("Tahoma", 11F);
            this.lblMerge.Appearance.Options.UseFont = true;
            this.lblMerge.Location = new System.Drawing.Point(2, 2);
            this.lblMerge.Name = "lblMerge";
            this.lblMerge.Size = new System.Drawing.Size(51, 18);
            this.lblMerge.TabIndex = 0;
            this.lblMerge.Text = "Merging";
            // 
            // pnlCommentOptions
            // 
            this.pnlCommentOptions.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlCommentOptions.Controls.Add(this.lblCommentOptions);
            this.pnlCommentOptions.Location = new System.Drawing.Point(3, 1);
            this.pnlCommentOptions.MinimumSize = new System.Drawing.Size(450, 27);
            this.pnlCommentOptions.Name = "pnlCommentOptions";
            this.pnlCommentOptions.Size = new System.Drawing.Size(491, 27);
            this.pnlCommentOptions.TabIndex = 8;
            // 
            // lblCommentOptions
            // 
            this.lblCommentOptions.Appearance.Font = new System.Drawing.Font("Tahoma", 11.25F);
            this.lblCommentOptions.Appearance.Options.UseFont = true;
            this.lblCommentOptions.Location = new System.Drawing.Point(2, 2);
            this.lblCommentOptions.Name = "lblCommentOptions";
            this.lblCommentOptions.Size = new System.Drawing.Size(71, 18);
            this.lblCommentOptions.TabIndex = 0;
            this.lblCommentOptions.Text = "Comments";
            // 
            // tlpDifferencesOptions
            // 
            this.tlpDifferencesOptions.ColumnCount = 4;
            this.tlpDifferencesOptions.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 78F));
            this.tlpDifferencesOptions.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpDifferencesOptions.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpDifferencesOptions.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 22F));
            this.tlpDifferencesOptions.Controls.Add(this.lblDifferencesOptions, 0, 0);
            this.tlpDifferencesOptions.Controls.Add(this.pbDifferencesOptions, 2, 0);
            this.tlpDifferencesOptions.Controls.Add(this.cmbDifferencesOptions, 1, 0);
            this.tlpDifferencesOptions.Location = new System.Drawing.Point(30, 227);
            this.tlpDifferencesOptions.Name = "tlpDifferencesOptions";
            this.tlpDifferencesOptions.RowCount = 1;
            this.tlpDifferencesOptions.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpDifferencesOptions.Size = new System.Drawing.Size(326, 27);
            this.tlpDifferencesOptions.TabIndex = 11;
            // 
            // lblDifferencesOptions
            // 
            this.lblDifferencesOptions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblDifferencesOptions.Location = new System.Drawing.Point(3, 3);
            this.lblDifferencesOptions.Name = "lblDifferencesOptions";
            this.lblDifferencesOptions.Padding = new System.Windows.Forms.Padding(0, 2, 3, 3);
            this.lblDifferencesOptions.Size = new System.Drawing.Size(142, 21);
            this.lblDifferencesOptions.TabIndex = 0;
            this.lblDifferencesOptions.Text = "Show differences as:";
            // 
            // pbDifferencesOptions
            // 
            this.pbDifferencesOptions.BackColor = System.Drawing.Color.Transparent;
            this.pbDifferencesOptions.ControlSize = SelsaRen.Common.SourceControl.UI.Controls.ComparisonOptions.axInfoTip.TipSize.Small;
            this.pbDifferencesOptions.Cursor = System.Windows.Forms.Cursors.Default;
            this.pbDifferencesOptions.Description = "";
            this.pbDifferencesOptions.HeaderText = "";
            this.pbDifferencesOptions.Location = new System.Drawing.Point(265, 3);
            this.pbDifferencesOptions.Name = "pbDifferencesOptions";
            this.pbDifferencesOptions.Size = new System.Drawing.Size(15, 15);
            this.pbDifferencesOptions.TabIndex = 253;
            // 
            // cmbDifferencesOptions
            // 
            this.cmbDifferencesOptions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cmbDifferencesOptions.Location = new System.Drawing.Point(148, 2);
            this.cmbDifferencesOptions.Margin = new System.Windows.Forms.Padding(0, 2, 0, 2);
            this.cmbDifferencesOptions.Name = "cmbDifferencesOptions";
            this.cmbDifferencesOptions.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbDifferencesOptions.Properties.DropDownRows = 2;
            this.cmbDifferencesOptions.Properties.Items.AddRange(new object[] {
            "Blocks",
            "Single lines"});
            this.cmbDifferencesOptions.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cmbDifferencesOptions.Size = new System.Drawing.Size(114, 20);
            this.cmbDifferencesOptions.TabIndex = 6;
            this.cmbDifferencesOptions.SelectedIndexChanged += new System.EventHandler(this.CmbDifferencesOptionsSelectedIndexChanged);
            // 
            // tlpDefaultTool
            // 
            this.tlpDefaultTool.ColumnCount = 4;
            this.tlpDefaultTool.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 78F));
            this.tlpDefaultTool.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpDefaultTool.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpDefaultTool.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 22F));
            this.tlpDefaultTool.Controls.Add(this.lblDefaultTool, 0, 0);
            this.tlpDefaultTool.Controls.Add(this.pbDefaultTool, 2, 0);
            this.tlpDefaultTool.Controls.Add(this.cmbDefaultTool, 1, 0);
            this.tlpDefaultTool.Location = new System.Drawing.Point(30, 199);
            this.tlpDefaultTool.Name = "tlpDefaultTool";
            this.tlpDefaultTool.RowCount = 1;
            this.tlpDefaultTool.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpDefaultTool.Size = new System.Drawing.Size(326, 27);
            this.tlpDefaultTool.TabIndex = 10;
            // 
            // lblDefaultTool
            // 
            this.lblDefaultTool.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblDefaultTool.Location = new System.Drawing.Point(3, 3);
            this.lblDefaultTool.Name = "lblDefaultTool";
            this.lblDefaultTool.Padding = new System.Windows.Forms.Padding(0, 2, 3, 3);
            this.lblDefaultTool.Size = new System.Drawing.Size(142, 21);
            this.lblDefaultTool.TabIndex = 0;
            this.lblDefaultTool.Text = "Default merging tool:";
            // 
            // pbDefaultTool
            // 
            this.pbDefaultTool.BackColor = System.Drawing.Color.Transparent;
            this.pbDefaultTool.ControlSize = SelsaRen.Common.SourceControl.UI.Controls.ComparisonOptions.axInfoTip.TipSize.Small;
            this.pbDefaultTool.Cursor = System.Windows.Forms.Cursors.Default;
            this.pbDefaultTool.Description = "";
            this.pbDefaultTool.HeaderText = "";
            this.pbDefaultTool.Location = new System.Drawing.Point(265, 3);
            this.pbDefaultTool.Name = "pbDefaultTool";
            this.pbDefaultTool.Size = new System.Drawing.Size(15, 15);
            this.pbDefaultTool.TabIndex = 253;
            // 
            // cmbDefaultTool
            // 
            this.cmbDefaultTool.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cmbDefaultTool.Location = new System.Drawing.Point(148, 2);
            this.cmbDefaultTool.Margin = new System.Windows.Forms.Padding(0, 2, 0, 2);
            this.cmbDefaultTool.Name = "cmbDefaultTool";
            this.cmbDefaultTool.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbDefaultTool.Properties.DropDownRows = 4;
            this.cmbDefaultTool.Properties.Items.AddRange(new object[] {
            "Built-in",
            "KDiff3",
            "Beyond Compare",
            "ExamDiff Pro"});
            this.cmbDefaultTool.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cmbDefaultTool.Size = new System.Drawing.Size(114, 20);
            this.cmbDefaultTool.TabIndex = 5;
            this.cmbDefaultTool.SelectedIndexChanged += new System.EventHandler(this.CmbDefaultToolSelectedIndexChanged);
            // 
            // npComparison
            // 
            this.npComparison.AutoScroll = true;
            this.npComparison.Caption = "npComparison";
            this.npComparison.Controls.Add(this.layoutControl7);
            this.npComparison.Controls.Add(this.pnlConnectionIgnore);
            this.npComparison.Controls.Add(this.comparisonOptions);
            this.npComparison.Name = "npComparison";
            this.npComparison.Padding = new System.Windows.Forms.Padding(8);
            this.npComparison.Size = new System.Drawing.Size(582, 579);
            // 
            // layoutControl7
            // 
            this.layoutControl7.AllowCustomization = false;
            this.layoutControl7.Controls.Add(this.pbDatabaseIgnore);
            this.layoutControl7.Controls.Add(this.lblDatabaseIgnore);
            this.layoutControl7.Controls.Add(this.cmbDatabaseScriptOptionsTab);
            this.layoutControl7.Controls.Add(this.pbServerIgnore);
            this.layoutControl7.Controls.Add(this.cmbServersIgnoreTab);
            this.layoutControl7.Controls.Add(this.lblServerIgnore);
            this.layoutControl7.Location = new System.Drawing.Point(33, 34);
            this.layoutControl7.Name = "layoutControl7";
            this.layoutControl7.Root = this.layoutControlGroup8;
            this.layoutControl7.Size = new System.Drawing.Size(466, 48);
            this.layoutControl7.TabIndex = 24;
            this.layoutControl7.Text = "layoutControl7";
            // 
            // pbDatabaseIgnore
            // 
            this.pbDatabaseIgnore.BackColor = System.Drawing.Color.Transparent;
            this.pbDatabaseIgnore.ControlSize = SelsaRen.Common.SourceControl.UI.Controls.ComparisonOptions.axInfoTip.TipSize.Small;
            this.pbDatabaseIgnore.Cursor = System.Windows.Forms.Cursors.Default;
            this.pbDatabaseIgnore.Description = "";
            this.pbDatabaseIgnore.HeaderText = "";
            this.pbDatabaseIgnore.Location = new System.Drawing.Point(307, 26);
            this.pbDatabaseIgnore.Name = "pbDatabaseIgnore";
            this.pbDatabaseIgnore.Size = new System.Drawing.Size(100, 20);
            this.pbDatabaseIgnore.TabIndex = 253;
            // 
            // lblDatabaseIgnore
            // 
            this.lblDatabaseIgnore.Location = new System.Drawing.Point(2, 26);
            this.lblDatabaseIgnore.Name = "lblDatabaseIgnore";
            this.lblDatabaseIgnore.Padding = new System.Windows.Forms.Padding(0, 2, 3, 3);
            this.lblDatabaseIgnore.Size = new System.Drawing.Size(53, 18);
            this.lblDatabaseIgnore.StyleController = this.layoutControl7;
            this.lblDatabaseIgnore.TabIndex = 0;
            this.lblDatabaseIgnore.Text = "Database:";
            // 
            // cmbDatabaseScriptOptionsTab
            // 
            this.cmbDatabaseScriptOptionsTab.Location = new System.Drawing.Point(72, 26);
            this.cmbDatabaseScriptOptionsTab.Margin = new System.Windows.Forms.Padding(0, 2, 0, 2);
            this.cmbDatabaseScriptOptionsTab.Name = "cmbDatabaseScriptOptionsTab";
            this.cmbDatabaseScriptOptionsTab.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbDatabaseScriptOptionsTab.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cmbDatabaseScriptOptionsTab.Size = new System.Drawing.Size(231, 20);
            this.cmbDatabaseScriptOptionsTab.StyleController = this.layoutControl7;
            this.cmbDatabaseScriptOptionsTab.TabIndex = 5;
            this.cmbDatabaseScriptOptionsTab.SelectedIndexChanged += new System.EventHandler(this.CmbDatabaseIgnoreSelectedIndexChanged);
            // 
            // pbServerIgnore
            // 
            this.pbServerIgnore.BackColor = System.Drawing.Color.Transparent;
            this.pbServerIgnore.ControlSize = SelsaRen.Common.SourceControl.UI.Controls.ComparisonOptions.axInfoTip.TipSize.Small;
            this.pbServerIgnore.Cursor = System.Windows.Forms.Cursors.Default;
            this.pbServerIgnore.Description = "";
            this.pbServerIgnore.HeaderText = "";
            this.pbServerIgnore.Location = new System.Drawing.Point(307, 2);
            this.pbServerIgnore.Name = "pbServerIgnore";
            this.pbServerIgnore.Size = new System.Drawing.Size(100, 20);
            this.pbServerIgnore.TabIndex = 253;
            // 
            // cmbServersIgnoreTab
            // 
            this.cmbServersIgnoreTab.Location = new System.Drawing.Point(72, 2);
            this.cmbServersIgnoreTab.Margin = new System.Windows.Forms.Padding(0, 2, 0, 2);
            this.cmbServersIgnoreTab.Name = "cmbServersIgnoreTab";
            this.cmbServersIgnoreTab.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbServersIgnoreTab.Properties.NullText = global::SelsaRen.SourceControlTool.Properties.Resources.CHOOSE_SERVER;
            this.cmbServersIgnoreTab.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cmbServersIgnoreTab.Size = new System.Drawing.Size(231, 20);
            this.cmbServersIgnoreTab.StyleController = this.layoutControl7;
            this.cmbServersIgnoreTab.TabIndex = 5;
            // 
            // lblServerIgnore
            // 
            this.lblServerIgnore.Location = new System.Drawing.Point(2, 2);
            this.lblServerIgnore.Name = "lblServerIgnore";
            this.lblServerIgnore.Padding = new System.Windows.Forms.Padding(0, 2, 3, 3);
            this.lblServerIgnore.Size = new System.Drawing.Size(39, 18);
            this.lblServerIgnore.StyleController = this.layoutControl7;
            this.lblServerIgnore.TabIndex = 0;
            this.lblServerIgnore.Text = "Server:";
            // 
            // layoutControlGroup8
            // 
            this.layoutControlGroup8.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup8.GroupBordersVisible = false;
            this.layoutControlGroup8.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem51,
            this.layoutControlItem52,
            this.emptySpaceItem37,
            this.emptySpaceItem38,
            this.layoutControlItem53,
            this.layoutControlItem54,
            this.layoutControlItem55,
            this.emptySpaceItem39,
            this.emptySpaceItem40,
            this.layoutControlItem56});
            this.layoutControlGroup8.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup8.Name = "layoutControlGroup8";
            this.layoutControlGroup8.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup8.Size = new System.Drawing.Size(466, 48);
            this.layoutControlGroup8.TextVisible = false;
            // 
            // layoutControlItem51
            // 
            this.layoutControlItem51.Control = this.lblServerIgnore;
            this.layoutControlItem51.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem51.Name = "layoutControlItem51";
            this.layoutControlItem51.Size = new System.Drawing.Size(43, 24);
            this.layoutControlItem51.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem51.TextVisible = false;
            // 
            // layoutControlItem52
            // 
            this.layoutControlItem52.Control = this.cmbServersIgnoreTab;
            this.layoutControlItem52.Location = new System.Drawing.Point(70, 0);
            this.layoutControlItem52.Name = "layoutControlItem52";
            this.layoutControlItem52.Size = new System.Drawing.Size(235, 24);
            this.layoutControlItem52.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem52.TextVisible = false;
            // 
            // emptySpaceItem37
            // 
            this.emptySpaceItem37.AllowHotTrack = false;
            this.emptySpaceItem37.Location = new System.Drawing.Point(43, 0);
            this.emptySpaceItem37.Name = "emptySpaceItem37";
            this.emptySpaceItem37.Size = new System.Drawing.Size(27, 24);
            this.emptySpaceItem37.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem38
            // 
            this.emptySpaceItem38.AllowHotTrack = false;
            this.emptySpaceItem38.Location = new System.Drawing.Point(409, 0);
            this.emptySpaceItem38.Name = "emptySpaceItem38";
        }
    }
}

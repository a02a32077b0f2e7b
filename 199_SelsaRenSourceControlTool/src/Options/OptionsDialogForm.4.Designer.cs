using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SelsaRen.Common.UI;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraLayout;
using SelsaRen.SourceControlTool.Properties;

namespace SelsaRen.SourceControlTool.Options
{
    public partial class OptionsDialogForm
    {
        /// <summary>
        /// This method is part of a set of automatically generated methods that make up the forms design-time implementation
        /// </summary>
        private void InitializeComponentPart4()
        {
            //
            //emptySpaceItem38
            //
            emptySpaceItem38.Size = new System.Drawing.Size(57, 24);
            emptySpaceItem38.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem53
            // 
            layoutControlItem53.Control = pbServerIgnore;
            layoutControlItem53.Location = new System.Drawing.Point(305, 0);
            layoutControlItem53.Name = "layoutControlItem53";
            layoutControlItem53.Size = new System.Drawing.Size(104, 24);
            layoutControlItem53.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem53.TextVisible = false;
            // 
            // layoutControlItem54
            // 
            layoutControlItem54.Control = lblDatabaseIgnore;
            layoutControlItem54.Location = new System.Drawing.Point(0, 24);
            layoutControlItem54.Name = "layoutControlItem54";
            layoutControlItem54.Size = new System.Drawing.Size(57, 24);
            layoutControlItem54.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem54.TextVisible = false;
            // 
            // layoutControlItem55
            // 
            layoutControlItem55.Control = cmbDatabaseScriptOptionsTab;
            layoutControlItem55.Location = new System.Drawing.Point(70, 24);
            layoutControlItem55.Name = "layoutControlItem55";
            layoutControlItem55.Size = new System.Drawing.Size(235, 24);
            layoutControlItem55.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem55.TextVisible = false;
            // 
            // emptySpaceItem39
            // 
            emptySpaceItem39.AllowHotTrack = false;
            emptySpaceItem39.Location = new System.Drawing.Point(57, 24);
            emptySpaceItem39.Name = "emptySpaceItem39";
            emptySpaceItem39.Size = new System.Drawing.Size(13, 24);
            emptySpaceItem39.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem40
            // 
            emptySpaceItem40.AllowHotTrack = false;
            emptySpaceItem40.Location = new System.Drawing.Point(409, 24);
            emptySpaceItem40.Name = "emptySpaceItem40";
            emptySpaceItem40.Size = new System.Drawing.Size(57, 24);
            emptySpaceItem40.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem56
            // 
            layoutControlItem56.Control = pbDatabaseIgnore;
            layoutControlItem56.Location = new System.Drawing.Point(305, 24);
            layoutControlItem56.Name = "layoutControlItem56";
            layoutControlItem56.Size = new System.Drawing.Size(104, 24);
            layoutControlItem56.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem56.TextVisible = false;
            //
            // pnlConnectionIgnore
            //
            this.pnlConnectionIgnore.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.pnlConnectionIgnore.Controls.Add(this.lblConnectionIgnore);
            this.pnlConnectionIgnore.Location = new System.Drawing.Point(3, 1);
            this.pnlConnectionIgnore.MinimumSize = new System.Drawing.Size(450, 27);
            this.pnlConnectionIgnore.Name = "pnlConnectionIgnore";
            this.pnlConnectionIgnore.Size = new System.Drawing.Size(506, 27);
            this.pnlConnectionIgnore.TabIndex = 23;
            // 
            // lblConnectionIgnore
            // 
            this.lblConnectionIgnore.Appearance.Font = new System.Drawing.Font("Tahoma", 11.25F);
            this.lblConnectionIgnore.Appearance.Options.UseFont = true;
            this.lblConnectionIgnore.Location = new System.Drawing.Point(2, 2);
            this.lblConnectionIgnore.Name = "lblConnectionIgnore";
            this.lblConnectionIgnore.Size = new System.Drawing.Size(71, 18);
            this.lblConnectionIgnore.TabIndex = 0;
            this.lblConnectionIgnore.Text = "Connection";
            //
            //comparisonOptions
            //
            this.comparisonOptions.Location = new System.Drawing.Point(3, 98);
            this.comparisonOptions.Margin = new System.Windows.Forms.Padding(0);
            this.comparisonOptions.Name = "comparisonOptions";
            this.comparisonOptions.Options = null;
            this.comparisonOptions.Size = new System.Drawing.Size(568, 449);
            this.comparisonOptions.TabIndex = 0;
            // 
            // npConnections
            //
            this.npConnections.AutoScroll = true;
            this.npConnections.Caption = "npConnections";
            this.npConnections.Controls.Add(this.pnlImportConnectionsTitle);
            this.npConnections.Controls.Add(this.pnlImportConnections);
            this.npConnections.Name = "npConnections";
            this.npConnections.Padding = new System.Windows.Forms.Padding(8);
            this.npConnections.Size = new System.Drawing.Size(582, 579);
            //
            // pnlImportConnectionsTitle
            //
            this.pnlImportConnectionsTitle.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.pnlImportConnectionsTitle.Controls.Add(this.lblConnections);
            this.pnlImportConnectionsTitle.Location = new System.Drawing.Point(3, 1);
            this.pnlImportConnectionsTitle.MinimumSize = new System.Drawing.Size(450, 27);
            this.pnlImportConnectionsTitle.Name = "pnlImportConnectionsTitle";
            this.pnlImportConnectionsTitle.Size = new System.Drawing.Size(561, 27);
            this.pnlImportConnectionsTitle.TabIndex = 27;
            // 
            // lblConnections
            // 
            this.lblConnections.Appearance.Font = new System.Drawing.Font("Tahoma", 11.25F);
            this.lblConnections.Appearance.Options.UseFont = true;
            this.lblConnections.Location = new System.Drawing.Point(2, 2);
            this.lblConnections.Name = "lblConnections";
            this.lblConnections.Size = new System.Drawing.Size(126, 18);
            this.lblConnections.TabIndex = 0;
            this.lblConnections.Text = "Import connections";
            //
            // pnlImportConnections
            //
            this.pnlImportConnections.Controls.Add(this.pnlCredentials);
            this.pnlImportConnections.Controls.Add(tableLayoutPanel3);
            this.pnlImportConnections.Location = new System.Drawing.Point(21, 34);
            this.pnlImportConnections.Name = "pnlImportConnections";
            this.pnlImportConnections.Size = new System.Drawing.Size(505, 487);
            this.pnlImportConnections.TabIndex = 26;
            // 
            // pnlCredentials
            //
            this.pnlCredentials.Controls.Add(this.gridDatabases);
            this.pnlCredentials.Controls.Add(this.pnlLinkDatabases);
            this.pnlCredentials.Controls.Add(this.lblSelectDatabases);
            this.pnlCredentials.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlCredentials.Location = new System.Drawing.Point(0, 35);
            this.pnlCredentials.Name = "pnlCredentials";
            this.pnlCredentials.Size = new System.Drawing.Size(505, 452);
            this.pnlCredentials.TabIndex = 24;
            this.pnlCredentials.Visible = false;
            //
            // gridDatabases
            //
            this.gridDatabases.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.gridDatabases.Location = new System.Drawing.Point(0, 17);
            this.gridDatabases.MainView = this.gridViewDatabases;
            this.gridDatabases.Margin = new System.Windows.Forms.Padding(0);
            this.gridDatabases.MaximumSize = new System.Drawing.Size(505, 270);
            this.gridDatabases.MinimumSize = new System.Drawing.Size(505, 170);
            this.gridDatabases.Name = "gridDatabases";
            this.gridDatabases.RepositoryItems.AddRange(new RepositoryItem[] { this.imagedComboBox });
            this.gridDatabases.Size = new System.Drawing.Size(505, 170);
            this.gridDatabases.TabIndex = 25;
            this.gridDatabases.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewDatabases});
            // 
            // gridViewDatabases
            //
            this.gridViewDatabases.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Flat;
            this.gridViewDatabases.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnDatabase,
            this.gridColumnServer});
            this.gridViewDatabases.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.CellFocus;
            this.gridViewDatabases.GridControl = this.gridDatabases;
            this.gridViewDatabases.Name = "gridViewDatabases";
            this.gridViewDatabases.OptionsBehavior.Editable = false;
            this.gridViewDatabases.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridViewDatabases.OptionsSelection.MultiSelect = true;
            this.gridViewDatabases.OptionsSelection.MultiSelectMode = DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.CheckBoxRowSelect;
            this.gridViewDatabases.OptionsView.ShowGroupPanel = false;
            this.gridViewDatabases.OptionsView.ShowIndicator = false;
            // 
            // gridColumnDatabase
            // 
            this.gridColumnDatabase.Caption = "Database";
            this.gridColumnDatabase.ColumnEdit = this.imagedComboBox;
            this.gridColumnDatabase.FieldName = "Database";
            this.gridColumnDatabase.Name = "gridColumnDatabase";
            this.gridColumnDatabase.Visible = true;
            this.gridColumnDatabase.VisibleIndex = 1;
            //
            // imagedComboBox
            //
            this.imagedComboBox.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo), new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            this.imagedComboBox.Name = "imagedComboBox";
            // 
            // gridColumnServer
            // 
            this.gridColumnServer.Caption = "SQL Server";
            this.gridColumnServer.ColumnEdit = this.imagedComboBox;
            this.gridColumnServer.FieldName = "Server";
            this.gridColumnServer.Name = "gridColumnServer";
            this.gridColumnServer.Visible = true;
            this.gridColumnServer.VisibleIndex = 2;
            //
            // pnlLinkDatabases
            //
            this.pnlLinkDatabases.Controls.Add(this.btnLink);
            this.pnlLinkDatabases.Controls.Add(this.lblCredentials);
            this.pnlLinkDatabases.Controls.Add(this.lblUser);
            this.pnlLinkDatabases.Controls.Add(this.tlpWithoutCreds);
            this.pnlLinkDatabases.Controls.Add(this.lblPass);
            this.pnlLinkDatabases.Controls.Add(this.txtUsername);
            this.pnlLinkDatabases.Controls.Add(this.txtPassword);
            this.pnlLinkDatabases.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlLinkDatabases.Location = new System.Drawing.Point(0, 187);
            this.pnlLinkDatabases.MaximumSize = new System.Drawing.Size(505, 265);
            this.pnlLinkDatabases.MinimumSize = new System.Drawing.Size(505, 135);
            this.pnlLinkDatabases.Name = "pnlLinkDatabases";
            this.pnlLinkDatabases.Size = new System.Drawing.Size(505, 265);
            this.pnlLinkDatabases.TabIndex = 28;
            //
            // btnLink
            //
            this.btnLink.Location = new System.Drawing.Point(193, 114);
            this.btnLink.Name = "btnLink";
            this.btnLink.Padding = new System.Windows.Forms.Padding(3, 1, 1, 1);
            this.btnLink.Size = new System.Drawing.Size(60, 25);
            this.btnLink.TabIndex = 24;
            this.btnLink.Text = "Link";
            this.btnLink.Click += new System.EventHandler(this.BtnLinkClick);
            //
            // lblCredentials
            //
            this.lblCredentials.Location = new System.Drawing.Point(3, 11);
            this.lblCredentials.MaximumSize = new System.Drawing.Size(600, 40);
            this.lblCredentials.Name = "lblCredentials";
            this.lblCredentials.Size = new System.Drawing.Size(156, 13);
            this.lblCredentials.TabIndex = 27;
            this.lblCredentials.Text = "Enter source control credentials:";
            // 
            // lblUser
            //
            this.lblUser.Location = new System.Drawing.Point(3, 35);
            this.lblUser.Name = "lblUser";
            this.lblUser.Size = new System.Drawing.Size(52, 13);
            this.lblUser.TabIndex = 1;
            this.lblUser.Text = "Username:";
            //
            // tlpWithoutCreds
            //
            this.tlpWithoutCreds.ColumnCount = 2;
            this.tlpWithoutCreds.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 79.14439F));
            this.tlpWithoutCreds.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 20.85562F));
            this.tlpWithoutCreds.Controls.Add(this.cbWithoutCreds, 0, 0);
            this.tlpWithoutCreds.Location = new System.Drawing.Point(66, 87);
            this.tlpWithoutCreds.Name = "tlpWithoutCreds";
            this.tlpWithoutCreds.RowCount = 1;
            this.tlpWithoutCreds.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpWithoutCreds.Size = new System.Drawing.Size(187, 24);
            this.tlpWithoutCreds.TabIndex = 26;
            // 
            // cbWithoutCreds
            //
            this.cbWithoutCreds.Location = new System.Drawing.Point(3, 3);
            this.cbWithoutCreds.Name = "cbWithoutCreds";
            this.cbWithoutCreds.Properties.Caption = "Link without credentials";
            this.cbWithoutCreds.Size = new System.Drawing.Size(141, 19);
            this.cbWithoutCreds.TabIndex = 257;
            this.cbWithoutCreds.CheckedChanged += new System.EventHandler(this.CbWithoutCredentialsCheckedChanged);
            //
            // lblPass
            //
            this.lblPass.Location = new System.Drawing.Point(5, 63);
            this.lblPass.Name = "lblPass";
            this.lblPass.Size = new System.Drawing.Size(50, 13);
            this.lblPass.TabIndex = 2;
            this.lblPass.Text = "Password:";
            //
            // txtUsername
            //
            this.txtUsername.Location = new System.Drawing.Point(68, 32);
            this.txtUsername.Name = "txtUsername";
            this.txtUsername.Size = new System.Drawing.Size(185, 20);
            this.txtUsername.TabIndex = 3;
            //
            // txtPassword
            //
            this.txtPassword.Location = new System.Drawing.Point(68, 60);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.Properties.PasswordChar = '*';
            this.txtPassword.Size = new System.Drawing.Size(185, 20);
            this.txtPassword.TabIndex = 4;
            //
            // lblSelectDatabases
            //
            this.lblSelectDatabases.Location = new System.Drawing.Point(3, 1);
            this.lblSelectDatabases.MaximumSize = new System.Drawing.Size(600, 40);
            this.lblSelectDatabases.Name = "lblSelectDatabases";
            this.lblSelectDatabases.Size = new System.Drawing.Size(144, 13);
            this.lblSelectDatabases.TabIndex = 0;
            this.lblSelectDatabases.Text = "Select databases to be linked:";
            // 
            // tableLayoutPanel3
            //
            tableLayoutPanel3.ColumnCount = 5;
            tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 95.2381F));
            tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 4.761905F));
            tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 5F));
            tableLayoutPanel3.Controls.Add(this.lblExternalOptionFile, 0, 0);
            tableLayoutPanel3.Controls.Add(this.txtExternalOptions, 1, 0);
            tableLayoutPanel3.Controls.Add(this.btnBrowseExternalOptions, 2, 0);
            tableLayoutPanel3.Controls.Add(this.pbExternalConnections, 3, 0);
            tableLayoutPanel3.Location = new System.Drawing.Point(0, 2);
            tableLayoutPanel3.Name = "tableLayoutPanel3";
            tableLayoutPanel3.RowCount = 1;
            tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableLayoutPanel3.Size = new System.Drawing.Size(505, 27);
            tableLayoutPanel3.TabIndex = 22;
            // 
            // lblExternalOptionFile
            //
            this.lblExternalOptionFile.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblExternalOptionFile.Location = new System.Drawing.Point(3, 3);
            this.lblExternalOptionFile.Name = "lblExternalOptionFile";
            this.lblExternalOptionFile.Padding = new System.Windows.Forms.Padding(0, 2, 3, 3);
            this.lblExternalOptionFile.Size = new System.Drawing.Size(127, 21);
            this.lblExternalOptionFile.TabIndex = 0;
            this.lblExternalOptionFile.Text = "External options file:";
            // 
            // txtExternalOptions
            //
            this.txtExternalOptions.Location = new System.Drawing.Point(136, 3);
            this.txtExternalOptions.Name = "txtExternalOptions";
            this.txtExternalOptions.Size = new System.Drawing.Size(317, 20);
            this.txtExternalOptions.TabIndex = 20;
            // 
            // btnBrowseExternalOptions
            //
            this.btnBrowseExternalOptions.Location = new System.Drawing.Point(459, 3);
            this.btnBrowseExternalOptions.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.btnBrowseExternalOptions.Name = "btnBrowseExternalOptions";
            this.btnBrowseExternalOptions.Size = new System.Drawing.Size(21, 20);
            this.btnBrowseExternalOptions.StyleController = this.layoutControlMain;
            this.btnBrowseExternalOptions.TabIndex = 12;
            this.btnBrowseExternalOptions.Click += new System.EventHandler(this.BtnBrowseExternalOptionsClick);
            // 
            // pbExternalConnections
            //
            this.pbExternalConnections.BackColor = System.Drawing.Color.Transparent;
            this.pbExternalConnections.ControlSize = SelsaRen.Common.SourceControl.UI.Controls.ComparisonOptions.axInfoTip.TipSize.Small;
            this.pbExternalConnections.Cursor = System.Windows.Forms.Cursors.Default;
            this.pbExternalConnections.Description = "";
            this.pbExternalConnections.HeaderText = "";
            this.pbExternalConnections.Location = new System.Drawing.Point(480, 3);
            this.pbExternalConnections.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.pbExternalConnections.Name = "pbExternalConnections";
            this.pbExternalConnections.Size = new System.Drawing.Size(15, 15);
            this.pbExternalConnections.TabIndex = 253;
            //
            // npAdmin
            //
            this.npAdmin.AutoScroll = true;
            this.npAdmin.Caption = "npAdmin";
            this.npAdmin.Controls.Add(this.layoutControl8);
            this.npAdmin.Controls.Add(this.tlpCommitOtherChanges);
            this.npAdmin.Controls.Add(this.pnlMisc);
            this.npAdmin.Controls.Add(this.tlpLogEnabled);
            this.npAdmin.Controls.Add(this.tlpRestrictive);
            this.npAdmin.Controls.Add(this.tlpPermissive);
            this.npAdmin.Controls.Add(this.tlpOptional);
            this.npAdmin.Controls.Add(this.pnlPolicies);
            this.npAdmin.Controls.Add(this.pnlConnection);
            this.npAdmin.Name = "npAdmin";
            this.npAdmin.Padding = new System.Windows.Forms.Padding(8);
            this.npAdmin.Size = new System.Drawing.Size(582, 579);
            //
            // layoutControl8
            //
            this.layoutControl8.AllowCustomization = false;
            this.layoutControl8.Controls.Add(pbDatabases);
            this.layoutControl8.Controls.Add(lblDatabases);
            this.layoutControl8.Controls.Add(cmbDatabaseAdminTab);
            this.layoutControl8.Controls.Add(this.pbServers);
            this.layoutControl8.Controls.Add(this.lblServers);
            this.layoutControl8.Controls.Add(cmbServersAdminTab);
            this.layoutControl8.Location = new System.Drawing.Point(30, 34);
            this.layoutControl8.Name = "layoutControl8";
            this.layoutControl8.Root = this.layoutControlGroup9;
            this.layoutControl8.Size = new System.Drawing.Size(422, 48);
            this.layoutControl8.TabIndex = 259;
            this.layoutControl8.Text = "layoutControl8";
            //
            // pbDatabases
            //
            this.pbDatabases.BackColor = System.Drawing.Color.Transparent;
            this.pbDatabases.ControlSize = SelsaRen.Common.SourceControl.UI.Controls.ComparisonOptions.axInfoTip.TipSize.Small;
            this.pbDatabases.Cursor = System.Windows.Forms.Cursors.Default;
            this.pbDatabases.Description = "";
            this.pbDatabases.HeaderText = "";
            this.pbDatabases.Location = new System.Drawing.Point(305, 26);
            this.pbDatabases.Name = "pbDatabases";
            this.pbDatabases.Size = new System.Drawing.Size(100, 20);
            this.pbDatabases.TabIndex = 253;
            //
            // lblDatabases
            //
            this.lblDatabases.Location = new System.Drawing.Point(2, 26);
            this.lblDatabases.Name = "lblDatabases";
            this.lblDatabases.Padding = new System.Windows.Forms.Padding(0, 2, 3, 3);
            this.lblDatabases.Size = new System.Drawing.Size(53, 18);
            this.lblDatabases.StyleController = this.layoutControl8;
            this.lblDatabases.TabIndex = 0;
            this.lblDatabases.Text = "Database:";
            // 
            // cmbDatabaseAdminTab
            //
            this.cmbDatabaseAdminTab.Location = new System.Drawing.Point(70, 26);
            this.cmbDatabaseAdminTab.Margin = new System.Windows.Forms.Padding(0, 2, 0, 2);
            this.cmbDatabaseAdminTab.Name = "cmbDatabaseAdminTab";
            this.cmbDatabaseAdminTab.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbDatabaseAdminTab.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cmbDatabaseAdminTab.Size = new System.Drawing.Size(231, 20);
            this.cmbDatabaseAdminTab.StyleController = this.layoutControl8;
            this.cmbDatabaseAdminTab.TabIndex = 5;
            this.cmbDatabaseAdminTab.SelectedIndexChanged += new System.EventHandler(this.CmbDatabaseSelectedIndexChanged);
            //
            // pbServers
            //
            this.pbServers.BackColor = System.Drawing.Color.Transparent;
            this.pbServers.ControlSize = SelsaRen.Common.SourceControl.UI.Controls.ComparisonOptions.axInfoTip.TipSize.Small;
            this.pbServers.Cursor = System.Windows.Forms.Cursors.Default;
            this.pbServers.Description = "";
            this.pbServers.HeaderText = "";
            this.pbServers.Location = new System.Drawing.Point(305, 2);
            this.pbServers.Name = "pbServers";
            this.pbServers.Size = new System.Drawing.Size(100, 20);
            this.pbServers.TabIndex = 253;
            //
            // lblServers
            //
            this.lblServers.Location = new System.Drawing.Point(2, 2);
            this.lblServers.Name = "lblServers";
            this.lblServers.Padding = new System.Windows.Forms.Padding(0, 2, 3, 3);
            this.lblServers.Size = new System.Drawing.Size(39, 18);
            this.lblServers.StyleController = this.layoutControl8;
            this.lblServers.TabIndex = 0;
            this.lblServers.Text = "Server:";
            // 
            // cmbServersAdminTab
            //
            this.cmbServersAdminTab.Location = new System.Drawing.Point(70, 2);
            this.cmbServersAdminTab.Margin = new System.Windows.Forms.Padding(0, 2, 0, 2);
            this.cmbServersAdminTab.Name = "cmbServersAdminTab";
            this.cmbServersAdminTab.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbServersAdminTab.Properties.NullText = Resources.CHOOSE_SERVER;
            this.cmbServersAdminTab.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cmbServersAdminTab.Size = new System.Drawing.Size(231, 20);
            this.cmbServersAdminTab.StyleController = this.layoutControl8;
            this.cmbServersAdminTab.TabIndex = 5;
            // 
            // layoutControlGroup9
            //
            this.layoutControlGroup9.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup9.GroupBordersVisible = false;
            this.layoutControlGroup9.Items.AddRange(new BaseLayoutItem[] {
            this.layoutControlItem57,
            this.layoutControlItem58,
            this.emptySpaceItem41,
            this.emptySpaceItem42,
            this.layoutControlItem59,
            this.layoutControlItem60,
            this.layoutControlItem61,
            this.layoutControlItem62,
            this.emptySpaceItem43,
            this.emptySpaceItem44});
            this.layoutControlGroup9.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup9.Name = "layoutControlGroup9";
            this.layoutControlGroup9.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup9.Size = new System.Drawing.Size(422, 48);
            this.layoutControlGroup9.TextVisible = false;
            //
            // layoutControlItem57
            //
            this.layoutControlItem57.Control = this.lblServers;
            this.layoutControlItem57.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem57.Name = "layoutControlItem57";
            this.layoutControlItem57.Size = new System.Drawing.Size(43, 24);
            this.layoutControlItem57.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem57.TextVisible = false;
            //
            // layoutControlItem58
            //
            this.layoutControlItem58.Control = this.cmbServersAdminTab;
            this.layoutControlItem58.Location = new System.Drawing.Point(68, 0);
            this.layoutControlItem58.Name = "layoutControlItem58";
            this.layoutControlItem58.Size = new System.Drawing.Size(235, 24);
            this.layoutControlItem58.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem58.TextVisible = false;
            //
            // emptySpaceItem41
            //
            this.emptySpaceItem41.AllowHotTrack = false;
            this.emptySpaceItem41.Location = new System.Drawing.Point(43, 0);
            this.emptySpaceItem41.Name = "emptySpaceItem41";
            this.emptySpaceItem41.Size = new System.Drawing.Size(25, 24);
            this.emptySpaceItem41.TextSize = new System.Drawing.Size(0, 0);
            //
            // emptySpaceItem42
            //
            this.emptySpaceItem42.AllowHotTrack = false;
            this.emptySpaceItem42.Location = new System.Drawing.Point(407, 0);
            this.emptySpaceItem42.Name = "emptySpaceItem42";
            this.emptySpaceItem42.Size = new System.Drawing.Size(15, 24);
            this.emptySpaceItem42.TextSize = new System.Drawing.Size(0, 0);
            //
            // layoutControlItem59
            //
            this.layoutControlItem59.Control = this.pbServers;
            this.layoutControlItem59.Location = new System.Drawing.Point(303, 0);
            this.layoutControlItem59.Name = "layoutControlItem59";
            this.layoutControlItem59.Size = new System.Drawing.Size(104, 24);
            this.layoutControlItem59.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem59.TextVisible = false;
            //
            // layoutControlItem60
            //
            this.layoutControlItem60.Control = this.lblDatabases;
            this.layoutControlItem60.Location = new System.Drawing.Point(0, 24);
            this.layoutControlItem60.Name = "layoutControlItem60";
            this.layoutControlItem60.Size = new System.Drawing.Size(57, 24);
            this.layoutControlItem60.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem60.TextVisible = false;
            //
            // layoutControlItem61
            //
            this.layoutControlItem61.Control = this.cmbDatabaseAdminTab;
            this.layoutControlItem61.Location = new System.Drawing.Point(68, 24);
            this.layoutControlItem61.Name = "layoutControlItem61";
            this.layoutControlItem61.Size = new System.Drawing.Size(235, 24);
            this.layoutControlItem61.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem61.TextVisible = false;
            //
            // layoutControlItem62
            //
            this.layoutControlItem62.Control = pbDatabases;
            this.layoutControlItem62.Location = new System.Drawing.Point(303, 24);
            this.layoutControlItem62.Name = "layoutControlItem62";
            this.layoutControlItem62.Size = new System.Drawing.Size(104, 24);
            this.layoutControlItem62.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem62.TextVisible = false;
            //
            // emptySpaceItem43
            //
            this.emptySpaceItem43.AllowHotTrack = false;
            this.emptySpaceItem43.Location = new System.Drawing.Point(57, 24);
            this.emptySpaceItem43.Name = "emptySpaceItem43";
            this.emptySpaceItem43.Size = new System.Drawing.Size(11, 24);
            this.emptySpaceItem43.TextSize = new System.Drawing.Size(0, 0);
            //
            // emptySpaceItem44
            //
            this.emptySpaceItem44.AllowHotTrack = false;
            this.emptySpaceItem44.Location = new System.Drawing.Point(407, 24);
            this.emptySpaceItem44.Name = "emptySpaceItem44";
            this.emptySpaceItem44.Size = new System.Drawing.Size(15, 24);
            this.emptySpaceItem44.TextSize = new System.Drawing.Size(0, 0);
            //
            // tlpCommitOtherChanges
            //
            this.tlpCommitOtherChanges.ColumnCount = 4;
            this.tlpCommitOtherChanges.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 70.57057F));
            this.tlpCommitOtherChanges.ColumnStyles.Add(new ColumnStyle());
            this.tlpCommitOtherChanges.ColumnStyles.Add(new ColumnStyle());
            this.tlpCommitOtherChanges.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 29.42943F));
            this.tlpCommitOtherChanges.Controls.Add(this.cbCommitOtherChanges, 0, 0);
            this.tlpCommitOtherChanges.Controls.Add(this.pbCommitOtherChanges, 2, 0);
            this.tlpCommitOtherChanges.Location = new System.Drawing.Point(30, 285);
            this.tlpCommitOtherChanges.Name = "tlpCommitOtherChanges";
            this.tlpCommitOtherChanges.RowCount = 1;
            this.tlpCommitOtherChanges.RowStyles.Add(new System.Windows.Forms.RowStyle(SizeType.Percent, 100F));
            this.tlpCommitOtherChanges.Size = new System.Drawing.Size(302, 27);
            this.tlpCommitOtherChanges.TabIndex = 258;
            // 
            // cbCommitOtherChanges
            //
            this.cbCommitOtherChanges.Location = new System.Drawing.Point(3, 3);
            this.cbCommitOtherChanges.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.cbCommitOtherChanges.Name = "cbCommitOtherChanges";
            this.cbCommitOtherChanges.Properties.Caption = Resources.ALLOW_COMMIT_OTHER_USER;
            this.cbCommitOtherChanges.Size = new System.Drawing.Size(196, 19);
            this.cbCommitOtherChanges.TabIndex = 258;
            this.cbCommitOtherChanges.CheckedChanged += new System.EventHandler(this.CbPoliciesCheckedChanged);
            // 
            // pbCommitOtherChanges
            //
            this.pbCommitOtherChanges.BackColor = System.Drawing.Color.Transparent;
            this.pbCommitOtherChanges.ControlSize = SelsaRen.Common.SourceControl.UI.Controls.ComparisonOptions.axInfoTip.TipSize.Small;
            this.pbCommitOtherChanges.Cursor = System.Windows.Forms.Cursors.Default;
            this.pbCommitOtherChanges.Description = "";
            this.pbCommitOtherChanges.HeaderText = "";
            this.pbCommitOtherChanges.Location = new System.Drawing.Point(200, 6);
            this.pbCommitOtherChanges.Margin = new System.Windows.Forms.Padding(0, 6, 3, 0);
            this.pbCommitOtherChanges.Name = "pbCommitOtherChanges";
            this.pbCommitOtherChanges.Size = new System.Drawing.Size(15, 15);
            this.pbCommitOtherChanges.TabIndex = 253;
            //
            // pnlMisc
            //
            this.pnlMisc.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.pnlMisc.Controls.Add(this.lblMisc);
            this.pnlMisc.Location = new System.Drawing.Point(3, 227);
            this.pnlMisc.MinimumSize = new System.Drawing.Size(450, 27);
            this.pnlMisc.Name = "pnlMisc";
            this.pnlMisc.Size = new System.Drawing.Size(561, 27);
            this.pnlMisc.TabIndex = 257;
            // 
            // lblMisc
            //
            this.lblMisc.Appearance.Font = new System.Drawing.Font("Tahoma", 11.25F);
            this.lblMisc.Appearance.Options.UseFont = true;
            this.lblMisc.Location = new System.Drawing.Point(2, 2);
            this.lblMisc.Name = "lblMisc";
            this.lblMisc.Size = new System.Drawing.Size(28, 18);
            this.lblMisc.TabIndex = 0;
            this.lblMisc.Text = "Misc";
            // 
            // tlpLogEnabled
            //
            this.tlpLogEnabled.ColumnCount = 4;
            this.tlpLogEnabled.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 29.12913F));
            this.tlpLogEnabled.ColumnStyles.Add(new ColumnStyle());
            this.tlpLogEnabled.ColumnStyles.Add(new ColumnStyle());
            this.tlpLogEnabled.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 70.87087F));
            this.tlpLogEnabled.Controls.Add(this.cbLogEnabled, 0, 0);
            this.tlpLogEnabled.Controls.Add(this.pbLogEnabled, 2, 0);
            this.tlpLogEnabled.Location = new System.Drawing.Point(30, 259);
            this.tlpLogEnabled.Name = "tlpLogEnabled";
            this.tlpLogEnabled.RowCount = 1;
            this.tlpLogEnabled.RowStyles.Add(new System.Windows.Forms.RowStyle(SizeType.Percent, 100F));
            this.tlpLogEnabled.Size = new System.Drawing.Size(309, 27);
            this.tlpLogEnabled.TabIndex = 256;
            // 
            // cbLogEnabled
            //
            this.cbLogEnabled.Location = new System.Drawing.Point(3, 3);
            this.cbLogEnabled.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.cbLogEnabled.Name = "cbLogEnabled";
            this.cbLogEnabled.Properties.Caption = "Log changes";
            this.cbLogEnabled.Size = new System.Drawing.Size(80, 19);
            this.cbLogEnabled.TabIndex = 258;
            this.cbLogEnabled.CheckedChanged += new System.EventHandler(this.CbPoliciesCheckedChanged);
            // 
            // pbLogEnabled
            //
            this.pbLogEnabled.BackColor = System.Drawing.Color.Transparent;
            this.pbLogEnabled.ControlSize = SelsaRen.Common.SourceControl.UI.Controls.ComparisonOptions.axInfoTip.TipSize.Small;
            this.pbLogEnabled.Cursor = System.Windows.Forms.Cursors.Default;
            this.pbLogEnabled.Description = "";
            this.pbLogEnabled.HeaderText = "";
            this.pbLogEnabled.Location = new System.Drawing.Point(84, 6);
            this.pbLogEnabled.Margin = new System.Windows.Forms.Padding(0, 6, 3, 0);
            this.pbLogEnabled.Name = "pbLogEnabled";
            this.pbLogEnabled.Size = new System.Drawing.Size(15, 15);
            this.pbLogEnabled.TabIndex = 253;
            //
            // tlpRestrictive
            //
            this.tlpRestrictive.ColumnCount = 4;
            this.tlpRestrictive.ColumnStyles.Add(new ColumnStyle());
            this.tlpRestrictive.ColumnStyles.Add(new ColumnStyle());
            this.tlpRestrictive.ColumnStyles.Add(new ColumnStyle());
            this.tlpRestrictive.ColumnStyles.Add(new ColumnStyle());
            this.tlpRestrictive.Controls.Add(this.cbRestrictive, 0, 0);
            this.tlpRestrictive.Controls.Add(this.pbRestrictiveIcon, 1, 0);
            this.tlpRestrictive.Controls.Add(this.lblRestrictiveCaption, 2, 0);
            this.tlpRestrictive.Controls.Add(this.pbRestrictive, 3, 0);
            this.tlpRestrictive.Location = new System.Drawing.Point(30, 190);
            this.tlpRestrictive.Name = "tlpRestrictive";
            this.tlpRestrictive.RowCount = 1;
            this.tlpRestrictive.RowStyles.Add(new System.Windows.Forms.RowStyle(SizeType.Percent, 100F));
            this.tlpRestrictive.Size = new System.Drawing.Size(276, 26);
            this.tlpRestrictive.TabIndex = 254;
            // 
            // cbRestrictive
            //
            this.cbRestrictive.Location = new System.Drawing.Point(3, 3);
            this.cbRestrictive.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.cbRestrictive.Name = "cbRestrictive";
            this.cbRestrictive.Properties.Caption = "";
            this.cbRestrictive.Size = new System.Drawing.Size(19, 19);
            this.cbRestrictive.TabIndex = 258;
            this.cbRestrictive.CheckedChanged += new System.EventHandler(this.CbPoliciesCheckedChanged);
            // 
            // pbRestrictiveIcon
            //
            this.pbRestrictiveIcon.Cursor = System.Windows.Forms.Cursors.Default;
            this.pbRestrictiveIcon.Location = new System.Drawing.Point(25, 3);
            this.pbRestrictiveIcon.Name = "pbRestrictiveIcon";
            this.pbRestrictiveIcon.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pbRestrictiveIcon.Properties.Appearance.Options.UseBackColor = true;
            this.pbRestrictiveIcon.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pbRestrictiveIcon.Properties.ShowMenu = false;
            this.pbRestrictiveIcon.Properties.ZoomAccelerationFactor = 1D;
            this.pbRestrictiveIcon.Size = new System.Drawing.Size(15, 15);
            this.pbRestrictiveIcon.TabIndex = 259;
            // 
            // lblRestrictiveCaption
            //
            this.lblRestrictiveCaption.Appearance.Font = new System.Drawing.Font("Tahoma", 8F);
            this.lblRestrictiveCaption.Appearance.Options.UseFont = true;
            this.lblRestrictiveCaption.Location = new System.Drawing.Point(46, 3);
            this.lblRestrictiveCaption.Name = "lblRestrictiveCaption";
            this.lblRestrictiveCaption.Size = new System.Drawing.Size(51, 13);
            this.lblRestrictiveCaption.TabIndex = 0;
            this.lblRestrictiveCaption.Text = "Restrictive";
            // 
            // pbRestrictive
            //
            this.pbRestrictive.BackColor = System.Drawing.Color.Transparent;
            this.pbRestrictive.ControlSize = SelsaRen.Common.SourceControl.UI.Controls.ComparisonOptions.axInfoTip.TipSize.Small;
            this.pbRestrictive.Cursor = System.Windows.Forms.Cursors.Default;
            this.pbRestrictive.Description = "";
            this.pbRestrictive.HeaderText = "";
            this.pbRestrictive.Location = new System.Drawing.Point(100, 3);
            this.pbRestrictive.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.pbRestrictive.Name = "pbRestrictive";
            this.pbRestrictive.Size = new System.Drawing.Size(15, 15);
            this.pbRestrictive.TabIndex = 253;
            //
            // tlpPermissive
            //
            this.tlpPermissive.ColumnCount = 4;
            this.tlpPermissive.ColumnStyles.Add(new ColumnStyle());
            this.tlpPermissive.ColumnStyles.Add(new ColumnStyle());
            this.tlpPermissive.ColumnStyles.Add(new ColumnStyle());
            this.tlpPermissive.ColumnStyles.Add(new ColumnStyle());
            this.tlpPermissive.Controls.Add(this.cbPermissive, 0, 0);
            this.tlpPermissive.Controls.Add(this.pbPermissiveIcon, 1, 0);
            this.tlpPermissive.Controls.Add(this.lblPermissiveCaption, 2, 0);
            this.tlpPermissive.Controls.Add(this.pbPermissive, 3, 0);
            this.tlpPermissive.Location = new System.Drawing.Point(30, 164);
            this.tlpPermissive.Name = "tlpPermissive";
            this.tlpPermissive.RowCount = 1;
            this.tlpPermissive.RowStyles.Add(new System.Windows.Forms.RowStyle(SizeType.Percent, 100F));
            this.tlpPermissive.Size = new System.Drawing.Size(276, 27);
            this.tlpPermissive.TabIndex = 20;
            // 
            // cbPermissive
            //
            this.cbPermissive.Location = new System.Drawing.Point(3, 3);
            this.cbPermissive.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.cbPermissive.Name = "cbPermissive";
            this.cbPermissive.Properties.Caption = "";
            this.cbPermissive.Size = new System.Drawing.Size(19, 19);
            this.cbPermissive.TabIndex = 258;
            this.cbPermissive.CheckedChanged += new System.EventHandler(this.CbPoliciesCheckedChanged);
            // 
            // pbPermissiveIcon
            //
            this.pbPermissiveIcon.Cursor = System.Windows.Forms.Cursors.Default;
            this.pbPermissiveIcon.Location = new System.Drawing.Point(25, 3);
            this.pbPermissiveIcon.Name = "pbPermissiveIcon";
            this.pbPermissiveIcon.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pbPermissiveIcon.Properties.Appearance.Options.UseBackColor = true;
            this.pbPermissiveIcon.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pbPermissiveIcon.Properties.ShowMenu = false;
            this.pbPermissiveIcon.Properties.ZoomAccelerationFactor = 1D;
            this.pbPermissiveIcon.Size = new System.Drawing.Size(15, 15);
            this.pbPermissiveIcon.TabIndex = 259;
            // 
            // lblPermissiveCaption
            //
            this.lblPermissiveCaption.Appearance.Font = new System.Drawing.Font("Tahoma", 8F);
            this.lblPermissiveCaption.Appearance.Options.UseFont = true;
            this.lblPermissiveCaption.Location = new System.Drawing.Point(46, 3);
            this.lblPermissiveCaption.Name = "lblPermissiveCaption";
            this.lblPermissiveCaption.Size = new System.Drawing.Size(50, 13);
            this.lblPermissiveCaption.TabIndex = 0;
            this.lblPermissiveCaption.Text = "Permissive";
            // 
            // pbPermissive
            //
            this.pbPermissive.BackColor = System.Drawing.Color.Transparent;
            this.pbPermissive.ControlSize = SelsaRen.Common.SourceControl.UI.Controls.ComparisonOptions.axInfoTip.TipSize.Small;
            this.pbPermissive.Cursor = System.Windows.Forms.Cursors.Default;
            this.pbPermissive.Description = "";
            this.pbPermissive.HeaderText = "";
            this.pbPermissive.Location = new System.Drawing.Point(99, 3);
            this.pbPermissive.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.pbPermissive.Name = "pbPermissive";
            this.pbPermissive.Size = new System.Drawing.Size(15, 15);
            this.pbPermissive.TabIndex = 253;
            //
            // tlpOptional
            //
            this.tlpOptional.ColumnCount = 4;
            this.tlpOptional.ColumnStyles.Add(new ColumnStyle());
            this.tlpOptional.ColumnStyles.Add(new ColumnStyle());
            this.tlpOptional.ColumnStyles.Add(new ColumnStyle());
            this.tlpOptional.ColumnStyles.Add(new ColumnStyle());
            this.tlpOptional.Controls.Add(this.cbOptional, 0, 0);
            this.tlpOptional.Controls.Add(this.pbOptionalIcon, 1, 0);
            this.tlpOptional.Controls.Add(this.lblOptionalCaption, 2, 0);
            this.tlpOptional.Controls.Add(this.pbOptional, 3, 0);
            this.tlpOptional.Location = new System.Drawing.Point(30, 138);
            this.tlpOptional.Name = "tlpOptional";
            this.tlpOptional.RowCount = 1;
            this.tlpOptional.RowStyles.Add(new System.Windows.Forms.RowStyle(SizeType.Percent, 100F));
            this.tlpOptional.Size = new System.Drawing.Size(240, 27);
            this.tlpOptional.TabIndex = 19;
            // 
            // cbOptional
            //
            this.cbOptional.Location = new System.Drawing.Point(3, 3);
            this.cbOptional.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.cbOptional.Name = "cbOptional";
            this.cbOptional.Properties.Caption = "";
            this.cbOptional.Size = new System.Drawing.Size(19, 19);
            this.cbOptional.TabIndex = 258;
            this.cbOptional.CheckedChanged += new System.EventHandler(this.CbPoliciesCheckedChanged);
            //
            // pbOptionalIcon
            //
            this.pbOptionalIcon.Cursor = System.Windows.Forms.Cursors.Default;
            this.pbOptionalIcon.Location = new System.Drawing.Point(25, 3);
            this.pbOptionalIcon.Name = "pbOptionalIcon";
            this.pbOptionalIcon.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pbOptionalIcon.Properties.Appearance.Options.UseBackColor = true;
            this.pbOptionalIcon.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pbOptionalIcon.Properties.ShowMenu = false;
            this.pbOptionalIcon.Properties.ZoomAccelerationFactor = 1D;
            this.pbOptionalIcon.Size = new System.Drawing.Size(16, 16);
            this.pbOptionalIcon.TabIndex = 259;
            // 
            // lblOptionalCaption
            //
            this.lblOptionalCaption.Appearance.Font = new System.Drawing.Font("Tahoma", 8F);
            this.lblOptionalCaption.Appearance.Options.UseFont = true;
            this.lblOptionalCaption.Location = new System.Drawing.Point(47, 3);
            this.lblOptionalCaption.Name = "lblOptionalCaption";
            this.lblOptionalCaption.Size = new System.Drawing.Size(40, 13);
            this.lblOptionalCaption.TabIndex = 0;
            this.lblOptionalCaption.Text = "Optional";
            // 
            // pbOptional
            //
            this.pbOptional.BackColor = System.Drawing.Color.Transparent;
            this.pbOptional.ControlSize = SelsaRen.Common.SourceControl.UI.Controls.ComparisonOptions.axInfoTip.TipSize.Small;
            this.pbOptional.Cursor = System.Windows.Forms.Cursors.Default;
            this.pbOptional.Description = "";
            this.pbOptional.HeaderText = "";
            this.pbOptional.Location = new System.Drawing.Point(90, 3);
            this.pbOptional.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.pbOptional.Name = "pbOptional";
            this.pbOptional.Size = new System.Drawing.Size(15, 15);
            this.pbOptional.TabIndex = 253;
            //
            // pnlPolicies
            //
            this.pnlPolicies.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.pnlPolicies.Controls.Add(this.lblPolicies);
            this.pnlPolicies.Location = new System.Drawing.Point(3, 105);
            this.pnlPolicies.MinimumSize = new System.Drawing.Size(450, 27);
            this.pnlPolicies.Name = "pnlPolicies";
            this.pnlPolicies.Size = new System.Drawing.Size(561, 27);
            this.pnlPolicies.TabIndex = 17;
            // 
            // lblPolicies
            //
            this.lblPolicies.Appearance.Font = new System.Drawing.Font("Tahoma", 11.25F);
            this.lblPolicies.Appearance.Options.UseFont = true;
            this.lblPolicies.Location = new System.Drawing.Point(2, 2);
            this.lblPolicies.Name = "lblPolicies";
            this.lblPolicies.Size = new System.Drawing.Size(44, 18);
            this.lblPolicies.TabIndex = 0;
            this.lblPolicies.Text = "Policies";
            //
            // pnlConnection
            //
            this.pnlConnection.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.pnlConnection.Controls.Add(this.lblConnection);
            this.pnlConnection.Location = new System.Drawing.Point(3, 1);
            this.pnlConnection.MinimumSize = new System.Drawing.Size(450, 27);
            this.pnlConnection.Name = "pnlConnection";
            this.pnlConnection.Size = new System.Drawing.Size(561, 27);
            this.pnlConnection.TabIndex = 9;
            // 
            // lblConnection
            //
            this.lblConnection.Appearance.Font = new System.Drawing.Font("Tahoma", 11.25F);
            this.lblConnection.Appearance.Options.UseFont = true;
            this.lblConnection.Location = new System.Drawing.Point(2, 2);
            this.lblConnection.Name = "lblConnection";
            this.lblConnection.Size = new System.Drawing.Size(71, 18);
            this.lblConnection.TabIndex = 0;
            this.lblConnection.Text = "Connection";
            //
            // npShortcuts
            //
            this.npShortcuts.AutoScroll = true;
            this.npShortcuts.Caption = "npShortcuts";
            this.npShortcuts.Controls.Add(this.shortcuts);
            this.npShortcuts.Controls.Add(this.pnlShortcuts);
            this.npShortcuts.Name = "npShortcuts";
        }
    }
}

namespace SelsaRen.Common.UI.Controls
{
    partial class AxConnectToDB
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Janus.Windows.GridEX.GridEXLayout gexSnapshotInfo_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AxConnectToDB));
            this.axBackupDataSourceEditor = new AxBackupDataSourceEditor();
            this.lblSnapshot = new System.Windows.Forms.Label();
            this.edtSnapshot = new Janus.Windows.GridEX.EditControls.EditBox();
            this.gexSnapshotInfo = new Janus.Windows.GridEX.GridEX();
            this.cmbSourceType = new Janus.Windows.EditControls.UIComboBox();
            this.lblSource = new System.Windows.Forms.Label();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.sqlServerDatasourceEditor = new SqlServerDatasourceEditor();
            this.tlpSnapshot = new System.Windows.Forms.TableLayoutPanel();
            this.btnBrowse = new SelsaRen.Common.Metro.AxMetroButton();
            this.tlpMain = new System.Windows.Forms.TableLayoutPanel();
            ((System.ComponentModel.ISupportInitialize)(this.gexSnapshotInfo)).BeginInit();
            this.tlpSnapshot.SuspendLayout();
            this.tlpMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // axBackupDataSourceEditor
            // 
            this.axBackupDataSourceEditor.BackColor = System.Drawing.Color.Transparent;
            this.tlpMain.SetColumnSpan(this.axBackupDataSourceEditor, 2);
            this.axBackupDataSourceEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.axBackupDataSourceEditor.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.axBackupDataSourceEditor.Location = new System.Drawing.Point(3, 323);
            this.axBackupDataSourceEditor.Name = "axBackupDataSourceEditor";
            this.axBackupDataSourceEditor.Padding = new System.Windows.Forms.Padding(3);
            this.axBackupDataSourceEditor.Size = new System.Drawing.Size(388, 231);
            this.axBackupDataSourceEditor.TabIndex = 0;
            // 
            // lblSnapshot
            // 
            this.lblSnapshot.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblSnapshot.Location = new System.Drawing.Point(3, 10);
            this.lblSnapshot.Name = "lblSnapshot";
            this.lblSnapshot.Size = new System.Drawing.Size(84, 28);
            this.lblSnapshot.TabIndex = 0;
            this.lblSnapshot.Text = "Snapshot:";
            this.lblSnapshot.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edtSnapshot
            // 
            this.edtSnapshot.Dock = System.Windows.Forms.DockStyle.Fill;
            this.edtSnapshot.Location = new System.Drawing.Point(93, 13);
            this.edtSnapshot.Name = "edtSnapshot";
            this.edtSnapshot.Size = new System.Drawing.Size(272, 22);
            this.edtSnapshot.TabIndex = 1;
            this.edtSnapshot.TextChanged += new System.EventHandler(this.edtSnapshot_TextChanged);
            // 
            // gexSnapshotInfo
            // 
            this.gexSnapshotInfo.AllowCardSizing = false;
            this.gexSnapshotInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gexSnapshotInfo.BorderStyle = Janus.Windows.GridEX.BorderStyle.None;
            this.gexSnapshotInfo.CardBorders = false;
            this.gexSnapshotInfo.CardHeaders = false;
            this.gexSnapshotInfo.CardSpacing = 0;
            this.gexSnapshotInfo.CardWidth = 335;
            this.gexSnapshotInfo.ColumnAutoResize = true;
            this.tlpSnapshot.SetColumnSpan(this.gexSnapshotInfo, 2);
            gexSnapshotInfo_DesignTimeLayout.LayoutString = resources.GetString("gexSnapshotInfo_DesignTimeLayout.LayoutString");
            this.gexSnapshotInfo.DesignTimeLayout = gexSnapshotInfo_DesignTimeLayout;
            this.gexSnapshotInfo.GroupByBoxVisible = false;
            this.gexSnapshotInfo.Location = new System.Drawing.Point(30, 53);
            this.gexSnapshotInfo.Margin = new System.Windows.Forms.Padding(30, 15, 3, 3);
            this.gexSnapshotInfo.Name = "gexSnapshotInfo";
            this.gexSnapshotInfo.Size = new System.Drawing.Size(335, 60);
            this.gexSnapshotInfo.TabIndex = 3;
            this.gexSnapshotInfo.TabKeyBehavior = Janus.Windows.GridEX.TabKeyBehavior.ControlNavigation;
            this.gexSnapshotInfo.View = Janus.Windows.GridEX.View.SingleCard;
            // 
            // cmbSourceType
            // 
            this.cmbSourceType.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
            this.cmbSourceType.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cmbSourceType.FlatBorderColor = System.Drawing.Color.Black;
            this.cmbSourceType.Location = new System.Drawing.Point(120, 3);
            this.cmbSourceType.Margin = new System.Windows.Forms.Padding(3, 3, 26, 3);
            this.cmbSourceType.MaxDropDownItems = 10;
            this.cmbSourceType.Name = "cmbSourceType";
            this.cmbSourceType.Size = new System.Drawing.Size(248, 22);
            this.cmbSourceType.Sorted = true;
            this.cmbSourceType.TabIndex = 1;
            this.cmbSourceType.SelectedIndexChanged += new System.EventHandler(this.cmbSourceType_SelectedIndexChanged);
            // 
            // lblSource
            // 
            this.lblSource.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblSource.Location = new System.Drawing.Point(3, 3);
            this.lblSource.Margin = new System.Windows.Forms.Padding(3);
            this.lblSource.Name = "lblSource";
            this.lblSource.Size = new System.Drawing.Size(111, 22);
            this.lblSource.TabIndex = 0;
            this.lblSource.Text = "Data source type:";
            this.lblSource.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // sqlServerDatasourceEditor
            // 
            this.sqlServerDatasourceEditor.AuthenticationFieldEnabled = true;
            this.sqlServerDatasourceEditor.AutoSize = true;
            this.sqlServerDatasourceEditor.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.sqlServerDatasourceEditor.BackColor = System.Drawing.Color.Transparent;
            this.tlpMain.SetColumnSpan(this.sqlServerDatasourceEditor, 2);
            this.sqlServerDatasourceEditor.DatabaseFieldEnabled = true;
            this.sqlServerDatasourceEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sqlServerDatasourceEditor.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sqlServerDatasourceEditor.Location = new System.Drawing.Point(3, 31);
            this.sqlServerDatasourceEditor.Name = "sqlServerDatasourceEditor";
            this.sqlServerDatasourceEditor.PromptChooseDatabase = "Choose database please.";
            this.sqlServerDatasourceEditor.ServerFieldEnabled = true;
            this.sqlServerDatasourceEditor.ShowOptionsLink = false;
            this.sqlServerDatasourceEditor.ShowSystemDatabases = true;
            this.sqlServerDatasourceEditor.Size = new System.Drawing.Size(388, 164);
            this.sqlServerDatasourceEditor.TabIndex = 0;
            // 
            // tlpSnapshot
            // 
            this.tlpSnapshot.AutoSize = true;
            this.tlpSnapshot.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tlpSnapshot.BackColor = System.Drawing.Color.Transparent;
            this.tlpSnapshot.ColumnCount = 3;
            this.tlpMain.SetColumnSpan(this.tlpSnapshot, 2);
            this.tlpSnapshot.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpSnapshot.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpSnapshot.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpSnapshot.Controls.Add(this.gexSnapshotInfo, 0, 1);
            this.tlpSnapshot.Controls.Add(this.lblSnapshot, 0, 0);
            this.tlpSnapshot.Controls.Add(this.edtSnapshot, 1, 0);
            this.tlpSnapshot.Controls.Add(this.btnBrowse, 2, 0);
            this.tlpSnapshot.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpSnapshot.Location = new System.Drawing.Point(3, 201);
            this.tlpSnapshot.Name = "tlpSnapshot";
            this.tlpSnapshot.Padding = new System.Windows.Forms.Padding(0, 10, 0, 0);
            this.tlpSnapshot.RowCount = 3;
            this.tlpSnapshot.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpSnapshot.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpSnapshot.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpSnapshot.Size = new System.Drawing.Size(388, 116);
            this.tlpSnapshot.TabIndex = 3;
            // 
            // btnBrowse
            // 
            this.btnBrowse.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnBrowse.BackColor = System.Drawing.Color.Transparent;
            this.btnBrowse.Location = new System.Drawing.Point(368, 13);
            this.btnBrowse.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.ShowImage = true;
            this.btnBrowse.Size = new System.Drawing.Size(20, 20);
            this.btnBrowse.TabIndex = 4;
            this.btnBrowse.Text = "";
            this.btnBrowse.TitleImage = SelsaRen.Common.Properties.Resources.Folder_Open_16;
            this.btnBrowse.ToolTip = null;
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // tlpMain
            // 
            this.tlpMain.AutoSize = true;
            this.tlpMain.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tlpMain.ColumnCount = 2;
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpMain.Controls.Add(this.axBackupDataSourceEditor, 0, 3);
            this.tlpMain.Controls.Add(this.sqlServerDatasourceEditor, 0, 1);
            this.tlpMain.Controls.Add(this.tlpSnapshot, 0, 2);
            this.tlpMain.Controls.Add(this.cmbSourceType, 1, 0);
            this.tlpMain.Controls.Add(this.lblSource, 0, 0);
            this.tlpMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpMain.Location = new System.Drawing.Point(0, 0);
            this.tlpMain.Name = "tlpMain";
            this.tlpMain.RowCount = 4;
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.Size = new System.Drawing.Size(394, 352);
            this.tlpMain.TabIndex = 5;
            // 
            // AxConnectToDB
            // 
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.tlpMain);
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "AxConnectToDB";
            this.Size = new System.Drawing.Size(394, 352);
            ((System.ComponentModel.ISupportInitialize)(this.gexSnapshotInfo)).EndInit();
            this.tlpSnapshot.ResumeLayout(false);
            this.tlpSnapshot.PerformLayout();
            this.tlpMain.ResumeLayout(false);
            this.tlpMain.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblSource;
        private Janus.Windows.GridEX.EditControls.EditBox edtSnapshot;
        private Janus.Windows.EditControls.UIComboBox cmbSourceType;
        private System.Windows.Forms.Label lblSnapshot;
        private Janus.Windows.GridEX.GridEX gexSnapshotInfo;
        private System.Windows.Forms.ToolTip toolTip;
        private AxBackupDataSourceEditor axBackupDataSourceEditor;
        private SqlServerDatasourceEditor sqlServerDatasourceEditor;
        private System.Windows.Forms.TableLayoutPanel tlpSnapshot;
        private System.Windows.Forms.TableLayoutPanel tlpMain;
        private SelsaRen.Common.Metro.AxMetroButton btnBrowse;
    }
}

namespace SelsaRen.Common.UI.Controls
{
    using System.Windows.Forms;
    using SelsaRen.Common.Metro;

	partial class AxBackupDataSourceEditor
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AxBackupDataSourceEditor));
            Janus.Windows.GridEX.GridEXLayout gexBackupInfo_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            Janus.Windows.Common.Layouts.JanusLayoutReference gexBackupInfo_DesignTimeLayout_Reference_0 = new Janus.Windows.Common.Layouts.JanusLayoutReference("GridEXLayoutData.RootTable.Columns.Column1.ButtonImage");
            Janus.Windows.Common.Layouts.JanusLayoutReference gexBackupInfo_DesignTimeLayout_Reference_1 = new Janus.Windows.Common.Layouts.JanusLayoutReference("GridEXLayoutData.RootTable.Columns.Column1.HeaderImage");
            this.btnAddBackupFiles = new SelsaRen.Common.Metro.AxMetroButton();
            this.gexBackupInfo = new Janus.Windows.GridEX.GridEX();
            this.tlpMain = new System.Windows.Forms.TableLayoutPanel();
            ((System.ComponentModel.ISupportInitialize)(this.gexBackupInfo)).BeginInit();
            this.tlpMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnAddBackupFiles
            // 
            this.btnAddBackupFiles.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnAddBackupFiles.BackColor = System.Drawing.Color.Transparent;
            this.btnAddBackupFiles.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnAddBackupFiles.Location = new System.Drawing.Point(481, 257);
            this.btnAddBackupFiles.Margin = new System.Windows.Forms.Padding(3);
            this.btnAddBackupFiles.Name = "btnAddBackupFiles";
            this.btnAddBackupFiles.ShowImage = true;
            this.btnAddBackupFiles.Size = new System.Drawing.Size(85, 36);
            this.btnAddBackupFiles.TabIndex = 2;
            this.btnAddBackupFiles.Text = "Add";
            this.btnAddBackupFiles.TitleImage = ((System.Drawing.Image)(resources.GetObject("btnAddBackupFiles.TitleImage")));
            this.btnAddBackupFiles.Click += new System.EventHandler(this.btnAddBackupFiles_Click);
            // 
            // gexBackupInfo
            // 
            this.gexBackupInfo.AllowCardSizing = false;
            this.gexBackupInfo.AlternatingRowFormatStyle.BackColor = System.Drawing.Color.White;
            this.gexBackupInfo.BackColor = System.Drawing.Color.White;
            this.gexBackupInfo.BorderStyle = Janus.Windows.GridEX.BorderStyle.None;
            this.gexBackupInfo.CardBorders = false;
            this.gexBackupInfo.CardHeaders = false;
            this.gexBackupInfo.CardSpacing = 0;
            this.gexBackupInfo.CardWidth = 325;
            this.gexBackupInfo.ControlStyle.ButtonAppearance = Janus.Windows.GridEX.ButtonAppearance.Regular;
            this.gexBackupInfo.ControlStyle.ControlColor = System.Drawing.Color.White;
            this.gexBackupInfo.ControlStyle.ControlTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            this.gexBackupInfo.ControlStyle.HoverBaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(43)))), ((int)(((byte)(87)))), ((int)(((byte)(154)))));
            this.gexBackupInfo.ControlStyle.HoverBlendColor = System.Drawing.Color.White;
            this.gexBackupInfo.ControlStyle.ScrollBarColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(234)))), ((int)(((byte)(234)))));
            this.gexBackupInfo.ControlStyle.WindowColor = System.Drawing.Color.White;
            this.gexBackupInfo.ControlStyle.WindowTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
            gexBackupInfo_DesignTimeLayout_Reference_0.Instance = ((object)(resources.GetObject("gexBackupInfo_DesignTimeLayout_Reference_0.Instance")));
            gexBackupInfo_DesignTimeLayout_Reference_1.Instance = ((object)(resources.GetObject("gexBackupInfo_DesignTimeLayout_Reference_1.Instance")));
            gexBackupInfo_DesignTimeLayout.LayoutReferences.AddRange(new Janus.Windows.Common.Layouts.JanusLayoutReference[] {
            gexBackupInfo_DesignTimeLayout_Reference_0,
            gexBackupInfo_DesignTimeLayout_Reference_1});
            gexBackupInfo_DesignTimeLayout.LayoutString = resources.GetString("gexBackupInfo_DesignTimeLayout.LayoutString");
            this.gexBackupInfo.DesignTimeLayout = gexBackupInfo_DesignTimeLayout;
            this.gexBackupInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gexBackupInfo.FlatBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(171)))), ((int)(((byte)(171)))), ((int)(((byte)(171)))));
            this.gexBackupInfo.FocusCellDisplayMode = Janus.Windows.GridEX.FocusCellDisplayMode.UseSelectedFormatStyle;
            this.gexBackupInfo.FocusCellFormatStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(43)))), ((int)(((byte)(87)))), ((int)(((byte)(154)))));
            this.gexBackupInfo.FocusCellFormatStyle.ForeColor = System.Drawing.Color.White;
            this.gexBackupInfo.FocusStyle = Janus.Windows.GridEX.FocusStyle.Solid;
            this.gexBackupInfo.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.gexBackupInfo.GridLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(171)))), ((int)(((byte)(171)))), ((int)(((byte)(171)))));
            this.gexBackupInfo.GridLines = Janus.Windows.GridEX.GridLines.Vertical;
            this.gexBackupInfo.GroupByBoxVisible = false;
            this.gexBackupInfo.HeaderFormatStyle.Appearance = Janus.Windows.GridEX.Appearance.FlatBorderless;
            this.gexBackupInfo.HeaderFormatStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(234)))), ((int)(((byte)(234)))));
            this.gexBackupInfo.HeaderFormatStyle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
            this.gexBackupInfo.Hierarchical = true;
            this.gexBackupInfo.Indent = 16;
            this.gexBackupInfo.LinkFormatStyle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(43)))), ((int)(((byte)(87)))), ((int)(((byte)(154)))));
            this.gexBackupInfo.Location = new System.Drawing.Point(0, 0);
            this.gexBackupInfo.Margin = new System.Windows.Forms.Padding(0);
            this.gexBackupInfo.Name = "gexBackupInfo";
            this.gexBackupInfo.RowFormatStyle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
            this.gexBackupInfo.SelectedFormatStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(43)))), ((int)(((byte)(87)))), ((int)(((byte)(154)))));
            this.gexBackupInfo.SelectedFormatStyle.BackColorGradient = System.Drawing.Color.Empty;
            this.gexBackupInfo.SelectedFormatStyle.ForeColor = System.Drawing.Color.White;
            this.gexBackupInfo.SelectedInactiveFormatStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(43)))), ((int)(((byte)(87)))), ((int)(((byte)(154)))));
            this.gexBackupInfo.SelectedInactiveFormatStyle.ForeColor = System.Drawing.Color.White;
            this.gexBackupInfo.Size = new System.Drawing.Size(569, 254);
            this.gexBackupInfo.TabIndex = 1;
            this.gexBackupInfo.TabKeyBehavior = Janus.Windows.GridEX.TabKeyBehavior.ControlNavigation;
            this.gexBackupInfo.TableHeaderFormatStyle.BackColor = System.Drawing.Color.White;
            this.gexBackupInfo.ThemedAreas = Janus.Windows.GridEX.ThemedArea.None;
            this.gexBackupInfo.TreeLines = false;
            this.gexBackupInfo.RowCheckStateChanged += new Janus.Windows.GridEX.RowCheckStateChangeEventHandler(this.gexBackupInfo_RowCheckStateChanged);
            this.gexBackupInfo.GetChildList += new Janus.Windows.GridEX.GetChildListEventHandler(this.gexBackupInfo_GetChildList);
            this.gexBackupInfo.FormattingRow += new Janus.Windows.GridEX.RowLoadEventHandler(this.gexBackupInfo_FormattingRow);
            this.gexBackupInfo.EditingCell += new Janus.Windows.GridEX.EditingCellEventHandler(this.gexBackupInfo_EditingCell);
            this.gexBackupInfo.ColumnButtonClick += new Janus.Windows.GridEX.ColumnActionEventHandler(this.gexBackupInfo_ColumnButtonClick);
            this.gexBackupInfo.ColumnHeaderClick += new Janus.Windows.GridEX.ColumnActionEventHandler(this.gexBackupInfo_ColumnHeaderClick);
            this.gexBackupInfo.DrawGridArea += new Janus.Windows.GridEX.DrawGridAreaEventHandler(this.gexBackupInfo_DrawGridArea);
            // 
            // tlpMain
            // 
            this.tlpMain.AutoSize = true;
            this.tlpMain.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tlpMain.ColumnCount = 1;
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpMain.Controls.Add(this.gexBackupInfo, 0, 0);
            this.tlpMain.Controls.Add(this.btnAddBackupFiles, 0, 1);
            this.tlpMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpMain.Location = new System.Drawing.Point(3, 3);
            this.tlpMain.Name = "tlpMain";
            this.tlpMain.RowCount = 2;
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.Size = new System.Drawing.Size(569, 296);
            this.tlpMain.TabIndex = 5;
            // 
            // user control
            // 
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tlpMain);
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "AxBackupDataSourceEditor";
            this.Padding = new System.Windows.Forms.Padding(3);
            this.Size = new System.Drawing.Size(575, 302);
            ((System.ComponentModel.ISupportInitialize)(this.gexBackupInfo)).EndInit();
            this.tlpMain.ResumeLayout(false);
            this.tlpMain.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		#endregion

		private AxMetroButton btnAddBackupFiles;
        private Janus.Windows.GridEX.GridEX gexBackupInfo;
        private TableLayoutPanel tlpMain;
    }
}

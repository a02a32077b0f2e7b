namespace SelsaRen.Complete
{
	partial class EditAlertForm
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
		#region Visual Studio Generated Code

		/// <summary>
		/// Code for initializing controls
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditAlertForm));
			Janus.Windows.GridEX.GridEXLayout gridRules_Layout_0 = new Janus.Windows.GridEX.GridEXLayout();
			this.lblSnippetName = new System.Windows.Forms.Label();
			this.textDescription = new Janus.Windows.GridEX.EditControls.EditBox();
			this.lblDescription = new System.Windows.Forms.Label();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.tblLayPnlForBtns = new System.Windows.Forms.TableLayoutPanel();
			this.tlpMainTable = new System.Windows.Forms.TableLayoutPanel();
			this.gridRules = new Janus.Windows.GridEX.GridEX();
			this.tvConnections = new System.Windows.Forms.TreeView();
			this.imgList = new System.Windows.Forms.ImageList(this.components);
			this.textName = new Janus.Windows.GridEX.EditControls.EditBox();
			this.btnDelete = new SelsaRen.Common.Metro.AxMetroButton();
			this.btnAdd = new SelsaRen.Common.Metro.AxMetroButton();
			this.contextTreeView = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.ctxCheckAll = new System.Windows.Forms.ToolStripMenuItem();
			this.ctxUncheckAll = new System.Windows.Forms.ToolStripMenuItem();
			this.usrBottomBar.SuspendLayout();
			this.tblLayPnlForBtns.SuspendLayout();
			this.tlpMainTable.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridRules)).BeginInit();
			this.contextTreeView.SuspendLayout();
			this.SuspendLayout();
			// 
			// usrBottomBar
			// 
			this.usrBottomBar.Controls.Add(this.tblLayPnlForBtns);
			this.usrBottomBar.Location = new System.Drawing.Point(1, 662);
			this.usrBottomBar.Size = new System.Drawing.Size(801, 41);
			this.usrBottomBar.TabIndex = 4;
			// 
			// lblSnippetName
			// 
			this.lblSnippetName.BackColor = System.Drawing.Color.Transparent;
			this.lblSnippetName.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.lblSnippetName.Font = new System.Drawing.Font("Segoe UI", 8.25F);
			this.lblSnippetName.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
			this.lblSnippetName.Location = new System.Drawing.Point(271, 3);
			this.lblSnippetName.Margin = new System.Windows.Forms.Padding(3);
			this.lblSnippetName.Name = "lblSnippetName";
			this.lblSnippetName.Size = new System.Drawing.Size(40, 22);
			this.lblSnippetName.TabIndex = 0;
			this.lblSnippetName.Text = "Name:";
			this.lblSnippetName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// textDescription
			// 
			this.textDescription.BorderStyle = Janus.Windows.GridEX.BorderStyle.FixedSingle;
			this.tlpMainTable.SetColumnSpan(this.textDescription, 4);
			this.textDescription.ControlStyle.ButtonAppearance = Janus.Windows.GridEX.ButtonAppearance.Flat;
			this.textDescription.DisabledBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(246)))), ((int)(((byte)(246)))));
			this.textDescription.DisabledForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(160)))), ((int)(((byte)(160)))), ((int)(((byte)(160)))));
			this.textDescription.FlatBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(171)))), ((int)(((byte)(171)))), ((int)(((byte)(171)))));
			this.textDescription.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
			this.textDescription.Location = new System.Drawing.Point(271, 59);
			this.textDescription.Margin = new System.Windows.Forms.Padding(3, 3, 8, 3);
			this.textDescription.Multiline = true;
			this.textDescription.Name = "textDescription";
			this.textDescription.Size = new System.Drawing.Size(512, 62);
			this.textDescription.TabIndex = 2;
			// 
			// lblDescription
			// 
			this.lblDescription.BackColor = System.Drawing.Color.Transparent;
			this.tlpMainTable.SetColumnSpan(this.lblDescription, 4);
			this.lblDescription.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblDescription.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.lblDescription.Font = new System.Drawing.Font("Segoe UI", 8.25F);
			this.lblDescription.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
			this.lblDescription.Location = new System.Drawing.Point(271, 31);
			this.lblDescription.Margin = new System.Windows.Forms.Padding(3);
			this.lblDescription.Name = "lblDescription";
			this.lblDescription.Size = new System.Drawing.Size(517, 22);
			this.lblDescription.TabIndex = 3;
			this.lblDescription.Text = "Description:";
			this.lblDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// btnOk
			// 
			this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOk.BackColor = System.Drawing.Color.White;
			this.btnOk.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(171)))), ((int)(((byte)(171)))), ((int)(((byte)(171)))));
			this.btnOk.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(187)))), ((int)(((byte)(187)))), ((int)(((byte)(187)))));
			this.btnOk.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(223)))), ((int)(((byte)(223)))));
			this.btnOk.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnOk.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
			this.btnOk.Location = new System.Drawing.Point(614, 3);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(75, 25);
			this.btnOk.TabIndex = 6;
			this.btnOk.Text = "OK";
			this.btnOk.UseVisualStyleBackColor = false;
			this.btnOk.Click += new System.EventHandler(this.ButtonOkClick);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.BackColor = System.Drawing.Color.White;
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(171)))), ((int)(((byte)(171)))), ((int)(((byte)(171)))));
			this.btnCancel.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(187)))), ((int)(((byte)(187)))), ((int)(((byte)(187)))));
			this.btnCancel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(223)))), ((int)(((byte)(223)))));
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnCancel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
			this.btnCancel.Location = new System.Drawing.Point(695, 3);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 25);
			this.btnCancel.TabIndex = 7;
			this.btnCancel.Text = "Close";
			this.btnCancel.UseVisualStyleBackColor = false;
			// 
			// tblLayPnlForBtns
			// 
			this.tblLayPnlForBtns.ColumnCount = 2;
			this.tblLayPnlForBtns.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tblLayPnlForBtns.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tblLayPnlForBtns.Controls.Add(this.btnOk, 0, 0);
			this.tblLayPnlForBtns.Controls.Add(this.btnCancel, 1, 0);
			this.tblLayPnlForBtns.Location = new System.Drawing.Point(10, 5);
			this.tblLayPnlForBtns.Name = "tblLayPnlForBtns";
			this.tblLayPnlForBtns.RowCount = 1;
			this.tblLayPnlForBtns.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tblLayPnlForBtns.Size = new System.Drawing.Size(773, 31);
			this.tblLayPnlForBtns.TabIndex = 5;
			// 
			// tlpMainTable
			// 
			this.tlpMainTable.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.tlpMainTable.ColumnCount = 12;
			this.tlpMainTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tlpMainTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tlpMainTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tlpMainTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tlpMainTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 28F));
			this.tlpMainTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tlpMainTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tlpMainTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tlpMainTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tlpMainTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tlpMainTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tlpMainTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
			this.tlpMainTable.Controls.Add(this.gridRules, 3, 4);
			this.tlpMainTable.Controls.Add(this.lblDescription, 3, 1);
			this.tlpMainTable.Controls.Add(this.textDescription, 3, 2);
			this.tlpMainTable.Controls.Add(this.lblSnippetName, 3, 0);
			this.tlpMainTable.Controls.Add(this.tvConnections, 1, 0);
			this.tlpMainTable.Controls.Add(this.textName, 4, 0);
			this.tlpMainTable.Controls.Add(this.btnDelete, 5, 3);
			this.tlpMainTable.Controls.Add(this.btnAdd, 3, 3);
			this.tlpMainTable.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tlpMainTable.Location = new System.Drawing.Point(1, 48);
			this.tlpMainTable.Name = "tlpMainTable";
			this.tlpMainTable.RowCount = 12;
			this.tlpMainTable.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tlpMainTable.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tlpMainTable.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tlpMainTable.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tlpMainTable.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tlpMainTable.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tlpMainTable.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tlpMainTable.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tlpMainTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
			this.tlpMainTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tlpMainTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tlpMainTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tlpMainTable.Size = new System.Drawing.Size(801, 614);
			this.tlpMainTable.TabIndex = 36;
			// 
			// gridRules
			// 
			this.gridRules.HorizontalScroll.Enabled = false;
			this.gridRules.HorizontalScroll.Maximum = 0;
			this.gridRules.HorizontalScroll.Visible = false;
			this.gridRules.ScrollBars = Janus.Windows.GridEX.ScrollBars.Vertical;
			this.gridRules.AllowCardSizing = false;
			this.gridRules.AllowColumnDrag = false;
			this.gridRules.AlternatingRowFormatStyle.BackColor = System.Drawing.Color.White;
			this.gridRules.AutomaticSort = false;
			this.gridRules.BackColor = System.Drawing.Color.White;
			this.gridRules.BorderStyle = Janus.Windows.GridEX.BorderStyle.FixedSingle;
			this.gridRules.CardBorders = false;
			this.gridRules.CardCaptionFormatStyle.BackColor = System.Drawing.Color.White;
			this.gridRules.CardCaptionFormatStyle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
			this.gridRules.CardColumnHeaderFormatStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(234)))), ((int)(((byte)(234)))));
			this.gridRules.CardColumnHeaderFormatStyle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
			this.gridRules.CardHeaders = false;
			this.gridRules.ColumnAutoSizeMode = Janus.Windows.GridEX.ColumnAutoSizeMode.DisplayedCellsAndHeader;
			this.tlpMainTable.SetColumnSpan(this.gridRules, 7);
			this.gridRules.ControlStyle.ButtonAppearance = Janus.Windows.GridEX.ButtonAppearance.Flat;
			this.gridRules.ControlStyle.ControlColor = System.Drawing.Color.White;
			this.gridRules.ControlStyle.ControlTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
			this.gridRules.ControlStyle.HoverBaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(223)))), ((int)(((byte)(223)))));
			this.gridRules.ControlStyle.HoverBlendColor = System.Drawing.Color.White;
			this.gridRules.ControlStyle.ScrollBarColor = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(223)))), ((int)(((byte)(223)))));
			this.gridRules.ControlStyle.WindowColor = System.Drawing.Color.White;
			this.gridRules.ControlStyle.WindowTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
			this.gridRules.FilterRowFormatStyle.BackColor = System.Drawing.Color.White;
			this.gridRules.FilterRowFormatStyle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
			this.gridRules.FlatBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(171)))), ((int)(((byte)(171)))), ((int)(((byte)(171)))));
			this.gridRules.FocusCellDisplayMode = Janus.Windows.GridEX.FocusCellDisplayMode.UseSelectedFormatStyle;
			this.gridRules.FocusCellFormatStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(223)))), ((int)(((byte)(223)))));
			this.gridRules.FocusCellFormatStyle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
			this.gridRules.FocusStyle = Janus.Windows.GridEX.FocusStyle.SolidShadedNoBorder;
			this.gridRules.Font = new System.Drawing.Font("Segoe UI", 8.25F);
			this.gridRules.GridLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(234)))), ((int)(((byte)(234)))));
			this.gridRules.GridLines = Janus.Windows.GridEX.GridLines.None;
			this.gridRules.GridLineStyle = Janus.Windows.GridEX.GridLineStyle.Solid;
			this.gridRules.GroupByBoxFormatStyle.BackColor = System.Drawing.Color.White;
			this.gridRules.GroupByBoxFormatStyle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
			this.gridRules.GroupByBoxInfoFormatStyle.BackColor = System.Drawing.Color.White;
			this.gridRules.GroupByBoxInfoFormatStyle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
			this.gridRules.GroupByBoxVisible = false;
			this.gridRules.GroupRowVisualStyle = Janus.Windows.GridEX.GroupRowVisualStyle.Office2007;
			this.gridRules.HeaderFormatStyle.Appearance = Janus.Windows.GridEX.Appearance.Flat;
			this.gridRules.HeaderFormatStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(234)))), ((int)(((byte)(234)))));
			this.gridRules.HeaderFormatStyle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
			this.gridRules.HideColumnsWhenGrouped = Janus.Windows.GridEX.InheritableBoolean.True;
			this.gridRules.HideSelection = Janus.Windows.GridEX.HideSelection.Highlight;
			this.gridRules.KeepRowSettings = true;
			gridRules_Layout_0.IsCurrentLayout = true;
			gridRules_Layout_0.Key = "Tree";
			gridRules_Layout_0.LayoutString = resources.GetString("gridRules_Layout_0.LayoutString");
			this.gridRules.Layouts.AddRange(new Janus.Windows.GridEX.GridEXLayout[] {
            gridRules_Layout_0});
			this.gridRules.LinkFormatStyle.BackColor = System.Drawing.Color.White;
			this.gridRules.LinkFormatStyle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(43)))), ((int)(((byte)(87)))), ((int)(((byte)(154)))));
			this.gridRules.Location = new System.Drawing.Point(271, 158);
			this.gridRules.Margin = new System.Windows.Forms.Padding(3, 3, 8, 0);
			this.gridRules.Name = "gridRules";
			this.gridRules.NewRowFormatStyle.BackColor = System.Drawing.Color.White;
			this.gridRules.NewRowFormatStyle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
			this.gridRules.PreviewRowFormatStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
			this.gridRules.PreviewRowFormatStyle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(200)))), ((int)(((byte)(200)))));
			this.gridRules.RepeatHeaders = Janus.Windows.GridEX.InheritableBoolean.False;
			this.gridRules.RowCheckStateBehavior = Janus.Windows.GridEX.RowCheckStateBehavior.WhenChildrenAreCheckedOrUnchecked;
			this.gridRules.RowFormatStyle.BackColor = System.Drawing.Color.White;
			this.gridRules.RowFormatStyle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
			this.gridRules.RowHeaderFormatStyle.BackColor = System.Drawing.Color.White;
			this.gridRules.RowHeaderFormatStyle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
			this.gridRules.RowWithErrorsFormatStyle.BackColor = System.Drawing.Color.White;
			this.gridRules.RowWithErrorsFormatStyle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(184)))), ((int)(((byte)(59)))), ((int)(((byte)(29)))));
			this.gridRules.ScrollBarWidth = 17;
			this.gridRules.SelectedFormatStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(223)))), ((int)(((byte)(223)))));
			this.gridRules.SelectedFormatStyle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
			this.gridRules.SelectedInactiveFormatStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(223)))), ((int)(((byte)(223)))));
			this.gridRules.SelectedInactiveFormatStyle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
			this.gridRules.Size = new System.Drawing.Size(512, 449);
			this.gridRules.TabIndex = 61;
			this.gridRules.TabKeyBehavior = Janus.Windows.GridEX.TabKeyBehavior.ControlNavigation;
			this.gridRules.TableHeaderFormatStyle.BackColor = System.Drawing.Color.White;
			this.gridRules.TableSpacing = 0;
			this.gridRules.ThemedAreas = Janus.Windows.GridEX.ThemedArea.None;
			this.gridRules.TotalRowFormatStyle.BackColor = System.Drawing.Color.White;
			this.gridRules.TotalRowFormatStyle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
			this.gridRules.TotalRowPosition = Janus.Windows.GridEX.TotalRowPosition.BottomFixed;
			this.gridRules.TreeLines = false;
			this.gridRules.CellValueChanged += new Janus.Windows.GridEX.ColumnActionEventHandler(this.gridRules_CellValueChanged);
			this.gridRules.GetNewRow += new Janus.Windows.GridEX.GetNewRowEventHandler(this.gridRules_GetNewRow);
			this.gridRules.LoadingRow += new Janus.Windows.GridEX.RowLoadEventHandler(this.gridRules_LoadingRow);
			this.gridRules.SelectionChanged += new System.EventHandler(this.gridRules_SelectionChanged);
			this.gridRules.InitCustomEdit += new Janus.Windows.GridEX.InitCustomEditEventHandler(this.gridRules_InitCustomEdit);
			this.gridRules.EndCustomEdit += new Janus.Windows.GridEX.EndCustomEditEventHandler(this.gridRules_EndCustomEdit);
			// 
			// tvConnections
			// 
			this.tvConnections.CheckBoxes = true;
			this.tlpMainTable.SetColumnSpan(this.tvConnections, 2);
			this.tvConnections.ImageIndex = 0;
			this.tvConnections.ImageList = this.imgList;
			this.tvConnections.Location = new System.Drawing.Point(23, 3);
			this.tvConnections.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
			this.tvConnections.Name = "tvConnections";
			this.tlpMainTable.SetRowSpan(this.tvConnections, 5);
			this.tvConnections.SelectedImageIndex = 0;
			this.tvConnections.Size = new System.Drawing.Size(242, 604);
			this.tvConnections.TabIndex = 60;
			this.ContextMenuStrip = this.contextTreeView;
			// 
			// imgList
			// 
			this.imgList.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
			this.imgList.ImageSize = new System.Drawing.Size(16, 16);
			this.imgList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// textName
			// 
			this.tlpMainTable.SetColumnSpan(this.textName, 2);
			this.textName.ControlStyle.ButtonAppearance = Janus.Windows.GridEX.ButtonAppearance.Flat;
			this.textName.DisabledBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(246)))), ((int)(((byte)(246)))));
			this.textName.DisabledForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(160)))), ((int)(((byte)(160)))), ((int)(((byte)(160)))));
			this.textName.FlatBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(171)))), ((int)(((byte)(171)))), ((int)(((byte)(171)))));
			this.textName.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
			this.textName.Location = new System.Drawing.Point(317, 3);
			this.textName.Margin = new System.Windows.Forms.Padding(3, 3, 8, 3);
			this.textName.Name = "textName";
			this.textName.Size = new System.Drawing.Size(200, 22);
			this.textName.TabIndex = 1;
			this.textName.TextChanged += new System.EventHandler(this.TextNameTextChanged);
			this.textName.Validating += new System.ComponentModel.CancelEventHandler(this.TextNameValidating);
			// 
			// btnDelete
			// 
			this.btnDelete.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.btnDelete.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.btnDelete.BackColor = System.Drawing.Color.Transparent;
			this.btnDelete.Location = new System.Drawing.Point(345, 127);
			this.btnDelete.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
			this.btnDelete.MaximumSize = new System.Drawing.Size(75, 25);
			this.btnDelete.MinimumSize = new System.Drawing.Size(83, 25);
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.Padding = new System.Windows.Forms.Padding(2, 2, 0, 0);
			this.btnDelete.ReducedSpacing = true;
			this.btnDelete.ShowImage = true;
			this.btnDelete.Size = new System.Drawing.Size(83, 25);
			this.btnDelete.TabIndex = 63;
			this.btnDelete.Tag = "Remove";
			this.btnDelete.Text = "Delete";
			this.btnDelete.ToolTip = null;
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			// 
			// btnAdd
			// 
			this.btnAdd.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.btnAdd.BackColor = System.Drawing.Color.Transparent;
			this.tlpMainTable.SetColumnSpan(this.btnAdd, 2);
			this.btnAdd.Dock = System.Windows.Forms.DockStyle.Fill;
			this.btnAdd.Location = new System.Drawing.Point(271, 127);
			this.btnAdd.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
			this.btnAdd.MaximumSize = new System.Drawing.Size(75, 25);
			this.btnAdd.Name = "btnAdd";
			this.btnAdd.Padding = new System.Windows.Forms.Padding(2, 2, 0, 0);
			this.btnAdd.ReducedSpacing = true;
			this.btnAdd.ShowImage = true;
			this.btnAdd.Size = new System.Drawing.Size(71, 25);
			this.btnAdd.TabIndex = 62;
			this.btnAdd.Tag = "Add";
			this.btnAdd.Text = "Add";
			this.btnAdd.ToolTip = null;
			this.btnAdd.Load += new System.EventHandler(this.btnAdd_Load);
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
			// 
			// contextTreeView
			// 
			this.contextTreeView.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ctxCheckAll,
            this.ctxUncheckAll});
			this.contextTreeView.Name = "contextTreeView";
			this.contextTreeView.Size = new System.Drawing.Size(129, 48);
			this.contextTreeView.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.ContextMenuTreeView_ItemClicked);
			// 
			// ctxCheckAll
			// 
			this.ctxCheckAll.BackColor = System.Drawing.Color.Transparent;
			this.ctxCheckAll.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ctxCheckAll.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.ctxCheckAll.Name = "ctxCheckAll";
			this.ctxCheckAll.ShowShortcutKeys = false;
			this.ctxCheckAll.Size = new System.Drawing.Size(128, 22);
			this.ctxCheckAll.Text = "Check all";
			// 
			// ctxUncheckAll
			// 
			this.ctxUncheckAll.BackColor = System.Drawing.Color.Transparent;
			this.ctxUncheckAll.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ctxUncheckAll.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.ctxUncheckAll.Name = "ctxUncheckAll";
			this.ctxUncheckAll.ShowShortcutKeys = false;
			this.ctxUncheckAll.Size = new System.Drawing.Size(128, 22);
			this.ctxUncheckAll.Text = "Uncheck all";
			// 
			// EditAlertForm
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(803, 704);
			this.Controls.Add(this.tlpMainTable);
			this.HelpButton = true;
			this.Icon = SelsaRen.Complete.Properties.Resources.Icon;
			this.Margin = new System.Windows.Forms.Padding(4);
			this.MinimumSize = new System.Drawing.Size(720, 500);
			this.Name = "EditAlertForm";
			this.ShowHelpButton = true;
			this.ShowInTaskbar = true;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.EditAlertFormFormClosing);
			this.Load += new System.EventHandler(this.EditAlertFormLoad);
			this.Controls.SetChildIndex(this.usrBottomBar, 0);
			this.Controls.SetChildIndex(this.tlpMainTable, 0);
			this.usrBottomBar.ResumeLayout(false);
			this.tblLayPnlForBtns.ResumeLayout(false);
			this.tlpMainTable.ResumeLayout(false);
			this.tlpMainTable.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridRules)).EndInit();
			this.contextTreeView.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
		private System.Windows.Forms.Label lblSnippetName;
		private Janus.Windows.GridEX.EditControls.EditBox textDescription;
		private System.Windows.Forms.Label lblDescription;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.TableLayoutPanel tblLayPnlForBtns;
		private System.Windows.Forms.TableLayoutPanel tlpMainTable;
		private Janus.Windows.GridEX.EditControls.EditBox textName;
		private System.Windows.Forms.ImageList imgList;
		private System.Windows.Forms.TreeView tvConnections;
		private Janus.Windows.GridEX.GridEX gridRules;
		private SelsaRen.Common.Metro.AxMetroButton btnAdd;
		private SelsaRen.Common.Metro.AxMetroButton btnDelete;
        private System.Windows.Forms.ContextMenuStrip contextTreeView;
        private System.Windows.Forms.ToolStripMenuItem ctxCheckAll;
        private System.Windows.Forms.ToolStripMenuItem ctxUncheckAll;
	}
}

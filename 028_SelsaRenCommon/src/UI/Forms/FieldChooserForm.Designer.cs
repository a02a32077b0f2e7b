namespace SelsaRen.Common.UI.Forms
{
    partial class FieldChooserForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Janus.Windows.GridEX.GridEXLayout gexColumns_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            Janus.Windows.Common.Layouts.JanusLayoutReference gexColumns_DesignTimeLayout_Reference_0 = new Janus.Windows.Common.Layouts.JanusLayoutReference("GridEXLayoutData.ImageList.ImageStream");
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FieldChooserForm));
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnDefault = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.gexColumns = new Janus.Windows.GridEX.GridEX();
            this.uiCommandManager = new Janus.Windows.UI.CommandBars.UICommandManager(this.components);
            this.mnuGrid = new Janus.Windows.UI.CommandBars.UIContextMenu();
            this.cmdSelectAll1 = new Janus.Windows.UI.CommandBars.UICommand("cmdSelectAll");
            this.Separator1 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.cmdCheckAll1 = new Janus.Windows.UI.CommandBars.UICommand("cmdCheckAll");
            this.cmdUncheckAll1 = new Janus.Windows.UI.CommandBars.UICommand("cmdUncheckAll");
            this.Separator2 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.cmdCheckSelected1 = new Janus.Windows.UI.CommandBars.UICommand("cmdCheckSelected");
            this.cmdUncheckSelected1 = new Janus.Windows.UI.CommandBars.UICommand("cmdUncheckSelected");
            this.BottomRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
            this.cmdSelectAll = new Janus.Windows.UI.CommandBars.UICommand("cmdSelectAll");
            this.cmdCheckAll = new Janus.Windows.UI.CommandBars.UICommand("cmdCheckAll");
            this.cmdUncheckAll = new Janus.Windows.UI.CommandBars.UICommand("cmdUncheckAll");
            this.cmdCheckSelected = new Janus.Windows.UI.CommandBars.UICommand("cmdCheckSelected");
            this.cmdUncheckSelected = new Janus.Windows.UI.CommandBars.UICommand("cmdUncheckSelected");
            this.LeftRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
            this.RightRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
            this.TopRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
            this.tlpButtons = new System.Windows.Forms.TableLayoutPanel();
            this.tlpMain = new System.Windows.Forms.TableLayoutPanel();
            this.usrBottomBar.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gexColumns)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uiCommandManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mnuGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BottomRebar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LeftRebar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RightRebar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TopRebar1)).BeginInit();
            this.tlpButtons.SuspendLayout();
            this.tlpMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // usrBottomBar
            // 
            this.usrBottomBar.AutoSize = true;
            this.usrBottomBar.Controls.Add(this.tlpButtons);
            this.usrBottomBar.Location = new System.Drawing.Point(3, 354);
            this.usrBottomBar.Padding = new System.Windows.Forms.Padding(8, 5, 8, 3);
            this.usrBottomBar.Size = new System.Drawing.Size(714, 39);
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.Color.White;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnCancel.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(171, 171, 171);
            this.btnCancel.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(187, 187, 187);
            this.btnCancel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(223, 223, 223);
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.btnCancel.Location = new System.Drawing.Point(620, 3);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = false;
            // 
            // btnDefault
            // 
            this.btnDefault.BackColor = System.Drawing.Color.White;
            this.btnDefault.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnDefault.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(171, 171, 171);
            this.btnDefault.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(187, 187, 187);
            this.btnDefault.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(223, 223, 223);
            this.btnDefault.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDefault.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.btnDefault.Location = new System.Drawing.Point(3, 3);
            this.btnDefault.Name = "btnDefault";
            this.btnDefault.Size = new System.Drawing.Size(75, 25);
            this.btnDefault.TabIndex = 1;
            this.btnDefault.Text = "Default";
            this.btnDefault.UseVisualStyleBackColor = false;
            this.btnDefault.Click += new System.EventHandler(this.btnDefault_Click);
            // 
            // btnOK
            // 
            this.btnOK.BackColor = System.Drawing.Color.White;
            this.btnOK.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnOK.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(171, 171, 171);
            this.btnOK.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(187, 187, 187);
            this.btnOK.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(223, 223, 223);
            this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOK.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.btnOK.Location = new System.Drawing.Point(539, 3);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 25);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = false;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // gexColumns
            // 
            this.gexColumns.AcceptsEscape = false;
            this.gexColumns.AlternatingRowFormatStyle.BackColor = System.Drawing.Color.White;
            this.gexColumns.AlternatingRowFormatStyle.Blend = 0.375F;
            this.gexColumns.BackColor = System.Drawing.Color.White;
            this.gexColumns.BlendColor = System.Drawing.Color.White;
            this.gexColumns.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.gexColumns.CardBorders = false;
            this.gexColumns.CardCaptionFormatStyle.BackColor = System.Drawing.Color.White;
            this.gexColumns.CardCaptionFormatStyle.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.gexColumns.CardColumnHeaderFormatStyle.BackColor = System.Drawing.Color.FromArgb(234, 234, 234);
            this.gexColumns.CardColumnHeaderFormatStyle.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.gexColumns.ColumnAutoResize = true;
            this.uiCommandManager.SetContextMenu(this.gexColumns, this.mnuGrid);
            this.gexColumns.ControlStyle.ButtonAppearance = Janus.Windows.GridEX.ButtonAppearance.FlatBorderless;
            this.gexColumns.ControlStyle.ControlColor = System.Drawing.Color.White;
            this.gexColumns.ControlStyle.ControlTextColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.gexColumns.ControlStyle.HoverBaseColor = System.Drawing.Color.FromArgb(223, 223, 223);
            this.gexColumns.ControlStyle.HoverBlendColor = System.Drawing.Color.White;
            this.gexColumns.ControlStyle.ScrollBarColor = System.Drawing.Color.FromArgb(223, 223, 223);
            this.gexColumns.ControlStyle.WindowColor = System.Drawing.Color.White;
            this.gexColumns.ControlStyle.WindowTextColor = System.Drawing.Color.FromArgb(38, 38, 38);
            gexColumns_DesignTimeLayout_Reference_0.Instance = resources.GetObject("gexColumns_DesignTimeLayout_Reference_0.Instance");
            gexColumns_DesignTimeLayout.LayoutReferences.AddRange(new Janus.Windows.Common.Layouts.JanusLayoutReference[] {
            gexColumns_DesignTimeLayout_Reference_0});
            gexColumns_DesignTimeLayout.LayoutString = resources.GetString("gexColumns_DesignTimeLayout.LayoutString");
            this.gexColumns.DesignTimeLayout = gexColumns_DesignTimeLayout;
            this.gexColumns.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gexColumns.EditorsControlStyle.ButtonAppearance = Janus.Windows.GridEX.ButtonAppearance.FlatBorderless;
            this.gexColumns.EditorsControlStyle.ControlColor = System.Drawing.Color.White;
            this.gexColumns.EditorsControlStyle.ControlTextColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.gexColumns.EditorsControlStyle.HoverBaseColor = System.Drawing.Color.FromArgb(43, 87, 154);
            this.gexColumns.EditorsControlStyle.HoverBlendColor = System.Drawing.Color.White;
            this.gexColumns.EditorsControlStyle.ScrollBarColor = System.Drawing.Color.FromArgb(234, 234, 234);
            this.gexColumns.EditorsControlStyle.WindowColor = System.Drawing.Color.White;
            this.gexColumns.EditorsControlStyle.WindowTextColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.gexColumns.EnterKeyBehavior = Janus.Windows.GridEX.EnterKeyBehavior.None;
            this.gexColumns.FilterRowFormatStyle.BackColor = System.Drawing.Color.White;
            this.gexColumns.FilterRowFormatStyle.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.gexColumns.FlatBorderColor = System.Drawing.Color.FromArgb(171, 171, 171);
            this.gexColumns.FocusCellDisplayMode = Janus.Windows.GridEX.FocusCellDisplayMode.UseSelectedFormatStyle;
            this.gexColumns.FocusCellFormatStyle.BackColor = System.Drawing.Color.FromArgb(223, 223, 223);
            this.gexColumns.FocusCellFormatStyle.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.gexColumns.FocusStyle = Janus.Windows.GridEX.FocusStyle.Solid;
            this.gexColumns.GridLineColor = System.Drawing.Color.FromArgb(234, 234, 234);
            this.gexColumns.GridLines = Janus.Windows.GridEX.GridLines.None;
            this.gexColumns.GridLineStyle = Janus.Windows.GridEX.GridLineStyle.Solid;
            this.gexColumns.GroupByBoxFormatStyle.BackColor = System.Drawing.Color.White;
            this.gexColumns.GroupByBoxFormatStyle.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.gexColumns.GroupByBoxInfoFormatStyle.BackColor = System.Drawing.Color.White;
            this.gexColumns.GroupByBoxInfoFormatStyle.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.gexColumns.GroupByBoxVisible = false;
            this.gexColumns.GroupRowVisualStyle = Janus.Windows.GridEX.GroupRowVisualStyle.UseRowStyle;
            this.gexColumns.HeaderFormatStyle.Appearance = Janus.Windows.GridEX.Appearance.Flat;
            this.gexColumns.HeaderFormatStyle.BackColor = System.Drawing.Color.FromArgb(234, 234, 234);
            this.gexColumns.HeaderFormatStyle.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.gexColumns.LinkFormatStyle.BackColor = System.Drawing.Color.White;
            this.gexColumns.LinkFormatStyle.ForeColor = System.Drawing.Color.FromArgb(43, 87, 154);
            this.gexColumns.Location = new System.Drawing.Point(13, 13);
            this.gexColumns.Name = "gexColumns";
            this.gexColumns.NewRowFormatStyle.BackColor = System.Drawing.Color.White;
            this.gexColumns.NewRowFormatStyle.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.gexColumns.PreviewRowFormatStyle.BackColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.gexColumns.PreviewRowFormatStyle.ForeColor = System.Drawing.Color.FromArgb(200, 200, 200);
            this.gexColumns.RowCheckStateBehavior = Janus.Windows.GridEX.RowCheckStateBehavior.CheckCurrentRow;
            this.gexColumns.RowFormatStyle.BackColor = System.Drawing.Color.White;
            this.gexColumns.RowFormatStyle.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.gexColumns.RowHeaderFormatStyle.BackColor = System.Drawing.Color.White;
            this.gexColumns.RowHeaderFormatStyle.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.gexColumns.RowWithErrorsFormatStyle.BackColor = System.Drawing.Color.White;
            this.gexColumns.RowWithErrorsFormatStyle.ForeColor = System.Drawing.Color.FromArgb(184, 59, 29);
            this.gexColumns.SelectedFormatStyle.BackColor = System.Drawing.Color.FromArgb(223, 223, 223);
            this.gexColumns.SelectedFormatStyle.BackColorGradient = System.Drawing.Color.Empty;
            this.gexColumns.SelectedFormatStyle.Blend = 0.1F;
            this.gexColumns.SelectedFormatStyle.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.gexColumns.SelectedInactiveFormatStyle.BackColor = System.Drawing.Color.FromArgb(223, 223, 223);
            this.gexColumns.SelectedInactiveFormatStyle.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.gexColumns.SelectionMode = Janus.Windows.GridEX.SelectionMode.MultipleSelection;
            this.gexColumns.Size = new System.Drawing.Size(688, 278);
            this.gexColumns.TabIndex = 1;
            this.gexColumns.TabKeyBehavior = Janus.Windows.GridEX.TabKeyBehavior.ControlNavigation;
            this.gexColumns.TableHeaderFormatStyle.BackColor = System.Drawing.Color.White;
            this.gexColumns.ThemedAreas = Janus.Windows.GridEX.ThemedArea.None;
            this.gexColumns.TotalRowFormatStyle.BackColor = System.Drawing.Color.White;
            this.gexColumns.TotalRowFormatStyle.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.gexColumns.TreeLines = false;
            // 
            // uiCommandManager
            // 
            this.uiCommandManager.BottomRebar = this.BottomRebar1;
            this.uiCommandManager.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.cmdSelectAll,
            this.cmdCheckAll,
            this.cmdUncheckAll,
            this.cmdCheckSelected,
            this.cmdUncheckSelected});
            this.uiCommandManager.ContainerControl = this;
            this.uiCommandManager.ContextMenus.AddRange(new Janus.Windows.UI.CommandBars.UIContextMenu[] {
            this.mnuGrid});
            this.uiCommandManager.Id = new System.Guid("bebd8abb-e92d-4143-ab82-fe134c6e9f14");
            this.uiCommandManager.LeftRebar = this.LeftRebar1;
            this.uiCommandManager.RightRebar = this.RightRebar1;
            this.uiCommandManager.TopRebar = this.TopRebar1;
            this.uiCommandManager.CommandClick += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.uiCommandManager_CommandClick);
            // 
            // mnuGrid
            // 
            this.mnuGrid.CommandManager = this.uiCommandManager;
            this.mnuGrid.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.cmdSelectAll1,
            this.Separator1,
            this.cmdCheckAll1,
            this.cmdUncheckAll1,
            this.Separator2,
            this.cmdCheckSelected1,
            this.cmdUncheckSelected1});
            this.mnuGrid.Key = "GridContextMenu";
            this.mnuGrid.UseThemes = Janus.Windows.UI.InheritableBoolean.False;
            this.mnuGrid.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.mnuGrid.Popup += new System.EventHandler(this.mnuGrid_Popup);
            // 
            // cmdSelectAll1
            // 
            this.cmdSelectAll1.Key = "cmdSelectAll";
            this.cmdSelectAll1.Name = "cmdSelectAll1";
            // 
            // Separator1
            // 
            this.Separator1.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            this.Separator1.Key = "Separator";
            this.Separator1.Name = "Separator1";
            // 
            // cmdCheckAll1
            // 
            this.cmdCheckAll1.Key = "cmdCheckAll";
            this.cmdCheckAll1.Name = "cmdCheckAll1";
            // 
            // cmdUncheckAll1
            // 
            this.cmdUncheckAll1.Key = "cmdUncheckAll";
            this.cmdUncheckAll1.Name = "cmdUncheckAll1";
            // 
            // Separator2
            // 
            this.Separator2.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            this.Separator2.Key = "Separator";
            this.Separator2.Name = "Separator2";
            // 
            // cmdCheckSelected1
            // 
            this.cmdCheckSelected1.Key = "cmdCheckSelected";
            this.cmdCheckSelected1.Name = "cmdCheckSelected1";
            // 
            // cmdUncheckSelected1
            // 
            this.cmdUncheckSelected1.Key = "cmdUncheckSelected";
            this.cmdUncheckSelected1.Name = "cmdUncheckSelected1";
            // 
            // BottomRebar1
            // 
            this.BottomRebar1.CommandManager = this.uiCommandManager;
            this.BottomRebar1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.BottomRebar1.Location = new System.Drawing.Point(0, 0);
            this.BottomRebar1.Name = "BottomRebar1";
            this.BottomRebar1.Size = new System.Drawing.Size(0, 0);
            // 
            // cmdSelectAll
            // 
            this.cmdSelectAll.Key = "cmdSelectAll";
            this.cmdSelectAll.Name = "cmdSelectAll";
            this.cmdSelectAll.Shortcut = System.Windows.Forms.Shortcut.CtrlA;
            this.cmdSelectAll.Text = "Select All";
            // 
            // cmdCheckAll
            // 
            this.cmdCheckAll.Key = "cmdCheckAll";
            this.cmdCheckAll.Name = "cmdCheckAll";
            this.cmdCheckAll.Text = "Check All";
            // 
            // cmdUncheckAll
            // 
            this.cmdUncheckAll.Key = "cmdUncheckAll";
            this.cmdUncheckAll.Name = "cmdUncheckAll";
            this.cmdUncheckAll.Text = "Un-Check All";
            // 
            // cmdCheckSelected
            // 
            this.cmdCheckSelected.Key = "cmdCheckSelected";
            this.cmdCheckSelected.Name = "cmdCheckSelected";
            this.cmdCheckSelected.Text = "Check Selected";
            // 
            // cmdUncheckSelected
            // 
            this.cmdUncheckSelected.Key = "cmdUncheckSelected";
            this.cmdUncheckSelected.Name = "cmdUncheckSelected";
            this.cmdUncheckSelected.Text = "Un-Check Selected";
            // 
            // LeftRebar1
            // 
            this.LeftRebar1.CommandManager = this.uiCommandManager;
            this.LeftRebar1.Dock = System.Windows.Forms.DockStyle.Left;
            this.LeftRebar1.Location = new System.Drawing.Point(0, 0);
            this.LeftRebar1.Name = "LeftRebar1";
            this.LeftRebar1.Size = new System.Drawing.Size(0, 0);
            // 
            // RightRebar1
            // 
            this.RightRebar1.CommandManager = this.uiCommandManager;
            this.RightRebar1.Dock = System.Windows.Forms.DockStyle.Right;
            this.RightRebar1.Location = new System.Drawing.Point(0, 0);
            this.RightRebar1.Name = "RightRebar1";
            this.RightRebar1.Size = new System.Drawing.Size(0, 0);
            // 
            // TopRebar1
            // 
            this.TopRebar1.CommandManager = this.uiCommandManager;
            this.TopRebar1.Dock = System.Windows.Forms.DockStyle.Top;
            this.TopRebar1.Location = new System.Drawing.Point(3, 3);
            this.TopRebar1.Name = "TopRebar1";
            this.TopRebar1.Size = new System.Drawing.Size(714, 0);
            // 
            // tlpButtons
            // 
            this.tlpButtons.AutoSize = true;
            this.tlpButtons.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tlpButtons.ColumnCount = 3;
            this.tlpButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpButtons.Controls.Add(this.btnDefault, 0, 0);
            this.tlpButtons.Controls.Add(this.btnOK, 1, 0);
            this.tlpButtons.Controls.Add(this.btnCancel, 2, 0);
            this.tlpButtons.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpButtons.Location = new System.Drawing.Point(8, 5);
            this.tlpButtons.Name = "tlpButtons";
            this.tlpButtons.RowCount = 1;
            this.tlpButtons.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpButtons.Size = new System.Drawing.Size(698, 31);
            this.tlpButtons.TabIndex = 0;
            // 
            // tlpMain
            // 
            this.tlpMain.ColumnCount = 1;
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpMain.Controls.Add(this.gexColumns, 0, 0);
            this.tlpMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpMain.Location = new System.Drawing.Point(3, 50);
            this.tlpMain.Name = "tlpMain";
            this.tlpMain.Padding = new System.Windows.Forms.Padding(10);
            this.tlpMain.RowCount = 1;
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpMain.Size = new System.Drawing.Size(714, 304);
            this.tlpMain.TabIndex = 3;
            // 
            // FieldChooserForm
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(720, 396);
            this.Controls.Add(this.tlpMain);
            this.Controls.Add(this.TopRebar1);
            this.MinimumSize = new System.Drawing.Size(353, 347);
            this.Name = "FieldChooserForm";
            this.Padding = new System.Windows.Forms.Padding(3);
            this.Resizable = true;
            this.Text = "Select columns";
            this.Controls.SetChildIndex(this.TopRebar1, 0);
            this.Controls.SetChildIndex(this.usrBottomBar, 0);
            this.Controls.SetChildIndex(this.tlpMain, 0);
            this.usrBottomBar.ResumeLayout(false);
            this.usrBottomBar.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gexColumns)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uiCommandManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mnuGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BottomRebar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LeftRebar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RightRebar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TopRebar1)).EndInit();
            this.tlpButtons.ResumeLayout(false);
            this.tlpMain.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnDefault;
        private System.Windows.Forms.Button btnOK;
        private Janus.Windows.GridEX.GridEX gexColumns;
        private Janus.Windows.UI.CommandBars.UICommandManager uiCommandManager;
        private Janus.Windows.UI.CommandBars.UICommand cmdSelectAll;
        private Janus.Windows.UI.CommandBars.UICommand cmdCheckAll;
        private Janus.Windows.UI.CommandBars.UICommand cmdUncheckAll;
        private Janus.Windows.UI.CommandBars.UICommand cmdCheckSelected;
        private Janus.Windows.UI.CommandBars.UICommand cmdUncheckSelected;
        private Janus.Windows.UI.CommandBars.UIContextMenu mnuGrid;
        private Janus.Windows.UI.CommandBars.UICommand cmdSelectAll1;
        private Janus.Windows.UI.CommandBars.UICommand Separator1;
        private Janus.Windows.UI.CommandBars.UICommand cmdCheckAll1;
        private Janus.Windows.UI.CommandBars.UICommand cmdUncheckAll1;
        private Janus.Windows.UI.CommandBars.UICommand Separator2;
        private Janus.Windows.UI.CommandBars.UICommand cmdCheckSelected1;
        private Janus.Windows.UI.CommandBars.UICommand cmdUncheckSelected1;
        private System.Windows.Forms.TableLayoutPanel tlpButtons;
        private Janus.Windows.UI.CommandBars.UIRebar BottomRebar1;
        private Janus.Windows.UI.CommandBars.UIRebar LeftRebar1;
        private Janus.Windows.UI.CommandBars.UIRebar RightRebar1;
        private Janus.Windows.UI.CommandBars.UIRebar TopRebar1;
        private System.Windows.Forms.TableLayoutPanel tlpMain;
    }
}

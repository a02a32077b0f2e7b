namespace SelsaRen.Common.UI.Controls
{
    partial class AxPatterns
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private SelsaRen.Common.Metro.AxMetroPanel pnlButtons;
        private Janus.Windows.GridEX.GridEX gexPatterns;
        private System.Windows.Forms.TableLayoutPanel tlpButtons;
        private SelsaRen.Common.Metro.AxMetroButton btnEdit;
        private SelsaRen.Common.Metro.AxMetroButton btnDelete;
        private SelsaRen.Common.Metro.AxMetroButton btnFilter;
        private System.Windows.Forms.ImageList imageList;
        private SelsaRen.Common.Metro.AxMetroButton btnDeleteAll;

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

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Janus.Windows.GridEX.GridEXLayout gexPatterns_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AxPatterns));
            this.gexPatterns = new Janus.Windows.GridEX.GridEX();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.pnlButtons = new SelsaRen.Common.Metro.AxMetroPanel();
            this.tlpButtons = new System.Windows.Forms.TableLayoutPanel();
            this.btnEdit = new SelsaRen.Common.Metro.AxMetroButton();
            this.btnFilter = new SelsaRen.Common.Metro.AxMetroButton();
            this.btnDelete = new SelsaRen.Common.Metro.AxMetroButton();
            this.btnDeleteAll = new SelsaRen.Common.Metro.AxMetroButton();
            ((System.ComponentModel.ISupportInitialize)(this.gexPatterns)).BeginInit();
            this.pnlButtons.SuspendLayout();
            this.tlpButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // gexPatterns
            // 
            this.gexPatterns.AllowAddNew = Janus.Windows.GridEX.InheritableBoolean.True;
            this.gexPatterns.AllowDelete = Janus.Windows.GridEX.InheritableBoolean.True;
            this.gexPatterns.BorderStyle = Janus.Windows.GridEX.BorderStyle.None;
            this.gexPatterns.CellSelectionMode = Janus.Windows.GridEX.CellSelectionMode.EntireRow;
            this.gexPatterns.ControlStyle.ButtonAppearance = Janus.Windows.GridEX.ButtonAppearance.FlatBorderless;
            this.gexPatterns.ControlStyle.ControlColor = System.Drawing.Color.White;
            this.gexPatterns.ControlStyle.ControlTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            this.gexPatterns.ControlStyle.HoverBaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(43)))), ((int)(((byte)(87)))), ((int)(((byte)(154)))));
            this.gexPatterns.ControlStyle.HoverBlendColor = System.Drawing.Color.White;
            this.gexPatterns.ControlStyle.ScrollBarColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(234)))), ((int)(((byte)(234)))));
            this.gexPatterns.ControlStyle.WindowColor = System.Drawing.Color.White;
            this.gexPatterns.ControlStyle.WindowTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
            gexPatterns_DesignTimeLayout.LayoutString = resources.GetString("gexPatterns_DesignTimeLayout.LayoutString");
            this.gexPatterns.DesignTimeLayout = gexPatterns_DesignTimeLayout;
            this.gexPatterns.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gexPatterns.ErrorImageIndex = 0;
            this.gexPatterns.FlatBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(171)))), ((int)(((byte)(171)))), ((int)(((byte)(171)))));
            this.gexPatterns.GridLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(171)))), ((int)(((byte)(171)))), ((int)(((byte)(171)))));
            this.gexPatterns.GroupByBoxVisible = false;
            this.gexPatterns.HasEditorsControlStyle = true;
            this.gexPatterns.HeaderFormatStyle.Appearance = Janus.Windows.GridEX.Appearance.Flat;
            this.gexPatterns.HeaderFormatStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(234)))), ((int)(((byte)(234)))));
            this.gexPatterns.HeaderFormatStyle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
            this.gexPatterns.HideSelection = Janus.Windows.GridEX.HideSelection.HighlightInactive;
            this.gexPatterns.ImageList = this.imageList;
            this.gexPatterns.Location = new System.Drawing.Point(0, 0);
            this.gexPatterns.Name = "gexPatterns";
            this.gexPatterns.NewRowPosition = Janus.Windows.GridEX.NewRowPosition.BottomRow;
            this.gexPatterns.SelectedFormatStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(43)))), ((int)(((byte)(87)))), ((int)(((byte)(154)))));
            this.gexPatterns.SelectedFormatStyle.BackColorGradient = System.Drawing.Color.Empty;
            this.gexPatterns.SelectedFormatStyle.ForeColor = System.Drawing.Color.White;
            this.gexPatterns.SelectedInactiveFormatStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(43)))), ((int)(((byte)(87)))), ((int)(((byte)(154)))));
            this.gexPatterns.SelectedInactiveFormatStyle.ForeColor = System.Drawing.Color.White;
            this.gexPatterns.SelectionMode = Janus.Windows.GridEX.SelectionMode.MultipleSelectionSameTable;
            this.gexPatterns.Size = new System.Drawing.Size(113, 343);
            this.gexPatterns.TabIndex = 44;
            this.gexPatterns.TabKeyBehavior = Janus.Windows.GridEX.TabKeyBehavior.ColumnToColumn;
            this.gexPatterns.ThemedAreas = Janus.Windows.GridEX.ThemedArea.None;
            this.gexPatterns.UpdateMode = Janus.Windows.GridEX.UpdateMode.CellUpdate;
            this.gexPatterns.CellValueChanged += new Janus.Windows.GridEX.ColumnActionEventHandler(this.gexPatterns_ColumnAction);
            this.gexPatterns.RowCountChanged += new System.EventHandler(this.gex_RowCountChanged);
            this.gexPatterns.CellEdited += new Janus.Windows.GridEX.ColumnActionEventHandler(this.gexPatterns_CellEdited);
            this.gexPatterns.EditingCell += new Janus.Windows.GridEX.EditingCellEventHandler(this.gexPatterns_EditingCell);
            this.gexPatterns.RecordsDeleted += new System.EventHandler(this.gexPatterns_RecordsDeleted);
            this.gexPatterns.RecordAdded += new System.EventHandler(this.gexPatterns_RecordAdded);
            this.gexPatterns.ColumnHeaderClick += new Janus.Windows.GridEX.ColumnActionEventHandler(this.gexPatterns_ColumnAction);
            this.gexPatterns.CurrentCellChanged += new System.EventHandler(this.gexPatterns_CurrentCellChanged);
            this.gexPatterns.SizeChanged += new System.EventHandler(this.gexPatterns_SizeChanged);
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "Warning_small.png");
            // 
            // pnlButtons
            // 
            this.pnlButtons.AutoSize = true;
            this.pnlButtons.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.pnlButtons.Controls.Add(this.tlpButtons);
            this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Right;
            this.pnlButtons.Location = new System.Drawing.Point(113, 0);
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Size = new System.Drawing.Size(103, 343);
            this.pnlButtons.TabIndex = 45;
            // 
            // tlpButtons
            // 
            this.tlpButtons.AutoSize = true;
            this.tlpButtons.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tlpButtons.BackColor = System.Drawing.Color.White;
            this.tlpButtons.ColumnCount = 1;
            this.tlpButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpButtons.Controls.Add(this.btnEdit, 0, 0);
            this.tlpButtons.Controls.Add(this.btnFilter, 0, 3);
            this.tlpButtons.Controls.Add(this.btnDelete, 0, 1);
            this.tlpButtons.Controls.Add(this.btnDeleteAll, 0, 2);
            this.tlpButtons.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpButtons.Location = new System.Drawing.Point(0, 0);
            this.tlpButtons.Name = "tlpButtons";
            this.tlpButtons.Padding = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.tlpButtons.RowCount = 4;
            this.tlpButtons.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpButtons.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpButtons.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpButtons.Size = new System.Drawing.Size(103, 343);
            this.tlpButtons.TabIndex = 46;
            // 
            // btnEdit
            // 
            this.btnEdit.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnEdit.BackColor = System.Drawing.Color.Transparent;
            this.btnEdit.Location = new System.Drawing.Point(8, 26);
            this.btnEdit.Margin = new System.Windows.Forms.Padding(3, 26, 3, 3);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.ShowImage = true;
            this.btnEdit.Size = new System.Drawing.Size(59, 28);
            this.btnEdit.TabIndex = 3;
            this.btnEdit.Text = "Edit";
            this.btnEdit.TitleImage = global::SelsaRen.Common.Properties.Resources.Filter_edit_16;
            this.btnEdit.ToolTip = null;
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // btnFilter
            // 
            this.btnFilter.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnFilter.BackColor = System.Drawing.Color.Transparent;
            this.btnFilter.Location = new System.Drawing.Point(8, 128);
            this.btnFilter.Margin = new System.Windows.Forms.Padding(3);
            this.btnFilter.Name = "btnFilter";
            this.btnFilter.ShowImage = true;
            this.btnFilter.Size = new System.Drawing.Size(76, 28);
            this.btnFilter.TabIndex = 5;
            this.btnFilter.Text = "Filter >";
            this.btnFilter.TitleImage = global::SelsaRen.Common.Properties.Resources.Filter_normal_16;
            this.btnFilter.ToolTip = null;
            this.btnFilter.Click += new System.EventHandler(this.btnFilter_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnDelete.BackColor = System.Drawing.Color.Transparent;
            this.btnDelete.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnDelete.Location = new System.Drawing.Point(8, 60);
            this.btnDelete.Margin = new System.Windows.Forms.Padding(3);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.ShowImage = true;
            this.btnDelete.Size = new System.Drawing.Size(72, 28);
            this.btnDelete.TabIndex = 4;
            this.btnDelete.Text = "Delete";
            this.btnDelete.TitleImage = global::SelsaRen.Common.Properties.Resources.Filter_remove_16;
            this.btnDelete.ToolTip = null;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnDeleteAll
            // 
            this.btnDeleteAll.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnDeleteAll.BackColor = System.Drawing.Color.Transparent;
            this.btnDeleteAll.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnDeleteAll.Location = new System.Drawing.Point(8, 94);
            this.btnDeleteAll.Margin = new System.Windows.Forms.Padding(3);
            this.btnDeleteAll.Name = "btnDeleteAll";
            this.btnDeleteAll.ShowImage = true;
            this.btnDeleteAll.Size = new System.Drawing.Size(87, 28);
            this.btnDeleteAll.TabIndex = 6;
            this.btnDeleteAll.Text = "Delete all";
            this.btnDeleteAll.TitleImage = global::SelsaRen.Common.Properties.Resources.Filter_normal_16;
            this.btnDeleteAll.ToolTip = null;
            this.btnDeleteAll.Click += new System.EventHandler(this.btnDeleteAll_Click);
            // 
            // AxPatterns
            // 
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.gexPatterns);
            this.Controls.Add(this.pnlButtons);
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "AxPatterns";
            this.Size = new System.Drawing.Size(216, 343);
            ((System.ComponentModel.ISupportInitialize)(this.gexPatterns)).EndInit();
            this.pnlButtons.ResumeLayout(false);
            this.pnlButtons.PerformLayout();
            this.tlpButtons.ResumeLayout(false);
            this.tlpButtons.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}

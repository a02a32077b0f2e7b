/*
 * A WinForms user control that shows a tree of statements in a WPF tree view hosted through an
 * ElementHost, with a toolbar for refresh, auto-refresh, expand all and collapse all. Refresh
 * clicks and auto-refresh toggles call the provider from the constructor, passing this control.
 * SetStatements replaces the collection the tree shows. Selection changes and clear-selection
 * notices from the tree are raised again as this control's own events. The tree starts empty
 * because the constructor calls Deactivate, and the theme is applied when the control loads.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using SelsaRen.Common.Formatting;
using SelsaRen.Common.Formatting.CodeStructureView;
using SelsaRen.Common.UI;
using SelsaRen.Complete.Helpers;
using SelsaRen.Complete.Types;
using DevExpress.XtraEditors.Controls;

namespace SelsaRen.Complete
{
    public class CodeStructureView : UserControl
    {
        /// <summary>
        /// Set once in the constructor and then only read by the refresh and auto-refresh handlers.
        /// </summary>
        readonly ICodeStructureViewerProvider m_provider;

        System.ComponentModel.IContainer components;
        ElementHost treeElementHost;
        Button refreshButton;
        ToolTip toolTip;
        SelsaRen.Complete.Controls.TreeView treeView;
        Button expandAllButton;
        Button collapseAllButton;
        TableLayoutPanel tableLayoutPanel1;
        DevExpress.XtraEditors.CheckEdit autoRefreshCheckBox;

        /// <summary>
        /// Lets SetStatements call itself again on the UI thread through Control.Invoke.
        /// </summary>
        delegate void SetStatementsHandler(INotifyCollection value);

        #region Events

        public event EventHandler Close;

        [System.CLSCompliant(false)]
        public event SelectedItemChangedEventHandler SelectedItemChanged;

        public event Action ClearSelection;

        #endregion

        /// <summary>
        /// The tree handlers are attached after InitializeComponent because that is where the tree
        /// is created. Deactivate then clears whatever source the tree might hold.
        /// </summary>
        public CodeStructureView(ICodeStructureViewerProvider provider)
        {
            InitializeComponent();

            treeView.SelectedItemChanged += OnSelectedItemChanged;
            treeView.ClearSelection += treeView_ClearSelection;

            SetIcons();
            m_provider = provider;
            Deactivate();
        }

        #region Properties


        public object Window { get; set; }

        /// <summary>
        ///     Automatic refresh mode
        /// </summary>
        public bool IsAutoRefreshEnabled => autoRefreshCheckBox.Checked;

        /// <summary>
        /// Reports whether the auto-refresh check box is enabled, not whether it is checked.
        /// </summary>
        public bool IsActivated => autoRefreshCheckBox.Enabled;

        #endregion

        /// <summary>
        ///     Sets Code Structure view icons
        /// </summary>
        void SetIcons()
        {
            refreshButton.Image = Icons.Refresh.Small();
            autoRefreshCheckBox.Properties.PictureChecked = Icons.Connect.Small();
            expandAllButton.Image = Icons.ExpandTreeList.Small();
            collapseAllButton.Image = Icons.CollapseTreeList.Small();

        }

        #region Methods

        public void Deactivate()
        {
            SetStatements(null);
        }

        [System.CLSCompliant(false)]
        public void SetStatements(INotifyCollection value)
        {
            // When called from another thread, Invoke blocks that thread until the UI thread has
            // run SetStatements with the same value.
            if (InvokeRequired)
            {
                Invoke(new SetStatementsHandler(SetStatements), value);
                return;
            }
            NotifyCollectionWrapper curValue = treeView.treeView.ItemsSource as NotifyCollectionWrapper;
            // A new wrapper is made only when the tree has no wrapper or wraps a different
            // collection. Passing the same collection again keeps the existing wrapper. Passing
            // null sets the source to null.
            if (curValue == null || curValue.Collection != value)
            {
                treeView.treeView.ItemsSource = value != null
                                                    ? new NotifyCollectionWrapper(value)
                                                    : value;
            }
        }

        /// <summary>
        ///     Apply theme for code structure
        /// </summary>
        /// <param name="name">Theme name</param>
        public void RefreshCodeStructureTheme(string name)
        {
            // Names must match exactly. Any other name, including null, takes the default branch
            // with its blue-grey panel and light tree.
            switch (name)
            {
                case "Visual Studio 2013 Light":
                    tableLayoutPanel1.BackColor = System.Drawing.Color.FromArgb(238, 238, 242);
                    treeView.ApplyTheme(System.Drawing.Color.FromArgb(255, 255, 255), "#000000", "Light");
                    break;
                case "Visual Studio 2013 Dark":
                    tableLayoutPanel1.BackColor = System.Drawing.Color.FromArgb(45, 45, 48);
                    treeView.ApplyTheme(System.Drawing.Color.FromArgb(30, 30, 30), "#dcdcdc","Dark");
                    break;
                default: //Blue, etc...
                    tableLayoutPanel1.BackColor = System.Drawing.Color.FromArgb(214, 219, 233);
                    treeView.ApplyTheme(System.Drawing.Color.FromArgb(255, 255, 255), "#000000", "Light");
                    break;
            }
        }

        #endregion

        #region Event handlers

        void CloseButtonClick(object sender, EventArgs e)
        {
            if (Close != null)
            {
                Close(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Runs on every check change, including ones made through code.
        /// </summary>
        void AutoRefreshCheckBoxCheckedChanged(object sender, EventArgs e)
        {
            if (m_provider != null)
            {
                m_provider.AutoRefreshCodeStructure(this);
            }
        }

        void RefreshButtonClick(object sender, EventArgs e)
        {
            m_provider.RefreshCodeStructure(this);
        }

        void expandAllButton_Click(object sender, EventArgs e)
        {
            if (treeView != null)
            {
                treeView.ExpandAll();
            }
        }

        void collapseAllButton_Click(object sender, EventArgs e)
        {
            if (treeView != null)
            {
                treeView.CollapseAll();
            }
        }

        private void OnSelectedItemChanged(Statement selectedStatement)
        {
            if (SelectedItemChanged != null)
            {
                SelectedItemChanged(selectedStatement);
            }
        }

        private void treeView_ClearSelection()
        {
            if (ClearSelection != null)
            {
                ClearSelection();
            }
        }

        /// <summary>
        /// Wired to the check box Click event, so every click sets the checked and unchecked images
        /// and the check style again.
        /// </summary>
        private void btnApplyImagesOK_Click(object sender, EventArgs e)
        {
            autoRefreshCheckBox.Properties.PictureChecked = Icons.Connect.Small();
            autoRefreshCheckBox.Properties.PictureUnchecked = Icons.Disconnect.Small();
            autoRefreshCheckBox.Properties.CheckStyle = CheckStyles.Style16;
        }

        #endregion

        /// <summary>
        /// Runs on Load, so the theme saved in the options is applied once the control is shown.
        /// </summary>
        private void LoadForm(object sender, EventArgs e)
        {
            RefreshCodeStructureTheme(CompleteOptions.Instance.Theme);
        }

        protected override void Dispose(bool disposing)
        {
            // components owns the tool tip, so disposing it releases the tool tip as well.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Row 0 holds the toolbar in columns 0 to 3, and column 4 takes the spare width. Row 1
        /// holds the hosted tree, which spans all five columns and fills the remaining height.
        /// </summary>
        void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.refreshButton = new Button();
            this.toolTip = new ToolTip(this.components);
            this.expandAllButton = new Button();
            this.collapseAllButton = new Button();
            this.autoRefreshCheckBox = new DevExpress.XtraEditors.CheckEdit();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.treeElementHost = new ElementHost();
            this.treeView = new SelsaRen.Complete.Controls.TreeView();
            ((System.ComponentModel.ISupportInitialize)(this.autoRefreshCheckBox.Properties)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // refreshButton
            // 
            this.refreshButton.FlatAppearance.BorderColor = System.Drawing.Color.Gainsboro;
            this.refreshButton.FlatStyle = FlatStyle.Flat;
            this.refreshButton.FlatAppearance.BorderSize = 0;
            this.refreshButton.Location = new System.Drawing.Point(3, 3);
            this.refreshButton.Name = "refreshButton";
            this.refreshButton.Size = new System.Drawing.Size(22, 22);
            this.refreshButton.TabIndex = 6;
            this.toolTip.SetToolTip(this.refreshButton, "Refresh");
            this.refreshButton.UseVisualStyleBackColor = true;
            this.refreshButton.Click += new EventHandler(this.RefreshButtonClick);
            // 
            // expandAllButton
            // 
            this.expandAllButton.FlatAppearance.BorderColor = System.Drawing.Color.Gainsboro;
            this.expandAllButton.FlatStyle = FlatStyle.Flat;
            this.expandAllButton.FlatAppearance.BorderSize = 0;
            this.expandAllButton.Location = new System.Drawing.Point(59, 3);
            this.expandAllButton.Name = "expandAllButton";
            this.expandAllButton.Padding = new Padding(0, 0, 3, 0);
            this.expandAllButton.Size = new System.Drawing.Size(22, 22);
            this.expandAllButton.TabIndex = 9;
            this.toolTip.SetToolTip(this.expandAllButton, "Expand all");
            this.expandAllButton.UseVisualStyleBackColor = true;
            this.expandAllButton.Click += new EventHandler(this.expandAllButton_Click);
            // 
            // collapseAllButton
            // 
            this.collapseAllButton.FlatAppearance.BorderColor = System.Drawing.Color.Gainsboro;
            this.collapseAllButton.FlatStyle = FlatStyle.Flat;
            this.collapseAllButton.FlatAppearance.BorderSize = 0;
            this.collapseAllButton.Location = new System.Drawing.Point(87, 3);
            this.collapseAllButton.Name = "collapseAllButton";
            this.collapseAllButton.Padding = new Padding(0, 0, 3, 0);
            this.collapseAllButton.Size = new System.Drawing.Size(22, 22);
            this.collapseAllButton.TabIndex = 10;
            this.toolTip.SetToolTip(this.collapseAllButton, "Collapse all");
            this.collapseAllButton.UseVisualStyleBackColor = true;
            this.collapseAllButton.Click += new EventHandler(this.collapseAllButton_Click);
            // 
            // autoRefreshCheckBox
            // 
            this.autoRefreshCheckBox.EditValue = true;
            this.autoRefreshCheckBox.Location = new System.Drawing.Point(31, 3);
            this.autoRefreshCheckBox.MaximumSize = new System.Drawing.Size(22, 22);
            this.autoRefreshCheckBox.MinimumSize = new System.Drawing.Size(22, 22);
            this.autoRefreshCheckBox.Name = "autoRefreshCheckBox";
            this.autoRefreshCheckBox.Properties.Appearance.BorderColor = System.Drawing.Color.Gainsboro;
            this.autoRefreshCheckBox.Properties.Appearance.Options.UseBorderColor = true;
            this.autoRefreshCheckBox.Properties.BorderStyle = BorderStyles.NoBorder;
            this.autoRefreshCheckBox.Properties.Caption = "checkEdit1";
            this.autoRefreshCheckBox.Properties.CheckStyle = CheckStyles.Style16;
            this.autoRefreshCheckBox.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.autoRefreshCheckBox.Size = new System.Drawing.Size(22, 16);
            this.autoRefreshCheckBox.TabIndex = 11;
            this.toolTip.SetToolTip(this.autoRefreshCheckBox, "Auto refresh");
            this.autoRefreshCheckBox.Click += new EventHandler(this.btnApplyImagesOK_Click);
            this.autoRefreshCheckBox.CheckedChanged += new EventHandler(this.AutoRefreshCheckBoxCheckedChanged);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 5;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.refreshButton, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.collapseAllButton, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.expandAllButton, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.treeElementHost, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.autoRefreshCheckBox, 1, 0);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(257, 197);
            this.tableLayoutPanel1.TabIndex = 11;
            // 
            // treeElementHost
            // 
            this.treeElementHost.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this.treeElementHost, 5);
            this.treeElementHost.Dock = DockStyle.Fill;
            this.treeElementHost.ForeColor = System.Drawing.SystemColors.ControlText;
            this.treeElementHost.Location = new System.Drawing.Point(3, 31);
            this.treeElementHost.MinimumSize = new System.Drawing.Size(152, 160);
            this.treeElementHost.Name = "treeElementHost";
            this.treeElementHost.Size = new System.Drawing.Size(251, 163);
            this.treeElementHost.TabIndex = 4;
            this.treeElementHost.Text = "elementHost1";
            this.treeElementHost.Child = this.treeView;
            // 
            // CodeStructureView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tableLayoutPanel1);
            this.MinimumSize = new System.Drawing.Size(157, 197);
            this.Name = "CodeStructureView";
            this.Size = new System.Drawing.Size(257, 197);
            ((System.ComponentModel.ISupportInitialize)(this.autoRefreshCheckBox.Properties)).EndInit();
            this.Load += new EventHandler(this.LoadForm);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}

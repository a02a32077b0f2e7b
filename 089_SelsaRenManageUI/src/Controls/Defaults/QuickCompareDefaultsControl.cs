/*
 * A DevExpress user control for editing the quick-comparison defaults: whether the comparison uses
 * a SQL Server or a snapshot, which one, and which filter nodes are checked in a tree list. The
 * constructor reads the saved options from ManageOptions.Instance.QuickComparisonOptions and
 * checks the stored snapshot name and server id against the repository lists. It keeps the matches
 * in serverName and snapshotName, then fills the tree and the combo boxes. Choosing a type rebinds
 * the name lookup to servers (by Address) or to snapshots (by SnapshotName) and preselects the
 * remembered value. GetQuickComparisonSettings reads the controls back into a new
 * QuickComparisonViewModel.
 */
using SelsaRen.Common.UI.Controls;
using SelsaRen.Manage.Shared.Enums;
using SelsaRen.Manage.Shared.ViewModels.QuickOptionsViewModels;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using System;
using System.Collections.Generic;
using DevExpress.Utils.Extensions;
using SelsaRen.Manage.Shared.Classes;
using System.Linq;
using SelsaRen.Manage.UI.Classes.Controller;
using SelsaRen.Manage.Shared;
using SelsaRen.Manage.Shared.Info;
using SelsaRen.Manage.Shared.Managers;
using SelsaRen.Manage.UI.Controls.ShellView;
using DevExpress.XtraGrid.Views.Layout;

namespace SelsaRen.Manage.UI.Controls.Defaults
{
    public class QuickCompareDefaultsControl : axBaseControl
    {
        /// <summary>
        /// Address text of the saved server, used as the lookup's EditValue when the server type is
        /// shown; it stays null when the saved mode is snapshot or the server list is empty.
        /// </summary>
        private string serverName;
        /// <summary>
        /// Saved snapshot name, kept only if a current snapshot has that name; it stays null when
        /// there are no snapshots.
        /// </summary>
        private string snapshotName;
        private DevExpress.XtraLayout.LayoutControl lcRoot;
        private DevExpress.XtraLayout.LayoutControlGroup Root;
        private DevExpress.XtraLayout.LayoutControl lcDataSources;
        private SelsaRen.Common.UI.Controls.GroupTitle gtDestination;
        private DevExpress.XtraEditors.ComboBoxEdit cbDestinationType;
        private DevExpress.XtraLayout.LayoutControlGroup lcgDataSources;
        private DevExpress.XtraLayout.LayoutControlItem lciDestination;
        private DevExpress.XtraLayout.LayoutControlItem lciDestinationServer;
        private DevExpress.XtraLayout.LayoutControlItem lciDestinationName;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private SelsaRen.Common.UI.Controls.GroupTitle gtFilters;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        public treeListControl treeListControl;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraEditors.LookUpEdit cbDestinationName;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private System.ComponentModel.IContainer components = null;

        public QuickCompareDefaultsControl()
        {
            // This call is required by the designer.
            InitializeComponent();
            var snapshotName2 = ManageOptions.Instance.QuickComparisonOptions.SnapshotName;
            var snapshotList = GetSnapshotList();
            if (snapshotList.Count > 0)
            {
                // string.Equals is an ordinal, case-sensitive comparison, so "Snap1" does not
                // match "snap1" and the name becomes empty.
                var matchData = snapshotList.Any(x => x.SnapshotName.Equals(snapshotName2));
                if (matchData)
                {
                    this.snapshotName = snapshotName2;
                }
                else
                {
                    this.snapshotName = "";
                }
            }
            // A stored server id is resolved only outside snapshot mode. For example, ServerId 5
            // and a server whose Id is 5 give serverName that server's Address text.
            if (ManageOptions.Instance.QuickComparisonOptions.ServerId.HasValue && !ManageOptions.Instance.QuickComparisonOptions.IsSnapshot)
            {
                var sqlServerList = GetSQLServerList();
                if (sqlServerList.Count > 0 )
                {
                    var matchData = sqlServerList.FirstOrDefault(x => x?.Id == ManageOptions.Instance.QuickComparisonOptions.ServerId);
                    if (matchData != null)
                    {
                        this.serverName = matchData.Address.ToString();
                    }
                    else
                    {
                        this.serverName = "";
                    }
                }
            }
            else if (!ManageOptions.Instance.QuickComparisonOptions.IsSnapshot)
            {
                this.serverName = "";
            }
            // This order matters: InitializeComboBoxes sets SelectedIndex, which raises
            // cbDestinationType_SelectedIndexChanged, and that handler reads serverName and
            // snapshotName to preselect the lookup.
            InitializeComparisonFilterNodes();
            InitializeComboBoxes();
        }

        #region Defaults Methods
        /// <summary>
        /// Clears the remembered server and the lookup value and selects the first type. Any
        /// exception is written to the console and rethrown to the caller.
        /// </summary>
        public void SetDefultValue()
        {
            try
            {
                this.serverName ="";
                this.cbDestinationName.EditValue = null;
                this.cbDestinationType.SelectedIndex = 0;
            }
            catch (Exception e)
            {

                Console.WriteLine(e);
                throw;
            } 
        }
        /// <summary>
        /// Adds one item per enum description in GetEnumValues order, which is sorted by underlying
        /// value. The fixed indexes (1 for snapshot, 0 otherwise) depend on that order matching the
        /// enum members.
        /// </summary>
        private void InitializeComboBoxes()
        {
            // Destination
            foreach (var item in typeof(ComparisonServerTypeEnum).GetEnumValues())
            {
                var casted = item.CastTo<ComparisonServerTypeEnum>();
                var description = casted.GetDescription();
                cbDestinationType.Properties.Items.Add(description);
            }
            if (ManageOptions.Instance.QuickComparisonOptions.IsSnapshot)
            {
                cbDestinationType.SelectedIndex = 1;
            }
            else
            {
                cbDestinationType.SelectedIndex = 0;
            }
        }

        private void InitializeComparisonFilterNodes()
        {
            treeListControl.InitializeComparisonFiltersNodes();
        }

        private List<SqlServerInfo> GetSnapshotList()
        {
            return XController.Repository.GetAllSnapshots();
        }

        private List<SqlServerInfo> GetSQLServerList()
        {
            return XController.Repository.GetAllServers();
        }

        /// <summary>
        /// Sets the data source to null before assigning the new list, then shows a single column
        /// for displayMember with no header, lines or footer. Callers pass the same member for
        /// display and value, so EditValue holds that text.
        /// </summary>
        private void ConfigureLookUpEdit(DevExpress.XtraEditors.LookUpEdit control, List<SqlServerInfo> datasource,
            string displayMember, string valueMember)
        {
            control.Properties.ShowHeader = false;
            control.Properties.ShowLines = false;
            control.Properties.ShowFooter = false;
            control.Properties.DataSource = null;
            control.Properties.DataSource = datasource;
            control.Properties.DisplayMember = displayMember;
            control.Properties.ValueMember = valueMember;

            control.Properties.Columns.Clear();
            control.Properties.Columns.Add(new LookUpColumnInfo(displayMember));
        }

        /// <summary>
        /// Compares the selected text with each enum description in two separate checks. Text that
        /// matches neither leaves the lookup bound as it was. A remembered value is applied only
        /// when it is non-empty and a data source is bound.
        /// </summary>
        private void cbDestinationType_SelectedIndexChanged(object sender, EventArgs e)
        {
            var typeStr = cbDestinationType.SelectedItem.ToString();
            if (typeStr == ComparisonServerTypeEnum.SQLServer.GetDescription())
            {
                ConfigureLookUpEdit(cbDestinationName, GetSQLServerList(), nameof(SqlServerInfo.Address),
                    nameof(SqlServerInfo.Address));
                if (!string.IsNullOrEmpty(this.serverName))
                {
                    if (cbDestinationName.Properties.DataSource != null)
                    {
                        cbDestinationName.EditValue = this.serverName;
                    }
                }
            }

            if (typeStr == ComparisonServerTypeEnum.Snapshot.GetDescription())
            {
                ConfigureLookUpEdit(cbDestinationName, GetSnapshotList(), nameof(SqlServerInfo.SnapshotName),
                    nameof(SqlServerInfo.SnapshotName));
                if (!string.IsNullOrEmpty(snapshotName))
                {
                    if (cbDestinationName.Properties.DataSource != null)
                    {
                        cbDestinationName.EditValue = snapshotName;
                    }
                }
            }

        }

        #endregion

        /// <summary>
        /// Builds a fresh view model from the current control state. In server mode, the selected
        /// Address text is matched against each server's Address text to recover its Id. If the
        /// list is empty or nothing is selected, ServerId is 0. If a value is selected but no
        /// server matches, ServerId keeps the view model's default.
        /// </summary>
        public QuickComparisonViewModel GetQuickComparisonSettings()
        {
            var viewModel = new QuickComparisonViewModel();
            var typeStr = cbDestinationType.SelectedItem.ToString();
            viewModel.IsSnapshot = typeStr == ComparisonServerTypeEnum.Snapshot.GetDescription();

            if (viewModel.IsSnapshot)
            {
                // A null EditValue becomes an empty snapshot name, not null.
                viewModel.SnapshotName = cbDestinationName.EditValue == null ? "" : cbDestinationName.EditValue.ToString();
            }
            else
            {
                var sqlServerList = GetSQLServerList();
                if (sqlServerList.Count > 0 && cbDestinationName.EditValue != null)
                {
                    var matchData = GetSQLServerList().FirstOrDefault(x => x.Address.ToString() == cbDestinationName.EditValue.ToString());
                    if (matchData != null)
                    {
                        viewModel.ServerId = matchData.Id;
                    }
                }
                else
                {
                    viewModel.ServerId = 0;
                }
            }

            //Fetch checked items from treeList
            var checkedNodes = treeListControl.treeList.GetAllCheckedNodes().Select(x => x.GetValue(0).ToString()).
                ToList();
            // Each entry is the column-0 value, as text, of a node returned by GetAllCheckedNodes.
            viewModel.QuickActionFilterNodes = checkedNodes;
            return viewModel;
        }

        /// <summary>
        /// Disposing components also disposes barManager1, since it was created with that
        /// container, before the base control is disposed.
        /// </summary>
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
        /// Builds the nested layout: lcRoot hosts lcDataSources, which holds the title groups, the
        /// two editors and the tree. The SelectedIndexChanged wiring made here must exist before
        /// the constructor sets SelectedIndex, or the lookup would never be bound.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lcRoot = new DevExpress.XtraLayout.LayoutControl();
            this.lcDataSources = new DevExpress.XtraLayout.LayoutControl();
            this.treeListControl = new treeListControl();
            this.gtFilters = new SelsaRen.Common.UI.Controls.GroupTitle();
            this.gtDestination = new SelsaRen.Common.UI.Controls.GroupTitle();
            this.cbDestinationType = new DevExpress.XtraEditors.ComboBoxEdit();
            this.cbDestinationName = new DevExpress.XtraEditors.LookUpEdit();
            this.lcgDataSources = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lciDestination = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciDestinationServer = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciDestinationName = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            ((System.ComponentModel.ISupportInitialize)(this.lcRoot)).BeginInit();
            this.lcRoot.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lcDataSources)).BeginInit();
            this.lcDataSources.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbDestinationType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbDestinationName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgDataSources)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciDestination)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciDestinationServer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciDestinationName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // lcRoot
            // 
            this.lcRoot.Controls.Add(this.lcDataSources);
            this.lcRoot.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lcRoot.Location = new System.Drawing.Point(0, 0);
            this.lcRoot.Name = "lcRoot";
            this.lcRoot.Root = this.Root;
            this.lcRoot.Size = new System.Drawing.Size(431, 493);
            this.lcRoot.TabIndex = 0;
            this.lcRoot.Text = "layoutControl1";
            // 
            // lcDataSources
            // 
            this.lcDataSources.Controls.Add(this.treeListControl);
            this.lcDataSources.Controls.Add(this.gtFilters);
            this.lcDataSources.Controls.Add(this.gtDestination);
            this.lcDataSources.Controls.Add(this.cbDestinationType);
            this.lcDataSources.Controls.Add(this.cbDestinationName);
            this.lcDataSources.Location = new System.Drawing.Point(2, 2);
            this.lcDataSources.Name = "lcDataSources";
            this.lcDataSources.OptionsView.RightToLeftMirroringApplied = true;
            this.lcDataSources.Root = this.lcgDataSources;
            this.lcDataSources.Size = new System.Drawing.Size(427, 489);
            this.lcDataSources.TabIndex = 4;
            this.lcDataSources.Text = "layoutControl1";
            // 
            // treeListControl
            // 
            this.treeListControl.CheckedNodes = null;
            this.treeListControl.Location = new System.Drawing.Point(2, 142);
            this.treeListControl.Name = "treeListControl";
            this.treeListControl.Size = new System.Drawing.Size(423, 345);
            this.treeListControl.TabIndex = 9;
            // 
            // gtFilters
            // 
            this.gtFilters.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.gtFilters.BottomSpacing = true;
            this.gtFilters.Image = null;
            this.gtFilters.Location = new System.Drawing.Point(2, 96);
            this.gtFilters.Name = "gtFilters";
            this.gtFilters.Size = new System.Drawing.Size(423, 42);
            this.gtFilters.TabIndex = 8;
            this.gtFilters.Title = "Filters";
            this.gtFilters.TopSpacing = true;
            // 
            // gtDestination
            // 
            this.gtDestination.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.gtDestination.BottomSpacing = true;
            this.gtDestination.Image = null;
            this.gtDestination.Location = new System.Drawing.Point(2, 2);
            this.gtDestination.Name = "gtDestination";
            this.gtDestination.Size = new System.Drawing.Size(423, 42);
            this.gtDestination.TabIndex = 6;
            this.gtDestination.Title = "Source";
            this.gtDestination.TopSpacing = true;
            // 
            // cbDestinationType
            // 
            this.cbDestinationType.Location = new System.Drawing.Point(56, 48);
            this.cbDestinationType.Name = "cbDestinationType";
            this.cbDestinationType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbDestinationType.Size = new System.Drawing.Size(369, 20);
            this.cbDestinationType.StyleController = this.lcDataSources;
            this.cbDestinationType.TabIndex = 5;
            this.cbDestinationType.SelectedIndexChanged += new System.EventHandler(this.cbDestinationType_SelectedIndexChanged);
            // 
            // cbDestinationName
            // 
            this.cbDestinationName.Location = new System.Drawing.Point(56, 72);
            this.cbDestinationName.Name = "cbDestinationName";
            this.cbDestinationName.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbDestinationName.Properties.NullText = "";
            this.cbDestinationName.Properties.PopupSizeable = false;
            this.cbDestinationName.Properties.ShowFooter = false;
            this.cbDestinationName.Properties.ShowHeader = false;
            this.cbDestinationName.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
            this.cbDestinationName.Size = new System.Drawing.Size(369, 20);
            this.cbDestinationName.StyleController = this.lcDataSources;
            this.cbDestinationName.TabIndex = 5;
            // 
            // lcgDataSources
            // 
            this.lcgDataSources.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.lcgDataSources.GroupBordersVisible = false;
            this.lcgDataSources.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciDestination,
            this.lciDestinationServer,
            this.lciDestinationName,
            this.layoutControlItem4,
            this.layoutControlItem1});
            this.lcgDataSources.Name = "Root";
            this.lcgDataSources.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.lcgDataSources.Size = new System.Drawing.Size(427, 489);
            this.lcgDataSources.TextVisible = false;
            // 
            // lciDestination
            // 
            this.lciDestination.Control = this.gtDestination;
            this.lciDestination.Location = new System.Drawing.Point(0, 0);
            this.lciDestination.MinSize = new System.Drawing.Size(52, 46);
            this.lciDestination.Name = "lciDestination";
            this.lciDestination.Size = new System.Drawing.Size(427, 46);
            this.lciDestination.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciDestination.TextSize = new System.Drawing.Size(0, 0);
            this.lciDestination.TextVisible = false;
            // 
            // lciDestinationServer
            // 
            this.lciDestinationServer.Control = this.cbDestinationType;
            this.lciDestinationServer.CustomizationFormText = "Server:";
            this.lciDestinationServer.Location = new System.Drawing.Point(0, 46);
            this.lciDestinationServer.Name = "lciDestinationServer";
            this.lciDestinationServer.Size = new System.Drawing.Size(427, 24);
            this.lciDestinationServer.Spacing = new DevExpress.XtraLayout.Utils.Padding(20, 0, 0, 0);
            this.lciDestinationServer.Text = "Type:";
            this.lciDestinationServer.TextSize = new System.Drawing.Size(31, 13);
            // 
            // lciDestinationName
            // 
            this.lciDestinationName.Control = this.cbDestinationName;
            this.lciDestinationName.CustomizationFormText = "Server:";
            this.lciDestinationName.Location = new System.Drawing.Point(0, 70);
            this.lciDestinationName.Name = "lciDestinationName";
            this.lciDestinationName.Size = new System.Drawing.Size(427, 24);
            this.lciDestinationName.Spacing = new DevExpress.XtraLayout.Utils.Padding(20, 0, 0, 0);
            this.lciDestinationName.Text = "Name:";
            this.lciDestinationName.TextSize = new System.Drawing.Size(31, 13);
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this.gtFilters;
            this.layoutControlItem4.Location = new System.Drawing.Point(0, 94);
            this.layoutControlItem4.MinSize = new System.Drawing.Size(45, 46);
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.Size = new System.Drawing.Size(427, 46);
            this.layoutControlItem4.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem4.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.treeListControl;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 140);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(427, 349);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem2});
            this.Root.Name = "Root";
            this.Root.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.Root.Size = new System.Drawing.Size(431, 493);
            this.Root.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.lcDataSources;
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new System.Drawing.Size(431, 493);
            this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem2.TextVisible = false;
            // 
            // barManager1
            // 
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Manager = this.barManager1;
            this.barDockControlTop.Size = new System.Drawing.Size(431, 0);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 493);
            this.barDockControlBottom.Manager = this.barManager1;
            this.barDockControlBottom.Size = new System.Drawing.Size(431, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 0);
            this.barDockControlLeft.Manager = this.barManager1;
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 493);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(431, 0);
            this.barDockControlRight.Manager = this.barManager1;
            this.barDockControlRight.Size = new System.Drawing.Size(0, 493);
            // 
            // QuickCompareDefaultsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.lcRoot);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "QuickCompareDefaultsControl";
            this.Size = new System.Drawing.Size(431, 493);
            ((System.ComponentModel.ISupportInitialize)(this.lcRoot)).EndInit();
            this.lcRoot.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.lcDataSources)).EndInit();
            this.lcDataSources.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cbDestinationType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbDestinationName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgDataSources)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciDestination)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciDestinationServer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciDestinationName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}

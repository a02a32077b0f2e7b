/*
 * Stacks a master/detail activities grid above a fixed-height details panel and shows the
 * statistics of whichever activity row has focus. Focus changes in the master grid or in any
 * expanded detail grid resolve to an ActivityViewModel. Leaf activities have their Statistics
 * shown, and activities with children clear the panel. Expanded detail views are tracked in
 * getailList, and their column widths follow the master view held in gridProp. The control's own
 * ContextMenuStrip is parked in Strip and cleared while grid header menus or right clicks are
 * handled, then restored for other menus raised by the master grid.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using DevExpress.XtraEditors;

using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraGrid.Menu;
using SelsaRen.Defrag.UI.ViewModels;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;

namespace SelsaRen.Defrag.UI.Controls
{
	public class ActivitiesSummaryControl : XtraUserControl
	{
        private System.ComponentModel.IContainer components;
        private ActivityDetailsControl activityDetailsControl;
        private TableLayoutControl layoutControl1;
        private LayoutControlGroup layoutControlGroup1;
        private LayoutControlItem layoutControlItem2;
        private SimpleLabelItem simpleLabelItem1;
        private ActivitiesControl activitiesControl1;
        private LayoutControlItem layoutControlItem3;
        public ContextMenuStrip Strip;
        /// <summary>
        /// Detail views that are currently expanded. They are added on expand and removed on
        /// collapse, and they are the targets of column width syncing.
        /// </summary>
        public List<GridView> getailList = new List<GridView>();
        /// <summary>
        /// Master view whose column widths are copied. It starts as an empty GridView, so width
        /// syncing does nothing until the first row expansion assigns the real master view.
        /// </summary>
        public GridView gridProp = new GridView();
        /// <summary>
        /// The handlers attach to controls created in InitializeComponent, so that call must come
        /// first.
        /// </summary>
        public ActivitiesSummaryControl()
        {
            InitializeComponent();
            activitiesControl1.GridView.FocusedRowChanged += OnFocusedRowChanged;
            activitiesControl1.GridView.PopupMenuShowing += PopupMenuShowing;
            activityDetailsControl.GridView.PopupMenuShowing += PopupMenuShowing;
            simpleLabelItem1.Shown += MouseUpper;
            simpleLabelItem1.MouseUp += RightClickUp;
            simpleLabelItem1.MouseDown += MouseDowner;
            activityDetailsControl.Load += MouseUpper;
            activityDetailsControl.MouseUp += MouseUpper;
            activityDetailsControl.MouseDown += MouseDowner;
            activitiesControl1.GridView.MasterRowExpanded += GridView_MasterRowExpanded;
            activitiesControl1.GridView.MasterRowCollapsing += GridView_MasterRowCollapsed;
            activitiesControl1.GridView.GotFocus += GridView_GotFocus;
            activitiesControl1.GridView.ColumnWidthChanged += GridView_ColumnWidthChanged;
            
        }

        private void GridView_ColumnWidthChanged(object sender, ColumnEventArgs e)
        {
            ChangeCoumnSize();                       
        }

        /// <summary>
        /// Copies each master column's width onto the same-named column of every expanded detail
        /// view. Four master captions are renamed to the detail column names first; for example, a
        /// master "Started" column 120 wide sets each detail "StartTime" column to 120. Other
        /// captions are used unchanged.
        /// </summary>
        private void ChangeCoumnSize()
        {
            // ToList iterates over a snapshot of the column collection.
            foreach (GridColumn item in gridProp.Columns.ToList())
            {
                string columnCaption = item.Caption;
                if (columnCaption == "Initialization")
                {
                    columnCaption = "StartType";
                }
                if (columnCaption == "Instance")
                {
                    columnCaption = "Server";
                }
                if (columnCaption == "Started")
                {
                    columnCaption = "StartTime";
                }
                if (columnCaption == "Ended")
                {
                    columnCaption = "EndTime";
                }
                    foreach (GridView detailItem in getailList)
                    {
                        // Any exception from a detail view lacking the column is swallowed, so the
                        // remaining detail views are still updated.
                        try
                        {
                            detailItem.Columns[columnCaption].Width = item.Width;
                        }
                        catch (Exception)
                        {

                        }
                        
                    }
                    
                    
                    
                
            }
        }

        /// <summary>
        /// Shared by the master view and every detail view. It reads the row at the view's current
        /// FocusedRowHandle. A null ChildActivities is treated like an empty one, which means the
        /// activity is shown as a leaf.
        /// </summary>
        private void GridView_GotFocus(object sender, EventArgs e)
        {
            GridView row = sender as GridView;
            if (row != null)
            {
                var statistics = row.GetRow(row.FocusedRowHandle) as ActivityViewModel;
                if (statistics != null)
                    if (statistics.ChildActivities == null || statistics.ChildActivities.Length == 0)
                    {
                        activityDetailsControl.ShowDetails(statistics.Statistics); 
                    }
                    else
                    {
                        activityDetailsControl.ClearDetails();
                    }
            }
        }

        /// <summary>
        /// Runs as a master row collapses. It drops that row's detail view from width syncing, then
        /// counts the master rows that still report expanded by using indices 0..DataRowCount-1 as
        /// row handles.
        /// </summary>
        private void GridView_MasterRowCollapsed(object sender, CustomMasterRowEventArgs e)
        {
            int i = 0;
            GridView view = sender as GridView;
            var detail = view.GetDetailView(e.RowHandle, view.DefaultRelationIndex) as GridView;
            getailList.Remove(detail);
            for (int j = 0; j < view.DataRowCount; j++)
            {
                if (view.GetMasterRowExpanded(j))
                {
                    i++;
                }

            }
            // When at most one expanded row is counted, the master columns are re-fitted to their
            // content.
            if (i <= 1)
            {
                view.BestFitColumns();
            }
        }

        /// <summary>
        /// Focus is set to -1 on both the master view and the new detail view, leaving no row
        /// focused in either. The detail view is registered and its focus events are hooked, so
        /// choosing a child row feeds the details panel. The master view is then recorded and
        /// widths are synced at once, so the new detail view matches it.
        /// </summary>
        private void GridView_MasterRowExpanded(object sender, CustomMasterRowEventArgs e)
        {
            GridView view = sender as GridView;
            view.FocusedRowHandle = -1;
            var detail = view.GetDetailView(e.RowHandle, e.RelationIndex) as GridView;
            getailList.Add(detail);
            detail.FocusedRowChanged += OnDetailFocusedRowChanged;
            detail.GotFocus += GridView_GotFocus;
            detail.FocusedRowHandle = -1;
            gridProp = view;
            ChangeCoumnSize();
        }

        public ActivitiesControl MainGridControl
        {
            get { return activitiesControl1; }
        }

        /// <summary>
        /// Leaf activities show their statistics. Activities with children clear the panel because
        /// their figures live in child rows.
        /// </summary>
        private void OnFocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            var row = sender as GridView;              
            if (row != null)
            {
                var statistics = row.GetRow(e.FocusedRowHandle) as ActivityViewModel;
                if (statistics != null)                       
                    if (statistics.ChildActivities.Length == 0)
                    {
                        activityDetailsControl.ShowDetails(statistics.Statistics);
                    }
                    else
                    {
                        activityDetailsControl.ClearDetails();
                    }               
            }
        }

        /// <summary>
        /// Rows in detail views always show their statistics, whether or not they have children.
        /// </summary>
        public void OnDetailFocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {

            var row = sender as GridView;
            if (row != null)
            {
                var statistics = row.GetRow(e.FocusedRowHandle) as ActivityViewModel;
                if (statistics != null)
                {
                        activityDetailsControl.ShowDetails(statistics.Statistics);
                    
                }
            }
        }


        /// <summary>
        /// Shared by the master grid and the details grid. Column and group-panel menus get
        /// sentence-case captions, and the control's ContextMenuStrip is stashed in Strip and
        /// cleared.
        /// </summary>
        private void PopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
        {
            if (e.MenuType == GridMenuType.Column)
            {
                GridViewColumnMenu menu = e.Menu as GridViewColumnMenu;
                for (int i = 0; i < menu.Items.Count; i++)
                {
                    menu.Items[i].Caption = CapitalizeSentence(menu.Items[i].Caption);
                }
                // The second entry of the column customization submenu is not covered by the loop
                // over top-level items, so it is recased separately.
                DXMenuItem item = menu.Find(DevExpress.XtraGrid.Localization.GridStringId.MenuColumnColumnCustomization);

                if (item != null)
                {
                    ((item as DXSubMenuItem).Items[1]).Caption = CapitalizeSentence(((item as DXSubMenuItem).Items[1]).Caption);
                }
                
                if (ContextMenuStrip != null)
                {
                    Strip = ContextMenuStrip;
                    ContextMenuStrip = null;
                }
            }
            else if (e.MenuType == GridMenuType.GroupPanel)
            {
                GridViewGroupPanelMenu menu = e.Menu as GridViewGroupPanelMenu;
                for (int i = 0; i < menu.Items.Count; i++)
                {
                    menu.Items[i].Caption = CapitalizeSentence(menu.Items[i].Caption);
                }
                
                if (ContextMenuStrip != null)
                {
                    Strip = ContextMenuStrip;
                    ContextMenuStrip = null;
                }
            }
            else
            {
                // For any other menu type raised outside the master view, the strip is cleared and
                // stays parked. In the master view it is restored from Strip.
                if (e.HitInfo.View != activitiesControl1.GridView)
                {
                    ContextMenuStrip = null;
                    return;
                }
                if (ContextMenuStrip == null)
                {
                    ContextMenuStrip = Strip;
                }
            }
        }
        /// <summary>
        /// Lowercases the whole string and then uppercases only the first character, so "Sort
        /// Ascending" becomes "Sort ascending". Null or empty input returns an empty string.
        /// </summary>
        private string CapitalizeSentence(string s)
        {
            if (string.IsNullOrEmpty(s)) return string.Empty;
            s = s.ToLower();
            char[] name = s.ToCharArray();
            name[0] = char.ToUpper(name[0]);
            return new string(name);
        }
        /// <summary>
        /// Parks the strip regardless of mouse button. It is used for the label's Shown event and
        /// the details control's Load and MouseUp events.
        /// </summary>
        private void MouseUpper(object sender, EventArgs e)
        {
            if (ContextMenuStrip != null)
            {
                Strip = ContextMenuStrip;
                ContextMenuStrip = null;
            }
        }
        /// <summary>
        /// Same parking step as MouseDowner, but applied on button release and only for the right
        /// button.
        /// </summary>
        private void RightClickUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Right && ContextMenuStrip != null)
            {
                Strip = ContextMenuStrip;
                ContextMenuStrip = null;
            }
        }
        /// <summary>
        /// Parks the strip on a right-button press, only if it has not already been parked.
        /// </summary>
        private void MouseDowner(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Right && ContextMenuStrip != null)
            {
                Strip = ContextMenuStrip;
                ContextMenuStrip = null;
            }
        }

        /// <summary>
        /// Disposes the designer component container along with the control.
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
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.activityDetailsControl = new SelsaRen.Defrag.UI.Controls.ActivityDetailsControl();
            this.layoutControl1 = new SelsaRen.Defrag.UI.Controls.TableLayoutControl();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.simpleLabelItem1 = new DevExpress.XtraLayout.SimpleLabelItem();
            this.activitiesControl1 = new SelsaRen.Defrag.UI.Controls.ActivitiesControl();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleLabelItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            this.SuspendLayout();
            // 
            // activityDetailsControl
            // 
            this.activityDetailsControl.Location = new System.Drawing.Point(2, 462);
            this.activityDetailsControl.MaximumSize = new System.Drawing.Size(0, 60);
            this.activityDetailsControl.MinimumSize = new System.Drawing.Size(0, 60);
            this.activityDetailsControl.Name = "activityDetailsControl";
            this.activityDetailsControl.Size = new System.Drawing.Size(902, 60);
            this.activityDetailsControl.TabIndex = 0;
            // 
            // layoutControl1
            // 
            this.layoutControl1.AllowCustomization = false;
            this.layoutControl1.Controls.Add(this.activitiesControl1);
            this.layoutControl1.Controls.Add(this.activityDetailsControl);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Location = new System.Drawing.Point(0, 0);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(490, 100, 250, 350);
            this.layoutControl1.OptionsView.UseParentAutoScaleFactor = true;
            this.layoutControl1.Root = this.layoutControlGroup1;
            this.layoutControl1.Size = new System.Drawing.Size(906, 524);
            this.layoutControl1.TabIndex = 1;
            this.layoutControl1.Text = "layoutControl1";
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.False;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem2,
            this.simpleLabelItem1,
            this.layoutControlItem3});
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Size = new System.Drawing.Size(906, 524);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.activityDetailsControl;
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 460);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new System.Drawing.Size(906, 64);
            this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem2.TextVisible = false;
            // 
            // simpleLabelItem1
            // 
            this.simpleLabelItem1.AllowHotTrack = false;
            this.simpleLabelItem1.AppearanceItemCaption.FontSizeDelta = 1;
            this.simpleLabelItem1.AppearanceItemCaption.Options.UseFont = true;
            this.simpleLabelItem1.Location = new System.Drawing.Point(0, 431);
            this.simpleLabelItem1.Name = "simpleLabelItem1";
            this.simpleLabelItem1.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 10, 5);
            this.simpleLabelItem1.Size = new System.Drawing.Size(906, 29);
            this.simpleLabelItem1.Text = "Activity details";
            this.simpleLabelItem1.TextSize = new System.Drawing.Size(78, 14);
            // 
            // activitiesControl1
            // 
            this.activitiesControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.activitiesControl1.Location = new System.Drawing.Point(2, 2);
            this.activitiesControl1.Name = "activitiesControl1";
            this.activitiesControl1.Size = new System.Drawing.Size(902, 427);
            this.activitiesControl1.TabIndex = 4;
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.activitiesControl1;
            this.layoutControlItem3.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Size = new System.Drawing.Size(906, 431);
            this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem3.TextVisible = false;
            // 
            // ActivitiesSummaryControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.layoutControl1);
            this.Name = "ActivitiesSummaryControl";
            this.Size = new System.Drawing.Size(906, 524);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleLabelItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SelsaRen.Common.UI;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace SelsaRen.SourceControl.Presentation.ShowLabels
{
    [System.ComponentModel.ToolboxItem(true)]
    internal class LabelListCtrl : XtraUserControl
    {

        #region NonDESignerProperyies

        public GridView GridLabels { get; private set; }

        #endregion

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraGrid.GridControl gridControlObjects;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnVersion;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnCreated;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnUser;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnComment;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnName;
        private SelsaRen.Common.SourceControl.UI.Controls.RepositoryItemImagedComboBoxEdit repoNameIcons;
        private DevExpress.XtraLayout.LayoutControl LabelListCtrllayoutControl1ConvertedLayout;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem gridControlObjectsitem;

        public LabelListCtrl()
        {
            InitializeComponent();

        }

        /// <summary>
        /// Occurs when the row selection is changed.
        /// </summary>
        public event FocusedRowChangedEventHandler GridExSelectionChange;

        /// <summary>
        /// Delegate event handler used for the grid row change events
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event parameter</param>
        public delegate void FocusedRowChangedEventHandler(object sender, object e);

        #region Events

        /// <summary>
        /// Raises the Load event.
        /// </summary>
        /// <param name="e">An System.EventArgs that contains the event data.</param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            if (DesignMode)
                return;

            SetIcons();
        }

        //Notify that the row selection is changed
        private void GridLabelsSelectionChanged(object sender, EventArgs e)
        {
            GridExSelectionChange?.Invoke(sender, e);
        }

        private void SetIcons()
        {
            ImageCollection images = new ImageCollection();
            images.Clear();
            var image = Icons.Environment.Small();
            images.ImageSize = new Size(image.Width, image.Height);
            images.AddImage(image);

            repoNameIcons.SmallImages = images;
        }

        public void SetGridIcons()
        {
            if (gridControlObjects.DataSource != null)
            {
                foreach (var item in gridControlObjects.DataSource as List<SelsaRen.Common.SourceControl.Interfaces.NewImplementation.LabelDetails>)
                {
                    repoNameIcons.Items.Add(new ImageComboBoxItem(item.Name, 0));
                }
            }
        }

        private void GridLabels_CustomDrawEmptyForeground(object sender, CustomDrawEventArgs e)
        {
            var view = sender as GridView;
            if (view != null && view.RowCount != 0)
                return;

            StringFormat f = new StringFormat();
            f.Alignment = f.LineAlignment = StringAlignment.Center;
            e.Graphics.DrawString(SelsaRen.SourceControl.Presentation.Properties.GUIStrings.NO_ITEMS_EXIST_IN_THIS_VIEW, e.Appearance.Font, SystemBrushes.ControlDark,
                new RectangleF(e.Bounds.X,
                    e.Bounds.Y,
                    e.Bounds.Width, e.Bounds.Height), f);
        }

        #endregion


        #region Component Designer generated code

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
            this.gridControlObjects = new DevExpress.XtraGrid.GridControl();
            this.GridLabels = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumnCreated = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repoNameIcons = new SelsaRen.Common.SourceControl.UI.Controls.RepositoryItemImagedComboBoxEdit();
            this.gridColumnVersion = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnUser = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnComment = new DevExpress.XtraGrid.Columns.GridColumn();
            this.LabelListCtrllayoutControl1ConvertedLayout = new DevExpress.XtraLayout.LayoutControl();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.gridControlObjectsitem = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlObjects)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.GridLabels)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repoNameIcons)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LabelListCtrllayoutControl1ConvertedLayout)).BeginInit();
            this.LabelListCtrllayoutControl1ConvertedLayout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlObjectsitem)).BeginInit();
            this.SuspendLayout();
            // 
            // gridControlObjects
            // 
            this.gridControlObjects.Location = new System.Drawing.Point(0, 0);
            this.gridControlObjects.MainView = this.GridLabels;
            this.gridControlObjects.Name = "gridControlObjects";
            this.gridControlObjects.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repoNameIcons});
            this.gridControlObjects.Size = new System.Drawing.Size(496, 310);
            this.gridControlObjects.TabIndex = 1;
            this.gridControlObjects.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.GridLabels});
            // 
            // GridLabels
            // 
            this.GridLabels.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.GridLabels.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnCreated,
            this.gridColumnName,
            this.gridColumnVersion,
            this.gridColumnUser,
            this.gridColumnComment});
            this.GridLabels.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.GridLabels.GridControl = this.gridControlObjects;
            this.GridLabels.Name = "GridLabels";
            this.GridLabels.OptionsBehavior.Editable = false;
            this.GridLabels.OptionsCustomization.AllowQuickHideColumns = false;
            this.GridLabels.OptionsFind.FindPanelLocation = DevExpress.XtraGrid.Views.Grid.GridFindPanelLocation.Bottom;
            this.GridLabels.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.GridLabels.OptionsSelection.MultiSelectMode = DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.CheckBoxRowSelect;
            this.GridLabels.OptionsView.ShowGroupPanel = false;
            this.GridLabels.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.False;
            this.GridLabels.OptionsView.ShowIndicator = false;
            this.GridLabels.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.gridColumnCreated, DevExpress.Data.ColumnSortOrder.Descending)});
            this.GridLabels.CustomDrawEmptyForeground += new DevExpress.XtraGrid.Views.Base.CustomDrawEventHandler(this.GridLabels_CustomDrawEmptyForeground);
            this.GridLabels.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.GridLabelsSelectionChanged);
            // 
            // gridColumnCreated
            // 
            this.gridColumnCreated.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumnCreated.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.gridColumnCreated.Caption = "Created";
            this.gridColumnCreated.DisplayFormat.FormatString = "g";
            this.gridColumnCreated.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.gridColumnCreated.FieldName = "Created";
            this.gridColumnCreated.MaxWidth = 120;
            this.gridColumnCreated.MinWidth = 120;
            this.gridColumnCreated.Name = "gridColumnCreated";
            this.gridColumnCreated.SortMode = DevExpress.XtraGrid.ColumnSortMode.Value;
            this.gridColumnCreated.Visible = true;
            this.gridColumnCreated.VisibleIndex = 0;
            // 
            // gridColumnName
            // 
            this.gridColumnName.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumnName.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.gridColumnName.Caption = "Name";
            this.gridColumnName.ColumnEdit = this.repoNameIcons;
            this.gridColumnName.FieldName = "Name";
            this.gridColumnName.MinWidth = 100;
            this.gridColumnName.Name = "gridColumnName";
            this.gridColumnName.Visible = true;
            this.gridColumnName.VisibleIndex = 1;
            // 
            // repoNameIcons
            // 
            this.repoNameIcons.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repoNameIcons.Name = "repoNameIcons";
            this.repoNameIcons.AllowFocused = false;
            // 
            // gridColumnVersion
            // 
            this.gridColumnVersion.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumnVersion.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.gridColumnVersion.Caption = "Version";
            this.gridColumnVersion.FieldName = "Version";
            this.gridColumnVersion.MinWidth = 80;
            this.gridColumnVersion.Name = "gridColumnVersion";
            this.gridColumnVersion.Visible = true;
            this.gridColumnVersion.VisibleIndex = 2;
            // 
            // gridColumnUser
            // 
            this.gridColumnUser.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumnUser.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.gridColumnUser.Caption = "User";
            this.gridColumnUser.FieldName = "User";
            this.gridColumnUser.MinWidth = 60;
            this.gridColumnUser.Name = "gridColumnUser";
            this.gridColumnUser.Visible = true;
            this.gridColumnUser.VisibleIndex = 3;
            // 
            // gridColumnComment
            // 
            this.gridColumnComment.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumnComment.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.gridColumnComment.Caption = "Comment";
            this.gridColumnComment.FieldName = "Comment";
            this.gridColumnComment.MinWidth = 100;
            this.gridColumnComment.Name = "gridColumnComment";
            this.gridColumnComment.VisibleIndex = 4;
            // 
            // LabelListCtrllayoutControl1ConvertedLayout
            // 
            this.LabelListCtrllayoutControl1ConvertedLayout.AllowCustomization = false;
            this.LabelListCtrllayoutControl1ConvertedLayout.Controls.Add(this.gridControlObjects);
            this.LabelListCtrllayoutControl1ConvertedLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LabelListCtrllayoutControl1ConvertedLayout.Location = new System.Drawing.Point(4, 4);
            this.LabelListCtrllayoutControl1ConvertedLayout.Name = "LabelListCtrllayoutControl1ConvertedLayout";
            this.LabelListCtrllayoutControl1ConvertedLayout.OptionsView.UseParentAutoScaleFactor = true;
            this.LabelListCtrllayoutControl1ConvertedLayout.Root = this.layoutControlGroup1;
            this.LabelListCtrllayoutControl1ConvertedLayout.Size = new System.Drawing.Size(496, 310);
            this.LabelListCtrllayoutControl1ConvertedLayout.TabIndex = 2;
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.gridControlObjectsitem});
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Size = new System.Drawing.Size(496, 310);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // gridControlObjectsitem
            // 
            this.gridControlObjectsitem.Control = this.gridControlObjects;
            this.gridControlObjectsitem.Location = new System.Drawing.Point(0, 0);
            this.gridControlObjectsitem.Name = "gridControlObjectsitem";
            this.gridControlObjectsitem.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.gridControlObjectsitem.Size = new System.Drawing.Size(496, 310);
            this.gridControlObjectsitem.TextSize = new System.Drawing.Size(0, 0);
            this.gridControlObjectsitem.TextVisible = false;
            // 
            // LabelListCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.LabelListCtrllayoutControl1ConvertedLayout);
            this.Name = "LabelListCtrl";
            this.Padding = new System.Windows.Forms.Padding(4);
            this.Size = new System.Drawing.Size(504, 318);
            ((System.ComponentModel.ISupportInitialize)(this.gridControlObjects)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.GridLabels)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repoNameIcons)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LabelListCtrllayoutControl1ConvertedLayout)).EndInit();
            this.LabelListCtrllayoutControl1ConvertedLayout.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlObjectsitem)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        #endregion
    }
}

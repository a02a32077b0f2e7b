using SelsaRen.Common.DependencyExplorer.Controller;
using SelsaRen.Common.DependencyExplorer.Model;
using SelsaRen.Common.DependencyExplorer.Model.Database;
using SelsaRen.Common.DependencyExplorer.Model.Exporting;
using SelsaRen.Common.DependencyExplorer.Model.Filtering;
using SelsaRen.Common.DependencyExplorer.Model.Types;
using SelsaRen.Common.DependencyExplorer.Properties;
using SelsaRen.Common.DependencyExplorer.Utils;
using SelsaRen.Common.DependencyExplorer.View.Printing;
using SelsaRen.Common.DependencyExplorer.View.UI;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Classes;
using SelsaRen.Common.UI.Classes.Interfaces;
using SelsaRen.Common.Dependency;
using SelsaRen.Common.MsSQL.Db;
using DependencyExplorer.View.Layouts;
using DependencyExplorer.View.Serialization;
using DependencyExplorer.View.Styles;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraBars.Navigation;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraLayout;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using yWorks.Controls;
using yWorks.Controls.Input;
using yWorks.Geometry;
using yWorks.Graph;
using yWorks.Graph.LabelModels;

namespace SelsaRen.Common.DependencyExplorer.UI
{
    partial class DependencyExplorerControl
    {
        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ribbonControl1 = new RibbonControl();
            this.ribbonProject = new RibbonPageGroup();
            this.dockManager1 = new DevExpress.XtraBars.Docking.DockManager(this.components);
            this.dockPanelGraphOverview = new DockPanel();
            this.dockPanel3_Container = new ControlContainer();
            this.dockPanelDependencies = new DockPanel();
            this.dockPanel4_Container = new ControlContainer();
            this.dockPanelObjectBrowser = new DockPanel();
            this.dockPanelObjectFilter = new ControlContainer();
            this.btnObjectFilter = new BarCheckItem();
            this.btnGraphPreview = new BarCheckItem();
            this.btnDependencies = new BarCheckItem();
            this.ribbonShowPanels = new RibbonPageGroup();
            this.panelControl1 = new PanelControl();
            this.btnOpen = new BarButtonItem();
            this.barButtonGroup1 = new BarButtonGroup();
            this.barButtonItem1 = new BarButtonItem();
            this.barButtonItem2 = new BarButtonItem();
            this.barButtonItem3 = new BarButtonItem();
            this.barButtonItem4 = new BarButtonItem();
            this.barSubItem2 = new BarSubItem();
            this.ribbonExport = new RibbonPageGroup();
            this.ribbonHistory = new RibbonPageGroup();
            this.ribbonDisplay = new RibbonPageGroup();
            this.btnZoom100 = new BarButtonItem();
            this.btnBack = new BarButtonItem();
            this.btnForward = new BarButtonItem();
            this.btnOptions = new BarButtonItem();
            this.cbShow = new BarEditItem();
            this.repositoryItemComboBox1 = new RepositoryItemComboBox();
            this.cbLayout = new BarEditItem();
            this.repositoryItemComboBox2 = new RepositoryItemImageComboBox();
            this.ribbonTools = new RibbonPageGroup();
            this.cbtnShowColumns = new BarCheckItem();
            this.repositoryItemComboBox3 = new RepositoryItemComboBox();
            this.searchBox = new SearchControl();
            this.btnCollapse = new SimpleButton();
            this.btnExpand = new SimpleButton();
            this.treeListColumn1 = new TreeListColumn();
            this.imcObjectFilter = new DevExpress.Utils.ImageCollection(this.components);
            this.panelControlObjectBrowser = new PanelControl();
            this.btnShowHidden = new BarButtonItem();
            this.barDockControlLeft = new BarDockControl();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.barDockControlTop = new BarDockControl();
            this.barDockControlBottom = new BarDockControl();
            this.barDockControlRight = new BarDockControl();
            this.pmContextMenu = new DevExpress.XtraBars.PopupMenu(this.components);
            this.barSubItem1 = new BarSubItem();
            this.barSubItem3 = new BarSubItem();
            this.barSubItemColor = new BarSubItem();
            this.barSubItem5 = new BarSubItem();
            this.barSubItem6 = new BarSubItem();
            this.barButtonItem5 = new BarButtonItem();
            this.btnSelectReferencingObjects = new BarButtonItem();
            this.btnSelectReferencedObjects = new BarButtonItem();
            this.btnSelectSameType = new BarButtonItem();
            this.barSelectAll = new BarButtonItem();
            this.btnSelectInvert = new BarButtonItem();
            this.btnRemoveSelectedObject = new BarButtonItem();
            this.btnRemoveReferencingObject = new BarButtonItem();
            this.btnRemoveRefrencedObject = new BarButtonItem();
            this.btnRemoveSameType = new BarButtonItem();
            this.barSubItem4 = new BarSubItem();
            this.btnRedSelectedObject = new BarButtonItem();
            this.btnBlueSelectedObject = new BarButtonItem();
            this.btnGreenSelected = new BarButtonItem();
            this.btnYellowSelected = new BarButtonItem();
            this.btnWhiteSelected = new BarButtonItem();
            this.barSubItem7 = new BarSubItem();
            this.btnColorRedReferencing = new BarButtonItem();
            this.btnColorBlueRefrencing = new BarButtonItem();
            this.btnColorGreenReferencing = new BarButtonItem();
            this.btnColorYellowReferencing = new BarButtonItem();
            this.btnColorWhiteReferencing = new BarButtonItem();
            this.barSubItem8 = new BarSubItem();
            this.btnColorRedReferenced = new BarButtonItem();
            this.btnColorBlueReferenced = new BarButtonItem();
            this.btnColorGreenReferenced = new BarButtonItem();
            this.btnColorYellowReferenced = new BarButtonItem();
            this.btnColorWhiteReferenced = new BarButtonItem();
            this.barSubItem9 = new BarSubItem();
            this.btnRedSameType = new BarButtonItem();
            this.barButtonItem33 = new BarButtonItem();
            this.btnGreenSameType = new BarButtonItem();
            this.btnYellowSameType = new BarButtonItem();
            this.btnBlueSameType = new BarButtonItem();
            this.btnHideObject = new BarButtonItem();
            this.btnShowScript = new BarButtonItem();
            this.btnWhiteSameType = new BarButtonItem();
            this.btnHideUnreferenced = new BarButtonItem();
            this.btnSaveSub = new BarButtonItem();
            this.btnExportGraph = new BarButtonItem();
            this.treeListColumnName = new TreeListColumn();
            this.barSubItem10 = new BarSubItem();
            this.btnSave = new BarButtonItem();
            this.barDockControl3 = new BarDockControl();
            this.barManager2 = new DevExpress.XtraBars.BarManager(this.components);
            this.barDockControl1 = new BarDockControl();
            this.barDockControl2 = new BarDockControl();
            this.barDockControl4 = new BarDockControl();
            this.barButtonItem6 = new BarButtonItem();
            this.popSave = new DevExpress.XtraBars.PopupMenu(this.components);
            this.barButtonItem7 = new BarButtonItem();
            this.btnSaveAs = new BarButtonItem();
            this.popExport = new DevExpress.XtraBars.PopupMenu(this.components);
            this.btnExportPart = new BarButtonItem();
            this.layoutControl1 = new LayoutControl();
            this.layoutControlGroup1 = new LayoutControlGroup();
            this.btnFullScreen = new SimpleButton();
            this.btnFitToWindow = new SimpleButton();
            this.layoutControlItem2 = new LayoutControlItem();
            this.layoutControlItem5 = new LayoutControlItem();
            this.layoutControlItem6 = new LayoutControlItem();
            this.emptySpaceItem1 = new EmptySpaceItem();
            this.simpleButton3 = new SimpleButton();
            this.simpleButton1 = new SimpleButton();
            this.layoutControlItem3 = new LayoutControlItem();
            this.simpleButton2 = new SimpleButton();
            this.layoutControlItem4 = new LayoutControlItem();
            this.emptySpaceItem2 = new EmptySpaceItem();
            this.layoutControlItem1 = new LayoutControlItem();
            this.panelContainer1 = new DockPanel();
            this.panelControl2 = new PanelControl();
            this.barAndDockingController1 = new DevExpress.XtraBars.BarAndDockingController(this.components);
            this.repositoryItemImageComboBox1 = new RepositoryItemImageComboBox();
            this.icLayout = new DevExpress.Utils.ImageCollection(this.components);
            this.dpiAwareImageCollection1 = new DevExpress.Utils.DPIAwareImageCollection();
            this.barButtonItem8 = new BarButtonItem();
            this.btnExportXml = new BarButtonItem();
            this.btnExportDocx = new BarButtonItem();
            this.btnEdit = new BarButtonItem();
            this.btnRefresh = new BarButtonItem();
            this.ribbonPageGroupAction = new RibbonPageGroup();
            this.btnShowConstraints = new BarCheckItem();
            this.GraphControl = new yWorks.Controls.GraphControl();
            this.GraphOverviewControl = new yWorks.Controls.GraphOverviewControl();
            this.ObjectBrowsertreeList = new DevExpress.XtraTreeList.TreeList();
            this.DependencyTreeList = new DevExpress.XtraTreeList.TreeList();
            this.TrackBarZoom = new DevExpress.XtraEditors.ZoomTrackBarControl();
            this.CbZoom = new DevExpress.XtraEditors.ComboBoxEdit();
            this.RibbonHomeTab = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.RibbonViewTab = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.NewButton = new DevExpress.XtraBars.BarButtonItem();
            this.PrintButton = new DevExpress.XtraBars.BarButtonItem();
            this.ExportButton = new DevExpress.XtraBars.BarButtonItem();
            this.ExportButtonPdf = new DevExpress.XtraBars.BarButtonItem();
            this.ShowColumns = new DevExpress.XtraBars.BarCheckItem();
            this.ShowLabels = new DevExpress.XtraBars.BarCheckItem();
            this.ColumnDependencies = new DevExpress.XtraBars.BarCheckItem();
            this.DatabaseLabel = new DevExpress.XtraBars.BarStaticItem();
            this.LabelServer = new DevExpress.XtraBars.BarStaticItem();
            this.LabelObjectNumber = new DevExpress.XtraBars.BarStaticItem();
            this.SuspendLayout();
            //
            // ribbonControl1
            //
            this.ribbonControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.ribbonControl1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.btnObjectFilter,
            this.btnGraphPreview,
            this.btnDependencies,
            this.btnOpen,
            this.barButtonGroup1,
            this.barButtonItem1,
            this.barButtonItem2,
            this.barButtonItem3,
            this.barButtonItem4,
            this.barSubItem2,
            this.btnZoom100,
            this.btnBack,
            this.btnForward,
            this.btnOptions,
            this.cbShow,
            this.cbLayout,
            this.cbtnShowColumns,
            this.btnShowHidden,
            this.barSubItem1,
            this.barSubItem3,
            this.barSubItemColor,
            this.barSubItem5,
            this.barSubItem6,
            this.barButtonItem5,
            this.btnSelectReferencingObjects,
            this.btnSelectReferencedObjects,
            this.btnSelectSameType,
            this.barSelectAll,
            this.btnSelectInvert,
            this.btnRemoveSelectedObject,
            this.btnRemoveReferencingObject,
            this.btnRemoveRefrencedObject,
            this.btnRemoveSameType,
            this.barSubItem4,
            this.btnRedSelectedObject,
            this.btnBlueSelectedObject,
            this.btnGreenSelected,
            this.btnYellowSelected,
            this.btnWhiteSelected,
            this.barSubItem7,
            this.btnColorRedReferencing,
            this.btnColorBlueRefrencing,
            this.btnColorGreenReferencing,
            this.btnColorYellowReferencing,
            this.btnColorWhiteReferencing,
            this.barSubItem8,
            this.btnColorRedReferenced,
            this.btnColorBlueReferenced,
            this.btnColorGreenReferenced,
            this.btnColorYellowReferenced,
            this.btnColorWhiteReferenced,
            this.barSubItem9,
            this.btnRedSameType,
            this.barButtonItem33,
            this.btnGreenSameType,
            this.btnYellowSameType,
            this.btnBlueSameType,
            this.btnHideObject,
            this.btnShowScript,
            this.btnWhiteSameType,
            this.btnHideUnreferenced,
            this.btnSaveSub,
            this.btnExportGraph,
            this.barSubItem10,
            this.btnSave,
            this.barButtonItem6,
            this.barButtonItem7,
            this.btnSaveAs,
            this.btnExportPart,
            this.barButtonItem8,
            this.btnExportXml,
            this.btnExportDocx,
            this.btnEdit,
            this.btnRefresh,
            this.btnShowConstraints,
            this.NewButton, this.PrintButton, this.ExportButton, this.ExportButtonPdf, this.ShowColumns, this.ShowLabels,
            this.ColumnDependencies, this.DatabaseLabel, this.LabelServer, this.LabelObjectNumber});
            this.ribbonControl1.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] { this.RibbonHomeTab, this.RibbonViewTab });
            this.RibbonHomeTab.Text = "Home";
            this.RibbonHomeTab.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.ribbonProject, this.ribbonPageGroupAction, this.ribbonExport, this.ribbonHistory });
            this.RibbonViewTab.Text = "View";
            this.RibbonViewTab.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.ribbonDisplay, this.ribbonTools, this.ribbonShowPanels });
            this.ribbonProject.ItemLinks.Add(this.NewButton);
            this.ribbonProject.ItemLinks.Add(this.btnOpen);
            this.ribbonProject.ItemLinks.Add(this.btnSave);
            this.ribbonProject.ItemLinks.Add(this.btnSaveAs);
            this.ribbonProject.ItemLinks.Add(this.btnOptions);
            this.ribbonPageGroupAction.ItemLinks.Add(this.btnEdit);
            this.ribbonPageGroupAction.ItemLinks.Add(this.btnRefresh);
            this.ribbonExport.ItemLinks.Add(this.btnExportGraph);
            this.ribbonExport.ItemLinks.Add(this.btnExportPart);
            this.ribbonExport.ItemLinks.Add(this.ExportButtonPdf);
            this.ribbonExport.ItemLinks.Add(this.btnExportDocx);
            this.ribbonExport.ItemLinks.Add(this.btnExportXml);
            this.ribbonExport.ItemLinks.Add(this.PrintButton);
            this.ribbonHistory.ItemLinks.Add(this.btnBack);
            this.ribbonHistory.ItemLinks.Add(this.btnForward);
            this.ribbonDisplay.ItemLinks.Add(this.cbShow);
            this.ribbonDisplay.ItemLinks.Add(this.cbLayout);
            this.ribbonDisplay.ItemLinks.Add(this.ShowLabels);
            this.ribbonDisplay.ItemLinks.Add(this.ShowColumns);
            this.ribbonDisplay.ItemLinks.Add(this.btnShowConstraints);
            this.ribbonDisplay.ItemLinks.Add(this.ColumnDependencies);
            this.ribbonTools.ItemLinks.Add(this.btnZoom100);
            this.ribbonTools.ItemLinks.Add(this.btnShowHidden);
            this.ribbonTools.ItemLinks.Add(this.btnHideUnreferenced);
            this.ribbonShowPanels.ItemLinks.Add(this.btnObjectFilter);
            this.ribbonShowPanels.ItemLinks.Add(this.btnGraphPreview);
            this.ribbonShowPanels.ItemLinks.Add(this.btnDependencies);
            this.cbShow.Edit = this.repositoryItemComboBox1;
            this.cbLayout.Edit = this.repositoryItemComboBox2;
            this.btnObjectFilter.Checked = true;
            this.btnGraphPreview.Checked = true;
            this.btnDependencies.Checked = true;
            //
            // pmContextMenu
            //
            this.pmContextMenu.Manager = this.barManager1;
            this.pmContextMenu.ItemLinks.Add(this.btnShowScript);
            this.pmContextMenu.ItemLinks.Add(this.btnHideObject);
            this.pmContextMenu.ItemLinks.Add(this.barSubItem1);
            this.pmContextMenu.ItemLinks.Add(this.barSubItem3);
            this.pmContextMenu.ItemLinks.Add(this.barSubItemColor);
            this.barSubItem1.Caption = "Select";
            this.barSubItem1.ItemLinks.Add(this.barSelectAll);
            this.barSubItem1.ItemLinks.Add(this.btnSelectInvert);
            this.barSubItem1.ItemLinks.Add(this.btnSelectReferencingObjects);
            this.barSubItem1.ItemLinks.Add(this.btnSelectReferencedObjects);
            this.barSubItem1.ItemLinks.Add(this.btnSelectSameType);
            this.barSubItem3.Caption = "Remove";
            this.barSubItem3.ItemLinks.Add(this.btnRemoveSelectedObject);
            this.barSubItem3.ItemLinks.Add(this.btnRemoveReferencingObject);
            this.barSubItem3.ItemLinks.Add(this.btnRemoveRefrencedObject);
            this.barSubItem3.ItemLinks.Add(this.btnRemoveSameType);
            this.barSubItemColor.Caption = "Color";
            this.barSubItemColor.ItemLinks.Add(this.barSubItem4);
            this.barSubItemColor.ItemLinks.Add(this.barSubItem7);
            this.barSubItemColor.ItemLinks.Add(this.barSubItem8);
            this.barSubItemColor.ItemLinks.Add(this.barSubItem9);
            this.barSubItem4.ItemLinks.Add(this.btnRedSelectedObject);
            this.barSubItem4.ItemLinks.Add(this.btnBlueSelectedObject);
            this.barSubItem4.ItemLinks.Add(this.btnGreenSelected);
            this.barSubItem4.ItemLinks.Add(this.btnYellowSelected);
            this.barSubItem4.ItemLinks.Add(this.btnWhiteSelected);
            this.barSubItem7.ItemLinks.Add(this.btnColorRedReferencing);
            this.barSubItem7.ItemLinks.Add(this.btnColorBlueRefrencing);
            this.barSubItem7.ItemLinks.Add(this.btnColorGreenReferencing);
            this.barSubItem7.ItemLinks.Add(this.btnColorYellowReferencing);
            this.barSubItem7.ItemLinks.Add(this.btnColorWhiteReferencing);
            this.barSubItem8.ItemLinks.Add(this.btnColorRedReferenced);
            this.barSubItem8.ItemLinks.Add(this.btnColorBlueReferenced);
            this.barSubItem8.ItemLinks.Add(this.btnColorGreenReferenced);
            this.barSubItem8.ItemLinks.Add(this.btnColorYellowReferenced);
            this.barSubItem8.ItemLinks.Add(this.btnColorWhiteReferenced);
            this.barSubItem9.ItemLinks.Add(this.btnRedSameType);
            this.barSubItem9.ItemLinks.Add(this.btnBlueSameType);
            this.barSubItem9.ItemLinks.Add(this.btnGreenSameType);
            this.barSubItem9.ItemLinks.Add(this.btnYellowSameType);
            this.barSubItem9.ItemLinks.Add(this.btnWhiteSameType);
            //
            // object browser: the search box, the expand and collapse buttons and the object tree
            //
            this.treeListColumnName.FieldName = "Name";
            this.treeListColumnName.Caption = "Name";
            this.treeListColumnName.Visible = true;
            this.ObjectBrowsertreeList.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] { this.treeListColumnName });
            this.ObjectBrowsertreeList.Dock = System.Windows.Forms.DockStyle.Fill;
            // the object browser's tree: all objects, then the tables and views and the other objects, each by object type
            // (the type names ObjectModel gives)
            DevExpress.XtraTreeList.Nodes.TreeListNode allObjects = this.ObjectBrowsertreeList.AppendNode(new object[] { "All objects" }, null);
            DevExpress.XtraTreeList.Nodes.TreeListNode tablesAndViews = this.ObjectBrowsertreeList.AppendNode(new object[] { "Tables and views" }, allObjects);
            this.ObjectBrowsertreeList.AppendNode(new object[] { "Table" }, tablesAndViews);
            this.ObjectBrowsertreeList.AppendNode(new object[] { "View" }, tablesAndViews);
            DevExpress.XtraTreeList.Nodes.TreeListNode otherObjects = this.ObjectBrowsertreeList.AppendNode(new object[] { "Other objects" }, allObjects);
            this.ObjectBrowsertreeList.AppendNode(new object[] { "Procedure" }, otherObjects);
            this.ObjectBrowsertreeList.AppendNode(new object[] { "Rule" }, otherObjects);
            this.ObjectBrowsertreeList.AppendNode(new object[] { "Default" }, otherObjects);
            this.ObjectBrowsertreeList.AppendNode(new object[] { "Function" }, otherObjects);
            this.ObjectBrowsertreeList.AppendNode(new object[] { "Trigger" }, otherObjects);
            this.ObjectBrowsertreeList.AppendNode(new object[] { "User" }, otherObjects);
            this.ObjectBrowsertreeList.AppendNode(new object[] { "Statistics" }, otherObjects);
            this.ObjectBrowsertreeList.AppendNode(new object[] { "Sequence" }, otherObjects);
            this.ObjectBrowsertreeList.AppendNode(new object[] { "Type" }, otherObjects);
            this.ObjectBrowsertreeList.AppendNode(new object[] { "Index" }, otherObjects);
            this.ObjectBrowsertreeList.AppendNode(new object[] { "Schema" }, otherObjects);
            this.ObjectBrowsertreeList.AppendNode(new object[] { "Queue" }, otherObjects);
            this.ObjectBrowsertreeList.AppendNode(new object[] { "Synonym" }, otherObjects);
            this.ObjectBrowsertreeList.AppendNode(new object[] { "Ddl trigger" }, otherObjects);
            this.ObjectBrowsertreeList.AppendNode(new object[] { "Credential" }, otherObjects);
            this.ObjectBrowsertreeList.AppendNode(new object[] { "Constraint" }, otherObjects);
            this.ObjectBrowsertreeList.AppendNode(new object[] { "Class member" }, otherObjects);
            this.ObjectBrowsertreeList.AppendNode(new object[] { "Application role" }, otherObjects);
            this.ObjectBrowsertreeList.AppendNode(new object[] { "Assembly" }, otherObjects);
            this.ObjectBrowsertreeList.AppendNode(new object[] { "Aggregate" }, otherObjects);
            this.ObjectBrowsertreeList.AppendNode(new object[] { "Message type" }, otherObjects);
            this.ObjectBrowsertreeList.AppendNode(new object[] { "Contract" }, otherObjects);
            this.ObjectBrowsertreeList.AppendNode(new object[] { "Service" }, otherObjects);
            this.ObjectBrowsertreeList.AppendNode(new object[] { "Route" }, otherObjects);
            this.ObjectBrowsertreeList.AppendNode(new object[] { "Remote service binding" }, otherObjects);
            this.ObjectBrowsertreeList.AppendNode(new object[] { "Fulltext catalog" }, otherObjects);
            this.ObjectBrowsertreeList.AppendNode(new object[] { "Event" }, otherObjects);
            this.ObjectBrowsertreeList.CheckBoxes = true;
            this.searchBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.btnExpand.Text = "Expand";
            this.btnCollapse.Text = "Collapse";
            this.panelControlObjectBrowser.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelControlObjectBrowser.Height = 28;
            this.btnExpand.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnCollapse.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelControlObjectBrowser.Controls.Add(this.btnCollapse);
            this.panelControlObjectBrowser.Controls.Add(this.btnExpand);
            this.dockPanelObjectFilter.Controls.Add(this.ObjectBrowsertreeList);
            this.dockPanelObjectFilter.Controls.Add(this.panelControlObjectBrowser);
            this.dockPanelObjectFilter.Controls.Add(this.searchBox);
            this.dockPanelObjectBrowser.Controls.Add(this.dockPanelObjectFilter);
            this.dockPanelObjectBrowser.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
            this.dockPanelObjectBrowser.Text = "Object browser";
            //
            // overview
            //
            this.GraphOverviewControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GraphOverviewControl.GraphControl = this.GraphControl;
            this.dockPanel3_Container.Controls.Add(this.GraphOverviewControl);
            this.dockPanelGraphOverview.Controls.Add(this.dockPanel3_Container);
            this.dockPanelGraphOverview.Dock = DevExpress.XtraBars.Docking.DockingStyle.Bottom;
            this.dockPanelGraphOverview.Height = 173;
            this.dockPanelGraphOverview.Text = "Overview";
            this.panelContainer1.Controls.Add(this.dockPanelObjectBrowser);
            this.panelContainer1.Controls.Add(this.dockPanelGraphOverview);
            this.panelContainer1.Dock = DevExpress.XtraBars.Docking.DockingStyle.Left;
            this.panelContainer1.Width = 240;
            //
            // dependencies
            //
            this.treeListColumn1.FieldName = "Name";
            this.treeListColumn1.Caption = "Name";
            this.treeListColumn1.Visible = true;
            this.DependencyTreeList.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] { this.treeListColumn1 });
            this.DependencyTreeList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dockPanel4_Container.Controls.Add(this.DependencyTreeList);
            this.dockPanelDependencies.Controls.Add(this.dockPanel4_Container);
            this.dockPanelDependencies.Dock = DevExpress.XtraBars.Docking.DockingStyle.Right;
            this.dockPanelDependencies.Width = 240;
            this.dockPanelDependencies.Text = "Dependencies";
            this.dockManager1.Form = this;
            this.dockManager1.RootPanels.Add(this.panelContainer1);
            this.dockManager1.RootPanels.Add(this.dockPanelDependencies);
            this.barManager1.Form = this;
            this.barManager2.Form = this;
            //
            // graph and zoom bar
            //
            this.GraphControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TrackBarZoom.Properties.Maximum = 200;
            this.TrackBarZoom.Dock = System.Windows.Forms.DockStyle.Right;
            this.CbZoom.Dock = System.Windows.Forms.DockStyle.Right;
            this.CbZoom.Properties.Items.AddRange(new object[] { "25%", "50%", "75%", "100%", "150%", "200%" });
            this.btnFitToWindow.Text = "Fit";
            this.btnFitToWindow.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnFullScreen.Text = "Full screen";
            this.btnFullScreen.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelControl2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelControl2.Height = 28;
            this.panelControl2.Controls.Add(this.btnFullScreen);
            this.panelControl2.Controls.Add(this.btnFitToWindow);
            this.panelControl2.Controls.Add(this.TrackBarZoom);
            this.panelControl2.Controls.Add(this.CbZoom);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelControl1.Controls.Add(this.GraphControl);
            this.panelControl1.Controls.Add(this.panelControl2);
            //
            // DependencyExplorerControl
            //
            this.Controls.Add(this.panelControl1);
            this.Controls.Add(this.panelContainer1);
            this.Controls.Add(this.dockPanelDependencies);
            this.Controls.Add(this.ribbonControl1);
            this.Name = "DependencyExplorerControl";
            this.Size = new System.Drawing.Size(1024, 700);
            this.Load += this.DependencyExplorerControl_Load;
            this.ControlRemoved += this.DependencyExplorerControl_ControlRemoved;
            this.btnEdit.ItemClick += this.BtnEdit_ItemClick;
            this.btnRefresh.ItemClick += this.BtnRefresh_ItemClick;
            this.btnObjectFilter.CheckedChanged += this.barCheckItem1_CheckedChanged;
            this.btnGraphPreview.CheckedChanged += this.barCheckItem2_CheckedChanged;
            this.btnDependencies.CheckedChanged += this.barCheckItem3_CheckedChanged;
            this.btnBack.ItemClick += this.btnBack_ItemClick;
            this.btnForward.ItemClick += this.btnForward_ItemClick;
            this.btnBlueSameType.ItemClick += this.btnBlueSameType_ItemClick;
            this.btnGreenSameType.ItemClick += this.btnGreenSameType_ItemClick;
            this.btnRedSameType.ItemClick += this.btnRedSameType_ItemClick;
            this.btnWhiteSameType.ItemClick += this.btnWhiteSameType_ItemClick;
            this.btnYellowSameType.ItemClick += this.btnYellowSameType_ItemClick;
            this.btnColorBlueReferenced.ItemClick += this.btnColorBlueReferenced_ItemClick;
            this.btnColorBlueRefrencing.ItemClick += this.btnColorBlueRefrencing_ItemClick;
            this.btnBlueSelectedObject.ItemClick += this.btnColorBlueSelected_ItemClick;
            this.btnColorGreenReferenced.ItemClick += this.btnColorGreenReferenced_ItemClick;
            this.btnColorGreenReferencing.ItemClick += this.btnColorGreenReferencing_ItemClick;
            this.btnGreenSelected.ItemClick += this.btnColorGreenSelected_ItemClick;
            this.btnColorRedReferenced.ItemClick += this.btnColorRedReferenced_ItemClick;
            this.btnColorRedReferencing.ItemClick += this.btnColorRedReferencing_ItemClick;
            this.btnRedSelectedObject.ItemClick += this.btnColorRedSelected_ItemClick;
            this.btnColorWhiteReferenced.ItemClick += this.btnColorWhiteReferenced_ItemClick;
            this.btnColorWhiteReferencing.ItemClick += this.btnColorWhiteReferencing_ItemClick;
            this.btnWhiteSelected.ItemClick += this.btnColorWhiteSelected_ItemClick;
            this.btnColorYellowReferenced.ItemClick += this.btnColorYellowReferenced_ItemClick;
            this.btnColorYellowReferencing.ItemClick += this.btnColorYellowReferencing_ItemClick;
            this.btnYellowSelected.ItemClick += this.btnColorYellowSelected_ItemClick;
            this.ColumnDependencies.CheckedChanged += this.btnColumnDependencies_CheckedChanged;
            this.btnCollapse.Click += this.btnCollapse_Click;
            this.btnExpand.Click += this.btnExpand_Click;
            this.btnExportDocx.ItemClick += this.btnExportDocx_ItemClick;
            this.btnExportGraph.ItemClick += this.btnExportGraph_ItemClick;
            this.btnExportPart.ItemClick += this.btnExportPart_ItemClick;
            this.ExportButtonPdf.ItemClick += this.btnExportPdf_ItemClick;
            this.btnExportXml.ItemClick += this.btnExportXml_ItemClick;
            this.btnFitToWindow.Click += this.btnFitToWindow_ItemClick;
            this.btnFullScreen.Click += this.btnFullScreen_Click;
            this.btnHideObject.ItemClick += this.btnHideObject_ItemClick;
            this.btnHideUnreferenced.ItemClick += this.btnHideUnreferenced_ItemClick;
            this.NewButton.ItemClick += this.btnNew_ItemClick;
            this.btnOpen.ItemClick += this.btnOpen_ItemClick;
            this.btnOptions.ItemClick += this.btnOptions_ItemClick;
            this.PrintButton.ItemClick += this.btnPrint_ItemClick;
            this.btnRemoveReferencingObject.ItemClick += this.btnRemoveReferencingObject_ItemClick;
            this.btnRemoveRefrencedObject.ItemClick += this.btnRemoveRefrencedObject_ItemClick;
            this.btnRemoveSameType.ItemClick += this.btnRemoveSameType_ItemClick;
            this.btnRemoveSelectedObject.ItemClick += this.btnRemoveSelectedObject_ItemClick;
            this.btnSaveAs.ItemClick += this.btnSaveAs_ItemClick;
            this.btnSave.ItemClick += this.btnSave_ItemClick;
            this.btnSaveSub.ItemClick += this.btnSave_ItemClick;
            this.barSelectAll.ItemClick += this.btnSelectAll_ItemClick;
            this.btnSelectInvert.ItemClick += this.btnSelectInvert_ItemClick;
            this.btnSelectReferencedObjects.ItemClick += this.btnSelectReferencedObjects_ItemClick;
            this.btnSelectReferencingObjects.ItemClick += this.btnSelectReferencingObjects_ItemClick;
            this.btnSelectSameType.ItemClick += this.btnSelectSameType_ItemClick;
            this.ShowColumns.CheckedChanged += this.btnShowColumns_CheckedChanged;
            this.btnShowConstraints.CheckedChanged += this.btnShowConstraints_CheckedChanged;
            this.btnShowHidden.ItemClick += this.btnShowHidden_ItemClick;
            this.ShowLabels.CheckedChanged += this.btnShowLabels_CheckedChanged;
            this.btnShowScript.ItemClick += this.btnShowScript_ItemClick;
            this.btnZoom100.ItemClick += this.btnZoom100_ItemClick;
            this.CbZoom.EditValueChanged += this.cbZoom_EditValueChanged;
            this.CbZoom.KeyDown += this.cbZoom_KeyDown;
            this.dockManager1.PopupMenuShowing += this.dockManager1_PopupMenuShowing;
            this.dockManager1.Sizing += this.dockManager1_Sizing;
            this.dockManager1.StartDocking += this.dockManager1_StartDocking;
            this.GraphControl.MouseDown += this.graphControl_MouseDown;
            this.GraphControl.MouseUp += this.graphControl_MouseUp;
            this.GraphControl.ZoomChanged += this.graphControl_ZoomChanged;
            this.repositoryItemComboBox1.EditValueChanged += this.repositoryItemComboBox1_SelectedIndexChanged;
            this.repositoryItemComboBox2.EditValueChanged += this.repositoryItemComboBox2_SelectedIndexChanged;
            this.TrackBarZoom.EditValueChanged += this.trackBarZoom_EditValueChanged;
            this.DependencyTreeList.DoubleClick += this.treeListDependencies_DoubleClick;
            this.DependencyTreeList.GotFocus += this.treeListDependencies_GotFocusNode;
            this.DependencyTreeList.LostFocus += this.treeListDependencies_LostFocusNode;
            this.DependencyTreeList.BackColorChanged += this.treeListDependencies_ParentBackColorChanged;
            this.ObjectBrowsertreeList.AfterCheckNode += this.treeListObjectBrowser_AfterCheckNode;
            this.ObjectBrowsertreeList.AfterCollapse += this.treeListObjectBrowser_AfterColapse_1;
            this.ObjectBrowsertreeList.AfterExpand += this.treeListObjectBrowser_AfterExpand_1;
            this.ObjectBrowsertreeList.CustomDrawNodeImages += this.treeListObjectBrowser_CustomDrawImage;
            this.ObjectBrowsertreeList.CustomDrawNodeCell += this.treeListObjectBrowser_CustomDrawNode;
            this.ObjectBrowsertreeList.CustomDrawNodeCheckBox += this.treeListObjectBrowser_CustomDrawNodeCheckBox;
            this.ObjectBrowsertreeList.DoubleClick += this.treeListObjectBrowser_DoubleClick;
            this.ObjectBrowsertreeList.GotFocus += this.treeListObjectBrowser_GotFocusNode;
            this.ObjectBrowsertreeList.LostFocus += this.treeListObjectBrowser_LostFocusNode;
            this.ObjectBrowsertreeList.BackColorChanged += this.treeListObjectBrowser_ParentBackColorChanged;
            this.ObjectBrowsertreeList.ShowingEditor += this.treeListObjectBrowser_ShowingEditor;
            this.ResumeLayout(false);
        }

        #endregion
    }
}

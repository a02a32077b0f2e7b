/*
 * Wraps a dependency graph view in a reusable control: a DevExpress ribbon, dock panels and tree
 * lists around a yFiles GraphControl, with most public methods forwarding to the
 * ControllerDependencyExplorerControl held in Controller. A host shows or hides ribbon groups,
 * panels and buttons through boolean properties that read and write the Visible, Checked or
 * Visibility state of the designer fields. Project state is kept in Path, ProjecName and IsDirty,
 * which LoadProject, Save and SaveAs update together, raising ProjectNameChanged when the name
 * changes. Errors raised while loading a project go to the OnError event instead of propagating.
 * Members that touch Controller, Model or GraphControl need those set to non-null values before
 * they are called.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DependencyExplorer.Controller;
using DependencyExplorer.Controller.Graph;
using DependencyExplorer.Model;
using DependencyExplorer.Model.Constants;
using DependencyExplorer.Model.Types;
using DependencyExplorer.Properties;
using DependencyExplorer.Utils;
using DependencyExplorer.View.Styles.TooltipStyle;
using DependencyExplorer.View.UI;
using DependencyExplorer.View.UI.ObjectBrowser;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using yWorks.Canvas.Geometry.Structs;
using yWorks.Canvas.Input;
using yWorks.Canvas.Model;
using yWorks.yFiles.UI;
using yWorks.yFiles.UI.Drawing;
using yWorks.yFiles.UI.Input;
using yWorks.yFiles.UI.LabelModels;
using yWorks.yFiles.UI.Model;
using DevExpress.XtraBars.Ribbon;
using SelsaRen.Common.Db.Types;
using SelsaRen.Common.Db;
using System.Data;
using SelsaRen.Common.Dependency;
using SelsaRen.Common.UI;
using DevExpress.XtraTreeList.Columns;
using DevExpress.LookAndFeel;

namespace DependencyExplorer.UI
{
   public partial class DependencyExplorerControl : DevExpress.XtraEditors.XtraUserControl
   {
      private bool m_changeZoom = false;
      private bool m_enableUpdateDependenciesForNode;
      private bool m_exportMode = false;
      private FilteredGraphWrapper m_filteredGraphWrapper;
      private GraphEditorInputMode m_graphEditorInputMode;
      private MouseHoverInputMode m_mouseHoverMode;
      private Point m_startPoint = new Point();
      private CustomTooltip m_tooltip;
      private RibbonControl ribbonControl1;
      private RibbonPageGroup ribbonProject;
      private DevExpress.XtraBars.Docking.DockManager dockManager1;
      private DevExpress.XtraBars.Docking.DockPanel dockPanelGraphOverview;
      private DevExpress.XtraBars.Docking.ControlContainer dockPanel3_Container;
      private DevExpress.XtraBars.Docking.DockPanel dockPanelDependencies;
      private DevExpress.XtraBars.Docking.ControlContainer dockPanel4_Container;
      private DevExpress.XtraBars.Docking.DockPanel dockPanelObjectBrowser;
      private DevExpress.XtraBars.Docking.ControlContainer dockPanelObjectFilter;
      private BarCheckItem btnObjectFilter;
      private BarCheckItem btnGraphPreview;
      private BarCheckItem btnDependencies;
      private RibbonPageGroup ribbonShowPanels;
      private PanelControl panelControl1;
      private BarButtonItem btnOpen;
      private BarButtonGroup barButtonGroup1;
      private BarButtonItem barButtonItem1;
      private BarButtonItem barButtonItem2;
      private BarButtonItem barButtonItem3;
      private BarButtonItem barButtonItem4;
      private BarSubItem barSubItem2;
      private RibbonPageGroup ribbonExport;
      private RibbonPageGroup ribbonHistory;
      private RibbonPageGroup ribbonDisplay;
      private BarButtonItem btnZoom100;
      private BarButtonItem btnBack;
      private BarButtonItem btnForward;
      private BarButtonItem btnOptions;
      private BarEditItem cbShow;
      private RepositoryItemComboBox repositoryItemComboBox1;
      private BarEditItem cbLayout;
      private RepositoryItemImageComboBox repositoryItemComboBox2;
      private RibbonPageGroup ribbonTools;
      private BarCheckItem cbtnShowColumns;
      private RepositoryItemComboBox repositoryItemComboBox3;
      private SearchControl searchBox;
      private SimpleButton btnCollapse;
      private SimpleButton btnExpand;
      private TreeListColumn treeListColumn1;
      private ImageCollection imcObjectFilter;
      private PanelControl panelControlObjectBrowser;
      private BarButtonItem btnShowHidden;
      private BarDockControl barDockControlLeft;
      private BarManager barManager1;
      private BarDockControl barDockControlTop;
      private BarDockControl barDockControlBottom;
      private BarDockControl barDockControlRight;
      private PopupMenu pmContextMenu;
      private BarSubItem barSubItem1;
      private BarSubItem barSubItem3;
      private BarSubItem Color;
      private BarSubItem barSubItem5;
      private BarSubItem barSubItem6;
      private BarButtonItem barButtonItem5;
      private BarButtonItem btnSelectReferencingObjects;
      private BarButtonItem btnSelectReferencedObjects;
      private BarButtonItem btnSelectSameType;
      private BarButtonItem barSelectAll;
      private BarButtonItem btnSelectInvert;
      private BarButtonItem btnRemoveSelectedObject;
      private BarButtonItem btnRemoveReferencingObject;
      private BarButtonItem btnRemoveRefrencedObject;
      private BarButtonItem btnRemoveSameType;
      private BarSubItem barSubItem4;
      private BarButtonItem btnRedSelectedObject;
      private BarButtonItem btnBlueSelectedObject;
      private BarButtonItem btnGreenSelected;
      private BarButtonItem btnYellowSelected;
      private BarButtonItem btnWhiteSelected;
      private BarSubItem barSubItem7;
      private BarButtonItem btnColorRedReferencing;
      private BarButtonItem btnColorBlueRefrencing;
      private BarButtonItem btnColorGreenReferencing;
      private BarButtonItem btnColorYellowReferencing;
      private BarButtonItem btnColorWhiteReferencing;
      private BarSubItem barSubItem8;
      private BarButtonItem btnColorRedReferenced;
      private BarButtonItem btnColorBlueReferenced;
      private BarButtonItem btnColorGreenReferenced;
      private BarButtonItem btnColorYellowReferenced;
      private BarButtonItem btnColorWhiteReferenced;
      private BarSubItem barSubItem9;
      private BarButtonItem btnRedSameType;
      private BarButtonItem barButtonItem33;
      private BarButtonItem btnGreenSameType;
      private BarButtonItem btnYellowSameType;
      private BarButtonItem btnBlueSameType;
      private BarButtonItem btnHideObject;
      private BarButtonItem btnShowScript;
      private BarButtonItem btnWhiteSameType;
      private BarButtonItem btnHideUnreferenced;
      private BarButtonItem btnSaveSub;
      private BarButtonItem btnExportGraph;
      private TreeListColumn treeListColumnName;
      private BarSubItem barSubItem10;
      private BarButtonItem btnSave;
      private BarDockControl barDockControl3;
      private BarManager barManager2;
      private BarDockControl barDockControl1;
      private BarDockControl barDockControl2;
      private BarDockControl barDockControl4;
      private BarButtonItem barButtonItem6;
      private PopupMenu popSave;
      private BarButtonItem barButtonItem7;
      private BarButtonItem btnSaveAs;
      private PopupMenu popExport;
      private BarButtonItem btnExportPart;
      private DevExpress.XtraLayout.LayoutControl layoutControl1;
      private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
      private SimpleButton btnFullScreen;
      private SimpleButton btnFitToWindow;
      private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
      private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
      private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
      private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
      private SimpleButton simpleButton3;
      private SimpleButton simpleButton1;
      private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
      private SimpleButton simpleButton2;
      private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
      private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
      private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
      private DevExpress.XtraBars.Docking.DockPanel panelContainer1;
      private PanelControl panelControl2;
      private BarAndDockingController barAndDockingController1;
      private RepositoryItemImageComboBox repositoryItemImageComboBox1;
      private ImageCollection icLayout;
      private DPIAwareImageCollection dpiAwareImageCollection1;
      private BarButtonItem barButtonItem8;
      private BarButtonItem btnExportXml;
      private BarButtonItem btnExportDocx;
      private BarButtonItem btnEdit;
      private BarButtonItem btnRefresh;
      private RibbonPageGroup ribbonPageGroupAction;
      private BarCheckItem btnShowConstraints;

      /// <summary>
      /// Inic runs after InitializeComponent, so the designer-created fields already exist when it
      /// runs.
      /// </summary>
      public DependencyExplorerControl()
      {
         InitializeComponent();
         Inic();
      }

      /// <summary>
      /// The shared AppSettings values are written before InitializeComponent and Inic. Anything
      /// that reads them during construction therefore sees this project name and folder. Because
      /// AppSettings.DefaultDeFolder and AppSettings.Instance are shared, the values also apply to
      /// every other reader in the process.
      /// </summary>
      public DependencyExplorerControl(string projectName, string defaultDeFolder)
      {
         AppSettings.DefaultDeFolder = defaultDeFolder;
         AppSettings.Instance.ProjectName = projectName;
         InitializeComponent();
         Inic();
      }

      /// <summary>
      /// Shows or hides the whole Action ribbon group; the other *GroupVisibility properties below
      /// follow the same pattern for their own groups.
      /// </summary>
      public bool ActionGroupVisibility
      {
         get
         {
            return ribbonPageGroupAction.Visible;
         }
         set
         {
            ribbonPageGroupAction.Visible = value;
         }
      }

      public ComboBoxEdit CbZoom { get; private set; }

      public bool ColumnConstraintsButtonChecked
      {
         get { return btnShowConstraints.Checked; }
         set { btnShowConstraints.Checked = value; }
      }

      public BarCheckItem ColumnDependencies { get; private set; }

      public bool ColumnDependenciesButtonChecked
      {
         get { return ColumnDependencies.Checked; }
         set { ColumnDependencies.Checked = value; }
      }

      public ControllerDependencyExplorerControl Controller { get; set; }

      public BarStaticItem DatabaseLabel { get; set; }

      /// <summary>
      /// Write-only: the value goes straight into the shared AppSettings.DefaultDeFolder and is not
      /// kept on this control.
      /// </summary>
      public string DefaultDeFolder
      {
         set { AppSettings.DefaultDeFolder = value; }
      }

      public TreeList DependencyTreeList { get; private set; }


      public bool DisplayGroupVisibility
      {
         get
         {
            return ribbonDisplay.Visible;
         }
         set
         {
            ribbonDisplay.Visible = value;
         }
      }

      /// <summary>
      /// Any visibility other than Never reads as true, so a designer value such as OnlyInRuntime
      /// also counts as visible. Setting true always stores Always, and setting false stores Never.
      /// </summary>
      internal bool EditButtonVisibility
      {
         get
         {
            return btnEdit.Visibility != BarItemVisibility.Never;
         }
         set
         {
            if (value)
            {
               btnEdit.Visibility = BarItemVisibility.Always;
            }
            else
            {
               btnEdit.Visibility = BarItemVisibility.Never;
            }
         }
      }

      public BarButtonItem ExportButton { get; private set; }

      public BarBaseButtonItem ExportButtonDocx
      {
         get { return btnExportDocx; }
      }

      public BarButtonItem ExportButtonPdf { get; private set; }


      public bool ExportGroupVisibility
      {
         get
         {
            return ribbonExport.Visible;
         }
         set
         {
            ribbonExport.Visible = value;
         }
      }

      /// <summary>
      /// Pass-through to GraphControl.Graph, so GraphControl must already be assigned through its
      /// private setter before this is read or written.
      /// </summary>
      public IGraph Graph
      {
         get
         {
            return GraphControl.Graph;
         }
         set
         {
            GraphControl.Graph = value;
         }
      }

      public GraphControl GraphControl { get; private set; }

      public GraphOverviewControl GraphOverviewControl { get; set; }

      public bool IsDirty { get; set; }

      public bool IsFullScreenMode { get; set; }

      /// <summary>
      /// Read-only alias of DatabaseLabel; both return the same item.
      /// </summary>
      public BarStaticItem LabelDatabase
      {
         get
         {
            return DatabaseLabel;
         }
      }

      public BarStaticItem LabelObjectNumber { get; private set; }

      public BarStaticItem LabelServer { get; private set; }

      /// <summary>
      /// Layout and Show hold no state of their own. They read the current values from Controller.
      /// </summary>
      public LayoutType Layout
      {
         get
         {
            return Controller.Layout;
         }
      }

      public DeContext Model { get; set; }

      public bool NavigationGroupVisibility
      {
         get
         {
            return ribbonHistory.Visible;
         }
         set
         {
            ribbonHistory.Visible = value;
         }
      }

      public BarButtonItem NewButton { get; private set; }

      /// <summary>
      /// Indexes the first root node directly, so the object browser tree must already hold at
      /// least one root node.
      /// </summary>
      public TreeListNode ObjectBrowserRootNode
      {
         get { return ObjectBrowsertreeList.Nodes[0]; }
      }

      public TreeList ObjectBrowsertreeList { get; private set; }

      /// <summary>
      /// Alias of LabelObjectNumber, so setting either one replaces the item that both return.
      /// </summary>
      public BarStaticItem ObjectNumberLabel
      {
         get { return LabelObjectNumber; }
         set { LabelObjectNumber = value; }
      }

      public string Path { get; set; }

      public BarButtonItem PrintButton { get; private set; }

      public bool ProjectGroupVisibility
      {
         get
         {
            return ribbonProject.Visible;
         }
         set
         {
            ribbonProject.Visible = value;
         }
      }

      public RibbonPage RibbonHomeTab { get; private set; }

      public RibbonPage RibbonViewTab { get; private set; }

      public bool RibbonVisability
      {
         get { return ribbonControl1.Visible; }
         set { ribbonControl1.Visible = value; }
      }

      /// <summary>
      /// Uses the same rule as EditButtonVisibility: anything except Never reads as visible, and
      /// true maps to Always.
      /// </summary>
      internal bool SaveButtonVisibility
      {
         get
         {
            return btnSave.Visibility != BarItemVisibility.Never;
         }
         set
         {
            if (value)
            {
               btnSave.Visibility = BarItemVisibility.Always;
            }
            else
            {
               btnSave.Visibility = BarItemVisibility.Never;
            }
         }
      }

      public string SearchBoxText
      {
         get
         {
            return searchBox.Text;
         }

         set
         {
            searchBox.Text = value;
         }
      }

      /// <summary>
      /// Comes from the shared AppSettings instance, not from this control, so all instances report
      /// the same theme.
      /// </summary>
      public View.UI.Theme SelectedTheme { get { return AppSettings.Instance.SelectedTheme; } }

      public BarStaticItem ServerLabel { get { return LabelServer; } set { LabelServer = value; } }

      public ShowType Show
      {
         get
         {
            return Controller.Show;
         }
      }

      public BarCheckItem ShowColumns { get; private set; }

      public bool ShowColumnsButtonChecked
      {
         get { return ShowColumns.Checked; }
         set { ShowColumns.Checked = value; }
      }

      public BarCheckItem ShowLabels { get; private set; }

      public bool ShowPanelsGroupVisibility
      {
         get
         {
            return ribbonShowPanels.Visible;
         }
         set
         {
            ribbonShowPanels.Visible = value;
         }
      }

      public ZoomTrackBarControl TrackBarZoom { get; private set; }

      public bool ViewRibbonVisability
      {
         get
         {
            return RibbonViewTab.Visible;
         }
         set
         {
            RibbonViewTab.Visible = value;
         }
      }

      /// <summary>
      /// Starts as an empty string and is later set to the file-name part of Path by LoadProject
      /// and SaveAs.
      /// </summary>
      public string ProjecName { get; set; } = "";

      /// <summary>
      /// Sets the object filter image size to a 16x16 base scaled by HighDpi, then updates the two
      /// dock panels and the object browser's first column. The object browser tree therefore needs
      /// at least one column.
      /// </summary>
      public void ApplyHighDpi()
      {
         imcObjectFilter.ImageSize = SelsaRen.Common.UI.Classes.HighDpi.GetSize(16, 16);
         SelsaRen.Common.UI.Classes.HighDpi.UpdateHighDpi(dockPanelObjectBrowser);
         SelsaRen.Common.UI.Classes.HighDpi.UpdateHighDpi(dockPanelGraphOverview);
         SelsaRen.Common.UI.Classes.HighDpi.UpdateHighDpi(ObjectBrowsertreeList.Columns[0]);
      }

      /// <summary>
      /// The controller receives the enum member name as a string, with null for its second
      /// argument.
      /// </summary>
      public void ApplyLayout(LayoutType layout)
      {
         Controller.ApplyLayout(layout.ToString(), null);
      }

      /// <summary>
      /// The enum is turned into the controller's string form by UtilEnums.ShowToString with its
      /// flag set to true. The false argument is passed through to Controller.ShowDependencies.
      /// </summary>
      public void ApplyShow(ShowType showDependencies)
      {
         Controller.ShowDependencies(UtilEnums.ShowToString(showDependencies, true), false);
      }

      public void Clear()
      {
         Controller.ClearGraph();
      }

      /// <summary>
      /// The graph is cleared before LoadMetadata, so nodes from an earlier session do not mix with
      /// the new metadata. The filter flag and list are passed through unchanged.
      /// </summary>
      public void Connect(IDatabaseInfo session, bool filter = false, List<string> filterList = null)
      {
         Controller.ClearGraph();
         LoadMetadata(session, filter, filterList);
      }

      /// <summary>
      /// Passes all six arguments straight to the controller's image export, with no checks of its
      /// own.
      /// </summary>
      public void CreateImage(string tempFile, string referNotUrl, string referUrl, string contentDeps, string objectName, string tempFileSuffix)
      {
         Controller.ExportAsImage(tempFile, referNotUrl, referUrl,
            contentDeps, objectName, tempFileSuffix);
      }

      public void CreateImage(string path)
      {
         Controller.ExportAsImage(path);
      }

      /// <summary>
      /// Raises OnError with the exception. When nothing is subscribed, the null-conditional call
      /// does nothing and the error is not reported anywhere.
      /// </summary>
      public virtual void ErrorOccured(Exception e)
      {
         OnError?.Invoke(this, e);
      }

      /// <summary>
      /// Does nothing unless IsFullScreenMode is set. The DockManager update is nested inside the
      /// BarManager update, so the ribbon, the zoom layout and the re-docking of both panels are
      /// applied as one batch. FitToWindow runs only after both EndUpdate calls, so the fit uses
      /// the restored layout size. The flag is cleared last.
      /// </summary>
      public void ExitFromFullScreen()
      {
         if (IsFullScreenMode)
         {
            barManager1.BeginUpdate();
            dockManager1.BeginUpdate();
            ribbonControl1.Show();
            layoutControl1.Show();
            SetFullscreenSpacing(false);
            dockManager1.DockController.Dock(panelContainer1);
            dockManager1.DockController.Dock(dockPanelDependencies);
            dockManager1.EndUpdate();

            barManager1.EndUpdate();
            Controller.FitToWindow();
            IsFullScreenMode = false;
         }
      }

      /// <summary>
      /// UpdateContentRect runs first so the bounds are current. This export uses the visible
      /// Viewport, while ExportGraphAsImage below uses ContentRect, which covers the whole graph.
      /// </summary>
      public void ExportCurrentViewAsImage()
      {
         GraphControl.UpdateContentRect();
         Controller.ExportGraphToFile(GraphControl.Viewport);
      }

      public void ExportGraphAsImage()
      {
         GraphControl.UpdateContentRect();
         Controller.ExportGraphToFile(GraphControl.ContentRect);
      }

      public void FitToWindow()
      {
         Controller.FitToWindow();
      }

      /// <summary>
      /// Forwards to the same controller call used by the object browser, with its flag set to
      /// true.
      /// </summary>
      public void Focus(string name, string type)
      {
         Controller.FocusGraphNodeFromObjectBrowser(name, type, true);
      }

      public event EventHandler GoneToFullscreen;

      public void HideAllLabels()
      {
         Controller.HideLabels();
      }

      public void HideColumnsOfTables()
      {
         Controller.ShowColumns(false);
      }

      /// <summary>
      /// Only unchecks the ribbon button. Unlike the overview and object browser hide methods, it
      /// makes no direct panel call.
      /// </summary>
      public void HideDependenciesPanel()
      {
         btnDependencies.Checked = false;
      }

      public void HideGraph()
      {
         GraphControl.Visible = false;
      }
      /// <summary>
      /// panelContainer1 is hidden only when both the object filter and graph preview buttons are
      /// unchecked. For example, hiding the overview while the object browser is still checked
      /// leaves the container shown.
      /// </summary>
      public void HideGraphOverviewPanel()
      {
         btnGraphPreview.Checked = false;
         if (!btnObjectFilter.Checked && !btnGraphPreview.Checked)
         {  // Both items are disabled
            panelContainer1.Hide();
         }
      }
      /// <summary>
      /// Mirror of HideGraphOverviewPanel: the object browser button is unchecked, and the shared
      /// container is hidden only if the graph preview is also off.
      /// </summary>
      public void HideObjectBrowserPanel()
      {
         btnObjectFilter.Checked = false;
         if (!btnObjectFilter.Checked && !btnGraphPreview.Checked)
         {  // Both items are disabled
            panelContainer1.Hide();
         }
      }

      public void HideRibbon()
      {
         ribbonControl1.Hide();
      }

      public void HideUnreferenced()
      {
         Controller.HideUnreferenced();
      }

      public void HideZoomPanel()
      {
         layoutControl1.Hide();
      }

      /// <summary>
      /// Console-style start-up. Model.IsConsoleMode is set and default options are applied before
      /// Controller.Connect, so Model and Controller must both be non-null here.
      /// </summary>
      public void Inic(string connectionString, string serverName, string databaseName, int maxDepth, LayoutType layout, DependencyDisplayType dependencyDisplay, bool useShortName, string snapshotFileName)
      {
         Model.IsConsoleMode = true;
         SetDefaultOptions();
         Controller.Connect(connectionString, serverName, databaseName, layout, dependencyDisplay, maxDepth, useShortName, snapshotFileName);
      }

      /// <summary>
      /// The controller loads the file first. Path, ProjecName and the ProjectNameChanged event
      /// follow, and the layout, show and label controls are then synced from Model. The layout
      /// combo takes the Value of the first item whose Description equals Model.LayoutName, or null
      /// if none matches. MinimumZoom becomes half the zoom after loading; for example, 0.8 gives
      /// 0.4. If a step throws after Path is assigned, the catch reports the error while Path and
      /// ProjecName already hold the new file.
      /// </summary>
      public void LoadProject(string filename)
      {
         try
         {
            Controller.LoadProject(filename);
            Path = filename;
            ProjecName = System.IO.Path.GetFileName(Path);
            OnProjectNameChanged(null);
            Controller.EnableUndo();
            cbLayout.EditValue = repositoryItemComboBox2.Items.Where(x => x.Description.Equals(Model.LayoutName)).FirstOrDefault()?.Value;
            cbShow.EditValue = Model.ShowDependencies;
            if (Model.ShowLabels)
            {
               ShowLabels.Checked = true;
            }
            else
            {
               ShowLabels.Checked = false;
            }
            GraphControl.MinimumZoom = GraphControl.Zoom / 2;
            ShowRibbonGroups();
            // Cleared last, after the combo and check-state updates above have run.
            IsDirty = false;
         }
         catch (Exception err)
         {
            ErrorOccured(err);
         }
      }

      public event EventHandler<Exception> OnError;

      /// <summary>
      /// The graph control is hidden while the modal PrintForm, which receives the GraphControl, is
      /// open, and shown again after the dialog closes.
      /// </summary>
      public void OpenPrintForm()
      {
         GraphControl.Visible = false;
         using (var printForm = new PrintForm(GraphControl))
         {
            printForm.ShowDialog();
         }

         GraphControl.Visible = true;
      }

      public event EventHandler ProjectNameChanged;

      public event EventHandler ProjectOpened;

      /// <summary>
      /// Needs Graph to be set. Default edge labels use a rotating model at distance 15, and port
      /// edge intersections use the custom calculator. Node selection visuals are removed by a null
      /// implementation, and the focus indicator is hidden.
      /// </summary>
      public void RegisterGraphControl()
      {
         Graph.EdgeDefaults.Labels.LabelModelParameter = new RotatingEdgeLabelModel { Distance = 15 }.CreateDefaultParameter();
         Graph.GetDecorator().PortDecorator.EdgeIntersectionDecorator.SetImplementation(new View.Styles.EdgeIntersectionCalculator());
         Graph.GetDecorator().NodeDecorator.SelectionDecorator.SetImplementation(null);
         Graph.GetDecorator().NodeDecorator.FocusIndicatorDecorator.HideImplementation();
      }

      /// <summary>
      /// With a path, the canvas-click handler runs with a left click at (0,0) before writing to
      /// the existing file. SaveAs takes the same step before its own write.
      /// </summary>
      public void Save()
      {
         if (Path != null)
         {
            GraphEditorInputMode_CanvasClicked(GraphControl, new ClickEventArgs(new PointD(0, 0), Keys.LButton));
            Controller.SaveAsProject(Path);
         }
         else
         {
            // With no file path yet, saving falls through to the Save As handler. IsDirty is left
            // set below if that dialog is cancelled and nothing is written.
            btnSaveAs_ItemClick(null, null);
         }
         // Cleared only once the diagram has a path, so a cancelled Save As keeps it dirty.
         if (Path != null) IsDirty = false;
      }

      /// <summary>
      /// The save dialog gets a filter built from the project name and extension, a default name of
      /// Project1 plus the extension, and the documents folder. An empty or whitespace result
      /// returns early, leaving Path, ProjecName and IsDirty unchanged.
      /// </summary>
      public void SaveAs()
      {
         string filename = DialogHelper.ShowSaveFileDialog(this, GuiStrings.SaveProject, "SelsaRen " + AppSettings.Instance.ProjectName + " project " + AppSettings.Instance.ProjectExtension, "Project1" + AppSettings.Instance.Extension, AppSettings.DEMyDocumentsFolder);
         if (string.IsNullOrWhiteSpace(filename))
         {
            return;
         }
         // The canvas-click handler runs before the write, in the same order as in Save.
         GraphEditorInputMode_CanvasClicked(GraphControl, new ClickEventArgs(new PointD(0, 0), Keys.LButton));
         Controller.SaveAsProject(filename);
         Path = filename;
         ProjecName = System.IO.Path.GetFileName(Path);
         // Raises ProjectNameChanged with null event args; handlers receive null rather than
         // EventArgs.Empty.
         OnProjectNameChanged(null);
         IsDirty = false;
      }

      /// <summary>
      /// The controller parses the objects, and the status bar is updated with the server, the
      /// database and the resulting object count. Path is set to null, so the next Save goes
      /// through Save As. Graph creation is wrapped in BeginUpdate and EndUpdate on the object
      /// browser tree, so the tree's changes are applied as one update.
      /// </summary>
      public void SetObjects(IDatabaseInfo session, IList<ParsedObject> objects)
      {
         Controller.ParseObjects(objects, null);
         Controller.SetStatusConnected(session.ServerName, session.DatabaseName, GetObjectsNumber());
         Path = null;
         ObjectBrowsertreeList.BeginUpdate();
         Controller.CreateGraph(null);
         ObjectBrowsertreeList.EndUpdate();
      }

      public void ShowAllLabels()
      {
         Controller.ShowLabels();
      }

      public void ShowColumnsOfTables()
      {
         Controller.ShowColumns(true);
      }


      public void ShowDependencies(string schemaName, string name)
      {
         Controller.ClearGraph();
      }

      /// <summary>
      /// Returns the controller's result unchanged.
      /// </summary>
      public bool ShowDependenciesForObject(string schemaName, string objectName)
      {
         return Controller.ShowDependenciesForObject(schemaName, objectName);
      }

      /// <summary>
      /// Forwards to the controller's removal of hidden nodes. ShowHidden, by contrast, asks the
      /// controller to show hidden objects.
      /// </summary>
      public void Clean()
      {
         Controller.CleanHiddenNodes();
      }

      public void ShowDependenciesPanel()
      {
         btnDependencies.Checked = true;
      }

      public void ShowGraph()
      {
         this.GraphControl.Visible = true;
      }

      /// <summary>
      /// Checks the overview button and shows the shared container. Unlike the hide methods, it
      /// does not look at the other button.
      /// </summary>
      public void ShowGraphOverviewPanel()
      {
         btnGraphPreview.Checked = true;
         panelContainer1.Show();
      }

      public void ShowHidden()
      {
         Controller.ShowHiddenObjects();
      }

      /// <summary>
      /// Same as ShowGraphOverviewPanel, but for the object browser button; the shared container is
      /// shown unconditionally.
      /// </summary>
      public void ShowObjectBrowserPanel()
      {
         btnObjectFilter.Checked = true;
         panelContainer1.Show();
      }

      public void ShowRibbon()
      {
         ribbonControl1.Show();
      }

      public void ShowZoomPanel()
      {
         layoutControl1.Show();
      }

      /// <summary>
      /// Raises GoneToFullscreen when a handler is attached; it is a no-op otherwise.
      /// </summary>
      protected virtual void OnFullScreen(EventArgs e)
      {
         if (GoneToFullscreen != null)
            GoneToFullscreen(this, e);
      }

      /// <summary>
      /// Internal virtual raiser for ProjectNameChanged. The calls shown pass null, so handlers
      /// must not rely on the args.
      /// </summary>
      internal virtual void OnProjectNameChanged(EventArgs e)
      {
         if (ProjectNameChanged != null)
            ProjectNameChanged(this, e);
      }
      private IContainer components = null;
   }
}

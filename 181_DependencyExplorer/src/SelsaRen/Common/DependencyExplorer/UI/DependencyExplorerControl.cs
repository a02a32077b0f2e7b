/*
 * Hosts a dependency graph viewer as a DevExpress user control, combining a ribbon, dockable
 * panels for an object browser, a graph overview and a dependency list, and a yWorks GraphControl
 * that draws the graph. Most public methods are thin pass-throughs to the
 * ControllerDependencyExplorerControl held in Controller. This class itself exposes ribbon groups,
 * buttons and status labels as properties so a host can show, hide, check or read them. Project
 * state lives in Path, ProjecName and IsDirty, which LoadProject, Save and SaveAs keep in step
 * while raising ProjectNameChanged. Controller and Model must be non-null before the delegating
 * members run, and load failures are reported through OnError instead of being thrown.
 */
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
    public partial class DependencyExplorerControl : DevExpress.XtraEditors.XtraUserControl
    {
        #region Properties

        /// <summary>
        /// Target of nearly every action method below, and also the source of the Layout and Show
        /// properties, so it must be assigned before any of them are used.
        /// </summary>
        public SelsaRen.Common.DependencyExplorer.Controller.ControllerDependencyExplorerControl Controller { get; set; }

        /// <summary>
        /// Shows or hides the whole action group on the ribbon, not single buttons inside it.
        /// </summary>
        public bool ActionGroupVisibility
        {
            get => ribbonPageGroupAction.Visible;
            set => ribbonPageGroupAction.Visible = value;
        }

        /// <summary>
        /// Gets the CbZoom
        /// </summary>
        public ComboBoxEdit CbZoom { get; private set; }

        /// <summary>
        /// Mirrors the check state of the constraints toggle, so setting it behaves as if the user
        /// had toggled the button.
        /// </summary>
        public bool ColumnConstraintsButtonChecked
        {
            get { return btnShowConstraints.Checked; }
            set { btnShowConstraints.Checked = value; }
        }

        /// <summary>
        /// Gets the BarCheckItem
        /// </summary>
        public BarCheckItem ColumnDependencies { get; private set; }

        public bool ColumnDependenciesButtonChecked
        {
            get { return ColumnDependencies.Checked; }
            set { ColumnDependencies.Checked = value; }
        }

        /// <summary>
        /// Gets or sets the DatabaseLabel
        /// </summary>
        public BarStaticItem DatabaseLabel { get; set; }

        /// <summary>
        /// Write-only and stored on the static AppSettings, so the value is shared by every
        /// instance of this control and not kept per control.
        /// </summary>
        public string DefaultDeFolder { set => AppSettings.DefaultDeFolder = value; }

        /// <summary>
        /// Gets the TreeList
        /// </summary>
        public TreeList DependencyTreeList { get; private set; }

        public bool DisplayGroupVisibility
        {
            get => ribbonDisplay.Visible;
            set => ribbonDisplay.Visible = value;
        }

        /// <summary>
        /// Maps true to Always and false to Never. Reading returns true for any visibility other
        /// than Never, so a state the setter never writes still reads as visible.
        /// </summary>
        internal bool EditButtonVisibility
        {
            get => btnEdit.Visibility != BarItemVisibility.Never;
            set => btnEdit.Visibility = value ? BarItemVisibility.Always : BarItemVisibility.Never;
        }

        public BarButtonItem ExportButton { get; private set; }

        public BarBaseButtonItem ExportButtonDocx => btnExportDocx;

        public BarButtonItem ExportButtonPdf { get; private set; }

        public bool ExportGroupVisibility
        {
            get => ribbonExport.Visible;
            set => ribbonExport.Visible = value;
        }

        /// <summary>
        /// Pass-through to GraphControl.Graph. Replacing the graph here does not carry over the
        /// defaults and decorators that RegisterGraphControl set on the previous instance.
        /// </summary>
        public IGraph Graph
        {
            get => GraphControl.Graph;
            set => GraphControl.Graph = value;
        }

        /// <summary>
        /// Gets the GraphControl
        /// </summary>
        public GraphControl GraphControl { get; private set; }

        public GraphOverviewControl GraphOverviewControl { get; set; }

        /// <summary>
        /// Cleared by LoadProject, SaveAs and a Save that has a path. A Save As dialog that is
        /// cancelled leaves it unchanged.
        /// </summary>
        public bool IsDirty { get; set; }

        /// <summary>
        /// Set to false only by ExitFromFullScreen, which does nothing unless this is already true.
        /// </summary>
        public bool IsFullScreenMode { get; set; }

        /// <summary>
        /// Alias of DatabaseLabel, so both names read the same BarStaticItem.
        /// </summary>
        public BarStaticItem LabelDatabase => DatabaseLabel;

        /// <summary>
        /// Gets the LabelObjectNumber
        /// </summary>
        public BarStaticItem LabelObjectNumber { get; private set; }

        /// <summary>
        /// Gets the LabelServer
        /// </summary>
        public BarStaticItem LabelServer { get; private set; }

        /// <summary>
        /// Read straight from Controller, so it throws if Controller has not been assigned.
        /// </summary>
        public LayoutType Layout => Controller.Layout;

        /// <summary>
        /// Must be set before the parameterised Inic or LoadProject run, because both read or write
        /// its members.
        /// </summary>
        public DeContext Model { get; set; }

        public bool NavigationGroupVisibility
        {
            get => ribbonHistory.Visible;
            set => ribbonHistory.Visible = value;
        }

        public BarButtonItem NewButton { get; private set; }

        /// <summary>
        /// Indexes the first root node without a check, so reading it on an empty object browser
        /// tree throws.
        /// </summary>
        public TreeListNode ObjectBrowserRootNode => ObjectBrowsertreeList.Nodes[0];

        /// <summary>
        /// Gets the TreeList
        /// </summary>
        public TreeList ObjectBrowsertreeList { get; private set; }

        /// <summary>
        /// Second name for LabelObjectNumber. Setting either one replaces the item that both
        /// return.
        /// </summary>
        public BarStaticItem ObjectNumberLabel
        {
            get => LabelObjectNumber;
            set => LabelObjectNumber = value;
        }

        /// <summary>
        /// Null means the project has no file yet, which routes Save to the Save As flow.
        /// SetObjects resets it to null, and LoadProject and SaveAs set it to the chosen file.
        /// </summary>
        public string Path { get; set; }

        public BarButtonItem PrintButton { get; private set; }

        /// <summary>
        /// Holds only the file name part of Path, for example "Sales.dep" for a path such as
        /// C:\Projects\Sales.dep, and starts empty.
        /// </summary>
        public string ProjecName { get; set; } = "";

        public bool ProjectGroupVisibility
        {
            get => ribbonProject.Visible;
            set => ribbonProject.Visible = value;
        }

        public RibbonPage RibbonHomeTab { get; private set; }

        public RibbonPage RibbonViewTab { get; private set; }

        /// <summary>
        /// Shows or hides the entire ribbon control, while ViewRibbonVisability toggles only the
        /// View tab inside it.
        /// </summary>
        public bool RibbonVisability
        {
            get => ribbonControl1.Visible;
            set => ribbonControl1.Visible = value;
        }

        internal bool SaveButtonVisibility
        {
            get => btnSave.Visibility != BarItemVisibility.Never;
            set => btnSave.Visibility = value ? BarItemVisibility.Always : BarItemVisibility.Never;
        }

        public string SearchBoxText
        {
            get => searchBox.Text;
            set => searchBox.Text = value;
        }

        /// <summary>
        /// Read from the shared AppSettings singleton on every access, so a theme change made
        /// elsewhere shows up here at once.
        /// </summary>
        public Theme SelectedTheme => AppSettings.Instance.SelectedTheme;

        /// <summary>
        /// Second name for LabelServer, working the same way as ObjectNumberLabel.
        /// </summary>
        public BarStaticItem ServerLabel
        {
            get => LabelServer;
            set => LabelServer = value;
        }

        public ShowType Show => Controller.Show;

        public BarCheckItem ShowColumns { get; private set; }

        public bool ShowColumnsButtonChecked
        {
            get { return ShowColumns.Checked; }
            set { ShowColumns.Checked = value; }
        }

        public BarCheckItem ShowLabels { get; private set; }

        public bool ShowPanelsGroupVisibility
        {
            get => ribbonShowPanels.Visible;
            set => ribbonShowPanels.Visible = value;
        }

        /// <summary>
        /// Gets the TrackBarZoom
        /// </summary>
        public ZoomTrackBarControl TrackBarZoom { get; private set; }

        /// <summary>
        /// Hides only the View page. The Home page and the ribbon itself stay visible.
        /// </summary>
        public bool ViewRibbonVisability
        {
            get => RibbonViewTab.Visible;
            set => RibbonViewTab.Visible = value;
        }

        #endregion Properties

        #region Constructor

        private bool m_changeZoom;
        private bool m_enableUpdateDependenciesForNode;
        private bool m_exportMode;
        private FilteredGraphWrapper m_filteredGraphWrapper;
        private GraphEditorInputMode m_graphEditorInputMode;
        private MouseHoverInputMode m_mouseHoverMode;
        private System.Drawing.Point m_startPoint;
        private global::DependencyExplorer.View.Styles.TooltipStyle.CustomTooltip m_tooltip;

        private System.ComponentModel.IContainer components = null;
        private RibbonControl ribbonControl1;
        private RibbonPageGroup ribbonProject;
        private DockManager dockManager1;
        private DockPanel dockPanelGraphOverview;
        private ControlContainer dockPanel3_Container;
        private DockPanel dockPanelDependencies;
        private ControlContainer dockPanel4_Container;
        private DockPanel dockPanelObjectBrowser;
        private ControlContainer dockPanelObjectFilter;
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
        private BarSubItem barSubItemColor;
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
        private LayoutControl layoutControl1;
        private LayoutControlGroup layoutControlGroup1;
        private SimpleButton btnFullScreen;
        private SimpleButton btnFitToWindow;
        private LayoutControlItem layoutControlItem2;
        private LayoutControlItem layoutControlItem5;
        private LayoutControlItem layoutControlItem6;
        private EmptySpaceItem emptySpaceItem1;
        private SimpleButton simpleButton3;
        private SimpleButton simpleButton1;
        private LayoutControlItem layoutControlItem3;
        private SimpleButton simpleButton2;
        private LayoutControlItem layoutControlItem4;
        private EmptySpaceItem emptySpaceItem2;
        private LayoutControlItem layoutControlItem1;
        private DockPanel panelContainer1;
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

        public DependencyExplorerControl()
        {
            InitializeComponent();
            Inic();
        }

        /// <summary>
        /// The shared AppSettings values are written before InitializeComponent and Inic, so they
        /// are already in place while the designer components are built and initialised.
        /// </summary>
        public DependencyExplorerControl(string projectName, string defaultDeFolder)
        {
            AppSettings.DefaultDeFolder = defaultDeFolder;
            AppSettings.Instance.ProjectName = projectName;
            InitializeComponent();
            Inic();
        }
        #endregion Constructor

        #region Methods

        /// <summary>
        /// Scales the filter image list from a 16×16 base to the current DPI, then rescales the two
        /// docked panels and the object browser's first column. The tree must therefore have at
        /// least one column.
        /// </summary>
        public void ApplyHighDpi()
        {
            imcObjectFilter.ImageSize = HighDpi.GetSize(16, 16);

            HighDpi.UpdateHighDpi(dockPanelObjectBrowser);
            HighDpi.UpdateHighDpi(dockPanelGraphOverview);
            HighDpi.UpdateHighDpi(ObjectBrowsertreeList.Columns[0]);
        }

        /// <summary>
        /// The controller takes the layout by name, so the enum's ToString value must match a name
        /// the controller recognises.
        /// </summary>
        public void ApplyLayout(LayoutType layout)
        {
            Controller.ApplyLayout(layout.ToString(), null);
        }

        /// <summary>
        /// Converts the enum to a string with UtilEnums.ShowToString before handing it to the
        /// controller. The trailing false is passed unchanged.
        /// </summary>
        public void ApplyShow(ShowType showDependencies)
        {
            Controller.ShowDependencies(UtilEnums.ShowToString(showDependencies, true), false);
        }

        public void Clean()
        {
            Controller.CleanHiddenNodes();
        }

        public void Clear()
        {
            Controller.ClearGraph();
        }

        /// <summary>
        /// The graph is cleared first, so objects from a previous connection are gone before the
        /// new metadata is loaded with the optional filter list.
        /// </summary>
        public void Connect(MsSQLConnectionInfo session, bool filter = false, List<string> filterList = null)
        {
            Controller.ClearGraph();
            LoadMetadata(session, filter, filterList);
        }

        /// <summary>
        /// Both overloads export the graph as an image through the controller. This one forwards
        /// extra strings for the file suffix, reference texts and dependency content unchanged.
        /// </summary>
        public void CreateImage(string tempFile, string referNotUrl, string referUrl, string contentDeps, string objectName, string tempFileSuffix)
        {
            Controller.ExportAsImage(tempFile, referNotUrl, referUrl, contentDeps, objectName, tempFileSuffix);
        }

        public void CreateImage(string path)
        {
            Controller.ExportAsImage(path);
        }

        /// <summary>
        /// Virtual so a subclass can intercept errors. With no OnError subscriber the exception is
        /// silently dropped.
        /// </summary>
        public virtual void ErrorOccured(Exception e)
        {
            OnError?.Invoke(this, e);
        }

        /// <summary>
        /// Undoes full-screen mode by showing the ribbon and zoom bar again, restoring spacing and
        /// re-docking the side container and the dependencies panel. The changes are batched
        /// between BeginUpdate and EndUpdate, closed in reverse order. FitToWindow runs only after
        /// the docking is restored, so the fit uses the final, smaller graph area.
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
        /// Refreshes the content bounds, then exports only the visible Viewport. ExportGraphAsImage
        /// exports the whole ContentRect instead.
        /// </summary>
        public void ExportCurrentViewAsImage()
        {
            GraphControl.UpdateContentRect();
            Controller.ExportGraphToFile(GraphControl.Viewport);
        }

        /// <summary>
        /// UpdateContentRect runs first so the exported rectangle covers the graph as it is now,
        /// including nodes added or moved since the last update.
        /// </summary>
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
        /// Looks the object up by name and type through the same path the object browser uses to
        /// focus a graph node.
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
        /// Unchecking the ribbon toggle is the only action taken here, so the panel reacts through
        /// that button's own handling.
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
        /// The shared side container is hidden only when both the object browser and the overview
        /// toggles are off. Hiding one panel while the other is still checked keeps the container
        /// open.
        /// </summary>
        public void HideGraphOverviewPanel()
        {
            btnGraphPreview.Checked = false;
            if (!btnObjectFilter.Checked && !btnGraphPreview.Checked) panelContainer1.Hide();
        }

        /// <summary>
        /// Same rule as HideGraphOverviewPanel: the container closes only when neither toggle
        /// remains checked.
        /// </summary>
        public void HideObjectBrowserPanel()
        {
            btnObjectFilter.Checked = false;
            if (!btnObjectFilter.Checked && !btnGraphPreview.Checked) panelContainer1.Hide();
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
        /// Headless start-up path. Console mode is switched on before the default options are
        /// applied and the connection is made. Note that Controller.Connect takes layout and
        /// display type before maxDepth, in a different order from this signature.
        /// </summary>
        public void Inic(
            string connectionString, string serverName, string databaseName,
            int maxDepth,
            LayoutType layout,
            DependencyDisplayType dependencyDisplay, bool useShortName,
            string snapshotFileName
            )
        {
            Model.IsConsoleMode = true;
            SetDefaultOptions();
            Controller.Connect(connectionString, serverName, databaseName, layout, dependencyDisplay, maxDepth, useShortName, snapshotFileName);
        }

        /// <summary>
        /// Loads the file through the controller, then records the path and file name, announces
        /// the new name, enables undo and syncs the ribbon from Model. If the controller throws,
        /// Path and the ribbon stay unchanged and the error goes to OnError. A failure later on can
        /// leave some of these steps already done.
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

                // Picks the layout combo item whose Description equals the model's layout name. If
                // no item matches, the null-conditional leaves EditValue null.
                cbLayout.EditValue = repositoryItemComboBox2.Items.Where(x => x.Description.Equals(Model.LayoutName)).FirstOrDefault()?.Value;
                cbShow.EditValue = Model.ShowDependencies;
                if (Model.ShowLabels) ShowLabels.Checked = true;
                else ShowLabels.Checked = false;
                // Lets the user zoom out to half of the zoom in effect after loading, for example
                // a loaded zoom of 0.8 gives a minimum of 0.4.
                GraphControl.MinimumZoom = GraphControl.Zoom / 2;
                ShowRibbonGroups();
                // Set last so the ribbon updates above do not leave a freshly loaded project
                // marked as changed.
                IsDirty = false;
            }
            catch (Exception ex)
            {
                ErrorOccured(ex);
            }
        }

        public event EventHandler<Exception> OnError;

        /// <summary>
        /// The graph is hidden while the modal print dialog is open and shown again once the dialog
        /// closes and is disposed.
        /// </summary>
        public void OpenPrintForm()
        {
            GraphControl.Visible = false;
            using (PrintForm printForm = new PrintForm(GraphControl))
                printForm.ShowDialog();
            GraphControl.Visible = true;
        }

        /// <summary>
        /// Event on project name changed
        /// </summary>
        public event EventHandler ProjectNameChanged;

        public event EventHandler ProjectOpened;

        /// <summary>
        /// These settings belong to the Graph instance current at the time of the call, so the
        /// method must run after the graph is assigned and again after any replacement. Edge labels
        /// are placed along the edge path at a distance of 15.
        /// </summary>
        public void RegisterGraphControl()
        {
            Graph.EdgeDefaults.Labels.LayoutParameter = new EdgePathLabelModel()
            {
                Distance = 15,
            }.CreateDefaultParameter();

            //use custom EdgeIntersectionCalculator for edge decorators.
            Graph.GetDecorator().PortDecorator.EdgePathCropperDecorator.SetImplementation(new EdgeIntersectionCalculator());

            //remove selection indicators
            Graph.GetDecorator().NodeDecorator.SelectionDecorator.SetImplementation(null);

            //remove focus indicator
            Graph.GetDecorator().NodeDecorator.FocusIndicatorDecorator.HideImplementation(null);
        }

        /// <summary>
        /// Saves to the existing Path, or defers to the Save As flow when there is none.
        /// </summary>
        public void Save()
        {
            if (Path != null)
            {
                // Replays the canvas-click handler with a synthetic single left click at (0, 0),
                // so the graph is left in the state that handler produces before the project is
                // written.
                GraphEditorInputMode_CanvasClicked(GraphControl, new ClickEventArgs(GraphControl.InputModeContext, new PointD(0, 0), Keys.LButton, MouseButtons.Left, 1));
                Controller.SaveAsProject(Path);
            }
            else
            {
                // When no project path exists yet, falls through to the Save As flow. IsDirty is
                // left set below if the user cancels that dialog and nothing is written.
                btnSaveAs_ItemClick(null, null);
            }

            // Cleared only once the project has a path, so a cancelled Save As keeps the project
            // dirty.
            if (Path != null) IsDirty = false;
        }

        /// <summary>
        /// A cancelled dialog or a blank path returns before anything is saved, so Path, ProjecName
        /// and IsDirty keep their old values.
        /// </summary>
        public void SaveAs()
        {
            string path = DialogHelper.ShowSaveFileDialog(this, GuiStrings.SaveProject, "SelsaRen " + AppSettings.Instance.ProjectName + " project " + AppSettings.Instance.ProjectExtension, "Project1" + AppSettings.Instance.Extension, AppSettings.DEMyDocumentsFolder);

            if (string.IsNullOrWhiteSpace(path))
            {
                return;
            }

            // Same synthetic canvas click as in Save, run before writing the file.
            GraphEditorInputMode_CanvasClicked(GraphControl, new ClickEventArgs(GraphControl.InputModeContext, new PointD(0, 0), Keys.LButton, MouseButtons.Left, 1));
            Controller.SaveAsProject(path);
            Path = path;
            ProjecName = System.IO.Path.GetFileName(Path);
            OnProjectNameChanged(null);
            IsDirty = false;
        }

        /// <summary>
        /// Builds a fresh graph from already parsed objects and shows the server, database and
        /// object count. Path is reset so the first Save asks for a file. Object browser updates
        /// are batched around graph creation so the tree redraws once at the end.
        /// </summary>
        public void SetObjects(MsSQLConnectionInfo session, IList<ParsedObject> objects)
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
        /// Returns the controller's result unchanged, so the caller learns whether the controller
        /// handled the object.
        /// </summary>
        public bool ShowDependenciesForObject(string schemaName, string objectName)
        {
           return Controller.ShowDependenciesForObject(schemaName, objectName);
        }

        public void ShowDependenciesPanel()
        {
            btnDependencies.Checked = true;
        }

        public void ShowGraph()
        {
            GraphControl.Visible = true;
        }

        /// <summary>
        /// Checking the toggle alone is not enough here, because the shared container may have been
        /// hidden when both panels were off, so it is shown explicitly.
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
        /// Raises GoneToFullscreen when at least one handler is attached. It is virtual so
        /// subclasses can add behaviour.
        /// </summary>
        protected virtual void OnFullScreen(EventArgs e)
        {
            if (GoneToFullscreen != null)
                GoneToFullscreen(this, e);
        }

        /// <summary>
        /// Callers in this class pass null as the event args, so handlers must not rely on e being
        /// set.
        /// </summary>
        internal virtual void OnProjectNameChanged(EventArgs e)
        {
            if (ProjectNameChanged != null)
                ProjectNameChanged(this, e);
        }

        #endregion Methods
    }
}

/*
 * Hosts the dependency graph view and keeps its zoom box, layout and filter combos, scroll bars,
 * dock panels and object browser tree in step with the shared model and controller. Inic builds
 * the model, controller and editor input mode, then wraps the graph in a filter that hides nodes
 * listed in Model.HiddenNodes. LoadMetadata clears the graph and runs connect, new-project and
 * layout executors in order behind a progress bar, then shows the ribbon groups only on success.
 * Mouse handlers carry an export mode in which a rubber-band rectangle drawn with the left button
 * is turned into world coordinates and exported.
 */
using DependencyExplorer.Controller;
using DependencyExplorer.Data;
using DependencyExplorer.DataSources;
using DependencyExplorer.LinkBuilders;
using DependencyExplorer.Model;
using DependencyExplorer.Properties;
using DependencyExplorer.Utils;
using DependencyExplorer.View.Layouts;
using DependencyExplorer.View.Styles.EdgeStyle;
using DependencyExplorer.View.Styles.LabelStyle;
using DevExpress.LookAndFeel;
using DevExpress.Office.Services;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using yWorks.Canvas;
using yWorks.Canvas.Geometry.Structs;
using yWorks.Canvas.Input;
using yWorks.Canvas.Model;
using yWorks.Support;
using yWorks.yFiles.UI;
using yWorks.yFiles.UI.Input;
using yWorks.yFiles.UI.Model;
using yWorks.yFiles.UI.Visuals;
using SelsaRen.Common.Db;
using SelsaRen.Common.Auth;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Forms;
using DependencyExplorer.UI.Dialogs;
using SelsaRen.Common.Options;
using DependencyExplorer.View.UI;
using DependencyExplorer.View.UI.Dialogs.ProgressForm;
using SelsaRen.Common.Licensing;
using DependencyExplorer.CommandHandlers;
using DependencyExplorer.View.UI.Dialogs.ExportProgressForm.ProgressExecutors;

namespace DependencyExplorer.UI
{
    public partial class DependencyExplorerControl : DevExpress.XtraEditors.XtraUserControl
    {
        #region Event Handlers

        private void cbZoom_KeyDown(object sender, KeyEventArgs e)
        {
            // Only Backspace, numeric keypad digits and top-row digits without Shift reach the
            // zoom box; any other key, including Delete, arrows and Enter, is suppressed, so only
            // digits can be typed.
            if (e.KeyCode == Keys.Back)
            {
                //accept as is
            }
            else if ((e.KeyCode >= Keys.NumPad0 && e.KeyCode <= Keys.NumPad9) || (e.KeyCode >= Keys.D0 && e.KeyCode <= Keys.D9 && !e.Shift))
            {
                //accept as is
            }
            else
            {
                //do not accept
                e.SuppressKeyPress = true;
            }
        }

        private string GetObjectsNumber()
        {
            // The text uses the singular only for exactly one object: 1 gives "1 object", while 0
            // or 5 give "0 objects" and "5 objects".
            int objNumb = Model.Objects.Count;
            string message = string.Empty;

            if (objNumb == 1)
                message = "object";
            else
                message = "objects";

            return string.Format("{0} {1}", objNumb, message);
        }

        private void repositoryItemComboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The model is updated before the controller is called, so the controller reads the
            // new filter value from the model. Errors are shown through ErrorOccured but are not
            // logged here, unlike in the layout handler below.
            Model.ShowDependencies = cbShow.EditValue.ToString();
            try
            {
                Controller.ShowDependencies(Model.ShowDependencies, false);
            }
            catch (Exception ex)
            {
                ErrorOccured(ex);
            }
        }

        private void repositoryItemComboBox2_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // The layout is applied under a progress bar, and any failure is both logged and
                // reported to the user.
                Controller.ApplyLayoutWithProgressBar(cbLayout.EditValue.ToString());
            }
            catch (Exception ex)
            {
                Controller.LoggException(ex);
                ErrorOccured(ex);
            }
        }
        #endregion

        #region Inic

        private void Inic()
        {
            //Load user settings
            AppSettings.Instance.Load();

            // User settings are loaded first because language and high-DPI handling run right
            // after and may depend on the loaded values.
            ApplyUiLanguage();

            ApplyHighDpi();

            // New nodes are not given dependency updates while this flag is false; see
            // OnCreateNode.
            m_enableUpdateDependenciesForNode = false;
            m_changeZoom = true;

            // Model must be assigned before the controller is built, because the controller
            // receives it in its constructor.
            Model = DeContext.Instance;

            Controller = new ControllerDependencyExplorerControl(Model, this);

            DefaultExpandTreeList();

            TrackBarZoom.Value = 1;
            m_exportMode = false;

            AppSettings.Instance.SetCurrentColumnTheme();

            // The editor input mode is created here, before the context-menu, tooltip and
            // input-mode setup that all configure this same instance.
            m_graphEditorInputMode = new GraphEditorInputMode();
            RegisterContextMenuCallback();

            SetupToolTips(m_graphEditorInputMode);

            RegisterGraphControlInputMode();

            RegisterGraphControl();
            // Wraps the graph so that any node in Model.HiddenNodes is filtered out, while every
            // edge passes its own predicate. This must run after RegisterGraphControl and replaces
            // GraphControl.Graph, so later code sees the filtered view.
            m_filteredGraphWrapper = new FilteredGraphWrapper(GraphControl.Graph,
                                                              node => !Model.HiddenNodes.Contains(node),
                                                              edge => true);
            GraphControl.Graph = m_filteredGraphWrapper;

            cbShow.EditValue = "All";
            CreateCustomScrollBars();
            HideRibbonGroups();
            SetIcons();
            // The layout combo starts on the first entry of its item list.
            cbLayout.EditValue = repositoryItemComboBox2.Items[0].Value;
        }
    
        private void SetDefaultOptions()
        {
            // A default project and data source are created only when none exists. The project's
            // IsDatabase flag decides between a live database on the current session and an
            // offline database read from the session's snapshot file.
            if (Model.CurrentProject == null)
            {
                Model.CurrentProject = new AnalyzeProject();
                Model.CurrentProject.SetDefaults();
                if(Model.CurrentProject.IsDatabase)
                    Model.DataSource = new LiveDatabase(Model.CurrentProject.CurrentSession);
                else
                    Model.DataSource = new OfflineDatabase(Model.CurrentProject.CurrentSession.SnapshotFilename);
            }

            // These UI controls are refreshed from the model in every case, including when a
            // project already existed.
            ShowColumns.Checked = Model.ShowColumns;
            ShowLabels.Checked = Model.ShowLabels;
            cbLayout.EditValue = Model.LayoutName;
            cbShow.EditValue = Model.ShowDependencies;
        }

        private void RegisterContextMenuCallback()
        {
            // Context menus are requested only for nodes, so OnPopulateItemContextMenu is raised
            // for node items.
            m_graphEditorInputMode.ContextMenuItems = GraphItemTypes.Node;
            m_graphEditorInputMode.PopulateItemContextMenu += OnPopulateItemContextMenu;
        }

        private void RegisterGraphControlInputMode()
        {
            //Set Editor input mode properties
            m_graphEditorInputMode.LabelAddingAllowed = false;
            // Editing is switched off across the board (creation, paste, bends, edges, undo,
            // labels), which leaves the graph open only to selection, moving and viewing.
            m_graphEditorInputMode.NodeCreationAllowed = false;
            m_graphEditorInputMode.PasteAllowed = false;
            m_graphEditorInputMode.CreateBendInputMode.Enabled = false;
            m_graphEditorInputMode.CreateEdgeInputMode.Enabled = false;
            m_graphEditorInputMode.UndoOperationsAllowed = false;
            m_graphEditorInputMode.BendCreationAllowed = false;
            m_graphEditorInputMode.LabelEditingAllowed = false;
            m_graphEditorInputMode.SelectableItems = GraphItemTypes.Node;
            m_graphEditorInputMode.ShowHandleItems = GraphItemTypes.None;
            // Clicks are hit-tested against nodes first and then against all items, so a node wins
            // over an overlapping edge or label.
            m_graphEditorInputMode.ClickHitTestOrder = new GraphItemTypes[] { GraphItemTypes.Node, GraphItemTypes.All };

            m_graphEditorInputMode.CanvasClicked += GraphEditorInputMode_CanvasClicked;
            m_graphEditorInputMode.ItemClicked += GraphEditorInputMode_ItemClicked;
            m_graphEditorInputMode.HideLabelDuringEditing = true;

            m_graphEditorInputMode.MultiSelectionFinished += OnSelectionFinished;
            m_graphEditorInputMode.MoveInputMode.DragFinished += MoveInputMode_DragFinished;

            // Viewport panning is bound to the right mouse button, which leaves the left button
            // for selection and the export rubber band.
            m_graphEditorInputMode.MoveViewportInputMode.PressedRecognizer = Mouse2DEvents.MouseRightPressed;
            m_graphEditorInputMode.MoveViewportInputMode.ReleasedRecognizer = Mouse2DEvents.MouseRightReleased;

            // These handlers keep the object browser and dirty flag in step with node additions
            // and removals on the graph.
            Graph.NodeRemoved += OnNodeRemove;
            Graph.NodeCreated += OnCreateNode;

            GraphControl.Cursor = Cursors.Hand;
            GraphControl.InputMode = m_graphEditorInputMode;
            var modelManager = GraphControl.GraphModelManager;
            // The edge label group is ordered before the node group in the canvas, which sets how
            // edge labels are layered against nodes.
            modelManager.EdgeLabelGroup.Before(modelManager.NodeGroup);
        }

        private void ChangeToolTipOnButton(BarCheckItem btn, string text)
        {
            // Replaces the button's whole super tip with a single title line.
            btn.SuperTip.Items.Clear();
            btn.SuperTip.Items.AddTitle(text);
        }

        #endregion

        #region Functions

        private void DefaultExpandTreeList()
        {
            ObjectBrowserRootNode.Expand();
            // The child list is copied with ToList before iterating, and only the root and its
            // direct children are expanded; deeper levels stay collapsed.
            foreach (TreeListNode item in ObjectBrowserRootNode.Nodes.ToList())
            {
                item.Expand();
            }
            ObjectBrowsertreeList.OptionsView.AutoWidth = true;
        }

        private void GoToFullScreen()
        {
            OnFullScreen(EventArgs.Empty);
        }

        private void CreateCustomScrollBars()
        {
            // The built-in scroll bars are hidden by policy but still exist as the first two child
            // controls. Their visibility and value changes drive the styled replacement bars added
            // below.
            GraphControl.HorizontalScrollBarPolicy = ScrollBarVisibility.Hidden;
            System.Windows.Forms.HScrollBar hscrollbar = GraphControl.Controls[0] as System.Windows.Forms.HScrollBar;
            GraphControl.VerticalScrollBarPolicy = ScrollBarVisibility.Hidden;
            System.Windows.Forms.VScrollBar vscrollbar = GraphControl.Controls[1] as System.Windows.Forms.VScrollBar;


            DevExpress.XtraEditors.HScrollBar dehscrollbar = new DevExpress.XtraEditors.HScrollBar();
            dehscrollbar.Dock = DockStyle.Bottom;
            // The right margin equals the bar's own height, so space is left where the vertical
            // bar docks on the right.
            dehscrollbar.Margin =
                    new Padding(0, 0, dehscrollbar.Height, 0);
            GraphControl.Controls.Add(dehscrollbar);
            dehscrollbar.Visible = false;
            dehscrollbar.BringToFront();

            hscrollbar.VisibleChanged += (b, c) =>
            {
                dehscrollbar.Visible = hscrollbar.Visible;
            };

            // The graph's bar is copied into the styled bar only while the left button is up. This
            // keeps a user drag on the styled bar from being overwritten mid-drag and stops the
            // two bars from feeding back into each other.
            hscrollbar.ValueChanged += (b, c) =>
            {
                if (Control.MouseButtons != MouseButtons.Left)
                {
                    dehscrollbar.Maximum = hscrollbar.Maximum;
                    dehscrollbar.LargeChange = hscrollbar.LargeChange;
                    dehscrollbar.Value = hscrollbar.Value;
                }
            };

            dehscrollbar.ValueChanged += (b, c) =>
            {
                if (Control.MouseButtons == MouseButtons.Left)
                {
                    // Maps the styled bar's value to a horizontal view point. For example, with
                    // content 2000 wide, viewport 500, Maximum 100 and LargeChange 10, each step
                    // is 1500/90 ≈ 16.67, so value 45 gives x = 750.
                    double Y = ((GraphControl.ContentRect.Width - GraphControl.Viewport.Width) / (dehscrollbar.Maximum - dehscrollbar.LargeChange)) * dehscrollbar.Value;
                    GraphControl.ViewPoint = new PointD(Y, GraphControl.ViewPoint.Y);
                }
            };

            DevExpress.XtraEditors.VScrollBar devscrollbar = new DevExpress.XtraEditors.VScrollBar();
            devscrollbar.Dock = DockStyle.Right;
            devscrollbar.Margin =
                    new Padding(0, 0, 0, devscrollbar.Width);
            GraphControl.Controls.Add(devscrollbar);
            devscrollbar.Visible = false;
            devscrollbar.BringToFront();

            vscrollbar.VisibleChanged += (b, c) =>
            {
                devscrollbar.Visible = vscrollbar.Visible;
            };

            // Works the same way as the horizontal bar: the graph's bar is mirrored only while the
            // left button is up, and the styled bar moves the view only while it is held.
            vscrollbar.ValueChanged += (b, c) =>
            {
                if (Control.MouseButtons != MouseButtons.Left)
                {
                    devscrollbar.Maximum = vscrollbar.Maximum;
                    devscrollbar.LargeChange = vscrollbar.LargeChange;
                    devscrollbar.Value = vscrollbar.Value;
                }
            };

            devscrollbar.ValueChanged += (b, c) =>
            {
                if (Control.MouseButtons == MouseButtons.Left)
                {
                    // Scrollable height divided by the usable range, times the value, gives the
                    // vertical view point, which is set while keeping the current x.
                    double X = ((GraphControl.ContentRect.Height - GraphControl.Viewport.Height) / (devscrollbar.Maximum - devscrollbar.LargeChange)) * devscrollbar.Value;
                    GraphControl.ViewPoint = new PointD(GraphControl.ViewPoint.X, X);
                }
            };
        }
        private void LoadMetadata(IDatabaseInfo databaseInfo, bool filter = false, List<string> filterList = null)
        {
            // Connection settings are saved before anything is loaded, so they are kept even if
            // loading fails. The UtilDrawGraph Begin/EndUpdate pair brackets the whole load.
            UtilConnectionSettings.SaveSettings(databaseInfo);
            UtilDrawGraph.BeginUpdate();
            // Clearing the graph and resetting options are done under the shared Semaphore lock so
            // they do not interleave with other code holding it.
            lock (Semaphore)
            {
                Controller.ClearGraph();
                SetDefaultOptions();
            }

            try
            {
                LogServerInfo(databaseInfo);
                ObjectBrowsertreeList.BeginUpdate();

                // The executors run in this order behind one progress bar: connect and read
                // objects (with the optional name filter), build the new project, then apply the
                // layout.
                var progress = new List<IProgressBarExecutor>
                {
                    new ConnectExecutor(Controller, databaseInfo, filter, filterList),
                    new NewProjectExecutor(Controller),
                    new ApplyLayoutExecutor(Controller),
                };
                EnforceProgressBar.RuleExecutorProgressBar(this, progress, true);

                ObjectBrowsertreeList.EndUpdate();

                // Failures from the executors are not thrown here; they are read back from
                // EnforceProgressBar.Exception. A cancellation is reported through that path with
                // Cancel set, and it clears the partly loaded graph instead of showing an error.
                if (EnforceProgressBar.Exception != null)
                {
                    if (EnforceProgressBar.Cancel)
                    {
                        Controller.ClearGraph();
                    }
                    else
                    {
                        MetroMessage.Exception(this, new Exception($"Loading objects and dependencies failed!"));
                        Controller.LoggException(EnforceProgressBar.Exception);
                    }
                }
                else
                {
                    // On success, the ribbon groups hidden in Inic become visible, and the project
                    // path and name are reset, because a freshly loaded database is not yet a
                    // saved project.
                    ShowRibbonGroups();
                    Controller.SetStatusConnected(databaseInfo.ServerName, databaseInfo.DatabaseName, GetObjectsNumber());
                    Path = null;
                    ProjecName = "";
                    OnProjectNameChanged(null);
                    SelsaRen.Common.Logging.Logger.Info($"Successfully loaded objects and dependencies for database " + databaseInfo.DatabaseName + " on server " + databaseInfo.ServerName);
                }
            }
            catch (Exception ex)
            {
                // Exceptions thrown outside the executors, for example while logging server info,
                // are logged and shown as an info message. UtilDrawGraph.EndUpdate still runs
                // after that.
                Controller.LoggException(ex);
                MetroMessage.Info(this, ex.Message);
            }
            UtilDrawGraph.EndUpdate();
        }
    
        private void HideRibbonGroups()
        {
            // Every ribbon group is hidden until a successful LoadMetadata calls ShowRibbonGroups.
            ViewRibbonVisability = false;
            SaveButtonVisibility = false;
            EditButtonVisibility = false;
            ExportGroupVisibility = false;
            ActionGroupVisibility = false;
            NavigationGroupVisibility = false;
            DisplayGroupVisibility = false;
            ShowPanelsGroupVisibility = false;
        }

        private void LoadSavedSettings()
        {
            string skinName;
            Color color;
            // Each of the three known themes sets a skin and matching background for the graph and
            // overview controls. Any other value uses the default skin and leaves the backgrounds
            // unchanged.
            switch (AppSettings.Instance.SelectedTheme)
            {
                case Theme.Blue:
                    skinName = "Visual Studio 2013 Blue";
                    color = Color.White;
                    GraphOverviewControl.BackColor = GraphControl.BackColor = color;
                    break;
                case Theme.White:
                    skinName = "Visual Studio 2013 Light";
                    color = Color.White;
                    GraphOverviewControl.BackColor = GraphControl.BackColor = color;
                    break;
                case Theme.Dark:
                    skinName = "Visual Studio 2013 Dark";
                    color = Color.FromArgb(37, 37, 37);
                    GraphOverviewControl.BackColor = GraphControl.BackColor = color;
                    break;
                default:
                    skinName = Theming.GetDefaultTheme();
                    break;
            }


            UserLookAndFeel.Default.SetSkinStyle(skinName);
        }

        private void SetFullscreenSpacing(bool isFullscreen)
        {
            // Entering fullscreen prefixes the first container panel and the dependencies panel
            // with three spaces and the other container panels with one. Leaving removes the same
            // number of characters, so the calls must alternate, for example "Objects" → "
            // Objects" → "Objects".
            string bSpace = "   ";
            string rpSpace = " ";
            int size = panelContainer1.Count;
            if (size > 0)
            {
                if (isFullscreen)
                {
                    panelContainer1[0].Text = string.Format("{0}{1}", bSpace, panelContainer1[0].Text);
                }
                else
                {
                    panelContainer1[0].Text = panelContainer1[0].Text.Remove(0, bSpace.Length);
                }
            }

            for (int i = 1; i < size; i++)
            {
                if (isFullscreen)
                {
                    panelContainer1[i].Text = string.Format("{0}{1}", rpSpace, panelContainer1[i].Text);
                }
                else
                {
                    panelContainer1[i].Text = panelContainer1[i].Text.Remove(0, rpSpace.Length);
                }
            }

            if (isFullscreen)
            {
                dockPanelDependencies.Text = string.Format("{0}{1}", bSpace, dockPanelDependencies.Text);
            }
            else
            {
                dockPanelDependencies.Text = dockPanelDependencies.Text.Remove(0, bSpace.Length);
            }
        }

        private void GraphEditorInputMode_CanvasClicked(object sender, ClickEventArgs e)
        {
            // Clicking empty canvas clears the selected flag on each selected node's style,
            // empties the model selection and focused edges, and un-dims every node and edge
            // before redrawing.
            foreach (INode node in Model.SelectedNodes)
            {
                var s = node.Style as DependencyExplorer.View.Styles.NodeStyle.NodeStyle;
                s.Selected = false;
            }
            Model.SelectedNodes.Clear();
            Controller.UnDimNodes(Graph.Nodes.ToList());
            Controller.UnDimEdges(Graph.Edges.ToList());
            Model.FocusedEdges.Clear();
            DependencyTreeList.OptionsView.AutoWidth = true;
            Controller.UnDimNodes(Graph.Nodes.ToList());
            Graph.InvalidateDisplays();
        }
    #endregion

        #region Events Handlers

        private void OnCreateNode(object source, ItemEventArgs<INode> evt)
        {
            // Every new node is added to the object browser. Its dependencies are updated only
            // when m_enableUpdateDependenciesForNode is set, which Inic turns off.
            Controller.AddNodeToObjectBrowser(evt.Item);
            if (m_enableUpdateDependenciesForNode)
            {
                Controller.UpdateDependenciesForNode(evt.Item);
            }
        }

        private void OnNodeRemove(object source, ItemEventArgs<INode> evt)
        {
            // Dependency counts are updated from the removal event before the node leaves the
            // browser and the tree list is rebuilt. The removal also marks the project dirty.
            Controller.UpdateNumberOfDependencies(evt);
            Controller.RemoveNodeFromObjectBrowserFromGraph(evt.Item);
            Controller.UpdateDependencyTreeList();
            IsDirty = true;
        }

        private void OnPopulateItemContextMenu(object sender, PopulateItemContextMenuEventArgs<IModelItem> e)
        {
            INode node = e.Item as INode;
            // The clicked item is routed through the same ItemClicked and selection update as a
            // normal click. The popup opens at the mouse position only if something ends up
            // selected, and Handled stops the default menu either way.
            Controller.ItemClicked(e.Item);
            UpdateSelection(node);
            if (GraphControl.Selection.SelectedNodes.Count > 0)
            {
                GraphControl.CurrentItem = node;
                pmContextMenu.ShowPopup(Control.MousePosition);
            }
            e.Handled = true;
        }

        private void OnSelectionFinished(object sender, EventArgs e)
        {
            // In export mode, MouseDown sets node selection to None while the rubber band is
            // drawn, so finishing a selection turns it back on instead of refreshing the
            // dependency tree.
            if (m_exportMode)
            {
                m_graphEditorInputMode.SelectableItems = GraphItemTypes.Node;
            }
            else
            {
                Controller.UpdateDependencyTreeList();
            }
        }
    
        private void GraphEditorInputMode_ItemClicked(object sender, ItemInputEventArgs<IModelItem> e)
        {
            Controller.ItemClicked(e.Item);
        }

        private void MoveInputMode_DragFinished(object sender, InputModeEventArgs e)
        {
            // Any finished node drag marks the project dirty.
            IsDirty = true;
        }

        private void graphControl_MouseDown(object sender, MouseEventArgs e)
        {
            if (m_exportMode)
            {
                // In export mode a right press cancels the export. A left press turns off node
                // selection and records the start corner in view coordinates.
                if (e.Button.Equals(MouseButtons.Right))
                {
                    m_exportMode = false;
                }
                else if (e.Button.Equals(MouseButtons.Left))
                {
                    m_graphEditorInputMode.SelectableItems = GraphItemTypes.None;
                    m_startPoint = e.Location;
                }
            }
        }

        private void graphControl_MouseUp(object sender, MouseEventArgs e)
        {
            if (m_exportMode)
            {
                // Node selection is restored, and the editor mode is reinstalled by briefly
                // setting a viewer mode and then assigning the old mode again.
                m_graphEditorInputMode.SelectableItems = GraphItemTypes.Node;
                var oldMode = GraphControl.InputMode;
                GraphControl.InputMode = new GraphViewerInputMode();
                GraphControl.InputMode = oldMode;
                m_exportMode = false;

                // X and Y take the smaller coordinates, while Width and Height actually hold the
                // larger ones, so the rectangle is right whichever way it was dragged. For
                // example, a start of (300,200) and a release at (100,50) give corners (100,50)
                // and (300,200).
                double X = m_startPoint.X < e.X ? m_startPoint.X : e.X;
                double Width = m_startPoint.X < e.X ? e.X : m_startPoint.X;
                double Y = m_startPoint.Y < e.Y ? m_startPoint.Y : e.Y;
                double Height = m_startPoint.Y < e.Y ? e.Y : m_startPoint.Y;

                System.Drawing.Rectangle rec;
                PointD topLeft = new PointD(X, Y);
                topLeft = GraphControl.ToWorldCoordinates(topLeft);
                PointD bottomRight = new PointD(Width, Height);
                bottomRight = GraphControl.ToWorldCoordinates(bottomRight);
                // Both corners are converted to world coordinates, and the size is their
                // difference rounded to whole units by Convert.ToInt32. The integer rectangle is
                // then turned back into a RectD for export.
                Size size = new Size(Convert.ToInt32(bottomRight.X - topLeft.X), Convert.ToInt32(bottomRight.Y - topLeft.Y));
                System.Drawing.Point wPoint = new System.Drawing.Point(Convert.ToInt32(topLeft.X), Convert.ToInt32(topLeft.Y));
                rec = new System.Drawing.Rectangle(wPoint, size);
                var rect = new RectD(new PointD(rec.X, rec.Y), new SizeD(rec.Width, rec.Height));
                try
                {
                    Controller.ExportGraphToFile(rect);
                }
                catch (Exception ex)
                {
                    Controller.LoggException(ex);
                    ErrorOccured(ex);
                }
            }
        }

        private void dockManager1_Sizing(object sender, DevExpress.XtraBars.Docking.SizingEventArgs e)
        {
            // The condition holds when the panel is panelContainer1, the dependencies panel or the
            // object browser, or when panelContainer1 is disposed. Widths outside 240–600 are then
            // refused, so 239 is cancelled and 600 is allowed.
            if (!(e.Panel != panelContainer1 && e.Panel != dockPanelDependencies && e.Panel != dockPanelObjectBrowser) || panelContainer1.IsDisposed)
            {
                if (e.NewSize.Width < 240 ||
                         e.NewSize.Width > 600)
                    e.Cancel = true;
            }
            // A floating overview panel is kept between 150 and 250 in both width and height.
            if (e.Panel == dockPanelGraphOverview && dockPanelGraphOverview.Dock == DevExpress.XtraBars.Docking.DockingStyle.Float)
            {
                if (e.NewSize.Width < 150 ||
                       e.NewSize.Width > 250 || e.NewSize.Height < 150 ||
                       e.NewSize.Height > 250)
                    e.Cancel = true;
            }
        }

        private void graphControl_ZoomChanged(object sender, EventArgs e)
        {
            // m_changeZoom stops re-entry: it is cleared while the track bar is written, so a
            // change made from the track bar is not mirrored back into the graph.
            if (m_changeZoom)
            {
                m_changeZoom = false;

                // Value = Zoom × Maximum / (MaximumZoom − MinimumZoom) × 2. For example, zoom 1
                // with track bar Maximum 100 and a zoom range of 0–4 gives 1×100/4×2 = 50.
                TrackBarZoom.Value = Convert.ToInt32(GraphControl.Zoom * TrackBarZoom.Properties.Maximum / (GraphControl.MaximumZoom - GraphControl.MinimumZoom) * 2.0);
                m_changeZoom = true;
            }
        }

        private void dockManager1_StartDocking(object sender, DevExpress.XtraBars.Docking.DockPanelCancelEventArgs e)
        {
            //decline undocking panel
            e.Cancel = true;
        }

        private void dockManager1_PopupMenuShowing(object sender, DevExpress.XtraBars.Docking.PopupMenuShowingEventArgs e)
        {
            //Do not activate DevExpress menu
            e.Cancel = true;
        }

        private void DependencyExplorerControl_Load(object sender, EventArgs e)
        {
            LoadSavedSettings();
        }
    
        private void DependencyExplorerControl_ControlRemoved(object sender, ControlEventArgs e)
        {
            // When the control is removed, the current project is copied into the app options
            // before the settings are written to storage.
            Controller.CopyProjectToAppOptions();
            AppSettings.Instance.Save();
        }
        #endregion

        #region Functions

        private void SetDefaultGraphics()
        {
            // Replaces the static non-public "graphics" field of XPaint by reflection. Because the
            // field is static, the tree list passed to SetValue is ignored and the new XPaint
            // applies to every user of that field.
            FieldInfo graphics = typeof(DevExpress.Utils.Paint.XPaint).GetField("graphics", BindingFlags.NonPublic | BindingFlags.Static);
            graphics.SetValue(ObjectBrowsertreeList, new DevExpress.Utils.Paint.XPaint());
        }

        private void LoginDatabase(CurrentSession sess)
        {
            // The database info comes from the current project's session, not from the argument.
            var databaseInfo = Model.CurrentProject.CurrentSession;
            LoadMetadata(databaseInfo);
        }

        private void LogServerInfo(IDatabaseInfo databaseInfo)
        {
            SelsaRen.Common.Logging.Logger.Info("SQL Server name: {0}", databaseInfo.ServerName);
            // Only live databases are queried; for other source types only the server name is
            // logged.
            if (databaseInfo.SourceType == DataSourceType.LiveDatabase)
            {
                Database database = new Database(databaseInfo);
                database.Connect();
                object version = database.ExecuteScalar("SELECT  @@VERSION");
                if (version != DBNull.Value)
                {
                    string full_version = version.ToString();
                    // Takes 13 characters starting two past the first '-' of the version text. For
                    // example, "Name - 0123456789ABCDEF" yields "0123456789ABC".
                    full_version = full_version.Substring(full_version.IndexOf('-') + 2, 13);
                    SelsaRen.Common.Logging.Logger.Info("SQL Server version: {0}", full_version);
                }
                database.CloseConnection();
            }
        }
        #endregion
    }
}

#region USING DIRECTIVES

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using SelsaRen.Common.Db;
using SelsaRen.Common.DependencyExplorer.Controller;
using SelsaRen.Common.DependencyExplorer.Properties;
using SelsaRen.Common.DependencyExplorer.Utils;
using SelsaRen.Common.DependencyExplorer.View.UI;
using SelsaRen.Common.DependencyExplorer.View.UI.Dialogs.ProgressForm;
using SelsaRen.Common.DependencyExplorer.View.UI.Forms.ConfirmationForm;
using SelsaRen.Common.DependencyExplorer.View.UI.Forms.Snapshot;
using SelsaRen.Common.Logging;
using SelsaRen.Common.MsSQL.Db;
using SelsaRen.Common.ReactiveTelemetry;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Forms;
using DependencyExplorer.View;
using DependencyExplorer.View.Styles.NodeStyle;
using DevExpress.Utils;
using DevExpress.Utils.Serializing;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using yWorks.Algorithms;
using yWorks.Controls;
using yWorks.Controls.Input;
using yWorks.Geometry;
using yWorks.Graph;
using yWorks.Layout;
using yWorks.Layout.Hierarchic;
using yWorks.Layout.Tree;
using yWorks.Layout.Organic;
using yWorks.Layout.Orthogonal;
using yWorks.Layout.Polyline;
using yWorks.Layout.Radial;
using yWorks.Layout.Router.Polyline;
using yWorks.Utils;
using yWorks.Controls.Primitives;
using yWorks.Rendering;
using yWorks.Structure;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraTab;
using DevExpress.XtraPrinting;
using SelsaRen.Common.DependencyExplorer.Controller.States;
using DevExpress.Skins;
using DevExpress.XtraLayout;
using System.IO;
using SelsaRen.Common.Dependency;
using Svg;
using SelsaRen.Common.DependencyExplorer.View.Images;
#endregion

namespace SelsaRen.Common.DependencyExplorer.UI
{
	/// <summary>
	/// Main Control fro Database Dependency Explorer
	/// </summary>
	public partial class DependencyExplorerControl : DevExpress.XtraEditors.XtraUserControl
	{
		#region Methods

		/// <summary>
		/// Handles the ItemClick event of the btnSelectReferencedObjects control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="DevExpress.XtraBars.ItemClickEventArgs"/> instance containing the event data.</param>
		private void btnSelectReferencedObjects_ItemClick(object sender, ItemClickEventArgs e)
		{
			Controller.SelectReferencedObjects();

			Telemetry.Instance.FeatureClick("ContextMenu.Selection",
				"ReferencedObjects");
		}

		/// <summary>
		/// Handles the ItemClick event of the btnSelectReferencingObjects control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="DevExpress.XtraBars.ItemClickEventArgs"/> instance containing the event data.</param>
		private void btnSelectReferencingObjects_ItemClick(object sender, ItemClickEventArgs e)
		{
			Controller.SelectReferencingObjects();

			Telemetry.Instance.FeatureClick("ContextMenu.Selection",
				"ReferencingObjects");
		}

		/// <summary>
		/// Handles the ItemClick event of the btnSelectSameType control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="DevExpress.XtraBars.ItemClickEventArgs"/> instance containing the event data.</param>
		private void btnSelectSameType_ItemClick(object sender, ItemClickEventArgs e)
		{
			Controller.SelectSameType();
			Telemetry.Instance.FeatureClick("ContextMenu.Selection",
				"SameType");
		}

		/// <summary>
		/// Handles the CheckedChanged event of the btnShowColumns control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="DevExpress.XtraBars.ItemClickEventArgs"/> instance containing the event data.</param>
		private void btnShowColumns_CheckedChanged(object sender, ItemClickEventArgs e)
		{
			// The tooltip names the opposite action: once checked, it offers to hide.
			if (((BarCheckItem)sender).Checked)
				SetToolTip(ShowColumns, GuiStrings.HIdeColumnsTooltip);
			else
				SetToolTip(ShowColumns, GuiStrings.ShowColumnsTooltip);

			try
			{
				Controller.ShowColumns(ShowColumns.Checked);

				Telemetry.Instance.Config("Display.ShowColumns",
					ShowColumns.Checked
						? "Checked"
						: "Unchecked");
			}
			catch (Exception ex)
			{
				ErrorOccured(ex);
			}
		}

		/// <summary>
		/// Handles the CheckedChanged event of the btnShowConstraints control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="DevExpress.XtraBars.ItemClickEventArgs"/> instance containing the event data.</param>
		private void btnShowConstraints_CheckedChanged(object sender, ItemClickEventArgs e)
		{
			if (((BarCheckItem)sender).Checked)
				SetToolTip(btnShowConstraints, GuiStrings.HideConstraintsTooltip);
			else
				SetToolTip(btnShowConstraints, GuiStrings.ShowConstraintsTooltip);

			try
			{
				Controller.ShowConstraints(btnShowConstraints.Checked);
				Telemetry.Instance.Config("Display.ShowConstraints",
					btnShowConstraints.Checked
						? "Checked"
						: "Unchecked");
			}
			catch (Exception ex)
			{
				ErrorOccured(ex);
			}
		}

		/// <summary>
		/// Handles the ItemClick event of the btnShowHidden control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="DevExpress.XtraBars.ItemClickEventArgs"/> instance containing the event data.</param>
		private void btnShowHidden_ItemClick(object sender, ItemClickEventArgs e)
		{
			try
			{
				Controller.ShowHiddenObjects();
				Telemetry.Instance.FeatureClick("Display",
					"ShowHidden");
			}
			catch (Exception ex)
			{
				ErrorOccured(ex);
			}
		}

		/// <summary>
		/// Handles the CheckedChanged event of the btnShowLabels control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="DevExpress.XtraBars.ItemClickEventArgs"/> instance containing the event data.</param>
		private void btnShowLabels_CheckedChanged(object sender, ItemClickEventArgs e)
		{
			// On failure the tooltip keeps its old text, but the telemetry below still records the
			// new check state.
			if (((BarCheckItem)sender).Checked)
			{
				try
				{
					Controller.ShowLabels();
					SetToolTip(ShowLabels, GuiStrings.HideLabelsTooltip);
				}
				catch (Exception ex)
				{
					ErrorOccured(ex);
				}
			}
			else
			{
				try
				{
					Controller.HideLabels();
					SetToolTip(ShowLabels, GuiStrings.ShowLabelsTooltip);
				}
				catch (Exception ex)
				{
					ErrorOccured(ex);
				}
			}
			Telemetry.Instance.Config("Display.ShowLabels",
				ShowLabels.Checked
					? "Checked"
					: "Unchecked");
		}

		/// <summary>
		/// Handles the ItemClick event of the btnShowScript control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="DevExpress.XtraBars.ItemClickEventArgs"/> instance containing the event data.</param>
		private void btnShowScript_ItemClick(object sender, ItemClickEventArgs e)
		{
			Controller.ShowScript(GraphControl.CurrentItem);

			Telemetry.Instance.FeatureClick("ContextMenu",
				"ShowScript");

		}

		/// <summary>
		/// Handles the ItemClick event of the btnWhiteSameType control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="DevExpress.XtraBars.ItemClickEventArgs"/> instance containing the event data.</param>
		private void btnWhiteSameType_ItemClick(object sender, ItemClickEventArgs e)
		{
			Controller.ColorSameType(Color.White);
		}

		/// <summary>
		/// Handles the ItemClick event of the btnYellowSameType control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="DevExpress.XtraBars.ItemClickEventArgs"/> instance containing the event data.</param>
		private void btnYellowSameType_ItemClick(object sender, ItemClickEventArgs e)
		{
			Controller.ColorSameType(Color.Gold);
		}

		/// <summary>
		/// Handles the ItemClick event of the btnZoom100 control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="DevExpress.XtraBars.ItemClickEventArgs"/> instance containing the event data.</param>
		private void btnZoom100_ItemClick(object sender, ItemClickEventArgs e)
		{
			TrackBarZoom.Value = 100;
		}

		/// <summary>
		/// Handles the EditValueChanged event of the cbZoom control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void cbZoom_EditValueChanged(object sender, EventArgs e)
		{
			// Ignores empty text and text starting with '%'. A trailing '%' is stripped before
			// parsing.
			if (!string.IsNullOrEmpty(CbZoom.Text) && !CbZoom.Text[0].Equals('%'))
			{
				string zoomText = CbZoom.Text;

				if (zoomText[zoomText.Length - 1].Equals('%'))
					zoomText = new string(zoomText.Take(CbZoom.Text.Length - 1).ToArray());

				// Four-character input has its last character turned into '%'. For example "1234"
				// becomes "123%", the conversion below then fails, and the catch path sets the
				// zoom to 123 and the text to "123%".
				if ((zoomText.Length == 4) && (!zoomText[zoomText.Length - 1].Equals("%")))
				{
					StringBuilder sb = new StringBuilder(zoomText);
					sb[3] = '%';
					zoomText = sb.ToString();
				}

				try
				{
					TrackBarZoom.Value = Convert.ToInt32(zoomText);
				}
				catch (FormatException)
				{
					// Keeps only the digits in front of '%' and writes the text back with a single
					// '%' suffix.
					int idx = zoomText.IndexOf("%");

					if (idx > 0)
						zoomText = zoomText.Substring(0, idx);

					TrackBarZoom.Value = Convert.ToInt32(zoomText);

					CbZoom.Text = zoomText + "%";
				}
			}
		}

		/// <summary>
		/// Handles the KeyDown event of the cbZoom control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.Windows.Forms.KeyEventArgs"/> instance containing the event data.</param>
		private void cbZoom_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Lets through only Backspace, keypad digits and top-row digits without Shift. Every
			// other key is suppressed, so the box only ever receives digits.
			if (e.KeyCode == System.Windows.Forms.Keys.Back)
				return;
			else if ((e.KeyCode >= System.Windows.Forms.Keys.NumPad0) && (e.KeyCode <= System.Windows.Forms.Keys.NumPad9))
				return;
			else if ((e.KeyCode >= System.Windows.Forms.Keys.D0) && (e.KeyCode <= System.Windows.Forms.Keys.D9) && (!e.Shift))
				return;

			e.SuppressKeyPress = true;
		}

		/// <summary>
		/// Changes tool tip on button.
		/// </summary>
		/// <param name="btn">The BTN.</param>
		/// <param name="text">The text.</param>
		private void ChangeToolTipOnButton(BarCheckItem btn, string text)
		{
			btn.SuperTip.Items.Clear();
			btn.SuperTip.Items.AddTitle(text);
		}

		/// <summary>
		/// Creates the custom scroll bars.
		/// </summary>
		private void CreateCustomScrollBars()
		{
			GraphControl.HorizontalScrollBarPolicy = yWorks.Controls.ScrollBarVisibility.AsNeeded;
			// Relies on the GraphControl child order: index 1 is the native horizontal bar and
			// index 2 the vertical one.
			var hscrollbar = GraphControl.Controls[1] as System.Windows.Forms.HScrollBar;
			GraphControl.VerticalScrollBarPolicy = yWorks.Controls.ScrollBarVisibility.AsNeeded;
			var vscrollbar = GraphControl.Controls[2] as System.Windows.Forms.VScrollBar;

			var dehscrollbar = new DevExpress.XtraEditors.HScrollBar();
			dehscrollbar.Dock = DockStyle.Bottom;
			// The right margin of one bar's height keeps the corner free where the vertical bar
			// sits.
			dehscrollbar.Margin = new Padding(0, 0, dehscrollbar.Height, 0);
			GraphControl.Controls.Add(dehscrollbar);
			dehscrollbar.Visible = false;
			dehscrollbar.BringToFront();

			// The DevExpress bar shows and hides together with the native one it replaces
			// visually.
			hscrollbar.VisibleChanged += (b, c) =>
				dehscrollbar.Visible = hscrollbar.Visible;

			hscrollbar.ValueChanged += (b, c) =>
			{
				// Mirrors the native bar only while the left button is up. During a drag the
				// DevExpress bar drives the view, so copying values back would fight the user's
				// thumb.
				if (MouseButtons != MouseButtons.Left)
				{
					dehscrollbar.Maximum = hscrollbar.Maximum;
					dehscrollbar.LargeChange = hscrollbar.LargeChange;
					dehscrollbar.Value = hscrollbar.Value;
				}
			};
			dehscrollbar.ValueChanged += (b, c) =>
			{
				// Only a user drag with the left button moves the view. This keeps the
				// programmatic value copies from the native bar from feeding back into ViewPoint.
				if (MouseButtons == System.Windows.Forms.MouseButtons.Left)
				{
					// Maps the DevExpress bar position back to a view X. For example, content 2000
					// wide, viewport 500, Maximum 100 and LargeChange 10 give 1500 / 90 * 45 = 750
					// at Value 45.
					double newXPos = (double)((GraphControl.ContentRect.Width - GraphControl.Viewport.Width) / (dehscrollbar.Maximum - dehscrollbar.LargeChange) * dehscrollbar.Value);
					GraphControl.ViewPoint = new PointD(newXPos, GraphControl.ViewPoint.Y);
				}
			};

			var devscrollbar = new DevExpress.XtraEditors.VScrollBar();
			devscrollbar.Dock = DockStyle.Right;
			devscrollbar.Margin = new Padding(0, 0, 0, devscrollbar.Width);
			GraphControl.Controls.Add(devscrollbar);
			devscrollbar.Visible = false;
			devscrollbar.BringToFront();

			vscrollbar.VisibleChanged += (b, c) =>
				devscrollbar.Visible = vscrollbar.Visible;

			vscrollbar.ValueChanged += (b, c) =>
			{
				if (MouseButtons != MouseButtons.Left)
				{
					devscrollbar.Maximum = vscrollbar.Maximum;
					devscrollbar.LargeChange = vscrollbar.LargeChange;
					devscrollbar.Value = vscrollbar.Value;
				}
			};
			devscrollbar.ValueChanged += (b, c) =>
			{
				if (MouseButtons == System.Windows.Forms.MouseButtons.Left)
				{
					// Same mapping as the horizontal bar, applied to heights to get the view Y.
					double newYPos = (double)((GraphControl.ContentRect.Height - GraphControl.Viewport.Height) / (devscrollbar.Maximum - devscrollbar.LargeChange) * devscrollbar.Value);
					GraphControl.ViewPoint = new PointD(GraphControl.ViewPoint.X, newYPos);
				}
			};
		}

		/// <summary>
		/// Defaults the expand tree list.
		/// </summary>
		private void DefaultExpandTreeList()
		{
			ObjectBrowserRootNode.Expand();

			// Iterates a copy of the child list while expanding the nodes.
			foreach (TreeListNode node in ObjectBrowserRootNode.Nodes.ToList())
				node.Expand();

			ObjectBrowsertreeList.OptionsView.AutoWidth = true;
		}

		private void DependencyExplorerControl_ControlRemoved(object sender, ControlEventArgs e)
		{
			// The project is copied into the app options before saving, so the settings are
			// persisted when the control is removed.
			Controller.CopyProjectToAppOptions();
			AppSettings.Instance.Save();
		}

		private void DependencyExplorerControl_Load(object sender, EventArgs e)
		{
			LoadSavedSettings();
		}

		/// <summary>
		/// Handles the PopupMenuShowing event of the dockManager1 control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="DevExpress.XtraBars.Docking.PopupMenuShowingEventArgs"/> instance containing the event data.</param>
		private void dockManager1_PopupMenuShowing(object sender, DevExpress.XtraBars.Docking.PopupMenuShowingEventArgs e)
		{
			// Suppresses the dock manager's context menu, so panels cannot be rearranged from it.
			e.Cancel = true;
		}

		/// <summary>
		/// Docks the manager1_ sizing.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="DevExpress.XtraBars.Docking.SizingEventArgs"/> instance containing the event data.</param>
		private void dockManager1_Sizing(object sender, DevExpress.XtraBars.Docking.SizingEventArgs e)
		{
			// The two docked side panels and their container are kept between 240 and 600 pixels
			// wide. The width rule also applies once the container is disposed.
			if (!(e.Panel != panelContainer1 && e.Panel != dockPanelDependencies &&
					   e.Panel != dockPanelObjectBrowser) || panelContainer1.IsDisposed)
				if (e.NewSize.Width < 240 || e.NewSize.Width > 600)
					e.Cancel = true;

			// Only while floating is the overview limited to 150–250 pixels in both width and
			// height.
			if (e.Panel == dockPanelGraphOverview && dockPanelGraphOverview.Dock == DevExpress.XtraBars.Docking.DockingStyle.Float)
			{
				if (e.NewSize.Width < 150 || e.NewSize.Width > 250)
					e.Cancel = true;
				if (e.NewSize.Height < 150 || e.NewSize.Height > 250)
					e.Cancel = true;
			}

		}

		/// <summary>
		/// Handles the StartDocking event of the dockManager1 control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="DevExpress.XtraBars.Docking.DockPanelCancelEventArgs"/> instance containing the event data.</param>
		private void dockManager1_StartDocking(object sender, DockPanelCancelEventArgs e)
		{
			// Cancels every docking attempt, so the panel layout stays as designed.
			e.Cancel = true;
		}

		/// <summary>
		/// Gets the objects number.
		/// </summary>
		/// <returns>object number</returns>
		private string GetObjectsNumber()
		{
			int noObjects = Model.Objects.Count;
			string objectsText = string.Empty;

			// Only exactly one object uses the singular. For example 0 gives "0 objects".
			if (noObjects == 1)
				objectsText = "object";
			else
				objectsText = "objects";

			return String.Format("{0} {1}", noObjects, objectsText);
		}

		/// <summary>
		/// Goes to full screen.
		/// </summary>
		private void GoToFullScreen()
		{
			this.OnFullScreen(new EventArgs());
		}

		/// <summary>
		/// Handles the MouseDown event of the graphControl control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.Windows.Forms.MouseEventArgs"/> instance containing the event data.</param>
		private void graphControl_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{

			// In export mode a right click leaves the mode. A left click records the rectangle
			// start and turns off selection, so dragging does not select nodes.
			if (m_exportMode)
			{
				if (e.Button.Equals(System.Windows.Forms.MouseButtons.Right))
				{
					m_exportMode = false;
				}

				else if (e.Button.Equals(System.Windows.Forms.MouseButtons.Left))
				{
					m_graphEditorInputMode.SelectableItems = GraphItemTypes.None;
					m_startPoint = e.Location;
				}

			}
			else if (e.Button.Equals(System.Windows.Forms.MouseButtons.Right))
			{
				// The selection is gathered on press because the release handler acts on it for
				// the context menu.
				Controller.SelectedNodesPopulate();
			}
		}

		/// <summary>
		/// Handles the MouseUp event of the graphControl control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.Windows.Forms.MouseEventArgs"/> instance containing the event data.</param>
		private void graphControl_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (m_exportMode)
			{
				// Node selection is restored before leaving export mode.
				m_graphEditorInputMode.SelectableItems = GraphItemTypes.Node;

				// The input mode is swapped for a viewer mode and put straight back, which
				// re-installs the current mode once the export drag is over.
				var tempInputMode = GraphControl.InputMode;
				GraphControl.InputMode = new yWorks.Controls.Input.GraphViewerInputMode();

				GraphControl.InputMode = tempInputMode;
				m_exportMode = false;

				System.Drawing.Rectangle rectangle;

				// Normalizes the corners so that dragging in any direction gives a top-left and
				// bottom-right point in view coordinates.
				double xPos = m_startPoint.X < e.X ? m_startPoint.X : e.X;
				double newSizeWidth = m_startPoint.X < e.X ? e.X : m_startPoint.X;
				double yPos = m_startPoint.Y < e.Y ? m_startPoint.Y : e.Y;
				double newSizeHeight = m_startPoint.Y < e.Y ? e.Y : m_startPoint.Y;

				PointD topLeftCorner = new PointD(xPos, yPos);
				topLeftCorner = GraphControl.ToWorldCoordinates(topLeftCorner);
				PointD bottomRightCorner = new PointD(newSizeWidth, newSizeHeight);
				bottomRightCorner = GraphControl.ToWorldCoordinates(bottomRightCorner);

				// h holds the world width and w the world height. They are passed in that order to
				// Size, so the rectangle has the right shape.
				var h = Convert.ToInt32(bottomRightCorner.X - topLeftCorner.X);
				var w = Convert.ToInt32(bottomRightCorner.Y - topLeftCorner.Y);
				var size = new Size(h, w);
				var location = new Point(Convert.ToInt32(topLeftCorner.X), Convert.ToInt32(topLeftCorner.Y));


				rectangle = new System.Drawing.Rectangle(location, size);

				RectD realRectangle = new RectD(new PointD(rectangle.X, rectangle.Y), new SizeD(rectangle.Width, rectangle.Height));

				try
				{
					// Only the dragged area, in world coordinates, is exported.
					Controller.ExportGraphToFile(realRectangle);
					Telemetry.Instance.FeatureClick("Export.Image",
						"PartOfGraph");
				}
				catch (Exception ex)
				{
					Controller.LoggException(ex);
					ErrorOccured(ex);
				}
			}
			else if (e.Button.Equals(System.Windows.Forms.MouseButtons.Right))
			{

				Controller.SelectAfterRightClick();
			}
		}

		/// <summary>
		/// Handles the ZoomChanged event of the graphControl control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void graphControl_ZoomChanged(object sender, EventArgs e)
		{
			// The flag is a reentrancy guard. Setting the track bar can change the graph zoom
			// again, and clearing the flag stops that loop.
			if (m_changeZoom)
			{
				m_changeZoom = false;
				// Scales the graph zoom onto the track bar range. For example, zoom 1, Maximum 200
				// and a zoom span of 4 give 1 * 200 / 4 * 2 = 100.
				TrackBarZoom.Value = Convert.ToInt32(GraphControl.Zoom * TrackBarZoom.Properties.Maximum / ((GraphControl.MaximumZoom - GraphControl.MinimumZoom)) * 2);
				m_changeZoom = true;
			}
		}

		/// <summary>
		/// Handles the CanvasClicked event of the GraphEditorInputMode control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="yWorks.Controls.Input.ClickEventArgs"/> instance containing the event data.</param>
		private void GraphEditorInputMode_CanvasClicked(object sender, ClickEventArgs e)
		{
			// The Selected flag is reset on every style before the list is cleared, otherwise
			// nodes would still render as selected.
			foreach (INode n in Model.SelectedNodes)
			{
				NodeStyle nodeStyle = n.Style as NodeStyle;
				nodeStyle.Selected = false;
			}

			// Clicking empty canvas drops the selection, the focused edges and all dimming.
			Model.SelectedNodes.Clear();
			Controller.UnDimNodes(Graph.Nodes.ToList());
			Controller.UnDimEdges(Graph.Edges.ToList());
			Model.FocusedEdges.Clear();
			DependencyTreeList.OptionsView.AutoWidth = true;
			Controller.UnDimNodes(Graph.Nodes.ToList());
			Graph.InvalidateDisplays();
		}

		/// <summary>
		/// Handles the ItemClicked event of the GraphEditorInputMode control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="yWorks.Controls.Input.ItemClickedEventArgs{IModelItem}"/> instance containing the event data.</param>
		private void GraphEditorInputMode_ItemClicked(object sender, ItemClickedEventArgs<IModelItem> e)
		{
			Controller.ItemClicked(e.Item);
		}

		/// <summary>
		/// Hides the ribbon groups.
		/// </summary>
		private void HideRibbonGroups()
		{
			ViewRibbonVisability = false;
			SaveButtonVisibility = false;
			EditButtonVisibility = false;
			ExportGroupVisibility = false;
			ActionGroupVisibility = false;
			NavigationGroupVisibility = false;
			DisplayGroupVisibility = false;
			ShowPanelsGroupVisibility = false;
		}

		/// <summary>
		/// Method used for initializing control
		/// </summary>
		private void Inic()
		{
			AppSettings.Instance.Load();

			ApplyUiLanguage();
			ApplyHighDpi();

			// Dependency updates on node creation stay off until enabled, so bulk loading does not
			// recompute dependencies for each added node.
			m_enableUpdateDependenciesForNode = false;
			m_changeZoom = true;

			Model = SelsaRen.Common.DependencyExplorer.Model.DeContext.Instance;
			Controller = new ControllerDependencyExplorerControl(Model, this);

			DefaultExpandTreeList();

			// The zoom is set through the track bar, so m_changeZoom must already be true above.
			TrackBarZoom.Value = 1;
			m_exportMode = false;

			AppSettings.Instance.SetCurrentColumnTheme();

			m_graphEditorInputMode = new GraphEditorInputMode();

			RegisterContextMenuCallback();

			SetupToolTips(m_graphEditorInputMode);

			RegisterGraphControlInputMode();

			RegisterGraphControl();

			// The filter hides nodes listed in Model.HiddenNodes and passes every edge. From here
			// on GraphControl.Graph is the wrapper and not the raw graph.
			m_filteredGraphWrapper = new FilteredGraphWrapper(GraphControl.Graph,
				node => !Model.HiddenNodes.Contains(node), edge => true);
			GraphControl.Graph = m_filteredGraphWrapper;

			cbShow.EditValue = "All";

			CreateCustomScrollBars();
			HideRibbonGroups();
			SetIcons();

			cbLayout.EditValue = ((DevExpress.XtraEditors.Controls.ComboBoxItem)repositoryItemComboBox2.Items[0]).Value;
		}

		/// <summary>
		/// Loads the metadata.
		/// </summary>
		/// <param name="databaseInfo">The database info.</param>
		private void LoadMetadata(MsSQLConnectionInfo databaseInfo, bool filter = false, List<string> filterList = null)
		{
			UtilConnectionSettings.SaveSettings(databaseInfo);
			UtilDrawGraph.BeginUpdate();
			// Clearing the graph and resetting options happen under Semaphore, so they do not
			// interleave with other users of the model.
			lock (Semaphore)
			{
				Controller.ClearGraph();
				SetDefaultOptions();
			}
			try
			{
				LogServerInfo(databaseInfo);
				ObjectBrowsertreeList.BeginUpdate();
				// Executors run in this order: connect, build the project, then apply the layout.
				List<IProgressBarExecutor> progressBarExecutors = new List<IProgressBarExecutor>()
				{
					new ConnectExecutor(Controller, databaseInfo, filter, filterList),
					new SelsaRen.Common.DependencyExplorer.View.UI.Dialogs.ProgressForm.NewProjectExecutor(Controller),
					new ApplyLayoutExecutor(Controller)
				};

				UI.Dialogs.EnforceProgressBar.RuleExecutorProgressBar(this, progressBarExecutors, true);
				ObjectBrowsertreeList.EndUpdate();

				// A cancelled load clears the partial graph quietly. Any other failure is shown as
				// a generic message and the real exception is logged.
				if (UI.Dialogs.EnforceProgressBar.Exception != null)
				{
					if (UI.Dialogs.EnforceProgressBar.Cancel)
					{
						Controller.ClearGraph();
					}
					else
					{
						MetroMessage.Exception(this, new Exception("Loading objects and dependencies failed!"));
						Controller.LoggException(UI.Dialogs.EnforceProgressBar.Exception);
					}
				}
				else
				{
					ShowRibbonGroups();
					Controller.SetStatusConnected(databaseInfo.ServerName, databaseInfo.DatabaseName, GetObjectsNumber());

					Telemetry.Instance.FeatureClick("Connection",
						"LoadMetadata", new Dictionary<string, string>()
						{
							{"NumberOfObjects" , Model.Objects.Count.ToString()}
						});
					// A graph freshly loaded from the database has no project file, so the path
					// and name are reset and listeners are notified.
					Path = null;
					ProjecName = "";
					OnProjectNameChanged(null);
					Logger.Info("Successfully loaded objects and dependencies for database " + databaseInfo.DatabaseName +
						" on server " + databaseInfo.ServerName);
				}
			}
			catch (Exception E)
			{
				Controller.LoggException(E);
				MetroMessage.Info(this, E.Message);
			}
			// EndUpdate runs after both the success and the error path, because every exception is
			// caught above.
			UtilDrawGraph.EndUpdate();
		}

		/// <summary>
		/// Load settings and show in control
		/// </summary>
		private void LoadSavedSettings()
		{
			Theme selectedTheme = AppSettings.Instance.SelectedTheme;
			string Skin;
			Color backColor;
			switch (selectedTheme)
			{
				case Theme.Blue:
					Skin = "Visual Studio 2013 Blue";
					GraphControl.BackColor = GraphOverviewControl.BackColor = backColor = Color.White;
					break;
				case Theme.White:
					Skin = "Visual Studio 2013 Light";
					GraphControl.BackColor = GraphOverviewControl.BackColor = backColor = Color.White;
					break;
				case Theme.Dark:
					Skin = "Visual Studio 2013 Dark";
					GraphControl.BackColor = GraphOverviewControl.BackColor = backColor = Color.FromArgb(37, 37, 37);
					break;
				// Unknown themes only change the skin and leave the graph back colours as they
				// were.
				default:
					Skin = Theming.GetDefaultTheme();
					break;
			}

			DevExpress.LookAndFeel.UserLookAndFeel.Default.SetSkinStyle(Skin);

		}

		/// <summary>
		/// Loads the metadata for the current session of the project.
		/// </summary>
		/// <param name="sess">The session.</param>
		private void LoginDatabase(MsSQLConnectionInfo sess)
		{
			// The current project's session is loaded, not the argument.
			MsSQLConnectionInfo currentSession = Model.CurrentProject.CurrentSession;
			LoadMetadata(currentSession);
		}

		/// <summary>
		/// Logs the server info.
		/// </summary>
		/// <param name="databaseInfo">The database info.</param>
		private void LogServerInfo(MsSQLConnectionInfo databaseInfo)
		{
			Logger.Info("SQL Server name: {0}", databaseInfo.ServerName);
			// Snapshot sessions have no live server, so the version query is skipped.
			if (!databaseInfo.ServerName.Equals(GuiStrings.StatusBarSnapshot))
			{
				MsSQLConnection databaseConnection = new MsSQLConnection(databaseInfo);
				databaseConnection.Connect();
				object version = databaseConnection.ExecuteScalar("SELECT  @@VERSION");
				if (!(version is DBNull))
				{
					string serverVersion = version.ToString();
					// Takes the 13 characters that start two positions after the first '-' of
					// @@VERSION. Shorter text throws here.
					serverVersion = serverVersion.Substring(serverVersion.IndexOf('-') + 2, 13);
					Logger.Info("SQL Server version: {0}", serverVersion);
				}

				databaseConnection.CloseConnection();
			}

		}
		/// <summary>
		/// Handles the DragFinished event of the MoveInputMode control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="yWorks.Controls.Input.InputModeEventArgs"/> instance containing the event data.</param>
		private void MoveInputMode_DragFinished(object sender, InputModeEventArgs e)
		{
			IsDirty = true;
		}

		/// <summary>
		/// Called when a node or a group node is added to the graph.
		/// </summary>
		/// <param name="source">The modified graph.</param>
		/// <param name="evt">The event.</param>
		private void OnCreateNode(object source, ItemEventArgs<INode> evt)
		{
			Controller.AddNodeToObjectBrowser(evt.Item);
			// Runs only once m_enableUpdateDependenciesForNode has been turned on.
			if (m_enableUpdateDependenciesForNode)
				Controller.UpdateDependenciesForNode(evt.Item);
		}

		/// <summary>
		/// Called when a node is removed from the graph.
		/// </summary>
		/// <param name="source">The modified graph.</param>
		/// <param name="evt">The event.</param>
		private void OnNodeRemove(object source, ItemEventArgs<INode> evt)
		{
			// Dependency counts are updated before the node leaves the object browser and the tree
			// list is rebuilt.
			Controller.UpdateNumberOfDependencies(evt);
			Controller.RemoveNodeFromObjectBrowserFromGraph(evt.Item);
			Controller.UpdateDependencyTreeList();
			IsDirty = true;
		}

		/// <summary>
		/// Handles the PopulateItemContextMenu event of the OnPopulateItemContextMenu control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="yWorks.Controls.Input.PopulateItemContextMenuEventArgs{IModelItem}"/> instance containing the event data.</param>
		private void OnPopulateItemContextMenu(object sender, PopulateItemContextMenuEventArgs<IModelItem> e)
		{
			INode node = e.Item as INode;
			Controller.ItemClicked(e.Item);
			UpdateSelection(node);
			// The menu opens only when something is selected. Handled is set either way so the
			// graph's default menu never appears.
			if (GraphControl.Selection.SelectedNodes.Count > 0)
			{
				GraphControl.CurrentItem = node;
				pmContextMenu.ShowPopup(Control.MousePosition);
			}
			e.Handled = true;
		}

		#endregion
	}
}

/*
 * Configures how the dependency graph control reacts to the user and keeps the toolbar editors in
 * step with the model. Registering the input mode turns off editing gestures and routes selection,
 * click, drag and graph change events to handlers. The combo box handlers pass the chosen
 * relationship filter and layout to the controller, record the choice through telemetry, and
 * report any exception through ErrorOccured. Default options create a project and data source when
 * none exists, then copy model values into the toolbar editors.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using SelsaRen.Common.DependencyExplorer.Model;
using SelsaRen.Common.ReactiveTelemetry;
using DevExpress.Utils.Paint;
using DevExpress.XtraEditors;
using yWorks.Controls;
using yWorks.Controls.Input;
using yWorks.Graph;

namespace SelsaRen.Common.DependencyExplorer.UI
{
	public partial class DependencyExplorerControl : XtraUserControl
	{
		private void OnSelectionFinished(object sender, EventArgs e)
		{
			// In export mode, a finished multi-selection only sets the selectable items to nodes;
			// otherwise the dependency tree list is refreshed from the new selection.
			if (m_exportMode)
				m_graphEditorInputMode.SelectableItems = GraphItemTypes.Node;
			else
				Controller.UpdateDependencyTreeList();
		}

		private void RegisterContextMenuCallback()
		{
			m_graphEditorInputMode.ContextMenuItems = GraphItemTypes.Node;
			m_graphEditorInputMode.PopulateItemContextMenu += OnPopulateItemContextMenu;
		}

		private void RegisterGraphControlInputMode()
		{
			m_graphEditorInputMode.AllowAddLabel = false;
			m_graphEditorInputMode.AllowCreateNode = false;
			m_graphEditorInputMode.AllowPaste = false;
			m_graphEditorInputMode.CreateBendInputMode.Enabled = false;
			m_graphEditorInputMode.CreateEdgeInputMode.Enabled = false;
			m_graphEditorInputMode.AllowUndoOperations = false;
			m_graphEditorInputMode.AllowCreateBend = false;
			m_graphEditorInputMode.AllowEditLabel = false;
			m_graphEditorInputMode.SelectableItems = GraphItemTypes.Node;
			m_graphEditorInputMode.ShowHandleItems = GraphItemTypes.None;
			// Nodes are hit-tested first, so a click where a node overlaps another item resolves
			// to the node.
			m_graphEditorInputMode.ClickHitTestOrder = new GraphItemTypes[2] { GraphItemTypes.Node, GraphItemTypes.All };
			m_graphEditorInputMode.CanvasClicked += GraphEditorInputMode_CanvasClicked;
			m_graphEditorInputMode.ItemClicked += GraphEditorInputMode_ItemClicked;
			m_graphEditorInputMode.HideLabelDuringEditing = true;
			m_graphEditorInputMode.MultiSelectionFinished += OnSelectionFinished;
			m_graphEditorInputMode.MoveInputMode.DragFinished += MoveInputMode_DragFinished;
			// Panning the viewport starts on a right-button press and ends on a right-button
			// release.
			m_graphEditorInputMode.MoveViewportInputMode.PressedRecognizer = MouseEventRecognizers.RightPressed;
			m_graphEditorInputMode.MoveViewportInputMode.ReleasedRecognizer = MouseEventRecognizers.RightReleased;
			Graph.NodeRemoved += OnNodeRemove;
			Graph.NodeCreated += OnCreateNode;
			GraphControl.Cursor = Cursors.Hand;
			GraphControl.InputMode = m_graphEditorInputMode;
			GraphModelManager graphModelManager = GraphControl.GraphModelManager;
			// The edge label group is placed below the node group, so nodes are drawn over edge
			// labels.
			graphModelManager.EdgeLabelGroup.Below(graphModelManager.NodeGroup);
		}

		private void repositoryItemComboBox1_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The model takes the new filter before the controller call, so it keeps the filter
			// even if ShowDependencies throws.
			Model.ShowDependencies = cbShow.EditValue.ToString();
			try
			{
				Controller.ShowDependencies(Model.ShowDependencies, false);
				Telemetry.Instance.Config("Display.ShowRelationships", cbShow.EditValue.ToString());
			}
			catch (Exception exception)
			{
				ErrorOccured(exception);
			}
		}

		private void repositoryItemComboBox2_SelectedIndexChanged(object sender, EventArgs e)
		{
			try
			{
				Controller.ApplyLayoutWithProgressBar(cbLayout.EditValue.ToString());
				Telemetry.Instance.Config("Display.LayoutType", cbLayout.EditValue.ToString());
			}
			catch (Exception exception)
			{
				// Unlike the relationship filter handler, this handler also logs layout failures
				// through the controller before reporting them.
				Controller.LoggException(exception);
				ErrorOccured(exception);
			}
		}

		private void SetDefaultGraphics()
		{
			// Reflection replaces the non-public static graphics field of XPaint with a new XPaint
			// instance. For a static field, SetValue ignores the target argument.
			FieldInfo field = typeof(XPaint).GetField("graphics", BindingFlags.Static | BindingFlags.NonPublic);
			field.SetValue(ObjectBrowsertreeList, new XPaint());
		}

		private void SetDefaultOptions()
		{
			// Defaults apply only when no project is loaded. IsDatabase then chooses either a live
			// source built from the session or an offline source opened by database name.
			if (Model.CurrentProject == null)
			{
				Model.CurrentProject = new AnalyzeProject();
				Model.CurrentProject.SetDefaults();
				if (Model.CurrentProject.IsDatabase)
				{
					Model.DataSource = new DataSources.LiveDatabase(Model.CurrentProject.CurrentSession);
				}
				else
				{
					Model.DataSource = new DataSources.OfflineDatabase(Model.CurrentProject.CurrentSession.DatabaseName);
				}
			}
			ShowColumns.Checked = Model.ShowColumns;
			ShowLabels.Checked = Model.ShowLabels;
			cbLayout.EditValue = Model.LayoutName;
			cbShow.EditValue = Model.ShowDependencies;
		}

		/// <summary>
		/// Entering fullscreen adds leading spaces to panel captions, and leaving removes the same
		/// number of leading characters. The first panel and the dependencies panel get three
		/// spaces, and the other panels get one, so "Objects" becomes "   Objects" and back again.
		/// Characters are removed without checking that they are spaces, so true and false calls
		/// must alternate.
		/// </summary>
		private void SetFullscreenSpacing(bool isFullscreen)
		{
			string widePanelPadding = "   ";
			string panelPadding = " ";
			int count = panelContainer1.Count;
			if (count > 0)
			{
				if (isFullscreen)
					panelContainer1[0].Text = $"{widePanelPadding}{panelContainer1[0].Text}";
				else
					panelContainer1[0].Text = panelContainer1[0].Text.Remove(0, widePanelPadding.Length);
			}
			// This loop starts at index 1 because the first panel's wider padding is handled
			// above.
			for (int i = 1; i < count; i++)
				if (isFullscreen)
				{
					panelContainer1[i].Text = $"{panelPadding}{panelContainer1[i].Text}";
				}
				else
				{
					panelContainer1[i].Text = panelContainer1[i].Text.Remove(0, panelPadding.Length);
				}
			if (isFullscreen)
				dockPanelDependencies.Text = $"{widePanelPadding}{dockPanelDependencies.Text}";
			else
				dockPanelDependencies.Text = dockPanelDependencies.Text.Remove(0, widePanelPadding.Length);
		}
	}
}

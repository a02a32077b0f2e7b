/*
 * Builds and drives an interactive dependency graph of database objects. Parsed metadata becomes
 * object models, the models become graph nodes, and their dependencies become edges. The graph, an
 * object-browser tree and a dependency tree list are kept in step. A typical run is Connect (which
 * loads the metadata and has ParseObjects fill m_model.Objects), then CreateGraph, then
 * ApplyLayout; a saved project instead goes through LoadProject and HandleOpen. The model's
 * HiddenNodes, HiddenEdges and SelectedNodes lists and each NodeStyle's Referencing and
 * ReferencedBy lists are shared state that hiding, selection, dimming and both tree views read and
 * update. Hiding sets style flags and refreshes a filtered-graph predicate instead of removing
 * nodes, and the browser check boxes mirror those flags.
 */
using SelsaRen.Common.DependencyExplorer.Compatibility;
using SelsaRen.Common.DependencyExplorer.Export;
using SelsaRen.Common.DependencyExplorer.Model;
using SelsaRen.Common.DependencyExplorer.Utils;
using SelsaRen.Common.DependencyExplorer.View;
using SelsaRen.Common.DependencyExplorer.View.UI;
using SelsaRen.Common.DependencyExplorer.View.UI.Dialogs.ProgressForm;
using SelsaRen.Common.DependencyExplorer.UI.Dialogs;
using SelsaRen.Common.DependencyExplorer.Properties;

using SelsaRen.Common.DependencyExplorer.Model.Types;
using SelsaRen.Common.Dependency;
using SelsaRen.Common.Db;
using SelsaRen.Common.Logging;
using SelsaRen.Common.MsSQL.Db;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Classes;
using SelsaRen.Common.UI.Controls;
using SelsaRen.Common.UI.Forms;

using global::DependencyExplorer.Model;
using global::DependencyExplorer.Model.Database_Model;
using DependencyExplorer.View.Styles.EdgeStyle;
using DependencyExplorer.View.Styles.LabelStyle;
using DependencyExplorer.View.Styles.NodeStyle;
using DependencyExplorer.View.Styles.TooltipStyle;

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using yWorks.Controls;
using yWorks.Geometry;
using yWorks.Graph;
using yWorks.Graph.LabelModels;
using yWorks.Graph.Styles;
using yWorks.GraphML;
using yWorks.Layout;
using yWorks.Layout.Circular;
using yWorks.Layout.Hierarchic;
using yWorks.Layout.Orthogonal;
using yWorks.Layout.Radial;
using yWorks.Utils;
using DevExpress.XtraTreeList.Nodes;
using ObjectDependency = SelsaRen.Common.Dependency.DependencyType;

namespace SelsaRen.Common.DependencyExplorer.Controller
{
	/// <summary>
	/// Holds the model and view given at construction and never replaces them. Most members read
	/// m_view.Graph at call time, so they act on whichever graph the view shows at that moment.
	/// </summary>
	public class ControllerDependencyExplorerControl
	{
		readonly DeContext m_model;
		readonly UI.DependencyExplorerControl m_view;
		/// <summary>
		/// When false, ShowColumns still records the new setting but skips restyling and resizing
		/// nodes. HandleOpen clears it only while it sets the show-columns button.
		/// </summary>
		private bool m_enableShowColumn;
		/// <summary>
		/// Snapshot of the control's selection taken by SelectedNodesPopulate and used, then
		/// emptied, by SelectAfterRightClick. It is separate from the model's SelectedNodes list.
		/// </summary>
		private List<INode> m_selectedNodes;

		public ControllerDependencyExplorerControl(DeContext model, UI.DependencyExplorerControl view)
		{
			m_view = view;
			m_model = model;
			m_enableShowColumn = true;
			m_selectedNodes = new List<INode>();
		}

		public LayoutType Layout
		{
			// Parsed from m_model.LayoutName on every read, so it follows whichever name DoLayout
			// or a loaded project stored last.
			get => UtilEnums.ParseLayout(m_model.LayoutName);
		}

		public ShowType Show
		{
			// Parsed from the stored dependency-filter name on every read, so it reflects the last
			// ShowDependencies choice saved in the model.
			get => UtilEnums.ParseShow(m_model.ShowDependencies);
		}

		public void AddNodeToObjectBrowser(INode item)
		{
			var nodeStyle = item.Style as NodeStyle;
			bool processFinished = false;
			// Searches the second tree level for the group whose first cell equals the object's
			// type string; an object whose type matches no group is not added at all. The flag
			// stops the outer loop once the first matching group has taken the entry.
			foreach (TreeListNode rootNode in m_view.ObjectBrowserRootNode.Nodes.ToList())
			{
				foreach (TreeListNode node in rootNode.Nodes.ToList())
				{
					if (node.GetValue(0).Equals(nodeStyle.Object.ObjectType))
					{
						var objectNode = node.Nodes.Add(new object[] { FullObjectName(nodeStyle.Object) });
						objectNode.ImageIndex = node.ImageIndex;
						objectNode.SelectImageIndex = node.ImageIndex;
						// A hidden graph node gets an unchecked row, and CheckUncheckParentNodes
						// then recomputes every ancestor's tri-state box so the groups show
						// partial selection correctly.
						objectNode.Checked = !nodeStyle.Hidden;

						CheckUncheckParentNodes(objectNode);

						// Tables and views get four sub-groups, Columns, Constraints, Indexes and
						// Triggers, each group row using image 17. Other object classes get a
						// single row with no children.
						if (nodeStyle.Object.ObjectClass == ItemClass.TableView || nodeStyle.Object.ObjectClass == ItemClass.Table)
						{
							TableViewModel tableObject = nodeStyle.Object as TableViewModel;
							TreeListNode columnsNode = objectNode.Nodes.Add(new object[] { "Columns" });
							columnsNode.ImageIndex = 17;
							columnsNode.SelectImageIndex = 17;
							foreach (ColumnModel column in tableObject.Columns.ToList())
							{
								TreeListNode column_node = columnsNode.Nodes.Add(new object[] { column.Name });
								// Icon precedence is foreign key, then primary key, then unique,
								// then plain; a column flagged both primary and foreign key shows
								// the foreign-key icon.
								if (column.IsForeignKey) column_node.ImageIndex = 18;
								else if (column.IsPrimaryKey) column_node.ImageIndex = 22;
								else if (column.IsUniqueKey) column_node.ImageIndex = 43;
								else column_node.ImageIndex = 6;

								column_node.SelectImageIndex = column_node.ImageIndex;
							}
							TreeListNode constraintsNode = objectNode.Nodes.Add(new object[] { "Constraints" });
							constraintsNode.ImageIndex = 17;
							constraintsNode.SelectImageIndex = 17;
							foreach (ConstraintsModel constraint in tableObject.Constraints.ToList())
							{
								TreeListNode constraints_node = constraintsNode.Nodes.Add(new object[] { constraint.Name });
								// Default constraints get one icon and every other constraint gets
								// another; ParseObjects fills the list only with defaults and
								// checks, so the second icon marks checks.
								if (constraint.IsDefaultConstraint)
								{
									constraints_node.ImageIndex = 50;
									constraints_node.SelectImageIndex = 50;
								}
								else
								{
									constraints_node.ImageIndex = 48;
									constraints_node.SelectImageIndex = 48;
								}
							}
							TreeListNode indexesNode = objectNode.Nodes.Add(new object[] { "Indexes" });
							indexesNode.ImageIndex = 17;
							indexesNode.SelectImageIndex = 17;
							foreach (IndexModel index in tableObject.Indexes.ToList())
							{
								TreeListNode indexes_node = indexesNode.Nodes.Add(new object[] { index.Name });
								indexes_node.ImageIndex = 47;
								indexes_node.SelectImageIndex = 47;
							}
							TreeListNode triggersNode = objectNode.Nodes.Add(new object[] { "Triggers" });
							triggersNode.ImageIndex = 17;
							triggersNode.SelectImageIndex = 17;
							foreach (TriggerModel trigger in tableObject.Triggers.ToList())
							{
								TreeListNode triggers_node = triggersNode.Nodes.Add(new object[] { trigger.Name });
								triggers_node.ImageIndex = 11;
								triggers_node.SelectImageIndex = 11;
							}
						}

						processFinished = true;
						break;
					}
				}
				if (processFinished)
				{
					break;
				}
			}
		}

		public void AfterCheckNode(TreeListNode node)
		{
			// Order matters: descendants take the new state first, ancestors are recomputed next,
			// and only then does HideOrUnhideForAllSubNodes walk the subtree. Each graph node is
			// therefore shown or hidden by its row's final Checked value.
			if (node.Checked)
				node.CheckAll();
			else
				node.UncheckAll();

			CheckUncheckParentNodes(node);
			HideOrUnhideForAllSubNodes(node);
			m_view.IsDirty = true;
		}

		public void ApplyLayout(string layout, Action action = null)
		{
			// DoLayout only stores a layout object in the model; MorphLayout applies it. An
			// unknown name keeps the previous m_model.Layout, and MorphLayout falls back to
			// organic when no layout was ever set.
			DoLayout(layout);

			MorphLayout(action);

			m_view.IsDirty = true;
		}

		public void ApplyLayoutWithProgressBar(string layout)
		{
			// Chooses the layout synchronously, then hands the work to an ApplyLayoutExecutor run
			// under the progress dialog.
			DoLayout(layout);
			List<IProgressBarExecutor> processList = new List<IProgressBarExecutor>
			{
				new ApplyLayoutExecutor(this)
			};
			EnforceProgressBar.RuleExecutorProgressBar(m_view, processList, false);
		}

		/// <summary>
		/// Sizes a node without column rows. The returned SizeD's Width is the text extent: the
		/// schema title and the title, both measured in bold, plus an icon allowance. Its Height is
		/// a fixed base of 50, or 42 for style 1, scaled by HighDpi. The icon allowance is 22 for
		/// tables and views and 100 for other objects; style 1 replaces it with 36 for every
		/// object.
		/// </summary>
		public static SizeD CalculateNodeSize(ObjectModel Object, DeContext model)
		{
			NodeStyle nodeStyle = new NodeStyle(Object);

			string title = UtilNames.GetTitle(nodeStyle.Object);
			string schemaTitle = UtilNames.GetSchemaTitle(nodeStyle.Object);

			double height = 0;
			var width = HighDpi.GetSize(50, 50).Width;
			var iconWidth = HighDpi.GetSize(22, 22).Width;
			if (nodeStyle.Object.ObjectClass != ItemClass.TableView
							&& nodeStyle.Object.ObjectClass != ItemClass.Table)
						iconWidth = HighDpi.GetSize(100, 100).Width;

			if (AppSettings.Instance.SelectedStyle == 1)
			{
				width = HighDpi.GetSize(42, 42).Width;
				iconWidth = HighDpi.GetSize(36, 36).Width;
			}

			double titleWidth = 0;
			// A bold font is built from the style's title font family and size so both strings are
			// measured as the header draws them. Measured widths of 40 and 90 with a 22 icon give
			// a Width of 152.
			Font titleFont = new Font(new FontFamily(nodeStyle.Colors.FontTitle.FontFamily.Name), nodeStyle.Colors.FontTitle.Size, FontStyle.Bold);
			SizeD titleSize = (SizeD)model.Graphics.MeasureString(title, titleFont);
			SizeD schemaSize = (SizeD)model.Graphics.MeasureString(schemaTitle, titleFont);
			titleWidth = schemaSize.Width + titleSize.Width + iconWidth;
			height = titleWidth;
			// titleWidth is passed first and so lands in Width; the callers in this class read it
			// back into a local named height.
			return new SizeD(height, width);
		}

		/// <summary>
		/// Starts from CalculateNodeSize. For a table or view with columns it grows Height by a gap
		/// plus 20 per column and widens Width to fit the column text. At unscaled DPI with
		/// ShowColumns on and 5 columns, Height = 50 + 10 + 5*20 = 160. Objects with no columns, or
		/// a null column list, get the base size back unchanged.
		/// </summary>
		public static SizeD CalculateNodeSizeWithColumns(ObjectModel Object, DeContext model)
		{
			double height, width;
			SizeD size = CalculateNodeSize(Object, model);
			IList<ColumnModel> columns = (Object as TableViewModel)?.Columns;
			// The local names run crosswise to SizeD: height tracks Width (the text extent) and
			// width tracks Height (the vertical extent). The final constructor call keeps that
			// mapping.
			height = size.Width;
			width = size.Height;
			if (columns != null && columns.Count > 0)
			{
				if (AppSettings.Instance.ShowColumns)
					width += HighDpi.GetSize(10, 10).Width;
				else
					width += HighDpi.GetSize(6, 6).Width;

				if (Object.ObjectClass == ItemClass.TableView || Object.ObjectClass == ItemClass.Table)
				{
					width += (Object as TableViewModel).Columns.Count * HighDpi.GetSize(20, 20).Width;
				}

				// n holds the nullable marker only when that option is on and at least one column
				// is nullable. p reserves room for key-marker text whenever key display is on.
				// Both strings are measured and added to the summed per-part column widths plus
				// 14.
				string n = string.Empty;
				string p = string.Empty;
				if (AppSettings.Instance.OptionsSettings.ColumnNullable && columns.ToList().Exists(c => c.IsNull))
					n = AppSettings.Instance.OptionsSettings.ColumnNullableTxt;

				if (AppSettings.Instance.OptionsSettings.ColumnKey)
					p = "PFK";

				float t = UtilString.CalculateMaxSizeOfColumns(model.Graphics, model.FontSubTitle, columns).Sum()
							+ model.Graphics.MeasureString(n, model.FontSubTitle).Width
							+ model.Graphics.MeasureString(p, model.FontSubTitle).Width
							+ HighDpi.GetSize(14, 14).Width;

				// Style 1 reserves another 21 for its icon column.
				if (AppSettings.Instance.SelectedStyle == 1)
					t += HighDpi.GetSize(21, 21).Width;

				// Width only grows here; the title-based value stays when it is wider than the
				// column text.
				if (t > height)
					height = t;
			}
			return new SizeD(height, width);
		}

		/// <summary>
		/// Adds constraint rows either below the column block (ShowColumns on, spacer 5) or below
		/// the plain header (ShowColumns off, plus 6 and spacer 2). At unscaled DPI with columns
		/// off and 3 constraints, Height = 50 + 6 + 3*20 + 2 = 118. Width is the larger of the
		/// header width and the summed constraint text parts plus 14.
		/// </summary>
		public static SizeD CalculateNodeSizeWithConstraints(ObjectModel Object, DeContext model)
		{
			int spacer = HighDpi.GetSize(2, 2).Width;
			double height, width;
			SizeD size = CalculateNodeSize(Object, model);
			IList<ConstraintsModel> constraints = (Object as TableViewModel)?.Constraints;
			height = size.Width;
			width = size.Height;

			if (AppSettings.Instance.ShowColumns)
			{
				size = CalculateNodeSizeWithColumns(Object, model);
				height = size.Width;
				width = size.Height;
				spacer = HighDpi.GetSize(5, 5).Width;
			}
			else
			{
				width += HighDpi.GetSize(6, 6).Width;
			}

			if (Object.ObjectClass == ItemClass.TableView || Object.ObjectClass == ItemClass.Table)
			{
				width += (Object as TableViewModel).Constraints.Count * HighDpi.GetSize(20, 20).Width + HighDpi.GetSize(spacer, spacer).Width;
			}

			// The constraint text width is measured for every object, whatever the class check
			// above decided for the row height.
			float t = (UtilString.CalculateMaxSizeOfConstraints(model.Graphics, model.FontSubTitle, constraints)).Sum()
						+ HighDpi.GetSize(14, 14).Width;

			if (AppSettings.Instance.SelectedStyle == 1)
				t += HighDpi.GetSize(21, 21).Width;

			if (t > height)
				height = t;

			return new SizeD(height, width);
		}

		public void ChangeTooltipColors(CustomTooltip m_tooltip)
		{
			// Replaces the tooltip's colours with a freshly built default customization, dropping
			// any earlier values.
			m_tooltip.Colors = new TooltipColorCustomization();
		}

		public void CleanHiddenNodes()
		{
			// Empties only the HiddenNodes list; node Hidden flags, HiddenEdges and browser check
			// boxes stay as they are.
			m_model.HiddenNodes.Clear();
		}

		/// <summary>
		/// BeginDelete and EndDelete bracket the object-browser removals. ShowHiddenObjects runs
		/// after the browser rows are gone, so its unhide pass finds no rows to recheck. There its
		/// main effect is emptying HiddenNodes and HiddenEdges before the graph itself is cleared.
		/// </summary>
		public void ClearGraph()
		{
			// Objects may still be null before any connection, hence the null-conditional call.
			m_model.Objects?.Clear();
			m_model.RemovedObjects.Clear();

			m_view.ObjectBrowsertreeList.BeginDelete();
			ClearObjectBrowser(m_view.ObjectBrowserRootNode);
			ClearDependencyTreeList(m_view.DependencyTreeList);
			AddRootNodeDependencyTreeList(m_view.DependencyTreeList);
			ShowHiddenObjects();
			m_model.FocusedEdges.Clear();
			m_view.GraphControl.Graph.Clear();
			m_view.ObjectBrowsertreeList.EndDelete();
		}

		/// <summary>
		/// Remembers the current item, selects the nodes in its ReferencedBy list and recolours the
		/// control selection, then narrows the selection back to the current item. CurrentItem must
		/// be a node, since the cast throws for any other item type.
		/// </summary>
		public void ColorReferenced(Color c)
		{
			INode currentItem = (INode)m_view.GraphControl.CurrentItem;

			SelectReferencedObjects();
			ColorSelectedObject(c);

			m_view.GraphControl.Selection.Clear();
			m_view.GraphControl.Selection.SetSelected(currentItem, true);
		}

		/// <summary>
		/// Same sequence as ColorReferenced, but for the nodes in the current item's Referencing
		/// list.
		/// </summary>
		public void ColorReferencing(Color c)
		{
			INode currentItem = (INode)m_view.GraphControl.CurrentItem;

			SelectReferencingObjects();
			ColorSelectedObject(c);

			m_view.GraphControl.Selection.Clear();
			m_view.GraphControl.Selection.SetSelected(currentItem, true);
		}

		/// <summary>
		/// Same sequence, applied to every node whose ObjectClass equals the current node's.
		/// </summary>
		public void ColorSameType(Color c)
		{
			INode currentItem = (INode)m_view.GraphControl.CurrentItem;

			SelectSameType();
			ColorSelectedObject(c);

			m_view.GraphControl.Selection.Clear();
			m_view.GraphControl.Selection.SetSelected(currentItem, true);
		}

		public void ColorSelectedObject(Color c)
		{
			// Writes the colour into each selected node's style, then asks the graph to repaint so
			// the new background shows.
			List<INode> nodes = m_view.GraphControl.Selection.SelectedNodes.ToList();

			foreach (var node in nodes.ToList())
			{
				NodeStyle nodeStyle = node.Style as NodeStyle;
				nodeStyle.Colors.BackgroundColor = c;
			}

			m_view.Graph.InvalidateDisplays();
		}

		/// <summary>
		/// Loads metadata from the model's data source, optionally keeps only the objects named in
		/// filterList, and parses the rest into m_model.Objects. Cancellation is checked between
		/// loading and parsing and again inside ParseObjects.
		/// </summary>
		public void Connect(IProgressUpdate progress = null, bool filter = false, List<string> filterList = null)
		{
			IList<ParsedObject> list = m_model.DataSource.LoadMetadata();

			IList<ParsedObject> objectList = FilterObjects(filter, filterList, list);
			EnforceProgressBar.CheckForCanceledOperation();

			ParseObjects(objectList, progress);
		}

		/// <summary>
		/// Non-interactive path. It connects with the given connection string and snapshot file,
		/// writes the display options into the model and AppSettings, then parses and builds the
		/// graph without progress reporting. A short name also turns off the schema prefix in
		/// headers through HeaderIncludeSchema.
		/// </summary>
		public void Connect(string connectionString, string serverName, string databaseName, LayoutType layout, DependencyDisplayType dependencyType, int maxDepth, bool useShortName, string snapshotFileName)
		{
			UtilConnectionSettings.Connect(connectionString, snapshotFileName);
			IList<ParsedObject> list = m_model.DataSource.LoadMetadata();

			m_model.ShowLabels = true;
			m_model.DependencyType = dependencyType;
			AppSettings.Instance.SelectedDepth = maxDepth;
			AppSettings.Instance.UseShortName = useShortName;
			AppSettings.Instance.OptionsSettings.HeaderIncludeSchema = !useShortName;
			m_model.LayoutName = layout.ToString();
			ParseObjects(list, null);
			CreateGraph(null);
		}

		/// <summary>
		/// Copies the current project's session into LastSession, skipped when no project is
		/// loaded, and mirrors five display settings from the model. Save and load both call it so
		/// the application settings match the open project.
		/// </summary>
		public void CopyProjectToAppOptions()
		{
			if (m_model.CurrentProject != null)
				AppSettings.Instance.LastSession.CopyFrom(m_model.CurrentProject.CurrentSession);

			AppSettings.Instance.LayoutName = m_model.LayoutName;
			AppSettings.Instance.ShowColumns = m_model.ShowColumns;
			AppSettings.Instance.ShowColumnDependencies = m_model.ShowColumnDependencies;
			AppSettings.Instance.ShowDependencies = m_model.ShowDependencies;
			AppSettings.Instance.ShowLabels = m_model.ShowLabels;
		}

		/// <summary>
		/// Builds the graph from m_model.Objects in two passes: one node per object, then the
		/// edges. Each pass fills half of the progress, with step = 100 / count / 2. With 40
		/// objects step is 1.25, so the node pass ends at 50 and the edge pass at 100.
		/// </summary>
		public void CreateGraph(IProgressUpdate info = null)
		{
			bool showColumns = DeContext.Instance.ShowColumns;
			m_view.ColumnConstraintsButtonChecked = AppSettings.Instance.ShowConstrains;
			m_view.ShowColumnsButtonChecked = showColumns;

			if (m_model.IsConsoleMode)
				showColumns = false;

			// Nodes are created on the graph instance the view held until now, while the view
			// shows a fresh DefaultGraph in the meantime. The instance is reattached after both
			// passes. Nodes already in that instance stay and take part in the edge pass.
			IGraph graph = m_view.Graph;
			m_view.Graph = new DefaultGraph();

			m_view.ObjectBrowsertreeList.Columns[0].SortIndex = 0;

			double step = 100.0 / m_model.Objects.Count / 2;
			int percentComplated = 0;

			foreach (ObjectModel Object in m_model.Objects.ToList())
			{
				SizeD size = new SizeD();
				// Constraint sizing wins over column sizing when constraints are enabled and the
				// object is a table or view with at least one constraint; otherwise the column
				// setting decides. Every node starts at (50, 50) and the layout moves it later.
				if (AppSettings.Instance.ShowConstrains && (Object as TableViewModel)?.Constraints != null &&
							Object is TableViewModel tableObject && tableObject.Constraints.Count > 0)
				{
					size = CalculateNodeSizeWithConstraints(Object, m_model);
				}
				else if (!showColumns)
				{
					size = CalculateNodeSize(Object, m_model);
				}
				else
				{
					size = CalculateNodeSizeWithColumns(Object, m_model);
				}

				graph.CreateNode(new RectD(50, 50, size.Width, size.Height), new NodeStyle(Object));

				if (info != null)
				{
					percentComplated++;
					info.SetProgress(Convert.ToInt32(percentComplated * step));
				}

				EnforceProgressBar.CheckForCanceledOperation();
			}

			// For each dependency, the first node matching server, database, schema and name
			// becomes the target of an edge from the depending node, and both neighbour lists are
			// updated. A dependency on an object outside the graph yields no edge. The work grows
			// with nodes squared times dependencies.
			foreach (var refererNode in graph.Nodes.ToList())
			{
				NodeStyle referer = refererNode.Style as NodeStyle;
				IList<DependencyModel> dependencies = referer.Object.Dependencies.ToList();
				foreach (DependencyModel dependency in dependencies.ToList())
				{
					foreach (var refereeNode in graph.Nodes.ToList())
					{
						NodeStyle referee = refereeNode.Style as NodeStyle;
						if (dependency.ObjectName.Equals(referee.Object.ObjectName) && dependency.SchemaName.Equals(referee.Object.SchemaName)
									 && dependency.DatabaseName.Equals(referee.Object.DatabaseName) && dependency.ServerName.Equals(referee.Object.ServerName))
						{
							EdgeStyle edgeStyle = new EdgeStyle(dependency, m_model.EdgeImages, false);
							EdgeStyleDecorator edgeStyleDecorator = new EdgeStyleDecorator(edgeStyle, dependency, m_model.EdgeImages);
							IEdge edge = graph.CreateEdge(refererNode, refereeNode, edgeStyleDecorator);
							referer.Referencing.Add(refereeNode);
							referee.ReferencedBy.Add(refererNode);
							break;
						}
					}
				}

				// ChangeShowColumns receives the inverted flag, the same convention ShowColumns
				// uses when it passes !show.
				referer.ChangeShowColumns(!showColumns);

				if (info != null)
				{
					percentComplated++;
					info.SetProgress(Convert.ToInt32(percentComplated * step));
				}

				EnforceProgressBar.CheckForCanceledOperation();
			}

			// After reattaching, SetStyle aligns the draw styles with the selected style and every
			// browser row is checked. Edge labels are placed below the nodes in rendering order,
			// and the current dependency filter is applied.
			m_view.Graph = graph;
			SetStyle();
			m_view.ObjectBrowserRootNode.CheckAll();

			var mg = m_view.GraphControl.GraphModelManager;
			mg.EdgeLabelGroup.Below(mg.NodeGroup);
			m_view.IsDirty = true;
			ShowDependencies(m_model.ShowDependencies);
			EnforceProgressBar.CheckForCanceledOperation();
		}

		/// <summary>
		/// Only sets style flags; callers repaint afterwards.
		/// </summary>
		public void DimNodes(List<INode> Nodes)
		{
			foreach (INode node in Nodes)
			{
				NodeStyle nodeStyle = node.Style as NodeStyle;
				if (!nodeStyle.Dimmed)
					nodeStyle.Dimmed = true;
			}
		}

		/// <summary>
		/// Computes the nodes and edges near the model's SelectedNodes and dims everything else.
		/// Nodes within distance 1 are always kept, and SelectedDepth 2 or 3 widens the set. Kept
		/// edges are those at each selected node plus, from depth 2, those at the neighbours
		/// visited by DependencyDepthSelectedNodes. The nodes list may hold duplicates, but it is
		/// only read through Contains.
		/// </summary>
		public void DimSelectedNodes()
		{
			List<INode> nodes = new List<INode>();
			List<IEdge> edges = new List<IEdge>();
			bool reachDistance2 = AppSettings.Instance.SelectedDepth > 1 ? true : false;
			bool reachDistance3 = AppSettings.Instance.SelectedDepth > 2 ? true : false;
			foreach (var node in m_model.SelectedNodes)
			{
				NodeStyle nodeStyle = node.Style as NodeStyle;
				nodes.Add(node);
				nodes.AddRange(nodeStyle.Referencing);
				nodes.AddRange(nodeStyle.ReferencedBy);

				if (reachDistance2)
				{
					// The neighbour lists are passed as roots, so the first expansion already
					// reaches distance 2. reachDistance3 allows one more recursion to distance 3.
					DependencyDepthSelectedNodes(new IList<INode>[] { nodeStyle.Referencing, nodeStyle.ReferencedBy }, nodes, edges, reachDistance3);
				}

				// Edges are collected only for nodes the view graph still reports as contained; a
				// node can stay in SelectedNodes after it has left the graph.
				if (m_view.Graph.Contains(node))
				{
					foreach (var inedges in m_view.Graph.InEdgesAt(node))
						if (inedges != null && !edges.Contains(inedges))
							edges.Add(inedges);

					foreach (var outedges in m_view.Graph.OutEdgesAt(node))
						if (outedges != null && !edges.Contains(outedges))
							edges.Add(outedges);
				}
			}

			// Dimming and undimming are applied as complementary sets, so no node or edge ends in
			// both states. UnDimEdges also marks each kept edge as selected.
			List<INode> dimNodes = new List<INode>();
			foreach (INode node in m_view.Graph.Nodes.ToList())
			{
				if (!nodes.Contains(node)) dimNodes.Add(node);
			}
			DimNodes(dimNodes);
			UnDimNodes(nodes);

			List<IEdge> dimEdges = new List<IEdge>();
			foreach (IEdge edge in m_view.Graph.Edges.ToList())
			{
				if (!edges.Contains(edge)) dimEdges.Add(edge);
			}
			DimEdges(dimEdges);
			UnDimEdges(edges);
		}

		public void DisableUndo()
		{
			// GraphCompat.Get yields the DefaultGraph behind the view's graph, or null; with null
			// nothing changes.
			DefaultGraph defaultGraph = GraphCompat.Get<DefaultGraph>(m_view.Graph);
			if (defaultGraph != null)
				defaultGraph.UndoEngineEnabled = false;
		}

		public void EnableUndo()
		{
			// Counterpart of DisableUndo with the same null handling.
			DefaultGraph defaultGraph = GraphCompat.Get<DefaultGraph>(m_view.Graph);
			if (defaultGraph != null)
				defaultGraph.UndoEngineEnabled = true;
		}

		/// <summary>
		/// Writes an HTML page and a JPEG of the graph. contentDeps is a template whose TITLE and
		/// DEPS comment markers are replaced. The page is written to rootPath\referNoUrl plus
		/// tempFileSuffix and the image to rootPath/referNoUrl_1.jpeg. The page's img tag points
		/// four folders up, to referUrl_1.jpeg.
		/// </summary>
		public void ExportAsImage(string rootPath, string referNoUrl, string referUrl, string contentDeps, string name, string tempFileSuffix)
		{
			//prepare paths
			string jpegPath = rootPath + "\\" + referNoUrl + tempFileSuffix;

			//prepare title
			string title = string.Format(CultureInfo.CurrentCulture, "Graphical Dependencies for {0}", name);

			//build html files
			StringBuilder contentDependecies = new StringBuilder(contentDeps);
			StringBuilder builder = new StringBuilder();

			builder.AppendLine("<TABLE BORDER=\"0\" CELLPADDING=\"0\" CELLSPACING=\"0\" HSPACE=\"0\" WSPACE=\"0\" ALIGN=\"center\">");
			builder.AppendLine("<TR>");
			builder.AppendLine("<TD>");
			string relativeJpegUrl = Path.Combine(rootPath, referNoUrl + "_" + 1.ToString() + ".jpeg");
			string relativeJpegHtmlUrl = @"../../../../" + referUrl + "_" + 1.ToString() + ".jpeg";

			builder.AppendFormat("<IMG  ALIGN=\"center\" BORDER=\"0\" VSPACE=\"0\" HSPACE=\"0\" SRC=\"{0}\" USEMAP=\"#shapeMap\">{1}",
						relativeJpegHtmlUrl, Environment.NewLine);
			builder.AppendLine("</TD>");
			builder.AppendLine("</TR>");
			builder.AppendLine("</TABLE>");
			builder.AppendFormat("<MAP name=\"shapeMap\">{0}", Environment.NewLine);

			// Each node gets a clickable rectangle shifted by 20 on both axes, with coordinates
			// truncated to int. A node at (100, 40) sized 120 by 60 gets coords 120,60,240,120.
			// Its link is ../folder/ObjectId.htm, with the folder name taken from GetFolder.
			int offset = 20;
			foreach (INode node in m_view.Graph.Nodes)
			{
				int x1 = (int)node.Layout.X + offset;
				int y1 = (int)node.Layout.Y + offset;
				int x2 = x1 + (int)node.Layout.Width;
				int y2 = y1 + (int)node.Layout.Height;

				ObjectModel Object = ((NodeStyle)node.Style).Object;
				var referenceText = "../" + GetFolder(Object.ObjectType) + "/" + Object.ObjectId + ".htm";
				String output = String.Format("  <AREA shape=\"rect\" coords=\"{0},{1},{2},{3}\" href=\"{4}\">",
						x1, y1, x2, y2, referenceText);
				builder.AppendLine(output);
			}

			builder.AppendLine("</MAP>");
			// The title and the generated table-and-map block replace the two markers in the
			// template text before it is written out.
			contentDependecies.Replace("<!--TITLE-->", title);
			contentDependecies.Replace("<!--DEPS-->", builder.ToString());

			//write the class page
			StreamWriter swClass = new StreamWriter(jpegPath, false, System.Text.Encoding.UTF8);
			swClass.Write(contentDependecies.ToString());
			swClass.Close();

			//write the image
			ImageExportToFile(relativeJpegUrl, "image/jpeg", m_view.GraphControl.ContentRect);
		}

		public void ExportAsImage(string path)
		{
			// Requests JPEG output whatever the path's extension, using the control's current
			// content rectangle.
			ImageExportToFile(path, "image/jpeg", m_view.GraphControl.ContentRect);
		}

		/// <summary>
		/// Returns false when the graph is empty, has no dependency links, the type is empty, or
		/// the save dialog is cancelled. A failed PDF or DOCX export is logged, reported and thrown
		/// again. Types other than pdf, xml and docx open no dialog, so fileLocation stays null and
		/// the method returns false without a message.
		/// </summary>
		public bool ExportDependecyList(string exportType, RectD exportRect)
		{
			bool exportStatus = true;

			// isGraphEmpty is true when the graph has at least one node; the branch below shows
			// the empty-diagram message when it is false.
			bool isGraphEmpty = m_view.Graph.Nodes.Count > 0;
			// These two checks pass when any node has a ReferencedBy entry or a Referencing entry
			// respectively; only a graph with neither gets the no-dependencies message.
			bool graphWithReferencing = m_view.Graph.Nodes.ToList().Find(n => (((NodeStyle)n.Style).ReferencedBy.Count > 0)) != null;
			bool graphWithReferenced = m_view.Graph.Nodes.ToList().Find(n => (((NodeStyle)n.Style).Referencing.Count > 0)) != null;

			if (!isGraphEmpty)
			{
				MetroMessage.Message(m_view, GuiStrings.ExportEmptyDiagram, MessageBoxButtons.OK, MessageBoxIcon.Information);
				return false;
			}
			else if (!(graphWithReferencing | graphWithReferenced))
			{
				MetroMessage.Message(m_view, GuiStrings.ExportWithNoDependencies, MessageBoxButtons.OK, MessageBoxIcon.Information);
				return false;

			}

			// The default file name is server-database from the current project's session, so a
			// current project must be set.
			StringBuilder strDefaultName = new StringBuilder();

			strDefaultName.Append(DeContext.Instance.CurrentProject.CurrentSession.ServerName);
			strDefaultName.Append("-");
			strDefaultName.Append(DeContext.Instance.CurrentProject.CurrentSession.DatabaseName);

			string defaultName = strDefaultName.ToString();

			DependencyListExport selExportType = null;
			string fileLocation = null;

			switch (exportType)
			{
				case "pdf":
					fileLocation = DialogHelper.ShowSaveFileDialog(m_view, GuiStrings.SaveFileAsPdf, "PDF (*.pdf)|*.pdf", defaultName, AppSettings.DEMyDocumentsFolder);
					break;
				case "xml":
					fileLocation = DialogHelper.ShowSaveFileDialog(m_view, GuiStrings.SaveFileAsXml, "XML (*.xml)|*.xml", defaultName, AppSettings.DEMyDocumentsFolder);
					break;
				case "docx":
					fileLocation = DialogHelper.ShowSaveFileDialog(m_view, GuiStrings.SaveFileAsDocx, "Docx (*.docx)|*.docx", defaultName, AppSettings.DEMyDocumentsFolder);
					break;
			}

			if (!string.IsNullOrEmpty(exportType))
			{
				selExportType = new DependencyListExport(exportType);
			}
			else
			{
				MetroMessage.Warning(m_view, ExportFailed(exportType, "export type is not set"), MessageBoxButtons.OK);
				return false;
			}

			if (string.IsNullOrWhiteSpace(fileLocation))
			{
				exportStatus = false;
			}
			else
			{
				// The graph is first exported to a temporary file by ExportGrafForPdf and held
				// open as a Metafile during the export. The Metafile is then disposed and the file
				// deleted; a failed delete is only logged. XML export writes straight from the
				// graph control.
				if (exportType.Equals("pdf") || exportType.Equals("docx"))
				{
					try
					{
						string tempFileName = ExportGrafForPdf(fileLocation, exportRect);
						Metafile mFile = new Metafile(tempFileName);
						List<IProgressBarExecutor> processList = new List<IProgressBarExecutor>
						{
							new PdfDocExportExecutor(exportType, selExportType, fileLocation, m_view.GraphControl, tempFileName)
						};
						EnforceProgressBar.RuleExecutorProgressBar(m_view, processList, false);
						mFile.Dispose();
						try
						{
							File.Delete(tempFileName);
						}
						catch (IOException exc)
						{
							Logger.Exception(exc);
						}

						ExportCompleted(fileLocation, exportType);
					}
					catch (Exception Ex)
					{
						LoggException(Ex);
						MetroMessage.Warning(m_view, ExportFailed(exportType, Ex.Message), MessageBoxButtons.OK);
						throw Ex;
					}
				}
				else
				{
					selExportType.ExportToXml(fileLocation, m_view.GraphControl);
					ExportCompleted(fileLocation, exportType);
				}
			}

			return exportStatus;
		}

		public void ExportGraphToFile(RectD exportRect)
		{
			// Suggests a name of the form Diagram_M_dd_yyyy_H_mm_ss, built from the current date
			// and time.
			string nttFileName = $"Diagram_{DateTime.Today.ToString("M_dd_yyyy")}_{DateTime.Now.ToString("H_mm_ss")}";
			string fileLocation = DialogHelper.ShowSaveFileDialog(m_view, GuiStrings.SaveFileAsPicture, "JPEG (*.jpeg)|*.jpeg|PNG (*.png)|*.png|EMF (*.emf)|*.emf|Bitmap (*.bmp)|*.bmp", nttFileName, AppSettings.DEMyDocumentsFolder);

			if (string.IsNullOrWhiteSpace(fileLocation))
			{
				return;
			}

			// The extension comparison is case-sensitive. .png, .bmp and .emf select their
			// formats, and anything else, including .jpeg or an upper-case .PNG, falls back to
			// JPEG.
			var imgType = Path.GetExtension(fileLocation);
			string imgFormat;
			switch (imgType)
			{
				case ".png":
					imgFormat = "png";
					break;
				case ".bmp":
					imgFormat = "bmp";
					break;
				case ".emf":
					imgFormat = "emf";
					break;
				default:
					imgFormat = "jpeg";
					break;
			}
			try
			{
				ImageExportToFile(fileLocation, "image/" + imgFormat, exportRect);
				ExportCompleted(fileLocation, "image");
				Logger.Info($"Graph successfully exported as image {fileLocation}");
			}
			catch (Exception Ex)
			{
				LoggException(Ex);
				throw Ex;
			}
		}

		/// <summary>
		/// Depth-first search for a row whose first cell equals name; a node matching name is
		/// returned before any level check. Below level 2 it descends into every child. At level 2
		/// it descends only into the group whose text equals type, so an object is looked for under
		/// its own type group. Deeper rows are compared but not searched below. Returns null when
		/// nothing matches.
		/// </summary>
		public TreeListNode FindNodeInObjectBrowser(TreeListNode node, string name, string type)
		{
			TreeListNode nodeToReturn = null;
			if (node != null)
			{
				if (node.GetValue(0).Equals(name))
				{
					return node;
				}
				else
				{
					if (node.Level == 2 && node.GetValue(0).Equals(type))
					{
						foreach (TreeListNode _node in node.Nodes.ToList())
						{
							var nodeToFind = FindNodeInObjectBrowser(_node, name, type);
							if (nodeToFind != null)
							{
								nodeToReturn = nodeToFind;
								break;
							}
						}
					}
					else
						if (node.Level < 2)
					{
						foreach (TreeListNode _node in node.Nodes.ToList())
						{
							var nodeToFind = FindNodeInObjectBrowser(_node, name, type);
							if (nodeToFind != null)
							{
								nodeToReturn = nodeToFind;
								break;
							}
						}
					}
				}
			}

			return nodeToReturn;
		}

		public void FitToWindow()
		{
			// UpdateContentRect recomputes the content bounds from the current node positions
			// before FitContent zooms to them, so the fit reflects the latest layout.
			m_view.GraphControl.UpdateContentRect();
			m_view.GraphControl.FitContent();
			m_view.IsDirty = true;
		}

		public void FocusGraphNodeFromObjectBrowser(string name, string type, bool select)
		{
			// Searches only the nodes currently in the view graph, by type and full name; nothing
			// happens when no node matches.
			if (select)
				UpdateNodeFromObjectBrowser(FocusAndSelectNode, name, type, m_view.Graph.Nodes.ToList());
			else
				UpdateNodeFromObjectBrowser(FocusNode, name, type, m_view.Graph.Nodes.ToList());
		}

		/// <summary>
		/// Produces the row text used in the object browser and for matching rows back to nodes.
		/// The database prefix appears only when the project has a database set and the object
		/// lives in a different one. With project DbA, an object DbB.dbo.T gives DbB.dbo.T and
		/// DbA.dbo.T gives dbo.T. The single &amp; evaluates both operands, so obj.DatabaseName is
		/// read even when the project database is empty.
		/// </summary>
		public string FullObjectName(ObjectModel obj)
		{
			string databaseName = string.Empty;
			if (!string.IsNullOrEmpty(m_model.CurrentProject.Database) & !obj.DatabaseName.Equals(m_model.CurrentProject.Database))
				databaseName = obj.DatabaseName + ".";

			string schemaName = obj.SchemaName;

			return databaseName + schemaName + "." + obj.ObjectName;
		}

		/// <summary>
		/// Queries SERVERPROPERTY('edition') and maps the text by substring in a fixed order; the
		/// first match wins, so text containing Enterprise is reported as Enterprise before the
		/// later checks run. A query failure and an unmatched text both yield Standard.
		/// </summary>
		public SqlEdition GetServerEdition(MsSQLConnection db)
		{
			try
			{
				var dt = db.ExecuteQuery("SELECT serverproperty ('edition') as ServerEdition");
				string databaseEgitionValue = dt.Rows[0]["ServerEdition"].ToString();
				if (databaseEgitionValue.Contains("Enterprise"))
					return SqlEdition.Enterprise;
				if (databaseEgitionValue.Contains("Business Inteligence"))
					return SqlEdition.BusinessInteligence;
				if (databaseEgitionValue.Contains("Developer"))
					return SqlEdition.Developer;
				if (databaseEgitionValue.Contains("Standard"))
					return SqlEdition.Standard;
				if (databaseEgitionValue.Contains("Workgroup"))
					return SqlEdition.Workgroup;
				if (databaseEgitionValue.Contains("Express"))
					return SqlEdition.Express;
				if (databaseEgitionValue.Contains("Azure"))
					return SqlEdition.Azure;
			}
			catch
			{
				return SqlEdition.Standard;
			}
			return SqlEdition.Standard;
		}

		/// <summary>
		/// Opens the connection when not yet connected and asks GetServerEdition. Because
		/// GetServerEdition catches its own errors, Express results only when building or opening
		/// the connection throws. Exceptions are swallowed here and the connection is closed in
		/// finally.
		/// </summary>
		public SqlEdition GetSqlEdition(MsSQLConnectionInfo session)
		{
			SqlEdition serverVersion = SqlEdition.Express;
			MsSQLConnection db = new MsSQLConnection(session);
			try
			{
				db.Connection.ConnectionString = db.DatabaseInfo.ConnectionString;
				if (!db.Connected)
					db.Connection.Open();

				serverVersion = GetServerEdition(db);
			}
			catch
			{
			}
			finally
			{
				db.Connection.Close();
			}

			return serverVersion;
		}

		/// <summary>
		/// Hides each node through HideNode, which sets the style flag, adds a HiddenNodes entry
		/// and unchecks the browser row, then refreshes the filter predicate once at the end.
		/// </summary>
		public void HideAllObjects()
		{
			try
			{
				foreach (INode node in m_view.Graph.Nodes)
					HideNode(node);

				if (m_view.Graph is FilteredGraphWrapper wrapper)
					wrapper.NodePredicateChanged();
			}
			catch (Exception Ex)
			{
				LoggException(Ex);
				throw Ex;
			}
		}

		/// <summary>
		/// Removes every label from every edge and records ShowLabels as false. ShowLabels and
		/// UnhideEdge later create new label objects rather than reusing these.
		/// </summary>
		public void HideLabels()
		{
			try
			{
				m_model.ShowLabels = false;
				foreach (IEdge edge in m_view.Graph.Edges.ToList())
				{
					EdgeStyleDecorator edgeStyle = edge.Style as EdgeStyleDecorator;
					if (edge.Labels.Count != 0)
					{
						foreach (ILabel label in edge.Labels.ToList())
							m_view.Graph.Remove(label);
					}
				}
				m_view.IsDirty = true;
			}
			catch (Exception Ex)
			{
				LoggException(Ex);
				throw Ex;
			}
		}

		public void HideOrUnhideGraphNodeFromObjectBrowser(string name, string type, bool check)
		{
			// A checked row searches HiddenNodes for a node to unhide; an unchecked row searches
			// the visible graph nodes for one to hide.
			if (check)
				UnhideGraphNodeFromObjectBrowser(name, type);
			else
				HideGraphNodeFromObjectBrowser(name, type);
		}

		/// <summary>
		/// Besides hiding each selected node, records its incoming and outgoing edges in
		/// HiddenEdges without duplicates. ShowHiddenObjects later unhides them and restores their
		/// labels.
		/// </summary>
		public void HideSelectedObjects()
		{
			List<INode> selected = m_view.GraphControl.Selection.SelectedNodes.ToList();

			foreach (var node in selected.ToList())
			{
				HideNode(node);
				foreach (IEdge edge in m_view.Graph.InEdgesAt(node).ToList())
					if (!m_model.HiddenEdges.Contains(edge))
						m_model.HiddenEdges.Add(edge);

				foreach (IEdge edge in m_view.Graph.OutEdgesAt(node).ToList())
					if (!m_model.HiddenEdges.Contains(edge))
						m_model.HiddenEdges.Add(edge);
			}

			if (m_view.Graph is FilteredGraphWrapper wrapper)
				wrapper.NodePredicateChanged();

			m_view.IsDirty = true;
		}

		/// <summary>
		/// A node counts as unreferenced when the current graph reports neither incoming nor
		/// outgoing edges at it. Edges hidden by a dependency filter still count, because only the
		/// existence of edges is checked.
		/// </summary>
		public void HideUnreferenced()
		{
			try
			{
				foreach (INode node in m_view.Graph.Nodes.ToList())
					if (m_view.Graph.InEdgesAt(node).Count == 0 && m_view.Graph.OutEdgesAt(node).Count == 0)
						HideNode(node);
				if (m_view.Graph is FilteredGraphWrapper wrapper)
					wrapper.NodePredicateChanged();
				m_view.IsDirty = true;
				Logger.Info("Hiding unreferenced objects successfully finished.");
			}
			catch (Exception Ex)
			{
				LoggException(Ex);
				throw;
			}
		}

		/// <summary>
		/// Clears the Selected flag on the previous model selection before replacing it. Clicking a
		/// node makes it the only model selection and dims everything outside its neighbourhood.
		/// Any other item, including null, undims all nodes and edges and repaints.
		/// </summary>
		public void ItemClicked(IModelItem item)
		{
			foreach (var node in m_model.SelectedNodes)
			{
				NodeStyle nodeStyle = node.Style as NodeStyle;
				nodeStyle.Selected = false;
			}
			m_model.SelectedNodes.Clear();

			if (item is INode)
			{
				INode selectedItem = item as INode;
				NodeStyle ItemClicked = selectedItem.Style as NodeStyle;
				ItemClicked.Selected = true;
				m_model.SelectedNodes.Add(selectedItem);
				DimSelectedNodes();
			}
			else
			{
				UnDimNodes(m_view.Graph.Nodes.ToList());
				UnDimEdges(m_view.Graph.Edges.ToList());
				m_view.Graph.InvalidateDisplays();
			}
		}

		/// <summary>
		/// Clears first, then tries the XML project format. Any exception there is logged, and the
		/// file is read again as plain GraphML by LoadProjectFirstVersion, which reports its own
		/// failure in a message box.
		/// </summary>
		public void LoadProject(string fileName)
		{
			ClearGraph();
			m_view.ObjectBrowserRootNode.CheckAll();
			try
			{
				LoadProjectSecondVersion(fileName);
			}
			catch (Exception Ex)
			{
				Logger.Exception(Ex);
				LoadProjectFirstVersion(fileName);
			}
		}

		public void LoggException(Exception exception)
		{
			Logger.Exception(exception);
		}

		/// <summary>
		/// Converts parsed metadata into ObjectModel instances, using TableViewModel for tables and
		/// views, and replaces m_model.Objects with the result. Entries without a scripter object
		/// are skipped but still advance the progress. With 200 entries step is 0.5 per entry; an
		/// empty list gives an infinite step, but the loop never reports progress.
		/// </summary>
		public void ParseObjects(IList<ParsedObject> list, IProgressUpdate progress = null)
		{
			int percentComplated = 0;
			double step = 100.0 / list.Count;
			IList<ObjectModel> Objectlist = new List<ObjectModel>();
			foreach (ParsedObject parsedObject in list.ToList())
			{
				if (parsedObject.ScripterSqlObject != null)
				{
					ObjectModel Object;
					if (parsedObject.ObjectType == ItemClass.TableView || parsedObject.ObjectType == ItemClass.Table)
						Object = new TableViewModel();
					else
						Object = new ObjectModel();

					Object.DatabaseName = parsedObject.DatabaseName;
					Object.ServerName = parsedObject.ServerName;
					Object.ObjectClassName = parsedObject.ScripterSqlObject.ObjectClassName;
					Object.ObjectName = parsedObject.ObjectName;
					Object.ObjectClass = parsedObject.ObjectType;
					Object.ObjectType = Object.SetObjectType(parsedObject.ObjectType);
					Object.SchemaName = parsedObject.SchemaName;
					Object.ObjectId = parsedObject.ObjectId;

					string script;
					// Each object's CREATE script is generated here and kept on the model, where
					// ShowScript displays it.
					parsedObject.ScripterSqlObject.ScriptCreate(out script);
					Object.Script = script;

					IList<DependencyModel> dependencyList = new List<DependencyModel>();
					// Each ObjectRef is cast to Dependency to read its dependency type; names and
					// locations are taken over field by field.
					foreach (ObjectRef objectRef in parsedObject.Dependencies.ToList())
					{
						DependencyModel dependency = new DependencyModel
						{
							ObjectName = objectRef.ObjectName,
							DependencyType = ((SelsaRen.Common.Dependency.Dependency)objectRef).DependencyType,
							SchemaName = objectRef.SchemaName,
							DatabaseName = objectRef.DatabaseName,
							ServerName = objectRef.ServerName,
						};
						dependencyList.Add(dependency);
					}

					if (parsedObject.ObjectType.Equals(ItemClass.Table) || parsedObject.ObjectType.Equals(ItemClass.TableView))
					{
						TableViewModel tableObject = Object as TableViewModel;
						ColumnsCollection objectSqlColumns;
						SubObjectsCollection objectSqlforeignkeys = null;
						SubObjectsCollection objectSqlunique = null;
						SubObjectsCollection objectSqlchecks = null;
						SubObjectsCollection objectSqldefault = null;

						// Only tables supply foreign keys, uniques, checks and defaults. For views
						// these stay null, so the unique and foreign-key flags and the constraint
						// list stay empty.
						if (parsedObject.ObjectType.Equals(ItemClass.Table))
						{
							objectSqlColumns = (parsedObject.ScripterSqlObject as SqlTable).Columns;
							objectSqlforeignkeys = (parsedObject.ScripterSqlObject as SqlTable).ForeignKeys;
							objectSqlunique = (parsedObject.ScripterSqlObject as SqlTable).Uniques;
							objectSqlchecks = (parsedObject.ScripterSqlObject as SqlTable).Checks;
							objectSqldefault = (parsedObject.ScripterSqlObject as SqlTable).Defaults;
						}
						else
						{
							objectSqlColumns = (parsedObject.ScripterSqlObject as SqlView).Columns;
						}
						IList<ColumnModel> columnsList = new List<ColumnModel>();
						foreach (SqlColumn objSqlcol in objectSqlColumns)
						{
							ColumnModel column = new ColumnModel();
							column.Name = objSqlcol.Name;
							column.NativeTypeName = objSqlcol.TypeStatement;
							column.IsPrimaryKey = objSqlcol.InPrimaryKey;
							// A column is marked unique when any unique constraint lists its name,
							// and foreign key when any foreign key does; several constraints on
							// one column just set the flag again.
							if (objectSqlunique != null && objectSqlunique.Count > 0)
							{
								foreach (SqlUnique sqlConstraint in objectSqlunique)
									if (sqlConstraint.Columns.NamesList.Contains(objSqlcol.Name))
										column.IsUniqueKey = true;
							}

							if (objectSqlforeignkeys != null && objectSqlforeignkeys.Count > 0)
							{
								foreach (SqlForeignKey key in objectSqlforeignkeys)
									if (key.FKColumns.Contains(objSqlcol.Name))
										column.IsForeignKey = true;
							}

							column.IsNull = objSqlcol.IsNullable;
							columnsList.Add(column);
						}
						tableObject.Columns = columnsList;

						// The list holds all default constraints first, then all checks; the
						// browser and the size code see them in that order.
						IList<ConstraintsModel> constraintsList = new List<ConstraintsModel>();
						if (objectSqldefault != null)
							if (objectSqldefault.Count > 0)
							{
								foreach (SqlDefaultConstraint sqlConstraints in objectSqldefault)
								{
									var constModel = new ConstraintsModel();
									constModel.Name = sqlConstraints.Name;
									constModel.BodyValue = sqlConstraints.Body;
									constModel.ColumReference = sqlConstraints.ColumnName;
									constModel.IsDefaultConstraint = true;
									constraintsList.Add(constModel);
								}

							}
						if (objectSqlchecks != null)
							if (objectSqlchecks.Count > 0)
							{
								foreach (SqlCheckConstraint sqlConstraints in objectSqlchecks)
								{
									var constModel = new ConstraintsModel();
									constModel.Name = sqlConstraints.Name;
									constModel.BodyValue = sqlConstraints.Body;
									constModel.ColumReference = sqlConstraints.ColumnName;
									constModel.IsDefaultConstraint = false;
									constraintsList.Add(constModel);
								}

							}

						tableObject.Constraints = constraintsList;

						SubObjectsCollection objectSqlIndexes;
						if (parsedObject.ObjectType.Equals(ItemClass.Table))
							objectSqlIndexes = (parsedObject.ScripterSqlObject as SqlTable).Indexes;
						else
							objectSqlIndexes = (parsedObject.ScripterSqlObject as SqlView).Indexes;

						IList<IndexModel> indexList = new List<IndexModel>();
						foreach (SqlIndex sqlIndexes in objectSqlIndexes)
						{
							var indexModel = new IndexModel();
							indexModel.Name = sqlIndexes.Name;
							indexList.Add(indexModel);
						}

						tableObject.Indexes = indexList;


						ObjectsCollection objectSqlTriggers;
						if (parsedObject.ObjectType.Equals(ItemClass.Table))
							objectSqlTriggers = (parsedObject.ScripterSqlObject as SqlTable).Triggers;
						else
							objectSqlTriggers = (parsedObject.ScripterSqlObject as SqlView).Triggers;

						IList<TriggerModel> triggerList = new List<TriggerModel>();
						foreach (SqlTrigger sqlTriggers in objectSqlTriggers)
						{
							var triggerModel = new TriggerModel();
							triggerModel.Name = sqlTriggers.Name;
							triggerList.Add(triggerModel);
						}

						tableObject.Triggers = triggerList;
					}

					Object.Dependencies = dependencyList;

					Objectlist.Add(Object);
				}

				if (progress != null)
				{
					percentComplated++;
					progress.SetProgress(Convert.ToInt32(percentComplated * step));
				}

				EnforceProgressBar.CheckForCanceledOperation();
			}

			m_model.Objects = Objectlist;

			// Depending-column data is attached to the new models only outside console mode, since
			// it needs m_model.Objects already replaced for its GetObject lookups.
			if (!m_model.IsConsoleMode)
				LoadDependingColumns(list);

			EnforceProgressBar.CheckForCanceledOperation();
		}

		public void RemoveNodeFromObjectBrowserFromGraph(INode item)
		{
			// Finds the browser row for the graph node by full name and type, removes it, then
			// refreshes the ancestors' check states.
			UpdateNodeFromObjectBrowserFromGraph(RemoveNodeFromObjectBrowserFromGraphDelegate, item);
		}

		public void RemoveReferencedObjects()
		{
			// The current item is deselected before its ReferencedBy nodes are selected, so
			// RemoveSelected leaves it in place; it is reselected afterwards.
			INode currentItem = (INode)m_view.GraphControl.CurrentItem;
			m_view.GraphControl.Selection.SetSelected(currentItem, false);
			SelectReferencedObjects();
			RemoveSelected();
			m_view.GraphControl.Selection.SetSelected(currentItem, true);
		}

		public void RemoveReferencingObjects()
		{
			// Same pattern as RemoveReferencedObjects, removing the nodes in the current item's
			// Referencing list.
			INode currentItem = (INode)m_view.GraphControl.CurrentItem;
			m_view.GraphControl.Selection.SetSelected(currentItem, false);
			SelectReferencingObjects();
			RemoveSelected();
			m_view.GraphControl.Selection.SetSelected(currentItem, true);
		}

		public void RemoveSameType()
		{
			// SelectSameType includes the current node itself, so it is removed along with the
			// others of its class.
			SelectSameType();
			RemoveSelected();
		}

		public void RemoveSelected()
		{
			// Removes the nodes from the graph only; browser rows and other nodes' neighbour lists
			// are not touched here.
			List<INode> selected = m_view.GraphControl.Selection.SelectedNodes.ToList();

			foreach (var node in selected.ToList())
				m_view.Graph.Remove(node);
			m_view.IsDirty = true;
		}

		/// <summary>
		/// Hidden nodes are taken out of HiddenNodes and the filter refreshed so the written
		/// GraphML contains them too. HandleOpen rebuilds HiddenNodes from each loaded style's
		/// Hidden flag. The selection is cleared before writing.
		/// </summary>
		public void SaveAsProject(string fileName)
		{
			List<INode> hiddenNodes = new List<INode>();
			foreach (var node in m_model.HiddenNodes.ToList())
				hiddenNodes.Add(node);

			m_model.HiddenNodes.Clear();
			try
			{
				if (m_view.Graph is FilteredGraphWrapper wrapper)
					wrapper.NodePredicateChanged();
				m_view.GraphControl.Selection.Clear();

				GraphMLIOHandler graphmlHandler = new GraphMLIOHandler();

				// use New StringBuilder to hold the Output 
				StringBuilder sb = new StringBuilder();

				using (StringWriter sw = new StringWriter(sb))
				{
					graphmlHandler.Write(m_view.Graph, sw);
				}

				string strGraph = sb.ToString();

				AnalyzeProject project = m_model.CurrentProject;
				// The GraphML text is stored in the project object and the whole project is
				// XML-serialized; LoadProjectSecondVersion reads this format back.
				project.Graph = strGraph;

				// Serialize Project object to XML
				XmlSerializer xmlSer = new XmlSerializer(project.GetType());
				XmlWriter writer = XmlWriter.Create(fileName);
				xmlSer.Serialize(writer, project);
				writer.Close();

				m_model.HiddenNodes.AddRange(hiddenNodes);
				if (m_view.Graph is FilteredGraphWrapper wrapper1)
					wrapper1.NodePredicateChanged();
				m_view.IsDirty = false;
				CopyProjectToAppOptions();
				Logger.Info($"Project sucessfully saved as {fileName}");
			}
			catch (Exception Ex)
			{
				LoggException(Ex);
				// Every failure is logged and reported with the access-denied message, whatever
				// its cause.
				MetroMessage.Warning(m_view, GuiStrings.AccessDenied, MessageBoxButtons.OK);
			}
		}

		public void Search(string text)
		{
			// Case-insensitive substring match, done by upper-casing both sides; an empty text
			// makes every object row visible again.
			string upperText = text.ToUpper();
			ChangeVisability(m_view.ObjectBrowserRootNode, upperText);
		}

		/// <summary>
		/// Marks every node as selected in the model, its style and the control. Since all nodes
		/// then belong to the kept set, DimSelectedNodes leaves everything undimmed.
		/// </summary>
		public void SelectAll()
		{
			m_model.SelectedNodes.Clear();
			m_model.SelectedNodes.Clear();
			foreach (var node in m_view.Graph.Nodes.ToList())
			{
				NodeStyle selectedNode = node.Style as NodeStyle;
				selectedNode.Selected = true;
				m_model.SelectedNodes.Add(node);
				m_view.GraphControl.Selection.SetSelected(node, true);
			}
			DimSelectedNodes();
			m_view.Graph.InvalidateDisplays();
		}

		public void SelectInvert()
		{
			// Flips each node's selection in the control and in its style; the model's list ends
			// up holding exactly the newly selected nodes.
			List<INode> selected = m_view.GraphControl.Selection.SelectedNodes.ToList();
			m_model.SelectedNodes.Clear();
			foreach (INode node in m_view.Graph.Nodes.ToList())
				if (selected.Contains(node))
				{
					m_view.GraphControl.Selection.SetSelected(node, false);
					NodeStyle invertedNode = node.Style as NodeStyle;
					invertedNode.Selected = false;
				}
				else
				{
					m_view.GraphControl.Selection.SetSelected(node, true);
					NodeStyle invertedNode = node.Style as NodeStyle;
					invertedNode.Selected = true;
					m_model.SelectedNodes.Add(node);
				}
			DimSelectedNodes();
			m_view.Graph.InvalidateDisplays();
		}

		/// <summary>
		/// Selects the nodes in the current node's ReferencedBy list. The control selection is
		/// added to, not cleared, so earlier selected nodes stay selected in the control while the
		/// model list holds only the new ones.
		/// </summary>
		public void SelectReferencedObjects()
		{
			INode currentItem = (INode)m_view.GraphControl.CurrentItem;
			m_model.SelectedNodes.Clear();
			NodeStyle nodeStyle = currentItem.Style as NodeStyle;
			foreach (INode node in nodeStyle.ReferencedBy)
			{
				NodeStyle referencedNode = node.Style as NodeStyle;
				referencedNode.Selected = true;
				m_model.SelectedNodes.Add(node);
				m_view.GraphControl.Selection.SetSelected(node, true);
			}
			DimSelectedNodes();
			m_view.Graph.InvalidateDisplays();
		}

		/// <summary>
		/// Selects the nodes in the current node's Referencing list, with the same additive
		/// handling of the control selection.
		/// </summary>
		public void SelectReferencingObjects()
		{
			INode currentItem = (INode)m_view.GraphControl.CurrentItem;
			m_model.SelectedNodes.Clear();
			NodeStyle nodeStyle = currentItem.Style as NodeStyle;
			foreach (INode node in nodeStyle.Referencing)
			{
				NodeStyle referencingNode = node.Style as NodeStyle;
				referencingNode.Selected = true;
				m_model.SelectedNodes.Add(node);
				m_view.GraphControl.Selection.SetSelected(node, true);
			}
			DimSelectedNodes();
			m_view.Graph.InvalidateDisplays();
		}

		/// <summary>
		/// Compares ObjectClass, so tables and views form separate groups; the current node itself
		/// is included. Unlike the two methods above, the control selection is cleared first.
		/// </summary>
		public void SelectSameType()
		{
			INode currentItem = (INode)m_view.GraphControl.CurrentItem;
			m_view.GraphControl.Selection.Clear();
			NodeStyle nodeStyle = currentItem.Style as NodeStyle;
			m_model.SelectedNodes.Clear();
			foreach (INode node in m_view.GraphControl.Graph.Nodes.ToList())
			{
				NodeStyle compareNodeStyle = node.Style as NodeStyle;
				if (nodeStyle.Object.ObjectClass.Equals(compareNodeStyle.Object.ObjectClass))
				{
					m_view.GraphControl.Selection.SetSelected(node, true);
					compareNodeStyle.Selected = true;
					m_model.SelectedNodes.Add(node);
				}
			}
			DimSelectedNodes();
			m_view.Graph.InvalidateDisplays();
		}

		public void SelectedNodesPopulate()
		{
			// Stores the control's current selection for a later SelectAfterRightClick.
			m_selectedNodes.Clear();
			m_selectedNodes = m_view.GraphControl.Selection.SelectedNodes.ToList();
		}

		/// <summary>
		/// Restores the snapshot taken by SelectedNodesPopulate, then empties it, so a second call
		/// does nothing. Only nodes still in the graph are visited, so snapshot entries that left
		/// the graph are ignored.
		/// </summary>
		public void SelectAfterRightClick()
		{
			if (m_selectedNodes.Count > 0)
			{
				m_model.SelectedNodes.Clear();
				m_view.GraphControl.Selection.Clear();

				foreach (var node in m_view.Graph.Nodes.ToList())
				{
					if (m_selectedNodes.Contains(node))
					{
						m_view.GraphControl.Selection.SetSelected(node, true);
						NodeStyle invertedNode = node.Style as NodeStyle;
						invertedNode.Selected = true;
						m_model.SelectedNodes.Add(node);
					}
					else
					{
						m_view.GraphControl.Selection.SetSelected(node, false);
						NodeStyle invertedNode = node.Style as NodeStyle;
						invertedNode.Selected = false;
					}
				}

				DimSelectedNodes();
				m_view.Graph.InvalidateDisplays();
				m_selectedNodes.Clear();
			}
		}

		/// <summary>
		/// Shows the three status-bar items and fills their captions.
		/// </summary>
		public void SetStatusConnected(string serverName, string databaseName, string objectNumber)
		{
			m_view.ServerLabel.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
			m_view.DatabaseLabel.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
			m_view.ObjectNumberLabel.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;

			m_view.ServerLabel.Caption = serverName;
			m_view.DatabaseLabel.Caption = databaseName;
			m_view.ObjectNumberLabel.Caption = objectNumber;
		}

		public void SetStatusLoaded(string serverName, string databaseName, string objectNumber)
		{
			m_view.ServerLabel.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
			m_view.DatabaseLabel.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
			m_view.ObjectNumberLabel.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;

			m_view.ServerLabel.Caption = serverName;
			m_view.DatabaseLabel.Caption = databaseName;
			m_view.ObjectNumberLabel.Caption = objectNumber;
		}

		/// <summary>
		/// Hides the three status-bar items without changing their captions.
		/// </summary>
		public void SetStatusNotConnected()
		{
			m_view.ServerLabel.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
			m_view.DatabaseLabel.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
			m_view.ObjectNumberLabel.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
		}

		/// <summary>
		/// Decides from the first visible node whether nodes currently use the icon draw style.
		/// When that disagrees with SelectedStyle (1 expects icons, 0 expects none), or when
		/// forced, every node is restyled, hidden ones included. If every node is hidden,
		/// ElementAt(0) throws and the catch treats them as not using icons. With no nodes at all
		/// nothing happens.
		/// </summary>
		public void SetStyle(bool forceUpdate = false)
		{
			if (m_view.Graph.Nodes.Concat(m_model.HiddenNodes).ToList().Count != 0)
			{
				bool nodesWith3DStyle;
				try
				{
					nodesWith3DStyle = (((NodeStyle)m_view.Graph.Nodes.ElementAt(0).Style).DrawNodeStyle) is DrawNodeStyleWithIcons;
				}
				catch
				{
					nodesWith3DStyle = false;
				}

				if (AppSettings.Instance.SelectedStyle == 1 && !nodesWith3DStyle
				|| (AppSettings.Instance.SelectedStyle == 0 && nodesWith3DStyle)
				|| forceUpdate)
				{
					m_view.Graph.Nodes.ToList().Concat(m_model.HiddenNodes)
					.ToList().ForEach(x => ((NodeStyle)x.Style).ChangeStyle());
					UpdateNodeTheme();
					m_view.GraphControl.Invalidate();
				}
			}
		}

		/// <summary>
		/// Returns at once when the requested state equals the current one. Otherwise it stores the
		/// state in the context and the settings. Unless m_enableShowColumn suppresses it, it then
		/// rebuilds colours and icons for every node including hidden ones, resizes tables and
		/// views, and re-applies constraint sizing, which takes precedence over the column size.
		/// </summary>
		public void ShowColumns(bool show)
		{
			try
			{
				if (show == DeContext.Instance.ShowColumns)
					return;

				string inv = "";
				DeContext.Instance.ShowColumns = show;
				AppSettings.Instance.ShowColumns = show;

				// The dark theme uses image keys with an _inv suffix; the key is
				// ObjectClass.ToString() plus that suffix.
				if (AppSettings.Instance.SelectedTheme == Theme.Dark)
					inv = "_inv";

				NodeStaticData NodeStaticData = new NodeStaticData();

				if (m_enableShowColumn)
				{
					List<INode> nodes = m_view.Graph.Nodes.ToList();
					nodes.AddRange(m_model.HiddenNodes);
					for (int i = 0; i < nodes.Count; i++)
					{
						INode node = nodes[i];
						NodeStyle nodeStyle = node.Style as NodeStyle;
						nodeStyle.Colors = new NodeColorCustomization(nodeStyle.Object, false);

						nodeStyle.ObjectSvgImage = NodeStaticData.SvgDictionaryImages[nodeStyle.Object.ObjectClass.ToString() + inv];

						if (nodeStyle.Object.ObjectClass.Equals(ItemClass.TableView)
								|| nodeStyle.Object.ObjectClass.Equals(ItemClass.Table))
						{
							SizeD size;
							if (!show)
								size = CalculateNodeSize(nodeStyle.Object, m_model);
							else
								size = CalculateNodeSizeWithColumns(nodeStyle.Object, m_model);

							nodeStyle.ChangeShowColumns(!show);
							GraphCompat.SetBounds(m_view.Graph, node, new RectD(node.Layout.X, node.Layout.Y, size.Width, size.Height));
						}
					}
					if (AppSettings.Instance.ShowConstrains)
						ShowConstraints(AppSettings.Instance.ShowConstrains);

					// RerouteEdges acts only when the stored layout name is Orthogonal.
					RerouteEdges();
					m_view.Graph.InvalidateDisplays();
				}
			}

			catch (Exception Ex)
			{
				LoggException(Ex);
				throw Ex;
			}
		}

		/// <summary>
		/// Recomputes sizes for visible nodes only, leaving hidden nodes at their old bounds. The
		/// precedence matches CreateGraph: constraints, then columns, then the plain header. The
		/// setting is stored first so a later CreateGraph picks it up.
		/// </summary>
		public void ShowConstraints(bool show)
		{
			bool showColumn = DeContext.Instance.ShowColumns;
			AppSettings.Instance.ShowConstrains = show;
			List<INode> nodes = m_view.Graph.Nodes.ToList();

			SizeD size = new SizeD();
			for (int i = 0; i < nodes.Count; i++)
			{
				INode node = nodes[i];
				NodeStyle nodeStyle = node.Style as NodeStyle;
				nodeStyle.Colors = new NodeColorCustomization(nodeStyle.Object, false);

				if (show && (nodeStyle.Object as TableViewModel)?.Constraints != null &&
						nodeStyle.Object is TableViewModel constraintObject && constraintObject.Constraints.Count > 0)
					size = CalculateNodeSizeWithConstraints(nodeStyle.Object, m_model);
				else if (showColumn)
					size = CalculateNodeSizeWithColumns(nodeStyle.Object, m_model);
				else
					size = CalculateNodeSize(nodeStyle.Object, m_model);

				if (size.Width != 0 && size.Height != 0) GraphCompat.SetBounds(m_view.Graph, node, new RectD(node.Layout.X, node.Layout.Y, size.Width, size.Height));

			}
			RerouteEdges();
			m_view.Graph.InvalidateDisplays();
		}

		/// <summary>
		/// Dispatches on the display name. Any other string, including null, changes no edges but
		/// still marks the view dirty. Errors are logged and rethrown.
		/// </summary>
		public void ShowDependencies(string v, bool load = false)
		{
			try
			{
				switch (v)
				{
					case "All":
						ShowAllDependencies(load);
						break;

					case "Foreign key":
						ShowFKDependencies();
						break;

					case "Schema":
						ShowSchemaDependencies();
						break;

					case "Executable":
						ShowExecutableDependencies();
						break;
				}
				m_view.IsDirty = true;
			}
			catch (Exception Ex)
			{
				LoggException(Ex);
				throw Ex;
			}
		}

		/// <summary>
		/// Hides every node, then finds the target among the hidden nodes by schema and name,
		/// returning false when none matches. In the descendant and parent-child modes the target's
		/// ReferencedBy nodes enter SelectedNodes first. Only the collected nodes are then unhidden
		/// and laid out.
		/// </summary>
		public bool ShowDependenciesForObject(string schemaName, string objectName)
		{
			if (m_view.Graph.Nodes.Count > 0)
				this.HideAllObjects();

			var currentNode = m_model.HiddenNodes.Select((INode graphNode) => new { graphNode, style = graphNode.Style as NodeStyle })
							.Select(b => new { b, objectModel = b.style.Object })
							.Where(b => b.objectModel.SchemaName.Equals(schemaName)
								&& b.objectModel.ObjectName.Equals(objectName))
							.Select(b => b.b.graphNode)
							.FirstOrDefault<INode>();

			ObjectModel obj = (currentNode?.Style as NodeStyle)?.Object;
			if (obj == null)
				return false;

			if (m_model.DependencyType == DependencyDisplayType.Descendents || m_model.DependencyType == DependencyDisplayType.ParentsAndChildrenOnly
							|| m_model.DependencyType == DependencyDisplayType.ParentsAndDescendents)
			{
				NodeStyle currentNodeStyle = currentNode.Style as NodeStyle;
				foreach (var node in currentNodeStyle.ReferencedBy)
					if (!m_model.SelectedNodes.Contains(node))
						m_model.SelectedNodes.Add(node);
			}

			// Only the two descendant modes use the configured depth; the other modes show one
			// level.
			int selectedDepth;
			if (m_model.DependencyType == DependencyDisplayType.Descendents || m_model.DependencyType == DependencyDisplayType.ParentsAndDescendents)
				selectedDepth = AppSettings.Instance.SelectedDepth;
			else
				selectedDepth = 1;

			// The budget is depth + 1 because the target itself uses one step: depth 2 gives the
			// target plus two levels of Referencing. Parents already put in SelectedNodes are not
			// expanded, since AddDependentObjects stops at nodes already present.
			AddDependentObjects(currentNode, selectedDepth + 1);

			foreach (var node in m_model.HiddenNodes.ToList())
				if (m_model.SelectedNodes.Contains(node))
					UnhideNode(node);

			m_model.SelectedNodes.Clear();

			if (m_view.Graph is FilteredGraphWrapper wrapper)
				wrapper.NodePredicateChanged();

			ApplyLayout(m_model.LayoutName);
			return true;
		}

		/// <summary>
		/// Iterates copies because UnhideNode and UnhideEdge remove entries from the lists being
		/// walked; both lists are cleared at the end in any case.
		/// </summary>
		public void ShowHiddenObjects()
		{
			try
			{
				foreach (INode node in m_model.HiddenNodes.ToList())
					UnhideNode(node);

				foreach (IEdge edge in m_model.HiddenEdges.ToList())
					UnhideEdge(edge);

				if (m_view.Graph is FilteredGraphWrapper wrapper)
					wrapper.NodePredicateChanged();

				Logger.Info("Showing hidden objects successfully finished.");
				m_model.HiddenNodes.Clear();
				m_model.HiddenEdges.Clear();
			}
			catch (Exception Ex)
			{
				LoggException(Ex);
				throw Ex;
			}
		}

		/// <summary>
		/// Adds a label above the first segment of each visible edge at its midpoint (ratio 0.5,
		/// distance 5). With a selection, edges at selected nodes get normal labels and every other
		/// visible unlabelled edge gets a dimmed one. Without a selection all visible edges are
		/// labelled. The dependency filters call HideLabels first so existing labels are gone
		/// before new ones are added.
		/// </summary>
		public void ShowLabels()
		{
			try
			{
				m_model.ShowLabels = true;

				EdgeSegmentLabelModel labelModel = new EdgeSegmentLabelModel();
				labelModel.Distance = 5d;
				ILabelModelParameter labelParameter = labelModel.CreateParameterFromSource(0, 0.5d, EdgeSides.AboveEdge);
				if (m_view.GraphControl.Selection.Count > 0)
				{
					// Enumerating the selection as INode requires that only nodes are selected;
					// any other selected item fails the cast.
					foreach (INode node in m_view.GraphControl.Selection)
					{
						foreach (IEdge edge in m_view.Graph.InEdgesAt(node))
						{
							EdgeStyleDecorator edgeStyle = edge.Style as EdgeStyleDecorator;
							if (!edgeStyle.Hidden)
							{
								LabelStyle labelStyle = new LabelStyle(edgeStyle);
								labelStyle.LabelText = writeDependencyType(edgeStyle.Dependency);
								GraphCompat.AddLabel(m_view.Graph, edge, labelParameter, labelStyle, string.Empty, null);
							}
						}
						foreach (IEdge edge in m_view.Graph.OutEdgesAt(node))
						{
							EdgeStyleDecorator edgeStyle = edge.Style as EdgeStyleDecorator;
							if (!edgeStyle.Hidden)
							{
								LabelStyle labelStyle = new LabelStyle(edgeStyle);
								labelStyle.LabelText = writeDependencyType(edgeStyle.Dependency);
								GraphCompat.AddLabel(m_view.Graph, edge, labelParameter, labelStyle, string.Empty, null);
							}
						}
					}

					foreach (IEdge edge in m_view.Graph.Edges.ToList())
						if (edge.Labels.Count == 0)
						{
							EdgeStyleDecorator edgeStyle = edge.Style as EdgeStyleDecorator;
							if (!edgeStyle.Hidden)
							{
								LabelStyle labelStyle = new LabelStyle(edgeStyle);
								labelStyle.LabelText = writeDependencyType(edgeStyle.Dependency);
								labelStyle.IsDimmed = true;
								GraphCompat.AddLabel(m_view.Graph, edge, labelParameter, labelStyle, string.Empty, null);
							}
						}
				}
				else
				{
					foreach (IEdge edge in m_view.Graph.Edges.ToList())
					{
						EdgeStyleDecorator edgeStyle = edge.Style as EdgeStyleDecorator;
						if (!edgeStyle.Hidden)
						{
							LabelStyle labelStyle = new LabelStyle(edgeStyle);
							labelStyle.LabelText = writeDependencyType(edgeStyle.Dependency);
							GraphCompat.AddLabel(m_view.Graph, edge, labelParameter, labelStyle, string.Empty, null);
						}
					}
				}
				m_view.IsDirty = true;
			}
			catch (Exception Ex)
			{
				LoggException(Ex);
				throw;
			}
		}

		/// <summary>
		/// Makes the item the only selection and opens its stored CREATE script in a text editor
		/// window titled with the object name; the item must be a node.
		/// </summary>
		public void ShowScript(IModelItem currentItem)
		{
			INode currentNode = (INode)currentItem;

			m_view.GraphControl.Selection.Clear();
			m_view.GraphControl.Selection.SetSelected(currentItem, true);

			NodeStyle sscript = currentNode.Style as NodeStyle;

			TextEditorForm.ShowString(null, sscript.Object.Script, null, sscript.Object.ObjectName);
		}

		/// <summary>
		/// Sets Selected on every edge passed in, dimmed or not. A dimmed edge is undimmed, and its
		/// first label's dim flag is cleared only while labels are shown.
		/// </summary>
		public void UnDimEdges(List<IEdge> edges)
		{
			foreach (IEdge edge in edges)
			{
				EdgeStyleDecorator edgeStyle = edge.Style as EdgeStyleDecorator;
				edgeStyle.Selected = true;
				if (edgeStyle.Dimmed)
				{
					edgeStyle.Dimmed = false;
					if (m_model.ShowLabels)
						if (edge.Labels.Count > 0)
						{
							LabelStyle labelStyle1 = edge.Labels[0].Style as LabelStyle;
							labelStyle1.IsDimmed = false;
						}
				}
			}
		}

		/// <summary>
		/// Clears the Dimmed flag where it is set; callers repaint afterwards.
		/// </summary>
		public void UnDimNodes(List<INode> Nodes)
		{
			foreach (INode node in Nodes)
			{
				NodeStyle nodeStyle = node.Style as NodeStyle;
				if (nodeStyle.Dimmed)
					nodeStyle.Dimmed = false;
			}
		}

		/// <summary>
		/// Re-adds this node to the opposite lists of its neighbours: to their ReferencedBy when it
		/// references them, and to their Referencing when they reference it. It is the counterpart
		/// of UpdateNumberOfDependencies. Entries are appended without a presence check.
		/// </summary>
		public void UpdateDependenciesForNode(INode node)
		{
			NodeStyle nodeStyle = node.Style as NodeStyle;
			m_model.FocusedEdges.Clear();
			foreach (INode referencingNode in nodeStyle.Referencing.ToList())
			{
				NodeStyle referencing = referencingNode.Style as NodeStyle;
				referencing.ReferencedBy.Add(node);
			}
			foreach (INode referencedByNode in nodeStyle.ReferencedBy.ToList())
			{
				NodeStyle referencing = referencedByNode.Style as NodeStyle;
				referencing.Referencing.Add(node);
			}
			m_view.Graph.InvalidateDisplays();
		}

		/// <summary>
		/// Rebuilds the dependency tree from the control's current selection. There is a Selected
		/// objects root with one row per selected node, and below each the Referencing, Referenced
		/// by and Depending columns groups down to SelectedDepth levels. The model's SelectedNodes
		/// is replaced by the control selection, and dimming runs only when something is selected.
		/// </summary>
		public void UpdateDependencyTreeList()
		{
			foreach (var node in m_model.SelectedNodes)
			{
				NodeStyle nodeStyle = node.Style as NodeStyle;
				nodeStyle.Selected = false;
			}
			m_model.SelectedNodes.Clear();

			var selectedDepth = AppSettings.Instance.SelectedDepth;

			m_view.DependencyTreeList.ClearNodes();
			var selectedNodesNode = m_view.DependencyTreeList.Nodes.Add(new object[] { "Selected objects" });
			selectedNodesNode.ImageIndex = 17;
			selectedNodesNode.SelectImageIndex = selectedNodesNode.ImageIndex;
			var selectedNodes = m_view.GraphControl.Selection.SelectedNodes.ToList();
			foreach (var node in selectedNodes.ToList())
			{
				NodeStyle nodeStyle = node.Style as NodeStyle;
				nodeStyle.Selected = true;
				m_model.SelectedNodes.Add(node);

				var objectNode = selectedNodesNode.Nodes.Add(new object[] { FullObjectName(nodeStyle.Object) });

				objectNode.ImageIndex = GetIconIDForObject(nodeStyle.Object.ObjectClass);
				objectNode.SelectImageIndex = objectNode.ImageIndex;
				CreateDependencyTreeListNodesForGraphNode(objectNode, node, selectedDepth);
			}
			if (m_model.SelectedNodes.Count > 0)
				DimSelectedNodes();

			selectedNodesNode.ExpandAll();
			m_view.DependencyTreeList.OptionsView.AutoWidth = false;
			m_view.DependencyTreeList.BestFitColumns();
		}

		/// <summary>
		/// Removes the event's node from each neighbour's opposite list; the while loop repeats
		/// Remove until it returns false, so duplicate entries go as well.
		/// </summary>
		public void UpdateNumberOfDependencies(ItemEventArgs<INode> evt)
		{
			INode currentNode = evt.Item;
			NodeStyle nodeStyle = currentNode.Style as NodeStyle;
			m_model.FocusedEdges.Clear();
			foreach (INode referencingNode in nodeStyle.Referencing.ToList())
			{
				NodeStyle referencing = referencingNode.Style as NodeStyle;
				while (referencing.ReferencedBy.Remove(currentNode)) ;
			}
			foreach (INode referencedByNode in nodeStyle.ReferencedBy.ToList())
			{
				NodeStyle referencing = referencedByNode.Style as NodeStyle;
				while (referencing.Referencing.Remove(currentNode)) ;
			}
			m_view.Graph.InvalidateDisplays();
		}

		/// <summary>
		/// Shows, for each selected table, which objects depend on the given column. If several
		/// DependingColumns share the name, the last one wins, and a column with no referencing
		/// objects adds no row. Each selected node is expected to hold a TableViewModel.
		/// </summary>
		internal void UpdateDependencyTreeListForColumn(string column)
		{
			foreach (var node in m_model.SelectedNodes)
			{
				NodeStyle nodeStyle = node.Style as NodeStyle;
				nodeStyle.Selected = false;
			}
			m_model.SelectedNodes.Clear();

			m_view.DependencyTreeList.ClearNodes();
			var selectedNodes = m_view.GraphControl.Selection.SelectedNodes.ToList();
			TreeListNode selectedColumnNode = null;
			foreach (var node in selectedNodes.ToList())
			{
				NodeStyle nodeStyle = node.Style as NodeStyle;
				TableViewModel table = nodeStyle.Object as TableViewModel;
				nodeStyle.Selected = true;
				m_model.SelectedNodes.Add(node);

				DependingColumnModel DependingColumn = null;
				foreach (var dColumn in table.DependingColumns)
					if (dColumn.Name.Equals(column)) DependingColumn = dColumn;

				if (DependingColumn != null && DependingColumn.ReferencedObjects.Count > 0)
				{
					selectedColumnNode = m_view.DependencyTreeList.Nodes.Add(new object[] { column });

					if (DependingColumn.Icon == Icons.PrimaryKeyColumn)
						selectedColumnNode.ImageIndex = 22;
					else if (DependingColumn.Icon == Icons.ForeignKeyColumn)
						selectedColumnNode.ImageIndex = 18;
					else if (DependingColumn.Icon == Icons.UniqueKeyColumn)
						selectedColumnNode.ImageIndex = 43;
					else
						selectedColumnNode.ImageIndex = 6;
					selectedColumnNode.SelectImageIndex = selectedColumnNode.ImageIndex;

					if (DependingColumn?.ReferencedObjects.Count > 0)
					{
						foreach (ObjectColumnModel referencedColumnObject in DependingColumn?.ReferencedObjects)
							if (referencedColumnObject != null)
							{
								TreeListNode referencedColumn;
								if (!referencedColumnObject.DatabaseName.Equals(m_model.CurrentProject.Database))
									referencedColumn = selectedColumnNode.Nodes.Add(new object[] { referencedColumnObject.DatabaseName + "." + referencedColumnObject.SchemaName + "." + referencedColumnObject.ObjectName });
								else
									referencedColumn = selectedColumnNode.Nodes.Add(new object[] { referencedColumnObject.SchemaName + "." + referencedColumnObject.ObjectName });

								referencedColumn.ImageIndex = GetIconIDForObject(referencedColumnObject.ObjectClass);
								referencedColumn.SelectImageIndex = selectedColumnNode.ImageIndex;
							}
					}
				}
			}
			if (m_model.SelectedNodes.Count > 0)
				DimSelectedNodes();

			// Only the last column row added is expanded; with no row nothing is expanded.
			if (selectedColumnNode == null)
			{ }
			else
				selectedColumnNode.ExpandAll();

			m_view.DependencyTreeList.OptionsView.AutoWidth = false;
			m_view.DependencyTreeList.BestFitColumns();
		}

		/// <summary>
		/// Depth-limited walk along Referencing. A call with depth 3 adds the start node, its
		/// referenced nodes at 2 and theirs at 1, then stops at 0. A node already in SelectedNodes
		/// is neither added again nor expanded, which also ends cycles.
		/// </summary>
		void AddDependentObjects(INode node, int depth)
		{
			if (depth > 0)
			{
				NodeStyle selectedNode = node.Style as NodeStyle;
				if (!m_model.SelectedNodes.Contains(node))
				{
					m_model.SelectedNodes.Add(node);
					foreach (INode referencingNode in selectedNode.Referencing)
						AddDependentObjects(referencingNode, depth - 1);
				}
			}
		}

		/// <summary>
		/// Off the UI thread it re-posts itself with BeginInvoke and returns at once, so the root
		/// row can appear after the caller has moved on.
		/// </summary>
		private void AddRootNodeDependencyTreeList(DevExpress.XtraTreeList.TreeList treeList)
		{
			if (treeList.InvokeRequired)
			{
				DependencyTreeListDelegate delegateMethod = new DependencyTreeListDelegate(AddRootNodeDependencyTreeList);
				treeList.BeginInvoke(delegateMethod, new object[] { treeList });
			}
			else
			{
				var selectedNode = m_view.DependencyTreeList.Nodes.Add(new object[] { "Selected objects" });
				selectedNode.ImageIndex = 17;
				selectedNode.SelectImageIndex = selectedNode.ImageIndex;
			}
		}

		/// <summary>
		/// Each Apply*Layout method only builds a layout object and stores it with its name in the
		/// model; nothing moves until MorphLayout or a caller applies it.
		/// </summary>
		private void ApplyCicrularLayout()
		{
			SingleCycleLayout layout = new SingleCycleLayout();
			layout.MinimumNodeDistance = 45;
			m_model.Layout = layout;
			m_model.LayoutName = "Circular";
		}

		private void ApplyHierarchicalLayout()
		{
			// The hierarchic layout is stored under the name Orthogonal, so RerouteEdges treats it
			// like the orthogonal choice. DoLayout uses it for Orthogonal on graphs above 350
			// nodes.
			HierarchicLayout layout = new HierarchicLayout();
			m_model.Layout = layout;
			m_model.LayoutName = "Orthogonal";
		}

		private void ApplyOrganicLayout()
		{
			// Keeps nodes far apart (minimum distance 299) with low compactness, and disallows
			// node overlaps and node-edge overlaps.
			yWorks.Layout.Organic.OrganicLayout layout = new yWorks.Layout.Organic.OrganicLayout();
			layout.MinimumNodeDistance = 299;
			layout.CompactnessFactor = 0.1;
			layout.NodeOverlapsAllowed = false;
			layout.NodeEdgeOverlapAvoided = true;
			m_model.Layout = layout;
			m_model.LayoutName = "Organic";
		}

		private void ApplyOrthogonalLayout()
		{
			// Uses a grid spacing of 51 and a minimum length of 25 for the first, middle and last
			// edge segments; node labels are ignored in this pass.
			OrthogonalLayout layout = new OrthogonalLayout
			{
				LayoutStyle = yWorks.Layout.Orthogonal.LayoutStyle.Normal,
				GridSpacing = 51,
				SubgraphLayoutEnabled = false,
				EdgeLengthReduction = true,
				OptimizePerceivedBends = true,
				CrossingReduction = true,
				Randomization = true,
				FaceMaximization = false,
				FromSketchMode = false,
				EdgeLayoutDescriptor =
				{
					MinimumFirstSegmentLength = 25d,
					MinimumSegmentLength = 25d,
					MinimumLastSegmentLength = 25d,
				},
				ConsiderNodeLabels = false
			};
			m_model.Layout = layout;
			m_model.LayoutName = "Orthogonal";
		}

		private void ApplyRadialLayout()
		{
			RadialLayout layout = new RadialLayout();
			m_model.Layout = layout;
			m_model.LayoutName = "Radial";
		}

		private void ChangeVisability(TreeListNode node, string text)
		{
			// Only level-3 rows, the object entries, are tested; rows above are only descended
			// into, and each object's child rows follow its visibility.
			if (node.Level == 3)
			{
				bool nodeShouldBeShown;
				if (string.IsNullOrEmpty(text) || node.GetValue(0).ToString().ToUpper().Contains(text))
					nodeShouldBeShown = true;
				else
					nodeShouldBeShown = false;
				SetChildsVisability(node, nodeShouldBeShown);
			}
			else
				foreach (TreeListNode n in node.Nodes.ToList())
					ChangeVisability(n, text);

		}

		/// <summary>
		/// Walks up to the root recomputing each ancestor: all children checked gives Checked, some
		/// gives Indeterminate and none gives Unchecked. With 2 of 3 children checked the parent
		/// becomes Indeterminate and its Checked property is left unchanged.
		/// </summary>
		private void CheckUncheckParentNodes(TreeListNode node)
		{
			TreeListNode parentNode = node.ParentNode;
			while (parentNode != null)
			{
				if (parentNode.Nodes.All(x => x.Checked == true))
				{
					parentNode.CheckState = CheckState.Checked;
					parentNode.Checked = true;
				}
				else
				{
					bool Is_any_checked = parentNode.Nodes.Any(x => x.Checked);
					if (Is_any_checked)
					{
						parentNode.CheckState = CheckState.Indeterminate;
					}
					else
					{
						parentNode.CheckState = CheckState.Unchecked;
						parentNode.Checked = false;
					}
				}
				parentNode = parentNode.ParentNode;
			}
		}

		/// <summary>
		/// Same thread marshalling as AddRootNodeDependencyTreeList, so when called off the UI
		/// thread the list may be cleared after the caller continues.
		/// </summary>
		private void ClearDependencyTreeList(DevExpress.XtraTreeList.TreeList treeList)
		{
			if (treeList.InvokeRequired)
			{
				DependencyTreeListDelegate delegateMethod = new DependencyTreeListDelegate(ClearDependencyTreeList);
				treeList.BeginInvoke(delegateMethod, new object[] { treeList });
			}
			else
			{
				m_view.DependencyTreeList.ClearNodes();
			}
		}

		private void ClearGraphNodes(GraphControl graphControl)
		{
			if (graphControl.InvokeRequired)
			{
				GraphControlDelegate delegateMethod = new GraphControlDelegate(ClearGraphNodes);
				graphControl.BeginInvoke(delegateMethod, new object[] { graphControl });
			}
			else
			{
				graphControl.Graph.Clear();
			}
		}

		/// <summary>
		/// Removes every row deeper than level 2, together with its sub-rows, and keeps the rows at
		/// level 2 and above.
		/// </summary>
		private void ClearObjectBrowser(TreeListNode viewObjectBrowserRootNode)
		{
			if (viewObjectBrowserRootNode.Level > 2)
				viewObjectBrowserRootNode.Remove();
			else
				foreach (TreeListNode rootNode in viewObjectBrowserRootNode.Nodes.ToList())
				{
					ClearObjectBrowser(rootNode);
				}
		}

		/// <summary>
		/// Groups the dependencies into Foreign key, Schema (SchemaDdl or SchemaBinding) and
		/// Executable (every other type) rows and recurses into each dependency's graph node with
		/// the remaining depth. Lookups in nodes compare ObjectName only: the icon uses the first
		/// match, where First throws when there is none, and the recursion uses the last match. A
		/// null match is treated as a leaf by the callee.
		/// </summary>
		private void CreateDependencyTreeListNodesForGraphDependencies(TreeListNode treeListNode, IList<DependencyModel> dependencies, IList<INode> nodes, int depth)
		{
			treeListNode.ImageIndex = 17;
			treeListNode.SelectImageIndex = treeListNode.ImageIndex;
			IList<INode> references = new List<INode>();
			IList<DependencyModel> foreignKeyDependencies =
							dependencies.Where(d => d.DependencyType == ObjectDependency.ForeignKey).ToList();
			if (foreignKeyDependencies.Count > 0)
			{
				var foreignKeyNode = treeListNode.Nodes.Add(new object[] { "Foreign key" });
				foreignKeyNode.ImageIndex = 18;
				foreignKeyNode.SelectImageIndex = foreignKeyNode.ImageIndex;
				foreach (var dependency in foreignKeyDependencies.ToList())
				{
					string schemaName = dependency.SchemaName;
					string fullName;

					// Names get a database prefix only when the dependency lives outside the
					// project's database, the same rule FullObjectName uses.
					if (!dependency.DatabaseName.Equals(m_model.CurrentProject.Database))
						fullName = dependency.DatabaseName + "." + schemaName + "." + dependency.ObjectName;
					else
						fullName = schemaName + "." + dependency.ObjectName;

					var childNode = foreignKeyNode.Nodes.Add(new object[] { fullName });
					childNode.ImageIndex =
											GetIconIDForObject(nodes
																.Select((x) => x.Style as NodeStyle)
																.Where((x) => x.Object.ObjectName == dependency.ObjectName)
																.First().Object.ObjectClass);
					childNode.SelectImageIndex = childNode.ImageIndex;

					INode node = null;
					foreach (var graph in nodes)
					{
						NodeStyle style = (graph.Style as NodeStyle);
						if (style.Object.ObjectName.Equals(dependency.ObjectName))
							node = graph;
					}

					CreateDependencyTreeListNodesForGraphNode(childNode, node, depth);
				}
			}

			IList<DependencyModel> schemaDependencies =
						dependencies.Where(d => d.DependencyType == ObjectDependency.SchemaDdl || d.DependencyType == ObjectDependency.SchemaBinding).ToList();
			if (schemaDependencies.Count > 0)
			{
				var schemaNode = treeListNode.Nodes.Add(new object[] { "Schema" });
				schemaNode.ImageIndex = 47;
				schemaNode.SelectImageIndex = schemaNode.ImageIndex;
				foreach (var dependency in schemaDependencies.ToList())
				{
					string schemaName = dependency.SchemaName;
					string fullName;

					if (!dependency.DatabaseName.Equals(m_model.CurrentProject.Database))
						fullName = dependency.DatabaseName + "." + schemaName + "." + dependency.ObjectName;
					else
						fullName = schemaName + "." + dependency.ObjectName;

					var childNode = schemaNode.Nodes.Add(new object[] { fullName });
					childNode.ImageIndex =
											GetIconIDForObject(nodes
																.Select((x) => x.Style as NodeStyle)
																.Where((x) => x.Object.ObjectName == dependency.ObjectName)
																.First().Object.ObjectClass);
					childNode.SelectImageIndex = childNode.ImageIndex;
					INode node = null;
					foreach (var graph in nodes)
					{
						NodeStyle style = (graph.Style as NodeStyle);
						if (style.Object.ObjectName.Equals(dependency.ObjectName))
							node = graph;
					}

					CreateDependencyTreeListNodesForGraphNode(childNode, node, depth);
				}
			}

			IList<DependencyModel> procedureDependencies =
						dependencies.Where(d => d.DependencyType != ObjectDependency.SchemaDdl && d.DependencyType != ObjectDependency.SchemaBinding
										&& d.DependencyType != ObjectDependency.ForeignKey).ToList();

			if (procedureDependencies.Count > 0)
			{
				var procedureNode = treeListNode.Nodes.Add(new object[] { "Executable" });
				procedureNode.ImageIndex = 49;
				procedureNode.SelectImageIndex = procedureNode.ImageIndex;
				foreach (var dependency in procedureDependencies.ToList())
				{
					string schemaName = dependency.SchemaName;
					string fullName;

					if (!dependency.DatabaseName.Equals(m_model.CurrentProject.Database))
						fullName = dependency.DatabaseName + "." + schemaName + "." + dependency.ObjectName;
					else
						fullName = schemaName + "." + dependency.ObjectName;

					var childNode = procedureNode.Nodes.Add(new object[] { fullName });
					childNode.ImageIndex =
															GetIconIDForObject(nodes
																.Select((x) => x.Style as NodeStyle)
																.Where((x) => x.Object.ObjectName == dependency.ObjectName)
																.First().Object.ObjectClass);
					childNode.SelectImageIndex = childNode.ImageIndex;
					INode node = null;
					foreach (var graph in nodes)
					{
						NodeStyle style = (graph.Style as NodeStyle);
						if (style.Object.ObjectName.Equals(dependency.ObjectName))
							node = graph;
					}

					CreateDependencyTreeListNodesForGraphNode(childNode, node, depth);
				}
			}
		}

		/// <summary>
		/// depth counts the remaining levels; 0 stops at once, and the value is decremented before
		/// any recursion. Referencing rows come from the node's own Dependencies that match a
		/// Referencing neighbour by name and schema.
		/// </summary>
		private void CreateDependencyTreeListNodesForGraphNode(TreeListNode treeListNode, INode node, int depth)
		{
			if (depth != 0)
			{
				depth--;

				if (node == null)
					return;

				var nodeStyle = node.Style as NodeStyle;


				List<DependencyModel> listOfReferncingObjects = new List<DependencyModel>();
				foreach (DependencyModel dependency in nodeStyle.Object.Dependencies.ToList())
					if (nodeStyle.Referencing.Where(x => (x.Style as NodeStyle).Object.ObjectName.Equals(dependency.ObjectName)
											 && (x.Style as NodeStyle).Object.SchemaName.Equals(dependency.SchemaName)).Count() != 0)
						listOfReferncingObjects.Add(dependency);

				if (listOfReferncingObjects.Count > 0)
				{
					var referencingNode = treeListNode.Nodes.Add(new object[] { "Referencing" });
					referencingNode.SelectImageIndex = 17;
					CreateDependencyTreeListNodesForGraphDependencies(referencingNode, listOfReferncingObjects, nodeStyle.Referencing, depth);
				}

				List<DependencyModel> listOfReferencedByObjects = new List<DependencyModel>();
				// Referenced by rows are built rather than read: each referrer's first dependency
				// pointing back to this node supplies the type, and a new DependencyModel names
				// the referrer. The grouping therefore reflects the type of the edge.
				nodeStyle.ReferencedBy.ToList().ForEach((x) =>
				{
					// listOfReferncingObjects is reused as a scratch list per referrer; its
					// earlier contents were already handed to the Referencing group above.
					listOfReferncingObjects = new List<DependencyModel>();
					var reverseNode =
											(x.Style as NodeStyle)
												.Object.Dependencies
													.ToList()
														.Where((y) =>
															y.ObjectName.Equals(nodeStyle.Object.ObjectName) &&
															y.SchemaName.Equals(nodeStyle.Object.SchemaName)
												).FirstOrDefault<DependencyModel>();

					if (reverseNode != null)
						listOfReferncingObjects.Add(reverseNode);
					foreach (var referencedDependency in listOfReferncingObjects.ToList())
					{
						var referencedDependee = x.Style as NodeStyle;
						var objectDependency = new DependencyModel();

						objectDependency.DependencyType = referencedDependency.DependencyType;
						objectDependency.ObjectName = referencedDependee.Object.ObjectName;
						objectDependency.SchemaName = referencedDependee.Object.SchemaName;
						objectDependency.DatabaseName = referencedDependee.Object.DatabaseName;
						objectDependency.ServerName = referencedDependee.Object.ServerName;

						listOfReferencedByObjects.Add(objectDependency);
					}

				});

				if (listOfReferencedByObjects.Count > 0)
				{
					var referencedByNode = treeListNode.Nodes.Add(new object[] { "Referenced by" });
					referencedByNode.SelectImageIndex = 17;
					CreateDependencyTreeListNodesForGraphDependencies(referencedByNode, listOfReferencedByObjects, nodeStyle.ReferencedBy, depth);
				}

				// Depending columns are listed only when that setting is on and the object is a
				// table or view, using the same icon precedence as the browser.
				if (DeContext.Instance.ShowColumnDependencies)
					if (nodeStyle.Object.ObjectClass == ItemClass.TableView || nodeStyle.Object.ObjectClass == ItemClass.Table)
					{
						TableViewModel table = nodeStyle.Object as TableViewModel;
						if (table.DependingColumns.Count > 0)
						{
							var columnsNode = treeListNode.Nodes.Add(new object[] { "Depending columns" });
							columnsNode.ImageIndex = 17;
							columnsNode.SelectImageIndex = columnsNode.ImageIndex;
							foreach (var dependingColumn in table.DependingColumns)
							{
								var currentColumnNode = columnsNode.Nodes.Add(new object[] { dependingColumn.Name });
								if (dependingColumn.Icon == Icons.PrimaryKeyColumn)
									currentColumnNode.ImageIndex = 22;
								else if (dependingColumn.Icon == Icons.ForeignKeyColumn)
									currentColumnNode.ImageIndex = 18;
								else if (dependingColumn.Icon == Icons.UniqueKeyColumn)
									currentColumnNode.ImageIndex = 43;
								else
									currentColumnNode.ImageIndex = 6;
								currentColumnNode.SelectImageIndex = currentColumnNode.ImageIndex;

								foreach (var referencedColumnObject in dependingColumn.ReferencedObjects)
									if (referencedColumnObject != null)
									{
										TreeListNode referencedColumn;
										if (!referencedColumnObject.DatabaseName.Equals(m_model.CurrentProject.Database))
											referencedColumn = currentColumnNode.Nodes.Add(new object[] { referencedColumnObject.DatabaseName + "." + referencedColumnObject.SchemaName + "." + referencedColumnObject.ObjectName });
										else
											referencedColumn = currentColumnNode.Nodes.Add(new object[] { referencedColumnObject.SchemaName + "." + referencedColumnObject.ObjectName });

										referencedColumn.ImageIndex = GetIconIDForObject(referencedColumnObject.ObjectClass);
										referencedColumn.SelectImageIndex = referencedColumn.ImageIndex;
									}
							}
						}
					}
			}
		}

		/// <summary>
		/// For each node in the given lists, adds its neighbours to nodes and its incident edges to
		/// edges, the edges without duplicates. With depthlvl true it recurses once more with
		/// false, so there are at most two levels of recursion.
		/// </summary>
		private void DependencyDepthSelectedNodes(IList<INode>[] parentNodeLists, List<INode> nodes, List<IEdge> edges, bool depthlvl)
		{
			foreach (var parentNodeList in parentNodeLists)
			{
				foreach (var node in parentNodeList)
				{
					var nodeStyle = node.Style as NodeStyle;
					nodes.AddRange(nodeStyle.Referencing);
					nodes.AddRange(nodeStyle.ReferencedBy);
					foreach (var inedges in m_view.Graph.InEdgesAt(node))
						if (!edges.Contains(inedges))
							edges.Add(inedges);

					foreach (var outedges in m_view.Graph.OutEdgesAt(node))
						if (!edges.Contains(outedges))
							edges.Add(outedges);

					if (depthlvl)
					{
						DependencyDepthSelectedNodes(new IList<INode>[] { nodeStyle.Referencing, nodeStyle.ReferencedBy }, nodes, edges, false);
					}


				}
			}
		}

		/// <summary>
		/// Dims only edges not already dimmed, and dims the first label too while labels are shown.
		/// </summary>
		private void DimEdges(List<IEdge> dimEdges)
		{
			foreach (IEdge edge in dimEdges)
			{
				EdgeStyleDecorator edgeStyle = edge.Style as EdgeStyleDecorator;
				if (!edgeStyle.Dimmed)
				{
					edgeStyle.Dimmed = true;
					if (m_model.ShowLabels)
						if (edge.Labels.Count > 0)
						{
							LabelStyle labelStyle1 = edge.Labels[0].Style as LabelStyle;
							labelStyle1.IsDimmed = true;
						}
				}
			}
		}

		/// <summary>
		/// Maps a layout name to its Apply method; unknown names and null leave m_model.Layout and
		/// LayoutName unchanged. For Orthogonal the node count of the view graph decides: above 350
		/// nodes the hierarchic layout is used instead.
		/// </summary>
		private void DoLayout(string layout)
		{
			switch (layout)
			{
				case "Organic":
					ApplyOrganicLayout();
					break;

				case "Circular":
					ApplyCicrularLayout();
					break;

				case "Hierarchical":
					ApplyHierarchicalLayout();
					break;

				case "Orthogonal":
					if (m_view.Graph.Nodes.Count > 350)
						ApplyHierarchicalLayout();
					else
						ApplyOrthogonalLayout();

					break;

				case "Radial":
					ApplyRadialLayout();
					break;

				default:
					break;
			}
		}

		/// <summary>
		/// Confirms the file exists before offering to open it. Yes hands the path to
		/// Process.Start, and only FileNotFoundException is caught there. exportType is substituted
		/// into the localized message format.
		/// </summary>
		private void ExportCompleted(string fileLocation, string exportType)
		{
			StringBuilder strMsg = new StringBuilder();

			if (File.Exists(fileLocation))
			{
				strMsg.AppendFormat(GuiStrings.ExportCompletedPartOne, exportType)
							.AppendLine().AppendLine();

				strMsg.AppendLine(fileLocation).AppendLine();
				strMsg.AppendLine(GuiStrings.ExportCompletedPartTwo);

				var result = MetroMessage.Message(m_view, strMsg.ToString(), MessageBoxButtons.YesNo, MessageBoxIcon.Information);

				if (result == DialogResult.Yes)
				{
					try
					{
						System.Diagnostics.Process.Start(fileLocation);
					}
					catch (FileNotFoundException exc)
					{
						MetroMessage.Warning(m_view, ExportFailed(exportType, exc.Message), MessageBoxButtons.OK);
						Logger.Exception(exc);
					}
				}
			}
			else
			{
				strMsg.AppendFormat(GuiStrings.ExportFailed, exportType);
				strMsg.Append(", file doesn't exist");
				MetroMessage.Warning(m_view, strMsg.ToString(), MessageBoxButtons.OK);
			}
		}

		/// <summary>
		/// Builds the failure text from the localized format with the export type, then a space and
		/// the detail text.
		/// </summary>
		private string ExportFailed(string exportType, string exportError)
		{
			StringBuilder strMsg = new StringBuilder();

			strMsg.AppendFormat(GuiStrings.ExportFailed, exportType);
			strMsg.Append(" ");
			strMsg.Append(exportError);

			return strMsg.ToString();
		}

		private string ExportGrafForPdf(string filename, RectD exportRect)
		{
			// Returns the name of the temporary file ImageExporter wrote for the PDF or DOCX step.
			ImageExporter imgExport = new ImageExporter(m_view.GraphControl);
			return imgExport.ExportImageForPdf(filename, exportRect);
		}

		/// <summary>
		/// With filtering off, the original list is returned as it is. With it on, a new list keeps
		/// only the entries whose schema.name appears in filterList.
		/// </summary>
		private IList<ParsedObject> FilterObjects(bool filter, List<string> filterList, IList<ParsedObject> list)
		{
			IList<ParsedObject> objectList;
			if (filter)
			{
				objectList = new List<ParsedObject>();

				foreach (ParsedObject @object in list)
					if (IncludeObject(@object, filterList))
						objectList.Add(@object);
			}
			else
			{
				objectList = list;
			}

			return objectList;
		}

		/// <summary>
		/// Selects the node alone, runs ItemClicked to dim around it, then pans to its centre at
		/// the current zoom. A node at (100, 200) sized 80 by 40 is centred on (140, 220).
		/// </summary>
		private void FocusAndSelectNode(INode node)
		{
			m_view.GraphControl.Selection.Clear();
			m_view.GraphControl.Selection.SetSelected(node, true);
			ItemClicked(node);

			var point = new PointD(node.Layout.X + node.Layout.Width / 2, node.Layout.Y + node.Layout.Height / 2);
			m_view.GraphControl.ZoomTo(new PointD(point.X, point.Y), m_view.GraphControl.Zoom);
		}

		private void FocusNode(INode node)
		{
			// Pans to the node's centre without touching the selection or the zoom.
			var point = new PointD(node.Layout.X + node.Layout.Width / 2, node.Layout.Y + node.Layout.Height / 2);
			m_view.GraphControl.ZoomTo(new PointD(point.X, point.Y), m_view.GraphControl.Zoom);
		}

		/// <summary>
		/// Type maps to Datatypes and any type starting with Ddl to DDLTriggers; every other type
		/// string gets an s appended. The result names the folder in the image-map links.
		/// </summary>
		private string GetFolder(string objectType)
		{
			if (objectType.Equals("Type"))
				return "Datatypes";
			else
				if (objectType.StartsWith("Ddl"))
				return "DDLTriggers";
			else
				return objectType + "s";
		}

		/// <summary>
		/// Maps an ItemClass to an index in the tree lists' image collection. Several classes share
		/// an index, and unmapped classes get 0.
		/// </summary>
		private int GetIconIDForObject(ItemClass type)
		{
			int objectID;
			switch (type)
			{
				case ItemClass.Reserved:
					objectID = 44;
					break;

				case ItemClass.Table:
					objectID = 1;
					break;

				case ItemClass.View:
					objectID = 2;
					break;

				case ItemClass.StoredProcedure:
					objectID = 3;
					break;

				case ItemClass.ExtendedStoredProcedure:
					objectID = 5;
					break;

				case ItemClass.ScalarFunction:
					objectID = 7;
					break;

				case ItemClass.InlineTableValueFunction:
					objectID = 8;
					break;

				case ItemClass.TableValueFunction:
					objectID = 8;
					break;

				case ItemClass.AggregateFunction:
					objectID = 12;
					break;

				case ItemClass.DefaultConstraint:
					objectID = 15;
					break;

				case ItemClass.UniqueConstraint:
					objectID = 10;
					break;

				case ItemClass.CheckConstraint:
					objectID = 16;
					break;

				case ItemClass.PrimaryKeyConstraint:
					objectID = 36;
					break;

				case ItemClass.ForeignKeyConstraint:
					objectID = 19;
					break;

				case ItemClass.SynonymQueue:
					objectID = 22;
					break;

				case ItemClass.SynonymService:
					objectID = 19;
					break;

				case ItemClass.RenameEntityPattern:
					objectID = 41;
					break;

				case ItemClass.SchemaBinding:
					objectID = 42;
					break;

				case ItemClass.DDLTrigger:
					objectID = 23;
					break;

				case ItemClass.Trigger:
					objectID = 4;
					break;

				case ItemClass.Index:
					objectID = 6;
					break;

				case ItemClass.ColumnSet:
					objectID = 6;
					break;

				case ItemClass.XMLIndex:
					objectID = 6;
					break;

				case ItemClass.FullTextIndex:
					objectID = 6;
					break;

				case ItemClass.SpatialIndex:
					objectID = 6;
					break;

				case ItemClass.Constraint:
					objectID = 25;
					break;

				case ItemClass.CheckConstraintColumn:
					objectID = 26;
					break;

				case ItemClass.DefaultConstraintColumn:
					objectID = 27;
					break;

				case ItemClass.PrimaryKeyColumn:
					objectID = 21;
					break;

				case ItemClass.ColumnStatus:
					objectID = 8;
					break;

				case ItemClass.ClrColumnProperty:
					objectID = 32;
					break;

				case ItemClass.XmlColumnProperty:
					objectID = 33;
					break;

				case ItemClass.PhysicalColumn:
					objectID = 34;
					break;

				case ItemClass.Column:
					objectID = 15;
					break;

				case ItemClass.PartitionFunction:
					objectID = 17;
					break;

				case ItemClass.PartitionScheme:
					objectID = 18;
					break;

				case ItemClass.QueueType:
					objectID = 20;
					break;

				case ItemClass.MessageType:
					objectID = 29;
					break;

				case ItemClass.Service:
					objectID = 9;
					break;

				case ItemClass.Contract:
					objectID = 31;
					break;

				case ItemClass.ClrAssembly:
					objectID = 14;
					break;

				case ItemClass.Type:
					objectID = 13;
					break;

				case ItemClass.ClrUdtPropery:
					objectID = 35;
					break;

				case ItemClass.UddtPropery:
					objectID = 34;
					break;

				case ItemClass.FileGroup:
					objectID = 39;
					break;

				case ItemClass.Permission:
					objectID = 23;
					break;

				case ItemClass.LogInLogin:
					objectID = 46;
					break;

				case ItemClass.WindowsWellKnownLogIn:
					objectID = 30;
					break;

				case ItemClass.DMTree:
					objectID = 40;
					break;

				case ItemClass.XMLSchema:
					objectID = 29;
					break;

				case ItemClass.Rule:
					objectID = 25;
					break;

				case ItemClass.FileName:
					objectID = 45;
					break;

				case ItemClass.Default:
					objectID = 47;
					break;

				default:
					objectID = 0;
					break;
			}

			return objectID;
		}

		private ParsedObject GetParsedObject(IList<ParsedObject> objects, SelsaRen.Common.Dependency.Dependency dependency)
		{
			// Matches by schema and name only and returns the first match, or null.
			return objects
							.FirstOrDefault(x => IsParsedObjectEqual(x, dependency));
		}

		/// <summary>
		/// Shared tail of both load paths. It sets the status captions, stores the layout and
		/// filter names, rebuilds HiddenNodes from the loaded styles' Hidden flags, fits the view
		/// and refreshes the filter. It then restores theme, style, labels, dependency filter and
		/// neighbour lists, and marks the view clean.
		/// </summary>
		private void HandleOpen(string fileName, string server, string database, string layoutName, string showDependencies, bool showLabels, bool hideUnreferrenced, bool showColumns = false)
		{
			m_view.ServerLabel.Caption = server;
			m_view.DatabaseLabel.Caption = database;
			m_view.ObjectNumberLabel.Caption = m_view.Graph.Nodes.Count.ToString() + " objects";
			SetStatusLoaded(m_view.ServerLabel.Caption, m_view.DatabaseLabel.Caption, m_view.ObjectNumberLabel.Caption);

			m_model.LayoutName = layoutName;
			m_model.ShowDependencies = showDependencies;

			foreach (INode node in m_view.Graph.Nodes.ToList())
			{
				NodeStyle nodeStyle = node.Style as NodeStyle;
				if (nodeStyle.Hidden)
					m_model.HiddenNodes.Add(node);
			}

			m_view.GraphControl.FitGraphBounds();
			if (m_view.Graph is FilteredGraphWrapper wrapper)
				wrapper.NodePredicateChanged();

			// ShowColumns skips restyling while this flag is false, so setting the button here
			// only updates its state and leaves the loaded node sizes as stored.
			m_enableShowColumn = false;
			m_view.ShowColumnsButtonChecked = showColumns;
			m_enableShowColumn = true;

			UpdateNodeTheme();
			SetStyle();
			m_model.ShowLabels = showLabels;
			ShowDependencies(m_model.ShowDependencies, load: true);
			// Rebuilds the Referencing and ReferencedBy lists of the loaded nodes from each
			// object's Dependencies.
			UpdateDependenciesForNodes();
			m_view.Graph.InvalidateDisplays();
			m_view.IsDirty = false;
			Logger.Info($"Successfully loaded project {fileName}");
			CopyProjectToAppOptions();
		}

		private void HideGraphNodeFromObjectBrowser(string name, string type)
		{
			// Searches the visible graph nodes, then refreshes the filter so the hidden node drops
			// out of view.
			UpdateNodeFromObjectBrowser(HideNode, name, type, m_view.Graph.Nodes.ToList());
			if (m_view.Graph is FilteredGraphWrapper wrapper)
				wrapper.NodePredicateChanged();
		}

		/// <summary>
		/// In UI mode it first unchecks the node's browser row, then flags the style Hidden and
		/// records the node in HiddenNodes. Exceptions are logged and rethrown with throw; so the
		/// original stack trace is kept.
		/// </summary>
		private void HideNode(INode node)
		{
			try
			{
				if (!m_model.IsConsoleMode)
					HideNodeFromObjectBrowserFromGraph(node);

				NodeStyle nodeStyle = node.Style as NodeStyle;
				nodeStyle.Hidden = true;
				m_model.HiddenNodes.Add(node);
				m_view.IsDirty = true;
			}
			catch (Exception Ex)
			{
				LoggException(Ex);
				throw;
			}
		}

		private void HideNodeFromObjectBrowserFromGraph(INode item)
		{
			UpdateNodeFromObjectBrowserFromGraph(HideNodeFromObjectBrowserFromGraphDelegate, item);
		}

		private void HideNodeFromObjectBrowserFromGraphDelegate(TreeListNode node)
		{
			node.Checked = false;
		}

		/// <summary>
		/// A node is hidden when none of its edges is visible, which includes a node with no edges
		/// at all; otherwise it is unhidden.
		/// </summary>
		private void HideNodesWithHiddenEdges()
		{
			foreach (INode node in m_view.Graph.Nodes.ToList())
			{
				bool hideNode = true;
				List<IEdge> edges = m_view.Graph.InEdgesAt(node).ToList();
				edges.AddRange(m_view.Graph.OutEdgesAt(node).ToList());
				foreach (IEdge edge in edges)
				{
					EdgeStyleDecorator edgeStyle = edge.Style as EdgeStyleDecorator;
					if (!edgeStyle.Hidden)
						hideNode = false;
				}

				if (hideNode)
					HideNode(node);
				else
					UnhideNode(node);
			}
		}

		/// <summary>
		/// Applies a browser row's check state to the graph for that row and its descendants down
		/// to level 3. The parent row's text is passed as the type, so for an object row it is the
		/// type group. Rows whose name and type match no graph node change nothing.
		/// </summary>
		private void HideOrUnhideForAllSubNodes(TreeListNode node)
		{
			if (node.Level < 4)
			{
				string nodeType = string.Empty;
				if (node.ParentNode != null)
					nodeType = node.ParentNode.GetValue(0).ToString();

				HideOrUnhideGraphNodeFromObjectBrowser(node.GetValue(0).ToString(), nodeType, node.Checked);
				foreach (TreeListNode subNode in node.Nodes.ToList())
					HideOrUnhideForAllSubNodes(subNode);
			}
		}

		private void ImageExportToFile(string fileName, string format, RectD exportRect)
		{
			// Delegates to ImageExporter; format is a MIME-style string such as image/png.
			ImageExporter imgExport = new ImageExporter(m_view.GraphControl);
			imgExport.ExportImageToFile(fileName, format, exportRect);
		}

		/// <summary>
		/// Exact, case-sensitive match of schema.name: an object Orders in schema dbo matches only
		/// the entry dbo.Orders.
		/// </summary>
		private bool IncludeObject(ParsedObject @object, List<string> filterList)
		{
			string schemaName = @object.SchemaName;
			string objectName = schemaName + "." + @object.ObjectName;
			return filterList.Contains(objectName);
		}

		/// <summary>
		/// Looks only under the first and last children of the browser root. It returns true only
		/// when the matching type row is unchecked and not indeterminate; an unmatched type counts
		/// as not hidden.
		/// </summary>
		private bool IsObjectTypeHidden(string type)
		{
			List<TreeListNode> treeNodes = new List<TreeListNode>();

			treeNodes.AddRange(m_view.ObjectBrowserRootNode.FirstNode.Nodes);
			treeNodes.AddRange(m_view.ObjectBrowserRootNode.LastNode.Nodes);

			foreach (TreeListNode node in treeNodes)
			{
				string treeNodeType = node.GetValue(0).ToString();
				if (treeNodeType.Equals(type))
				{
					if (!node.Checked)
					{
						if (node.CheckState == CheckState.Indeterminate)
							return false;
						else
							return true;
					}

					return false;
				}
			}

			return false;
		}

		private bool IsParsedObjectEqual(ParsedObject parsedObject, SelsaRen.Common.Dependency.Dependency dependency)
		{
			// Compares schema and object name only; server and database are ignored.
			return parsedObject.SchemaName.Equals(dependency.SchemaName) && parsedObject.ObjectName.Equals(dependency.ObjectName);
		}

		/// <summary>
		/// The first table or view found, visible or hidden, decides from its draw style; with
		/// none, the result is false.
		/// </summary>
		private bool IsShowColumnChecked()
		{
			List<NodeStyle> styleList = m_view.Graph.Nodes.Concat(m_model.HiddenNodes).Select(x => x.Style as NodeStyle).ToList();
			foreach (NodeStyle nst in styleList.ToList())
				if (nst.Object.ObjectClass == ItemClass.TableView || nst.Object.ObjectClass == ItemClass.Table)
				{
					if (nst.DrawNodeStyle is DrawNodeStyleWithIconsShowColumnsTable || nst.DrawNodeStyle is DrawNodeStyleShowColumnsTable)
						return true;
					else
						return false;

				}

			return false;
		}

		/// <summary>
		/// For each dependency that names another parsed object by all four name parts and lists
		/// columns, every column other than * is recorded on the referenced table. The record is a
		/// DependingColumnModel pointing back at the depending object. Nothing is recorded when the
		/// referenced model has no column list or the depending model is missing from m_model.
		/// </summary>
		private void LoadDependingColumns(IList<ParsedObject> list)
		{
			foreach (var parsedObject in list.ToList())
				foreach (var dependency in parsedObject.Dependencies)
					foreach (var dependee in list.ToList())
						if (dependency.ObjectName.Equals(dependee.ObjectName) & dependency.SchemaName.Equals(dependee.SchemaName) &
										dependency.DatabaseName.Equals(dependee.DatabaseName) & dependency.ServerName.Equals(dependee.ServerName))
							if (dependency.Columns.Count > 0)
							{
								foreach (var column in dependency.Columns)
									if (!column.Name.Equals("*"))
									{
										ObjectModel dependeeTable = m_model.GetObject(dependee.DatabaseName, dependee.ObjectName, dependee.SchemaName);
										if (dependeeTable != null)
										{
											TableViewModel DependeeTable = dependeeTable as TableViewModel;

											// The icon comes from the referenced table's column
											// flags, foreign key first; a column name not found
											// there keeps the TableView icon.
											Icons DependingColumnIcon = Icons.TableView;
											if (DependeeTable?.Columns != null)
											{
												foreach (var dependentColumn in DependeeTable.Columns.ToList())
													if (column.Name.Equals(dependentColumn.Name))
													{
														if (dependentColumn.IsForeignKey)
															DependingColumnIcon = Icons.ForeignKeyColumn;
														else if (dependentColumn.IsPrimaryKey)
															DependingColumnIcon = Icons.PrimaryKeyColumn;
														else if (dependentColumn.IsUniqueKey)
															DependingColumnIcon = Icons.UniqueKeyColumn;
													}
												var objectDependingColumn = m_model.GetObject(parsedObject.DatabaseName, parsedObject.ObjectName, parsedObject.SchemaName);

												if (objectDependingColumn != null)
												{
													DependingColumnModel colModel = new DependingColumnModel(column.Name, objectDependingColumn, DependingColumnIcon);

													DependeeTable?.AddDependingColumn(colModel);
												}
											}
										}
									}
							}
		}

		/// <summary>
		/// Reads plain GraphML. The ServerAndDatabase registry value is a semicolon list: server,
		/// database, layout, dependency filter, labels flag and unreferenced flag. The two flags
		/// are true only for the exact text True, so srv;db;Organic;All;True;False restores labels.
		/// Without that value HandleOpen is skipped. A value with fewer than six parts throws
		/// inside the try and ends in the incorrect-format warning.
		/// </summary>
		private void LoadProjectFirstVersion(string fileName)
		{
			try
			{
				Logger.Info("Loading first version started");
				GraphMLIOHandler graphmlHandlerHtml = new GraphMLIOHandler();
				graphmlHandlerHtml.ClearGraphBeforeRead = true;
				var valueInput = graphmlHandlerHtml.AddRegistryInputMapper<IGraph, string>("ServerAndDatabase");
				graphmlHandlerHtml.Read(m_view.Graph, fileName);
				string serverAndDatabase = GraphCompat.GetValue(valueInput.Value, m_view.Graph);
				if (!string.IsNullOrEmpty(serverAndDatabase))
				{
					string[] setValues = serverAndDatabase.Split(';');
					HandleOpen(fileName, setValues[0], setValues[1], setValues[2], setValues[3],
										string.Equals(setValues[4], "True"), string.Equals(setValues[5], "True"));
				}
				Logger.Info("Loading first version finished");
			}
			catch (Exception Ex)
			{
				LoggException(Ex);
				MetroMessage.Warning(m_view, GuiStrings.IncorrectFileFormat, MessageBoxButtons.OK);
			}
		}

		/// <summary>
		/// Deserializes an AnalyzeProject and makes it the current project. Its embedded GraphML is
		/// read into the view graph with the compatibility configuration, then the string is
		/// dropped from the project object. Exceptions reach LoadProject, which falls back to the
		/// first format.
		/// </summary>
		private void LoadProjectSecondVersion(string fileName)
		{
			Logger.Info("Loading second version started");
			XmlSerializer projectSerialized = new XmlSerializer(typeof(AnalyzeProject));
			AnalyzeProject project;
			using (XmlReader reader = XmlReader.Create(fileName))
			{
				project = projectSerialized.Deserialize(reader) as AnalyzeProject;
			}
			m_model.CurrentProject = project;

			GraphMLIOHandler graphmlHandlerSec = new GraphMLIOHandler();
			Demo.yFiles.IO.GraphML.Compat.GraphMLCompatibility.ConfigureGraphMLCompatibility(graphmlHandlerSec);

			using (StringReader sr = new StringReader(project.Graph))
			{
				graphmlHandlerSec.Read(m_view.Graph, sr);
			}

			project.Graph = null;
			HandleOpen(fileName, project.Server, project.Database, project.LayoutName, project.ShowDependencies, project.ShowLabels, false, project.ShowColumns);
			Logger.Info("Loading second version finished");
		}

		/// <summary>
		/// Turns off the undo engine and makes sure a layout exists, organic by default. In UI mode
		/// it starts AsyncMorphLayout on the graph control's thread between BeginUpdate and
		/// EndUpdate; the task is not awaited, so its fit-content steps can run after EndUpdate. In
		/// console mode the layout is applied directly and the bounds fitted.
		/// </summary>
		private void MorphLayout(Action action = null)
		{
			if (!m_model.IsConsoleMode)
				UtilDrawGraph.BeginUpdate();

			DisableUndo();

			if (m_model.Layout == null)
				ApplyOrganicLayout();

			if (!m_model.IsConsoleMode)
			{
				m_view.GraphControl.Invoke(new MethodInvoker(delegate ()
				{
					AsyncMorphLayout();
				}));

				UtilDrawGraph.EndUpdate();

			}
			else
			{
				m_view.Graph.ApplyLayout(m_model.Layout);
				m_view.GraphControl.FitGraphBounds();
			}
		}

		/// <summary>
		/// Morphs with zero duration, so nodes move straight to their new positions, then fits the
		/// content with its zoom limited by LimitFitContentZoom.
		/// </summary>
		public async Task AsyncMorphLayout()
		{
			await m_view.GraphControl.MorphLayout(m_model.Layout, TimeSpan.Zero);
			m_view.GraphControl.LimitFitContentZoom = true;
			m_view.GraphControl.FitContent();
		}

		private void RemoveNodeFromObjectBrowserFromGraphDelegate(TreeListNode node)
		{
			// Removes the given browser row together with its sub-rows.
			TreeListNode objectToRemove = new TreeListNode();
			objectToRemove = node;
			objectToRemove.Remove();
		}

		/// <summary>
		/// Runs a new OrthogonalLayout with labeling over the whole graph after node sizes change,
		/// only under the Orthogonal layout name, which includes the hierarchic fallback.
		/// </summary>
		private void RerouteEdges()
		{
			if (m_model.LayoutName.Equals("Orthogonal"))
			{
				OrthogonalLayout layout = new OrthogonalLayout
				{
					LabelingEnabled = true,
					CrossingReduction = true,
					ConsiderNodeLabels = true
				};
				m_view.Graph.ApplyLayout(layout);
			}
		}

		/// <summary>
		/// Sets the visibility of the row and of every row below it.
		/// </summary>
		private void SetChildsVisability(TreeListNode node, bool visability)
		{
			node.Visible = visability;

			foreach (TreeListNode n in node.Nodes.ToList())
				SetChildsVisability(n, visability);
		}

		/// <summary>
		/// Clears Hidden on every edge, including those in HiddenEdges that belong to hidden nodes.
		/// Labels are then removed and rebuilt when they are on, or only removed when they are off.
		/// </summary>
		private void ShowAllDependencies(bool load = false)
		{
			foreach (IEdge edge in m_view.Graph.Edges.ToList().Concat(m_model.HiddenEdges))
			{
				EdgeStyleDecorator edgeStyle = edge.Style as EdgeStyleDecorator;
				edgeStyle.Hidden = false;
			}
			m_view.Graph.InvalidateDisplays();

			if (m_model.ShowLabels)
			{
				HideLabels();
				ShowLabels();
			}
			else
			{
				HideLabels();
			}
		}

		/// <summary>
		/// Hides foreign-key, schema (Ddl and binding) and Plan edges and shows the rest, then
		/// rebuilds labels the same way.
		/// </summary>
		private void ShowExecutableDependencies()
		{
			foreach (IEdge edge in m_view.Graph.Edges.ToList().Concat(m_model.HiddenEdges))
			{
				EdgeStyleDecorator edgeStyle = edge.Style as EdgeStyleDecorator;
				if (edgeStyle.Dependency.DependencyType == ObjectDependency.ForeignKey || edgeStyle.Dependency.DependencyType == ObjectDependency.SchemaDdl || edgeStyle.Dependency.DependencyType == ObjectDependency.SchemaBinding
								|| edgeStyle.Dependency.DependencyType == ObjectDependency.Plan)
					edgeStyle.Hidden = true;
				else
					edgeStyle.Hidden = false;
			}

			if (m_model.ShowLabels)
			{
				HideLabels();
				ShowLabels();
			}
			else
			{
				HideLabels();
			}
			m_view.Graph.InvalidateDisplays();
		}

		/// <summary>
		/// Shows only foreign-key edges, edges of hidden nodes included.
		/// </summary>
		private void ShowFKDependencies()
		{
			foreach (IEdge edge in m_view.Graph.Edges.ToList().Concat(m_model.HiddenEdges))
			{
				EdgeStyleDecorator edgeStyle = edge.Style as EdgeStyleDecorator;
				if (edgeStyle.Dependency.DependencyType != ObjectDependency.ForeignKey)
					edgeStyle.Hidden = true;
				else
					edgeStyle.Hidden = false;
			}

			if (m_model.ShowLabels)
			{
				HideLabels();
				ShowLabels();
			}
			else
			{
				HideLabels();
			}
			m_view.Graph.InvalidateDisplays();
		}

		/// <summary>
		/// Shows SchemaDdl, SchemaBinding and Plan edges; Plan edges shown here get the Executable
		/// label text from writeDependencyType.
		/// </summary>
		private void ShowSchemaDependencies()
		{
			foreach (IEdge edge in m_view.Graph.Edges.ToList().Concat(m_model.HiddenEdges))
			{
				EdgeStyleDecorator edgeStyle = edge.Style as EdgeStyleDecorator;
				if (edgeStyle.Dependency.DependencyType != ObjectDependency.SchemaDdl && edgeStyle.Dependency.DependencyType != ObjectDependency.SchemaBinding
								&& edgeStyle.Dependency.DependencyType != ObjectDependency.Plan)
					edgeStyle.Hidden = true;
				else
					edgeStyle.Hidden = false;
			}

			if (m_model.ShowLabels)
			{
				HideLabels();
				ShowLabels();
			}
			else
			{
				HideLabels();
			}
			m_view.Graph.InvalidateDisplays();
		}

		/// <summary>
		/// Brings a hidden edge back dimmed when something is selected and undimmed otherwise, and
		/// fits its label to ShowLabels. It reuses the first label, creates an auto-rotated one
		/// with the enum name as text when there is none, or removes all labels when labels are
		/// off. Finally the edge leaves HiddenEdges.
		/// </summary>
		private void UnhideEdge(IEdge edge)
		{
			if (m_view.GraphControl.Selection.Count > 0)
			{
				EdgeStyleDecorator edgeStyle = edge.Style as EdgeStyleDecorator;
				edgeStyle.Dimmed = true;
				if (m_model.ShowLabels)
				{
					if (edge.Labels.Count > 0)
					{
						LabelStyle labelStyle1 = edge.Labels[0].Style as LabelStyle;
						labelStyle1.IsDimmed = true;
					}
					else
					{
						LabelStyle labelStyle1 = new LabelStyle(edgeStyle);
						labelStyle1.IsDimmed = true;
						EdgeSegmentLabelModel labelModel = new EdgeSegmentLabelModel();
						labelModel.Distance = 5d;
						labelModel.AutoRotation = true;
						ILabelModelParameter labelParameter = labelModel.CreateParameterFromSource(0, 0.5d, EdgeSides.AboveEdge);
						GraphCompat.AddLabel(m_view.Graph, edge, labelParameter, labelStyle1, edgeStyle.Dependency.DependencyType.ToString(),
										null);
					}
				}
				else
				{
					if (edge.Labels.Count > 0)
					{
						foreach (ILabel label in edge.Labels.ToList())
							m_view.Graph.Remove(label);
					}
				}
			}
			else
			{
				EdgeStyleDecorator edgeStyle = edge.Style as EdgeStyleDecorator;
				edgeStyle.Dimmed = false;
				if (m_model.ShowLabels)
				{
					if (edge.Labels.Count > 0)
					{
						LabelStyle labelStyle1 = edge.Labels[0].Style as LabelStyle;
						labelStyle1.IsDimmed = false;
					}
					else
					{
						LabelStyle labelStyle1 = new LabelStyle(edgeStyle);
						labelStyle1.IsDimmed = false;
						EdgeSegmentLabelModel labelModel = new EdgeSegmentLabelModel();
						labelModel.Distance = 5d;
						labelModel.AutoRotation = true;
						ILabelModelParameter labelParameter = labelModel.CreateParameterFromSource(0, 0.5d, EdgeSides.AboveEdge);
						GraphCompat.AddLabel(m_view.Graph, edge, labelParameter, labelStyle1, edgeStyle.Dependency.DependencyType.ToString(),
										null);
					}
				}
				else
				{
					if (edge.Labels.Count > 0)
					{
						foreach (ILabel label in edge.Labels.ToList())
							m_view.Graph.Remove(label);
					}
				}
			}

			m_model.HiddenEdges.Remove(edge);
			m_view.IsDirty = true;
		}

		private void UnhideGraphNodeFromObjectBrowser(string name, string type)
		{
			// UpdateNodeFromObjectBrowser walks a copy and stops after the first match, so
			// UnhideNode may remove the entry from HiddenNodes during the search.
			UpdateNodeFromObjectBrowser(UnhideNode, name, type, m_model.HiddenNodes);
			if (m_view.Graph is FilteredGraphWrapper wrapper)
				wrapper.NodePredicateChanged();
		}

		/// <summary>
		/// In UI mode it rechecks the browser row. The node is dimmed when anything is selected so
		/// it fits the focus view, and its Hidden flag is cleared. Labels are removed again when
		/// they are off, and the node leaves HiddenNodes.
		/// </summary>
		private void UnhideNode(INode node)
		{
			if (!m_model.IsConsoleMode)
				UnhideNodeFromObjectBrowserFromGraph(node);

			NodeStyle nodeStyle = node.Style as NodeStyle;
			if (m_view.GraphControl.Selection.Count > 0)
				nodeStyle.Dimmed = true;
			else
				nodeStyle.Dimmed = false;
			nodeStyle.Hidden = false;
			if (!m_model.ShowLabels)
				HideLabels();
			m_model.HiddenNodes.Remove(node);
			m_view.IsDirty = true;
		}

		private void UnhideNodeFromObjectBrowserFromGraph(INode item)
		{
			UpdateNodeFromObjectBrowserFromGraph(UnhideNodeFromObjectBrowserFromGraphDelegate, item);
		}

		private void UnhideNodeFromObjectBrowserFromGraphDelegate(TreeListNode node)
		{
			node.Checked = true;
		}

		/// <summary>
		/// Matches dependencies to nodes by schema and name only, whereas CreateGraph also compares
		/// server and database; the first match per dependency wins. The lists are appended to
		/// without being cleared first.
		/// </summary>
		private void UpdateDependenciesForNodes()
		{
			foreach (INode node in m_view.Graph.Nodes.ToList())
			{
				NodeStyle nodeStyle = node.Style as NodeStyle;
				IList<DependencyModel> dependencies = nodeStyle.Object.Dependencies;
				foreach (var dependency in dependencies.ToList())
				{
					foreach (INode node2 in m_view.Graph.Nodes.ToList())
					{
						NodeStyle nodeStyle2 = node2.Style as NodeStyle;
						if (dependency.ObjectName.Equals(nodeStyle2.Object.ObjectName) && dependency.SchemaName.Equals(nodeStyle2.Object.SchemaName))
						{
							nodeStyle.Referencing.Add(node2);
							nodeStyle2.ReferencedBy.Add(node);
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Applies Method to the first node whose ObjectType equals type and whose full name equals
		/// name; an empty type matches nothing.
		/// </summary>
		private void UpdateNodeFromObjectBrowser(MethodForUpdateNodeFromObjectBrowser Method, string name, string type, List<INode> nodes)
		{
			foreach (INode node in nodes.ToList())
			{
				NodeStyle nodeStyle = node.Style as NodeStyle;
				string objectName = FullObjectName(nodeStyle.Object);
				if (!string.IsNullOrEmpty(type) && nodeStyle.Object.ObjectType.Equals(type))
					if (name.Equals(objectName))
					{
						Method(node);
						break;
					}
			}
		}

		/// <summary>
		/// Reverse direction: finds the browser row for a graph node, applies Method and refreshes
		/// the ancestors' check states. The view is marked dirty even when no row is found.
		/// </summary>
		private void UpdateNodeFromObjectBrowserFromGraph(MethodForObjectBrowserUpdate Method, INode item)
		{
			NodeStyle nodeStyle = item.Style as NodeStyle;
			string objectName = FullObjectName(nodeStyle.Object);
			string objectType = nodeStyle.Object.ObjectType;
			TreeListNode nodeToFind = FindNodeInObjectBrowser(m_view.ObjectBrowserRootNode, objectName, objectType);
			if (nodeToFind != null)
			{
				Method(nodeToFind);
				CheckUncheckParentNodes(nodeToFind);
			}
			m_view.IsDirty = true;
		}

		/// <summary>
		/// Rebuilds the colour customization and the SVG icon for every node, hidden ones included.
		/// The icon key is the ObjectClass name, with _inv appended in the dark theme.
		/// </summary>
		private void UpdateNodeTheme()
		{
			bool isDarkTheme = AppSettings.Instance.SelectedTheme == Theme.Dark;
			string inv = "";
			if (isDarkTheme)
				inv = "_inv";
			NodeStaticData nodeStaticData = new NodeStaticData();
			foreach (INode node in m_view.Graph.Nodes.ToList().Concat(m_model.HiddenNodes))
			{
				NodeStyle nodeStyle = node.Style as NodeStyle;
				nodeStyle.Colors = new NodeColorCustomization(nodeStyle.Object, false);

				nodeStyle.ObjectSvgImage = nodeStaticData.SvgDictionaryImages[nodeStyle.Object.ObjectClass.ToString() + inv];
			}
			m_view.GraphControl.Invalidate();

		}

		/// <summary>
		/// The label text matches the three names ShowDependencies accepts. Every type other than
		/// foreign key and the two schema kinds reads Executable.
		/// </summary>
		private string writeDependencyType(DependencyModel dependency)
		{
			string type;
			if (dependency.DependencyType == ObjectDependency.ForeignKey)
				type = "Foreign key";
			else if (dependency.DependencyType == ObjectDependency.SchemaDdl || dependency.DependencyType == ObjectDependency.SchemaBinding)
				type = "Schema";
			else
				type = "Executable";
			return type;
		}

		/// <summary>
		/// Delegate types used to re-post tree-list and graph-control calls through BeginInvoke,
		/// and to pass per-row or per-node actions to the two UpdateNodeFromObjectBrowser helpers.
		/// </summary>
		private delegate void DependencyTreeListDelegate(DevExpress.XtraTreeList.TreeList treeList);

		private delegate void GraphControlDelegate(GraphControl treeList);

		private delegate void MethodForObjectBrowserUpdate(TreeListNode node);

		private delegate void MethodForUpdateNodeFromObjectBrowser(INode node);
	}
}

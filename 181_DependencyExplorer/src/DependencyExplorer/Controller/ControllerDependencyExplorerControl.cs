/*
 * Builds and drives an interactive database dependency graph, and keeps the graph, the object
 * browser tree and the dependency tree list in step with each other. Connect turns loaded metadata
 * into ObjectModels in DeContext.Objects, CreateGraph builds NodeStyle nodes and
 * EdgeStyleDecorator edges from them, and ApplyLayout with MorphLayout positions them. LoadProject
 * instead reads a saved GraphML graph and finishes through HandleOpen. Hiding, dimming and
 * selection live on each node and edge style and in the context's HiddenNodes, HiddenEdges and
 * SelectedNodes lists, and NodePredicateChanged is raised on the filtered graph wrapper after
 * those lists change. Browser lookups rely on fixed tree levels: the root at 0, groups at 1,
 * object types at 2 and objects at 3.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Collections;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Xml;
using System.Xml.Serialization;
using yWorks.Canvas;
using yWorks.Canvas.Geometry.Structs;
using yWorks.Canvas.Model;
using yWorks.Support;
using yWorks.Support.Extensions;
using yWorks.yFiles.Algorithms;
using yWorks.yFiles.GraphML;
using yWorks.yFiles.Layout;
using yWorks.yFiles.Layout.Circular;
using yWorks.yFiles.Layout.Hierarchic;
using yWorks.yFiles.Layout.Organic;
using yWorks.yFiles.Layout.Orthogonal;
using yWorks.yFiles.Layout.Radial;
using yWorks.yFiles.Layout.Router;
using yWorks.yFiles.UI;
using yWorks.yFiles.UI.LabelModels;
using yWorks.yFiles.UI.Model;
using yWorks.Canvas.Geometry;
using DependencyExplorer.Model;
using DependencyExplorer.Model.Database_Model;
using DependencyExplorer.Properties;
using DependencyExplorer.Settings;
using DependencyExplorer.UI;
using DependencyExplorer.UI.Dialogs;
using DependencyExplorer.View;
using DependencyExplorer.View.Styles.EdgeStyle;
using DependencyExplorer.View.Styles.NodeStyle;
using DependencyExplorer.View.UI.Dialogs.ProgressForm;
using DependencyExplorer.Model.Types;
using DependencyExplorer.Utils;
using DependencyExplorer.Export;
using DependencyExplorer.View.Styles.LabelStyle;
using DependencyExplorer.View.Styles.TooltipStyle;
using Point = System.Drawing.Point;
using SelsaRen.Common.Dependency;
using DevExpress.XtraBars;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using SelsaRen.Common.UI.Controls;
using SelsaRen.Common.UI;
using SelsaRen.Common.Db;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.Logging;
using SelsaRen.Common.UI.Classes;

namespace DependencyExplorer.Controller
{
    /// <summary>
    /// Controller that pairs the shared DeContext model with one DependencyExplorerControl view; it
    /// keeps no graph of its own and reads and writes everything through m_view.Graph,
    /// m_view.GraphControl and the context's lists.
    /// </summary>
    public class ControllerDependencyExplorerControl
    {
        /// <summary>
        /// Callback applied to an object browser tree node found for a graph node;
        /// UpdateNodeFromObjectBrowserFromGraph passes the check, uncheck and remove handlers
        /// through it.
        /// </summary>
        private delegate void MethodForObjectBrowserUpdate(TreeListNode node);
        /// <summary>
        /// Callback applied to a graph node found from an object browser name and type;
        /// UpdateNodeFromObjectBrowser passes HideNode, UnhideNode, FocusNode or FocusAndSelectNode
        /// through it.
        /// </summary>
        private delegate void MethodForUpdateNodeFromObjectBrowser(INode node);
        
  
        private readonly DeContext m_model;
        private readonly UI.DependencyExplorerControl m_view;
        /// <summary>
        /// Guards ShowColumns: while this is false, ShowColumns still records the new setting but
        /// skips resizing nodes. HandleOpen clears it only while it assigns
        /// ShowColumnsButtonChecked, and sets it back right after.
        /// </summary>
        private bool m_enableShowColumn;


        /// <summary>
        /// Stores the model and view as given and enables column resizing; nothing is loaded or
        /// drawn until Connect, LoadProject or CreateGraph is called.
        /// </summary>
        public ControllerDependencyExplorerControl(DeContext model, UI.DependencyExplorerControl view)
        {
            m_view = view;
            m_model = model;
            m_enableShowColumn = true;
        }

        #region Properties
        /// <summary>
        /// Gets the current layout for the graph
        /// </summary>
        public Model.Types.LayoutType Layout => Utils.UtilEnums.ParseLayout(m_model.LayoutName);

        /// <summary>
        /// Gets the display type for the dependencies in the graph
        /// </summary>
        public ShowType Show => Utils.UtilEnums.ParseShow(m_model.ShowDependencies);

        #endregion

        #region Public methods

        /// <summary>
        /// Addes the node to the Object Browser
        /// </summary>
        /// <param name="item">The node</param>
        public void AddNodeToObjectBrowser(INode item)
        {
            // The node's style must be a NodeStyle. Its object's ObjectType string is matched
            // against the level-2 type nodes found under each level-1 group of the browser root.
            NodeStyle nodeStyle = item.Style as NodeStyle;
            bool added = false;
            // Two nested passes walk the groups and then their type nodes. The first type node
            // whose text equals the object type receives the new entry, and the added flag ends
            // both loops, so the object is listed once even if a type name appears in several
            // groups. When no type matches, nothing is added.
            foreach (TreeListNode type in m_view.ObjectBrowserRootNode.Nodes.ToList())
            {
                foreach (TreeListNode node in type.Nodes.ToList())
                {
                    if (node.GetValue(0).Equals(nodeStyle.Object.ObjectType))
                    {
                        // The entry text is FullObjectName, the same key that
                        // FindNodeInObjectBrowser and UpdateNodeFromObjectBrowser compare against,
                        // so a graph node and its browser entry can be found from each other.
                        var objectNode = node.Nodes.Add(FullObjectName(nodeStyle.Object));
                        objectNode.ImageIndex = node.ImageIndex;
                        objectNode.SelectImageIndex = node.ImageIndex;
                        // A hidden graph node is added unchecked. CheckUncheckParentNodes then
                        // recomputes the tri-state of the type and group nodes above it; for
                        // example, one unchecked entry among checked siblings makes the type node
                        // indeterminate.
                        objectNode.Checked = !nodeStyle.Hidden;
                        CheckUncheckParentNodes(objectNode);
                        // Only tables and views get the four sub-folders. The cast below relies on
                        // ParseObjects creating a TableViewModel for exactly these two classes.
                        if (nodeStyle.Object.ObjectClass == ItemClass.Table ||
                            nodeStyle.Object.ObjectClass == ItemClass.View)
                        {
                            var tableViewModel = nodeStyle.Object as TableViewModel;

                            #region Column

                            // Folder nodes sit at level 4 and their items at level 5, below the
                            // level-3 object entry. HideOrUnhideForAllSubNodes stops before level
                            // 4, so it never treats these as objects, and ClearObjectBrowser
                            // removes them together with the object entry.
                            var columnNode = objectNode.Nodes.Add("Columns");
                            columnNode.ImageIndex = 17;
                            columnNode.SelectImageIndex = 17;

                            foreach (var column in tableViewModel.Columns.ToList())
                            {
                                var columnsNode = columnNode.Nodes.Add(column.Name);

                                // The icon follows a fixed priority: foreign key beats primary
                                // key, which beats unique key. A column that is both a primary and
                                // a foreign key therefore shows image 18. LoadDependingColumns
                                // uses the same priority for depending columns.
                                if (column.IsForeignKey)
                                {
                                    columnsNode.ImageIndex = 18;
                                }
                                else if (column.IsPrimaryKey)
                                {
                                    columnsNode.ImageIndex = 22;
                                }
                                else if (column.IsUniqueKey)
                                {
                                    columnsNode.ImageIndex = 43;
                                }
                                else
                                {
                                    columnsNode.ImageIndex = 6;
                                }

                                // The selected-state image is kept equal to the normal image so
                                // the icon does not change when the row is focused.
                                columnsNode.SelectImageIndex = columnsNode.ImageIndex;
                            }

                            #endregion Column

                            #region Constrain

                            var constraintNode = objectNode.Nodes.Add("Constraints");
                            constraintNode.ImageIndex = 17;
                            constraintNode.SelectImageIndex = 17;

                            // Default constraints and check constraints share this folder and are
                            // told apart only by IsDefaultConstraint.
                            foreach (var constraints in tableViewModel.Constraints.ToList())
                            {
                                var constraintsNode = constraintNode.Nodes.Add(constraints.Name);

                                if (constraints.IsDefaultConstraint)
                                {
                                    constraintsNode.ImageIndex = 50;
                                    constraintsNode.SelectImageIndex = 50;
                                }

                                else
                                {
                                    constraintsNode.ImageIndex = 48;
                                    constraintsNode.SelectImageIndex = 48;
                                }
                            }
                            #endregion Constrain

                            #region Index

                            var indexNode = objectNode.Nodes.Add("Indexes");
                            indexNode.ImageIndex = 17;
                            indexNode.SelectImageIndex = 17;

                            // Indexes and triggers carry only a name in the model, so each item
                            // gets one fixed image with no further distinction.
                            foreach (var index in tableViewModel.Indexes.ToList())
                            {
                                var indexesNode = indexNode.Nodes.Add(index.Name);
                                indexesNode.ImageIndex = 47;
                                indexesNode.SelectImageIndex = 47;
                            }
                            #endregion Indexex

                            #region Triggers

                            var trigersNode = objectNode.Nodes.Add("Triggers");
                            trigersNode.ImageIndex = 17;
                            trigersNode.SelectImageIndex = 17;

                            foreach (var trigger in tableViewModel.Triggers.ToList())
                            {
                                var triggerNode = trigersNode.Nodes.Add(trigger.Name);

                                triggerNode.ImageIndex = 11;
                                triggerNode.SelectImageIndex = 11;
                            }

                            #endregion Trigers
                        }

                        added = true;
                        break;
                    }
                }
                if (added)
                    break;
            }
        }

        /// <summary>
        /// Method called after check note in ObjectBrwoser
        /// Method shows or hides the node in the graph depending on weather the node has been checked or unchecked 
        /// </summary>
        /// <param name="node"></param>
        public void AfterCheckNode(TreeListNode node)
        {
            // The whole subtree takes the new check state first, so HideOrUnhideForAllSubNodes
            // below finds every child already set to the value the user chose for this node.
            if (node.Checked)
            {
                node.CheckAll();
            }
            else
            {
                node.UncheckAll();
            }

            // Recomputes the tri-state of every ancestor. Then the graph nodes for this entry and
            // all its descendants are hidden or shown to match their new check state.
            CheckUncheckParentNodes(node);
            HideOrUnhideForAllSubNodes(node);
            m_view.IsDirty = true;
        }

        /// <summary>
        /// Applies the specified layout to the graph
        /// </summary>
        /// <param name="layout">Objects layour in the graph</param>
        /// <param name="action">Action to perfoma after the layout process</param>
        public void ApplyLayout(string layout, Action action = null)
        {
            // DoLayout only picks and configures m_model.Layout; nothing moves until MorphLayout
            // runs it. An unknown layout name leaves the previously chosen layouter in place, and
            // if none was ever chosen MorphLayout falls back to the organic layout.
            DoLayout(layout);

            // In the interactive path the action runs from the morph-completed callback, so it
            // sees the final positions. In console mode the action is not invoked at all.
            MorphLayout(action);
            m_view.IsDirty = true;
        }
        /// <summary>
        /// Applies the specified layout to the graph, with progress bar
        /// </summary>
        /// <param name="layout">Objects layour in the graph</param>
        public void ApplyLayoutWithProgressBar(string layout)
        {
            // Only the layouter is chosen here; running it is left to the ApplyLayoutExecutor,
            // which receives this controller and runs under the progress dialog.
            DoLayout(layout);

            var list = new List<IProgressBarExecutor> { new ApplyLayoutExecutor(this) };
            EnforceProgressBar.RuleExecutorProgressBar(m_view, list, false);
        }

        /// <summary>
        /// Calculates the size of the node based on the how much the title of the node is big and the image of that particular
        /// node
        /// </summary>
        /// <param name="Object">Model for the object witch determs  what's is in the node</param>
        /// <param name="model">Holder of all the information for this project</param>
        /// <returns>Size  for the node</returns>
        public static SizeD CalculateNodeSize(ObjectModel Object, DeContext model)
        {
            // A temporary NodeStyle is built only to reach the object and its colour settings, in
            // particular the title font.
            NodeStyle nodeStyle = new NodeStyle(Object);

            string title = UtilNames.GetTitle(nodeStyle.Object);
            string schemaTitle = UtilNames.GetSchemaTitle(nodeStyle.Object);
            double width = 0;
            // imageHeight becomes the returned node height, and imageWidht is the horizontal room
            // reserved for the icon. Only the Width of each DPI-scaled size is read.
            double imageHeight = HighDpi.GetSize(50, 50).Width;
            double imageWidht = HighDpi.GetSize(22, 22).Width;
            // Objects other than tables and views reserve a wider icon area: 100 units instead of
            // 22 before scaling.
            if (nodeStyle.Object.ObjectClass != ItemClass.Table && nodeStyle.Object.ObjectClass != ItemClass.View)
                imageWidht = HighDpi.GetSize(100, 100).Width;
            // Style 1 overrides both values for every object class, so the table/view distinction
            // above has no effect in that style.
            if (AppSettings.Instance.SelectedStyle == 1)
            {
                imageHeight = HighDpi.GetSize(42, 42).Width;
                imageWidht = HighDpi.GetSize(36, 36).Width;
            }

            double widthNumbers = 0;
            // The bold title font measures both strings, so the schema part is sized as if it were
            // bold as well.
            Font utfFont = new Font(new FontFamily(nodeStyle.Colors.FontTitle.FontFamily.Name),
                nodeStyle.Colors.FontTitle.Size,
                FontStyle.Bold);
            var sizeForTitle = (SizeD)model.Graphics.MeasureString(title, utfFont);
            var sizeForSchemaTitle = (SizeD)model.Graphics.MeasureString(schemaTitle, utfFont);
            // Width is the plain sum of the two text widths and the icon room. For example, a
            // 40-wide schema title, an 80-wide title and a 22-wide icon give 142. Height never
            // depends on the text.
            widthNumbers = sizeForSchemaTitle.Width + sizeForTitle.Width + imageWidht;

            width = widthNumbers;
            return new SizeD(width, imageHeight);
        }


        /// <summary>
        /// Calculates the size of the node based on the how much the title of the node and the column are big
        /// </summary>
        /// <param name="Object">Model for the object witch determs  what's is in the node</param>
        /// <param name="model">Holder of all the information for this project</param>
        /// <returns>Size  for the node</returns>
        public static SizeD CalculateNodeSizeWithColumns(ObjectModel Object, DeContext model)
        {
            // Starts from the title-only size and swaps the axes. The title width becomes the
            // running 'height' and the icon height the running 'width', and the final
            // SizeD(height, width) keeps that order. The returned Width is therefore the text
            // extent, and the returned Height grows with the column count.
            SizeD defaultNodeSize = CalculateNodeSize(Object, model);
            IList<ColumnModel> columns = (Object as TableViewModel)?.Columns;
            double height = defaultNodeSize.Width; //Becuase is rotate
            double width = defaultNodeSize.Height;
            // Objects without a column list (non-table models give null) or with zero columns
            // return the title size unchanged, apart from the axis swap.
            if (columns != null && columns.Count > 0)
            {
                // The padding depends on the global ShowColumns setting rather than on this call,
                // so the same object sizes differently while columns are switched off.
                if (AppSettings.Instance.ShowColumns)
                    width += HighDpi.GetSize(10, 10).Width;
                else
                    width += HighDpi.GetSize(6, 6).Width;

                // Adds 20 scaled units per column. Worked example at unit scale with columns
                // shown: a title size of 142×50 becomes height 142 and width 50+10+3×20 = 120 for
                // three columns, giving SizeD(max(142, column text width), 120).
                if (Object.ObjectClass == ItemClass.Table || Object.ObjectClass == ItemClass.View)
                    width += ((Object as TableViewModel)?.Columns.Count * HighDpi.GetSize(20, 20).Width).Value;

                string nullableText = string.Empty;
                string keyText = string.Empty;
                // Room for the nullable marker is reserved only when the option is on and at least
                // one column is nullable. Room for the key marker is reserved whenever the key
                // option is on.
                if (AppSettings.Instance.OptionsSettings.ColumnNullable && columns.ToList().Exists(c => c.IsNull))
                    nullableText = AppSettings.Instance.OptionsSettings.ColumnNullableTxt;

                if (AppSettings.Instance.OptionsSettings.ColumnKey)
                    keyText = "PFK";

                // Column text width is the sum of the per-part maxima from
                // CalculateMaxSizeOfColumns, plus the two optional markers and a 14-unit margin,
                // all measured in the subtitle font. The node only ever grows to fit this; it
                // never shrinks below the title width.
                float maxSizeOfColumns = UtilString.CalculateMaxSizeOfColumns(model.Graphics, model.FontSubTitle, columns).Sum() + model.Graphics.MeasureString(nullableText, model.FontSubTitle).Width + model.Graphics.MeasureString(keyText, model.FontSubTitle).Width + HighDpi.GetSize(14, 14).Width;
                if (AppSettings.Instance.SelectedStyle == 1)
                {
                    // Style 1 needs another 21 units of room along the text axis.
                    maxSizeOfColumns += HighDpi.GetSize(21, 21).Width;
                }
                if (maxSizeOfColumns > height)
                    height = maxSizeOfColumns;
            }

            return new SizeD(height, width);
        }

        /// <summary>
        /// Calculates the size of the node based on the how much the title of the node and the constraint are big
        /// </summary>
        /// <param name="Object">Model for the object witch determs  what's is in the node</param>
        /// <param name="model">Holder of all the information for this project</param>
        /// <returns>Size  for the node</returns>
        public static SizeD CalculateNodeSizeWithConstraints(ObjectModel Object, DeContext model)
        {
            // Uses the same swapped-axis scheme as CalculateNodeSizeWithColumns: 'height' is the
            // text extent, and 'width' grows with each constraint row.
            int heightBetweenConstrains = HighDpi.GetSize(2, 2).Width;
            SizeD defaultNodeSize = CalculateNodeSize(Object, model);
            IList<ConstraintsModel> constraints = (Object as TableViewModel)?.Constraints;
            double height = defaultNodeSize.Width; //Becuase is rotate
            double width = defaultNodeSize.Height;

            // When columns are shown, the constraint rows are added below the column-sized node
            // and the gap grows from 2 to 5 scaled units. Otherwise the title size first gets 6
            // units of padding.
            if (AppSettings.Instance.ShowColumns)
            {
                defaultNodeSize = CalculateNodeSizeWithColumns(Object, model);
                height = defaultNodeSize.Width;
                width = defaultNodeSize.Height;
                heightBetweenConstrains = HighDpi.GetSize(5, 5).Width;
            }
            else
            {
                width += HighDpi.GetSize(6, 6).Width;
            }

            // Each constraint adds 20 units, plus one gap (the gap is passed through GetSize a
            // second time). Worked example at unit scale with columns hidden: a base of 142×50
            // gives width 50+6 = 56, and two constraints add 2×20+2, so the result is
            // SizeD(max(142, constraint text width), 98).
            if (Object.ObjectClass == ItemClass.Table || Object.ObjectClass == ItemClass.View)
                width += ((Object as TableViewModel)?.Constraints.Count * HighDpi.GetSize(20, 20).Width +
                          HighDpi.GetSize(heightBetweenConstrains, heightBetweenConstrains).Width).Value;

            // Constraint text width is the sum of the per-part maxima plus a 14-unit margin. Style
            // 1 adds 21 more, and as with columns the node only grows to fit it.
            float maxSizeOfConstraints = UtilString.CalculateMaxSizeOfConstraints(model.Graphics, model.FontSubTitle, constraints).Sum() + HighDpi.GetSize(14, 14).Width;
            if (AppSettings.Instance.SelectedStyle == 1)
            {
                maxSizeOfConstraints += HighDpi.GetSize(21, 21).Width;
            }

            if (maxSizeOfConstraints > height)
                height = maxSizeOfConstraints;

            return new SizeD(height, width);
        }

        /// <summary>
        /// Changes colors and images for the tooltip
        /// </summary>
        /// <param name="m_tooltip">Imgae to chagne</param>
        public void ChangeTooltipColors(CustomTooltip m_tooltip)
        {
            // Replaces the tooltip's colour set with a newly constructed TooltipColorCustomization
            // rather than editing the current one.
            m_tooltip.Colors = new TooltipColorCustomization();
        }

        /// <summary>
        /// Clean every shown map for the shown project
        /// </summary>
        public void ClearGraph()
        {
            // Objects is null-checked because it may not exist yet; RemovedObjects is cleared
            // without a check.
            m_model.Objects?.Clear();
            m_model.RemovedObjects.Clear();
            // BeginDelete and EndDelete bracket all the tree and graph removals, so the browser
            // tree handles the many node removals as one batch.
            m_view.ObjectBrowsertreeList.BeginDelete();
            // Removes only the level-3 object entries and everything below them. The group and
            // type skeleton stays, ready for AddNodeToObjectBrowser to fill again.
            ClearObjectBrowser(m_view.ObjectBrowserRootNode);
            ClearDependencyTreeList(m_view.DependencyTreeList);
            // When called off the UI thread, the clear and the re-add are both posted in call
            // order, so the tree ends up holding just an empty 'Selected objects' root.
            AddRootNodeDependencyTreeList(m_view.DependencyTreeList);
            // Unhiding runs before the graph is cleared and empties HiddenNodes and HiddenEdges,
            // so no hidden items from the old graph carry over into the next load.
            ShowHiddenObjects();
            m_model.FocusedEdges.Clear();
            // Nodes are cleared from the control's graph directly; removing a node also removes
            // the edges attached to it.
            m_view.GraphControl.Graph.Nodes.Clear();
            m_view.ObjectBrowsertreeList.EndDelete();
        }

        /// <summary>
        /// Colours the nodes in the current item's ReferencedBy list; the current item must be an
        /// INode. SelectReferencedObjects adds to the control's selection without clearing it, so
        /// any nodes already selected are coloured too. Afterwards the selection is reset to the
        /// current node alone.
        /// </summary>
        public void ColorReferenced(Color c)
        {
            INode node = (INode)m_view.GraphControl.CurrentItem;
            SelectReferencedObjects();
            ColorSelectedObject(c);
            m_view.GraphControl.Selection.Clear();
            m_view.GraphControl.Selection.SetSelected(node, true);
        }

        /// <summary>
        /// Same sequence as ColorReferenced, but for the nodes in the current item's Referencing
        /// list.
        /// </summary>
        public void ColorReferencing(Color c)
        {
            INode node = (INode)m_view.GraphControl.CurrentItem;
            SelectReferencingObjects();
            ColorSelectedObject(c);
            m_view.GraphControl.Selection.Clear();
            m_view.GraphControl.Selection.SetSelected(node, true);
        }

        /// <summary>
        /// Same sequence for every node of the current item's class. SelectSameType clears the
        /// selection first, so only that class is coloured, the current node included.
        /// </summary>
        public void ColorSameType(Color c)
        {
            INode node = (INode)m_view.GraphControl.CurrentItem;
            SelectSameType();
            ColorSelectedObject(c);
            m_view.GraphControl.Selection.Clear();
            m_view.GraphControl.Selection.SetSelected(node, true);
        }

        /// <summary>
        /// Sets the background colour on each selected node's style, so every selected node must
        /// carry a NodeStyle. The colour is stored only on the style object, and InvalidateDisplays
        /// makes it visible.
        /// </summary>
        public void ColorSelectedObject(Color c)
        {
            List<INode> selectedNodes = m_view.GraphControl.Selection.SelectedNodes.ToList();
            foreach (var node in selectedNodes.ToList())
            {
                NodeStyle nodeStyle = node.Style as NodeStyle;
                nodeStyle.Colors.BackgroundColor = c;
            }
            m_view.Graph.InvalidateDisplays();
        }


        /// <summary>
        /// Connect to a session, gets all metadata for the project and parsers all objects
        /// Every parsed object is a model witch is an object contained in the session, it can be a table,
        /// view, function, stored procedure,...
        /// After all objects are parsed they a shown in the ObjectBrowser tables
        /// ObjectBrowser trables are a shown libary keeping track off every loadad object from the session
        /// </summary>
        /// <param name="session">Session of projecet that has just opend or created</param>
        /// <param name="progress">Progress bar witch progress to increase or to update</param>
        /// <param name="filter">Filter objects for better visual effect</param>
        /// <param name="filterList">Object to show</param>
        public void Connect(IDatabaseInfo session, IProgressUpdate progress = null, bool filter = false, List<string> filterList = null)
        {
            // Loads all metadata from the context's data source. When filter is true, only the
            // requested 'schema.object' names are kept. Cancellation is checked once, and the
            // objects are then parsed with progress reporting; the graph itself is built later by
            // CreateGraph.
            IList<ParsedObject> list = m_model.DataSource.LoadMetadata();

            IList<ParsedObject> objects = FilterObjects(filter, filterList, list);

            EnforceProgressBar.CheckForCanceledOperation();
            ParseObjects(objects, progress);
        }

        /// <summary>
        /// Connect to a session and opens the graphical report
        /// </summary>
        /// <param name="connectionString">Establishes connection to the server</param>
        /// <param name="serverName">Name of the server</param>
        /// <param name="databaseName">Name of the database in the server</param>
        /// <param name="layout">Layout: organic, orthogonal, radial, circular or tree (hierarchical)</param>
        /// <param name="dependencyType">Displaying dependencies of the objects: all, schema, foreign key or exe cutable</param>
        /// <param name="maxDepth">Specified depth for the dependencies</param>
        /// <param name="useShortName">Define names to be short or full</param>
        /// <param name="snapshotFileName">Path to a snapshot system</param>
        public void Connect(string connectionString, string serverName, string databaseName, Model.Types.LayoutType layout, DependencyDisplayType dependencyType, int maxDepth, bool useShortName, string snapshotFileName)
        {
            // Unlike the session overload, this one connects through UtilConnectionSettings,
            // writes the display options into the context and the global settings, and builds the
            // graph at once, with no filtering and no progress reporting.
            Utils.UtilConnectionSettings.Connect(connectionString, snapshotFileName);

            IList<ParsedObject> list = m_model.DataSource.LoadMetadata();
            m_model.ShowLabels = true;
            m_model.DependencyType = dependencyType;
            // Depth and name options go into the global AppSettings, so they also change later
            // behaviour; for example, DimSelectedNodes reads SelectedDepth. Schema headers are
            // included exactly when short names are not used.
            AppSettings.Instance.SelectedDepth = maxDepth;
            AppSettings.Instance.UseShortName = useShortName;
            AppSettings.Instance.OptionsSettings.HeaderIncludeSchema = !useShortName;
            // Stored as the enum's name so that DoLayout and the Layout property can match it
            // later; only names DoLayout knows take effect.
            m_model.LayoutName = layout.ToString();

            ParseObjects(list);
            CreateGraph();
        }

        /// <summary>
        /// When a project is saved as graphml format options data is save to DEApplication
        /// object in Application rot and automatically all options are saved to sqlt
        /// with this method now so they can be applyed
        /// </summary>
        public void CopyProjectToAppOptions()
        {
            // Session details are copied only when a project is open. The five display settings
            // are always copied from the context, so the global settings mirror the current view.
            if (m_model.CurrentProject != null)
            {
                AppSettings.Instance.LastSession.Clone(m_model.CurrentProject.CurrentSession);
            }
            AppSettings.Instance.LayoutName = m_model.LayoutName;
            AppSettings.Instance.ShowColumns = m_model.ShowColumns;
            AppSettings.Instance.ShowColumnDependencies = m_model.ShowColumnDependencies;
            AppSettings.Instance.ShowDependencies = m_model.ShowDependencies;
            AppSettings.Instance.ShowLabels = m_model.ShowLabels;
        }

        /// <summary>
        /// Creates a graphical report with yFiles libary
        /// </summary>
        /// <param name="info">information abouth the progress</param>
        public void CreateGraph(IProgressUpdate info = null)
        {
            // Reads the context's ShowColumns and mirrors it and the constraint setting onto the
            // toolbar buttons. Console mode then forces columns off for sizing and drawing only;
            // the buttons keep the real value.
            bool showColumns = DeContext.Instance.ShowColumns;
            m_view.ColumnConstraintsButtonChecked = AppSettings.Instance.ShowConstrains;
            m_view.ShowColumnsButtonChecked = showColumns;
            if (m_model.IsConsoleMode)
                showColumns = false;

            // newGraph holds the view's existing graph. The view is pointed at an empty
            // DefaultGraph while nodes and edges are created on newGraph, and newGraph is assigned
            // back to the view at the end.
            IGraph newGraph = m_view.Graph;
            m_view.Graph = new DefaultGraph();
            m_view.ObjectBrowsertreeList.Columns[0].SortIndex = 0;
            // Each of the two passes below reports half of the progress. For example, with 40
            // objects onePerc is 1.25, so the first pass ends at 50 and the second at 100. With no
            // objects, neither loop runs and no progress is reported.
            double onePerc = (100.0 / m_model.Objects.Count) / 2;
            int temp = 0;
            // iterate over all items and create the corresponding nodes from the data
            foreach (ObjectModel Object in m_model.Objects.ToList())
            {
                // Every node is created at (50, 50) with only its size computed here; real
                // positions come from a later layout run.
                SizeD nodeSize = new SizeD();
                // Constraint sizing wins over column sizing whenever constraints are shown and the
                // table or view has at least one constraint. Constraint sizing already includes
                // the column area when columns are shown.
                if (AppSettings.Instance.ShowConstrains && (Object as TableViewModel)?.Constraints != null && Object is TableViewModel && (Object as TableViewModel).Constraints.Count > 0)
                {
                    nodeSize = CalculateNodeSizeWithConstraints(Object, m_model);
                }
                else
                {
                    if (!showColumns)
                    {
                        nodeSize = CalculateNodeSize(Object, m_model);
                    }
                    else
                    {
                        nodeSize = CalculateNodeSizeWithColumns(Object, m_model);
                    }
                }

                //layout information
                newGraph.CreateNode(new RectD(50, 50, nodeSize.Width, nodeSize.Height), new NodeStyle(Object));
                // Progress is reported only when a reporter is given, but cancellation is checked
                // for every object either way.
                if (info!=null)
                {
                    temp++;
                    info.SetProgress(Convert.ToInt32(temp * onePerc));
                }
                EnforceProgressBar.CheckForCanceledOperation();
            }

            // In the second pass, the edge target for each dependency is the first node whose
            // server, database, schema and object names all match. Dependencies on objects that
            // were not loaded produce no edge. The cost grows with the node count squared times
            // the dependencies per node.
            foreach (var node in newGraph.Nodes.ToList())
            {
                NodeStyle nodeStyle = node.Style as NodeStyle;
                IList<DependencyModel> dependencies = nodeStyle.Object.Dependencies.ToList();
                foreach (var dependency in dependencies.ToList())
                {
                    foreach (var n in newGraph.Nodes.ToList())
                    {
                        NodeStyle tempNodeStyle = n.Style as NodeStyle;
                        // The non-short-circuit & evaluates all four comparisons; string.Equals
                        // compares names case-sensitively.
                        if (dependency.ObjectName.Equals(tempNodeStyle.Object.ObjectName) &
                            dependency.SchemaName.Equals(tempNodeStyle.Object.SchemaName) &
                            dependency.DatabaseName.Equals(tempNodeStyle.Object.DatabaseName) &
                            dependency.ServerName.Equals(tempNodeStyle.Object.ServerName))
                        {
                            // The edge runs from the dependent object to the object it depends on,
                            // and both endpoint styles record the link: Referencing on the source
                            // and ReferencedBy on the target. A dependency listed twice adds a
                            // second edge and duplicate list entries.
                            var style = new EdgeStyle(dependency, m_model.EdgeImages, false);
                            var edgeStyle = new EdgeStyleDecorator(style, dependency, m_model.EdgeImages);
                            IEdge edge = newGraph.CreateEdge(node, n, edgeStyle);

                            nodeStyle.Referencing.Add(n);
                            tempNodeStyle.ReferencedBy.Add(node);
                            break;
                        }
                    }
                }
                // Called with the inverse of showColumns, matching the call made in ShowColumns.
                nodeStyle.ChangeShowColumns(!showColumns);
                if (info != null)
                {
                    temp++;
                    info.SetProgress(Convert.ToInt32(temp * onePerc));
                }
                EnforceProgressBar.CheckForCanceledOperation();
            }
            // The filled graph goes back to the view before styling, so SetStyle and CheckAll act
            // on the complete graph.
            m_view.Graph = newGraph;
            SetStyle();

            // Every browser entry starts checked, because no node is hidden yet in a freshly built
            // graph.
            m_view.ObjectBrowserRootNode.CheckAll();
            var manager = m_view.GraphControl.GraphModelManager;
            // Moves the edge label group ahead of the node group in the control's drawing order.
            manager.EdgeLabelGroup.Before(manager.NodeGroup);


            m_view.IsDirty = true;
            // The stored dependency filter is applied last. It also adds or removes edge labels
            // according to ShowLabels.
            ShowDependencies(m_model.ShowDependencies);
            EnforceProgressBar.CheckForCanceledOperation();
        }

        /// <summary>
        /// Dims the given nodes
        /// </summary>
        public void DimNodes(List<INode> Nodes)
        {
            // Nodes that are already dimmed are left untouched, so passing duplicate or
            // already-dimmed nodes is harmless.
            foreach (var node in Nodes)
            {
                NodeStyle nodeStyle = node.Style as NodeStyle;
                if (!nodeStyle.Dimmed)
                    nodeStyle.Dimmed = true;
            }
        }

        /// <summary>
        /// Dims all nodes and edges not related to the selected nodes
        /// </summary>
        public void DimSelectedNodes()
        {
            // nodes collects the selection plus its neighbours, and inEdges collects every edge
            // touching those nodes in either direction. Everything not collected is dimmed. The
            // lists may hold duplicate nodes; only membership matters.
            List<INode> nodes = new List<INode>();
            List<IEdge> inEdges = new List<IEdge>();
            // SelectedDepth widens the lit area. Depth 1 keeps direct neighbours, depth 2 adds
            // their neighbours, and depth 3 or more adds one more level; larger values reach no
            // further. Example: for A→B→C→D with A selected at depth 2, A, B and C stay lit, along
            // with the A–B and B–C edges.
            bool depthlvl = AppSettings.Instance.SelectedDepth > 1;
            bool depthlvl2 = AppSettings.Instance.SelectedDepth > 2;

            foreach (var node in m_model.SelectedNodes)
            {
                var nodeStyle = node.Style as NodeStyle;
                nodes.Add(node);
                nodes.AddRange(nodeStyle.Referencing);
                nodes.AddRange(nodeStyle.ReferencedBy);

                if (depthlvl)
                    DependencyDepthSelectedNodes(new[] { nodeStyle.Referencing, nodeStyle.ReferencedBy }, nodes, inEdges, depthlvl2);

                foreach (var edge in m_view.Graph.InEdgesAt(node))
                {
                    if (!inEdges.Contains(edge))
                        inEdges.Add(edge);
                }

                foreach (var edge in m_view.Graph.OutEdgesAt(node))
                {
                    if (!inEdges.Contains(edge))
                        inEdges.Add(edge);
                }
            }

            List<INode> dimNodes = new List<INode>();

            // The membership tests on lists make this quadratic in the graph size.
            foreach (var node in m_view.Graph.Nodes.ToList())
            {
                if (!nodes.Contains(node))
                {
                    dimNodes.Add(node);
                }
            }

            // The dimmed and undimmed sets never overlap, because dimNodes holds only nodes
            // missing from nodes. The edges kept lit are also marked Selected by UnDimEdges.
            DimNodes(dimNodes);

            UnDimNodes(nodes);

            List<IEdge> dimEdges = new List<IEdge>();

            foreach (var edge in m_view.Graph.Edges.ToList())
            {
                if (!inEdges.Contains(edge))
                {
                    dimEdges.Add(edge);
                }
            }

            DimEdges(dimEdges);

            UnDimEdges(inEdges);
        }

        /// <summary>
        /// Disable Undo funcinality for the graph
        /// </summary>
        public void DisableUndo()
        {
            // Get<DefaultGraph> looks up the DefaultGraph behind the view's graph. When the view
            // graph offers none, nothing changes.
            var graph = m_view.Graph.Get<DefaultGraph>();
            if (graph != null)
            {
                graph.UndoEngineEnabled = false;
            }
        }

        /// <summary>
        /// Enable Undo funcinality for the graph
        /// </summary>
        public void EnableUndo()
        {
            // Mirror of DisableUndo; a view graph without a DefaultGraph behind it is left
            // unchanged.
            var graph = m_view.Graph.Get<DefaultGraph>();
            if (graph != null)
            {
                graph.UndoEngineEnabled = true;
            }
        }

        /// <summary>
        /// Writes an HTML page with an image map of the graph and exports the graph as a JPEG image
        /// </summary>
        public void ExportAsImage(string rootPath, string referNoUrl, string referUrl, string contentDeps, string name, string tempFileSuffix)
        {
            // The HTML page path is rootPath, a backslash, and referNoUrl with tempFileSuffix
            // appended. The JPEG goes to rootPath/referNoUrl_1.jpeg, and the page links to it
            // through a fixed four-level relative path built from referUrl.
            string imageFirst = rootPath + "\\" + referNoUrl + tempFileSuffix;
            string titleDeps = string.Format(null, @"Graphical Dependencies for {0}", name);
            // contentDeps is a template: its TITLE and DEPS comment markers are replaced below,
            // and any other content is written unchanged.
            StringBuilder contentDepsBuilder = new StringBuilder(contentDeps);

            StringBuilder outputAreaImage = new StringBuilder();
            outputAreaImage.AppendLine(@"<TABLE BORDER=""0"" CELLPADDING=""0"" CELLSPACING=""0"" HSPACE=""0"" WSPACE=""0"" ALIGN=""center"">");
            outputAreaImage.AppendLine(@"<TR>");
            outputAreaImage.AppendLine(@"<TD>");

            string i1SavePath = System.IO.Path.Combine(rootPath, referNoUrl + "_1.jpeg");
            string i1UrlPath = @"../../../../" + referUrl + "_1.jpeg";

            outputAreaImage.AppendFormat(@"<IMG  ALIGN=""center"" BORDER=""0"" VSPACE=""0"" HSPACE=""0"" SRC=""{0}"" USEMAP=""#shapeMap"">{1}",
                i1UrlPath, Environment.NewLine);

            outputAreaImage.AppendLine(@"</TD>");
            outputAreaImage.AppendLine(@"</TR>");
            outputAreaImage.AppendLine(@"</TABLE>");
            outputAreaImage.AppendFormat(@"<MAP name=""shapeMap"">{0}", Environment.NewLine);
            // Image-map coordinates are the node bounds shifted by 20 units on both axes, written
            // as left, top, right, bottom; the variables named height, width and toffset hold the
            // top, right and bottom values. Example: a node at (100, 40) sized 150×50 yields
            // coords 120,60,270,110.
            int offset = 20;
            foreach (var node in m_view.Graph.Nodes)
            {
                int left = (int) node.Layout.X + offset;
                int height = (int) node.Layout.Y + offset;
                int width = left + (int) node.Layout.Width;
                int toffset = height + (int) node.Layout.Height;

                var ob = (node.Style as NodeStyle).Object;
                // Each area links to ../<folder>/<ObjectId>.htm, with the folder taken from
                // GetFolder. For example, an object of type 'View' with id 42 links to
                // ../Views/42.htm.
                string link = string.Format(null, @"../{0}/{1}.htm", GetFolder(ob.ObjectType), ob.ObjectId);
                string area = string.Format(null, @"  <AREA shape=""rect"" coords=""{0},{1},{2},{3}"" href=""{4}"">",
                    left, height, width, toffset, link);
                outputAreaImage.AppendLine(area);
            }

            outputAreaImage.AppendLine(@"</MAP>");
 
            contentDepsBuilder.Replace("<!--TITLE-->", titleDeps);
            contentDepsBuilder.Replace("<!--DEPS-->", outputAreaImage.ToString());

            // The page is written in UTF-8, overwriting any existing file, before the image is
            // exported.
            System.IO.StreamWriter fileOne = new System.IO.StreamWriter(imageFirst, false, Encoding.UTF8);
            fileOne.Write(contentDepsBuilder.ToString());
            fileOne.Close();

            // The image covers the control's whole content rectangle, not just the part currently
            // scrolled into view.
            ImageExportToFile(i1SavePath, "image/jpeg", ((CanvasControl) m_view.GraphControl).ContentRect);
        }

        /// <summary>
        /// Writes the whole content rectangle as a JPEG to the given path, without an HTML page.
        /// </summary>
        public void ExportAsImage(string path)
        {
            ImageExportToFile(path, "image/jpeg", ((CanvasControl)m_view.GraphControl).ContentRect);
        }

        /// <summary>
        /// Exports the dependency list from this session
        /// </summary>
        /// <param name="exportType">Specifies into what file type to save the diagram</param>
        /// <param name="exportRect">Export the graph to a file (pics, pdf, xml, xsd, graphml).</param>
        ///<returns>If the export is succesfull</returns>
        public bool ExportDependecyList(string exportType, RectD exportRect)
        {
            //Does the project have a graph created
            bool visible = m_view.Graph.Nodes.Count > 0;
            // Both scans stop at the first node with any incoming or outgoing dependency. An
            // export needs at least one node and at least one link.
            bool referenced = m_view.Graph.Nodes.ToList().Find(n => (n.Style as NodeStyle).ReferencedBy.Count > 0) != null;
            bool referencing = m_view.Graph.Nodes.ToList().Find(n => (n.Style as NodeStyle).Referencing.Count > 0) != null;
            // The empty-diagram check comes before the missing-dependency check, so a graph with
            // no nodes shows only the first message.
            if (!visible)
            {
                MetroMessage.Message(m_view, GuiStrings.ExportEmptyDiagram, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
            if (!(referenced || referencing))
            {
                MetroMessage.Message(m_view, GuiStrings.ExportWithNoDependencies, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }

            StringBuilder nameBuilder = new StringBuilder();

            // The suggested file name is 'server-database' from the current session, so
            // CurrentProject must be set.
            nameBuilder.Append(DeContext.Instance.CurrentProject.CurrentSession.ServerName);
            nameBuilder.Append("-");
            nameBuilder.Append(DeContext.Instance.CurrentProject.CurrentSession.DatabaseName);

            string name = nameBuilder.ToString();
            DependencyListExport dependencyListExport = null;
            string fileLocation = null;
            // Only pdf, xml and docx open a save dialog. Any other non-empty type leaves
            // fileLocation null and returns false below without a message.
            switch (exportType)
            {
                case "pdf":
                    fileLocation =
                        DialogHelper.ShowSaveFileDialog(m_view, GuiStrings.SaveFileAsPdf, @"PDF (*.pdf)|*.pdf",
                            name, AppSettings.DEMyDocumentsFolder);
                    break;
                case "xml":
                    fileLocation =
                        DialogHelper.ShowSaveFileDialog(m_view, GuiStrings.SaveFileAsXml, @"XML (*.xml)|*.xml", name,
                            AppSettings.DEMyDocumentsFolder);
                    break;
                case "docx":
                    fileLocation =
                        DialogHelper.ShowSaveFileDialog(m_view, GuiStrings.SaveFileAsDocx, @"Docx (*.docx)|*.docx",
                            name,
                            AppSettings.DEMyDocumentsFolder);
                    break;
            }

            if(!string.IsNullOrEmpty(exportType))
            {
                dependencyListExport = new DependencyListExport(exportType);
            }
            else
            {
                MetroMessage.Warning(m_view, ExportFailed(exportType, "export type is not set"), MessageBoxButtons.OK);
                return false;
            }

            // A cancelled dialog gives an empty path and ends the export quietly.
            if (string.IsNullOrWhiteSpace(fileLocation))
            {
                return false;
            }

            // pdf and docx embed the graph. It is first exported to an image file, which is opened
            // as a Metafile while the export runs and deleted afterwards; a failed delete is
            // logged but not reported to the user.
            if (exportType.Equals("pdf") || exportType.Equals("docx"))
            {
                try
                {
                    string graphImageExportPath = ExportGrafForPdf(fileLocation, exportRect);

                    Image themeMetaFile = new Metafile(graphImageExportPath);
                    // The document itself is written by PdfDocExportExecutor, which runs under the
                    // progress dialog and receives the export object, target path, control and
                    // image path.
                    var list = new List<IProgressBarExecutor> { new PdfDocExportExecutor(exportType, dependencyListExport, fileLocation, m_view.GraphControl ,graphImageExportPath) };
                    EnforceProgressBar.RuleExecutorProgressBar(m_view, list, false);
                    themeMetaFile.Dispose();
                    try
                    {
                        File.Delete(graphImageExportPath);
                    }
                    catch (IOException ex)
                    {
                        Logger.Exception(ex);
                    }
                    
                    ExportCompleted(fileLocation, exportType);
                }
                catch (Exception exception)
                {
                    // Any failure in the pdf/docx path is logged, shown to the user as an
                    // export-failed warning, and then rethrown to the caller.
                    LoggException(exception);
                    MetroMessage.Warning(m_view, ExportFailed(exportType, exception.Message), MessageBoxButtons.OK);
                    throw exception;
                }
            }
            else
            {
                // Only xml can reach this branch, since every other type has already returned; it
                // is written through ExportToXml.
                dependencyListExport.ExportToXml(fileLocation, m_view.GraphControl);
                ExportCompleted(fileLocation, exportType);
            }

            return true;
        }

        /// <summary>
        /// Export the graphical report into a supported format and for a specific directory
        /// </summary>
        /// <param name="exportRect">Export the graph to a file (pics, pdf, xml, xsd, graphml).</param>
        public void ExportGraphToFile(RectD exportRect)
        {
            // The default name is 'Diagram_' plus month_day_year and hour_minute_second from the
            // current clock, so repeated exports within the same second suggest the same name.
            string filename = string.Format(@"Diagram_{0}_{1}",
                DateTime.Today.ToString("M_dd_yyyy"),
                DateTime.Now.ToString("H_mm_ss"));
            string fileLocation = DialogHelper.ShowSaveFileDialog(m_view, GuiStrings.SaveFileAsPicture,
                @"JPEG (*.jpeg)|*.jpeg|PNG (*.png)|*.png|EMF (*.emf)|*.emf|Bitmap (*.bmp)|*.bmp", filename, AppSettings.DEMyDocumentsFolder);

            if (string.IsNullOrWhiteSpace(fileLocation))
            {
                return;
            }

            string imageFormat;
            // Extension matching is case-sensitive: '.PNG' or any unlisted extension falls back to
            // JPEG while keeping the chosen file name.
            switch (Path.GetExtension(fileLocation))
            {
                case ".png":
                    imageFormat = "png";
                    break;
                case ".bmp":
                    imageFormat = "bmp";
                    break;
                case ".emf":
                    imageFormat = "emf";
                    break;
                default:
                    imageFormat = "jpeg";
                    break;
            }

            try
            {
                // The format string 'image/<ext>' is handed to ImageExporter, and exportRect
                // chooses the area that is written.
                ImageExportToFile(fileLocation,"image/" + imageFormat, exportRect);
                ExportCompleted(fileLocation, "image");
                Logger.Info($"Graph successfully exported as image {fileLocation}");
            }
            catch (Exception exception)
            {
                // Failures are logged and rethrown; unlike the dependency-list export, no warning
                // is shown here.
                LoggException(exception);
                throw exception;
            }
        }

        /// <summary>
        /// Finds node is Object Browser
        /// </summary>
        /// <param name="node">The node to find</param>
        /// <param name="name">The name of the node to find</param>
        /// <param name="type">The type of object to find</param>
        /// <returns>The found node</returns>
        public TreeListNode FindNodeInObjectBrowser(TreeListNode node, string name, string type)
        {
            // Depth-first search that relies on the browser levels: root at 0, groups at 1, object
            // types at 2, objects at 3. It descends freely through levels 0 and 1, enters a
            // level-2 type node only when its text equals type, and never looks below level 3.
            TreeListNode foundNode = null;
            if (node != null)
            {
                // Every visited node, at any level, is returned if its text equals name, so an
                // object named like a group or type node would match that node first.
                if (node.GetValue(0).Equals(name))
                {
                    foundNode = node;
                }
                else
                {
                    // Example: searching for 'dbo.Orders' with type 'Table' walks the root and
                    // each group, skips every type node except 'Table', and compares that node's
                    // level-3 children. The first match wins and ends the loop.
                    if (node.Level == 2 && node.GetValue(0).Equals(type))
                    {
                        foreach (TreeListNode child in node.Nodes.ToList())
                        {
                            TreeListNode foundChild = FindNodeInObjectBrowser(child, name, type);
                            if (foundChild != null)
                            {
                                foundNode = foundChild;
                                break;
                            }
                        }
                    }
                    else if (node.Level < 2)
                    {
                        foreach (TreeListNode child in node.Nodes.ToList())
                        {
                            TreeListNode foundChild = FindNodeInObjectBrowser(child, name, type);
                            if (foundChild != null)
                            {
                                foundNode = foundChild;
                                break;
                            }
                        }
                    }
                }
            }
            return foundNode;
        }

        /// <summary>
        /// Fits the graph to the screen width and heigth
        /// </summary>
        public void FitToWindow()
        {
            // Content bounds are recomputed before fitting, so the fit uses current node positions
            // rather than stale bounds.
            m_view.GraphControl.UpdateContentRect();
            m_view.GraphControl.FitContent();
            m_view.IsDirty = true;
        }

        /// <summary>
        /// Focuses the object in the graph from the ObjectBrowser
        /// </summary>
        /// <param name="name">Name</param>
        /// <param name="type">Type from  the object browser</param>
        /// <param name="select">Should be select or not</param>
        public void FocusGraphNodeFromObjectBrowser(string name, string type, bool select)
        {
            // Searches m_view.Graph.Nodes by full name and type. With select, the node also
            // becomes the single selection and ItemClicked dims unrelated nodes; without it, the
            // view only scrolls.
            if (select)
            {
                UpdateNodeFromObjectBrowser(FocusAndSelectNode, name, type, m_view.Graph.Nodes.ToList());
            }
            else
            {
                UpdateNodeFromObjectBrowser(FocusNode, name, type, m_view.Graph.Nodes.ToList());
            }
        }

        /// <summary>
        /// Gets full object named based on presented data server.database.schema.objectName
        /// </summary>
        /// <param name="obj">The object</param>
        /// <returns>Full name of the object</returns>
        public string FullObjectName(ObjectModel obj)
        {
            // Builds 'schema.object', prefixed with 'database.' only when the project names a
            // database and the object lives in a different one. Example: with project database
            // Sales, an object HR.dbo.Staff gives 'HR.dbo.Staff', while an object in Sales gives
            // 'dbo.Staff'. The server name is never included.
            string dbName = string.Empty;

            // The non-short-circuit & evaluates both sides, so obj.DatabaseName is compared even
            // when the project database is empty.
            if (!string.IsNullOrEmpty(m_model.CurrentProject.Database) & !obj.DatabaseName.Equals(m_model.CurrentProject.Database))
            {
                dbName = obj.DatabaseName + ".";
            }

            string schemaName = obj.SchemaName;

            return dbName + schemaName + "." + obj.ObjectName;
        }

        /// <summary>
        /// Reads the SERVERPROPERTY('edition') text and maps it by substring in a fixed order, so
        /// the first keyword found decides: Enterprise, then Business Inteligence, Developer,
        /// Standard, Workgroup, Express and Azure. Text that matches none of them, and any query
        /// error, both yield Standard.
        /// </summary>
        public SqlEdition GetServerEdition(Database db)
        {
            try
            {
                DataTable dt = db.ExecuteQuery("SELECT serverproperty ('edition') as ServerEdition");
                // Reads the first row's ServerEdition column. A result with no rows throws here
                // and lands in the catch, giving Standard.
                string serverEdition = dt.Rows[0]["ServerEdition"].ToString();

                if (serverEdition.Contains("Enterprise"))
                {
                    return SqlEdition.Enterprise;
                }
                
                if (serverEdition.Contains("Business Inteligence"))
                {
                    return SqlEdition.BusinessInteligence;
                }
                
                if (serverEdition.Contains("Developer"))
                {
                    return SqlEdition.Developer;
                }
                
                if (serverEdition.Contains("Standard"))
                {
                    return SqlEdition.Standard;
                }

                if (serverEdition.Contains("Workgroup"))
                {
                    return SqlEdition.Workgroup;
                }

                if (serverEdition.Contains("Express"))
                {
                    return SqlEdition.Express;
                }

                if (serverEdition.Contains("Azure"))
                {
                    return SqlEdition.Azure;
                }
            }
            catch
            {
                //Silent fail
                return SqlEdition.Standard;
            }

            return SqlEdition.Standard;
        }


        /// <summary>
        /// Opens a connection from the session's connection string if not already connected, asks
        /// GetServerEdition, and always closes the connection in finally. A failure before the
        /// edition is read leaves the default Express, whereas failures inside GetServerEdition
        /// give Standard.
        /// </summary>
        public SqlEdition GetSqlEdition(CurrentSession session)
        {
            SqlEdition sqlEdition = SqlEdition.Express;
            Database database = new Database(session);
            try
            {
                // The connection string is copied from DatabaseInfo before opening, overwriting
                // whatever the Connection held before.
                database.Connection.ConnectionString = database.DatabaseInfo.ConnectionString;
                if (!database.Connected)
                {
                    database.Connection.Open();
                }
                sqlEdition = GetServerEdition(database);
            }
            catch
            {
                //Silent fail
            }
            finally
            {
                database.Connection.Close();
            }
            return sqlEdition;
        }

        /// <summary>
        /// Hides all objects in the graph
        /// </summary>
        public void HideAllObjects()
        {
            // Each node is hidden and unchecked in the browser one by one, and the filtered graph
            // wrapper is notified once at the end. Edges are not added to HiddenEdges here, unlike
            // in HideSelectedObjects.
            try
            {
                foreach (var node in m_view.Graph.Nodes.ToList())
                {
                    HideNode(node);
                }
                (m_view.Graph as FilteredGraphWrapper)?.NodePredicateChanged();
            }
            catch (Exception exception)
            {
                LoggException(exception);
                throw exception;
            }
        }

        /// <summary>
        /// Clean hidden nodes. Used to clean hidden node when layout is created, no function call when hiding a node.
        /// </summary>
        public void CleanHiddenNodes()
        {
            // Only empties the list. Node styles keep Hidden set, browser entries stay unchecked,
            // and no predicate change is raised.
            m_model.HiddenNodes.Clear();
        }

        /// <summary>
        /// Hide dependency labels in graph report
        /// </summary>
        public void HideLabels()
        {
            try
            {
                // The flag is set first, so later steps that read ShowLabels (UnDimEdges,
                // DimEdges, UnhideEdge, the dependency filters) treat labels as off. Then every
                // label is removed from every edge.
                m_model.ShowLabels = false;
                foreach (var edge in m_view.Graph.Edges.ToList())
                {
                    EdgeStyleDecorator dependency = edge.Style as EdgeStyleDecorator;
                    if (edge.Labels.Count != 0)
                    {
                        // Labels are copied to a list before removal, because removing from
                        // edge.Labels while enumerating it would break the enumeration.
                        foreach (ILabel label in edge.Labels.ToList())
                        {
                            m_view.Graph.EdgeLabels.Remove(label);
                        }
                    }
                }
                m_view.IsDirty = true;
            }
            catch (Exception exception)
            {
                LoggException(exception);
                throw exception;
            }
        }

        /// <summary>
        /// Method called after a check or uncheck on a node in Object Browser
        /// </summary>
        /// <param name="name">Name of the object</param>
        /// <param name="type">Type of the object</param>
        /// <param name="check">If the node is checked or unchecked</param>
        public void HideOrUnhideGraphNodeFromObjectBrowser(string name, string type, bool check)
        {
            // Unhiding searches HiddenNodes, while hiding searches the view graph's nodes; both
            // match by full name and type string.
            if (check)
            {
                UnhideGraphNodeFromObjectBrowser(name, type);
            }
            else
            {
                HideGraphNodeFromObjectBrowser(name, type);
            }
        }

        /// <summary>
        /// Hides every selelcted objects in the graphic report
        /// </summary>
        public void HideSelectedObjects()
        {
            // Besides hiding each selected node, its incoming and outgoing edges are recorded in
            // HiddenEdges, each only once. ShowHiddenObjects later restores those edges' dimming
            // and labels through UnhideEdge.
            List<INode> selectedNodes = m_view.GraphControl.Selection.SelectedNodes.ToList();
            foreach (var node in selectedNodes.ToList())
            {
                HideNode(node);
                foreach (var edge in m_view.Graph.InEdgesAt(node).ToList())
                {
                    if (!m_model.HiddenEdges.Contains(edge))
                    {
                        m_model.HiddenEdges.Add(edge);
                    }
                }

                foreach (var edge in m_view.Graph.OutEdgesAt(node).ToList())
                {
                    if (!m_model.HiddenEdges.Contains(edge))
                    {
                        m_model.HiddenEdges.Add(edge);
                    }
                }
            }
            (m_view.Graph as FilteredGraphWrapper)?.NodePredicateChanged();
            m_view.IsDirty = true;
        }

        /// <summary>
        /// Hide unrefernecs objects
        /// </summary>
        public void HideUnreferenced()
        {
            try
            {
                // Uses the edge counts of the view graph and ignores each edge's Hidden flag. Only
                // a node with no in-edges and no out-edges there is hidden.
                foreach (var node in m_view.Graph.Nodes.ToList())
                {
                    if (m_view.Graph.InEdgesAt(node).Count == 0 && m_view.Graph.OutEdgesAt(node).Count == 0)
                    {
                        HideNode(node);
                    }
                }
                (m_view.Graph as FilteredGraphWrapper)?.NodePredicateChanged();
                m_view.IsDirty = true;
                Logger.Info($"Hiding unreferenced objects successfully finished.");
            }
            catch (Exception exception)
            {
                LoggException(exception);
                throw;
            }
        }

        public void ItemClicked(IModelItem item)
        {
            // Clears the Selected flag on every previously tracked node and then tracks only the
            // clicked one, so the context's SelectedNodes holds at most one node afterwards.
            foreach (var node in m_model.SelectedNodes)
            {
                NodeStyle nodeStyle = node.Style as NodeStyle;
                nodeStyle.Selected = false;
            }
            m_model.SelectedNodes.Clear();
            // Clicking an edge, a label or empty canvas (a null item) lands in the else branch,
            // which undims everything and, through UnDimEdges, marks every edge Selected.
            if (item is INode)
            {
                INode node = item as INode;
                NodeStyle nodeStyle = node.Style as NodeStyle;
                nodeStyle.Selected = true;
                m_model.SelectedNodes.Add(node);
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
        /// Loads and desieralizes project file and create graphical report
        /// </summary>
        /// <param name="fileName">Path to the file</param>
        public void LoadProject(string fileName)
        {
            // The graph and browser are emptied and the browser skeleton checked first, so both
            // loaders start from a blank state.
            ClearGraph();
            m_view.ObjectBrowserRootNode.CheckAll();
            try
            {
                // Tries the newer format first: an XML-serialized AnalyzeProject with embedded
                // GraphML. Any exception from it is logged, and the file is then read as plain
                // GraphML. The fallback reports its own failures with a message instead of
                // throwing.
                LoadProjectSecondVersion(fileName);
            }
            catch (Exception exception)
            {
                //this is the first version
                Logger.Exception(exception);
                LoadProjectFirstVersion(fileName);
            }

        }

        /// <summary>
        /// Record the action in the application log
        /// </summary>
        /// <param name="exception">The exception to record</param>
        public void LoggException(Exception exception)
        {
            Logger.Exception(exception);
        }

        /// <summary>
        /// Turns each parsed object that has a scripter object into an ObjectModel, or a
        /// TableViewModel for tables and views. Names, id, create script and dependencies are
        /// copied, and for tables and views also columns, constraints, indexes and triggers. The
        /// resulting list replaces m_model.Objects as a whole.
        /// </summary>
        public void ParseObjects(IList<ParsedObject> list, IProgressUpdate progress = null)
        {
            int temp = 0;
            // Progress advances once per input item, skipped ones included, so it reaches 100 at
            // the end; for example, 8 items advance 12.5 each. An empty list makes no progress
            // calls.
            double onePerc = 100.0 / list.Count;
            IList<ObjectModel> objectModels = new List<ObjectModel>();
            foreach (ParsedObject obj in list.ToList())
            {
                // Items without a ScripterSqlObject produce no model and therefore no graph node,
                // though they are still passed to LoadDependingColumns.
                if (obj.ScripterSqlObject != null)
                {
                    ObjectModel model;
                    if (obj.ObjectType == ItemClass.Table || obj.ObjectType == ItemClass.View)
                    {
                        model = new TableViewModel();
                    }
                    else
                    {
                        model = new ObjectModel();
                    }
                    model.DatabaseName = obj.DatabaseName;
                    model.ServerName = obj.ServerName;
                    model.ObjectClassName = obj.ScripterSqlObject.ObjectClassName;
                    model.ObjectName = obj.ObjectName;
                    model.ObjectClass = obj.ObjectType;
                    // ObjectClass keeps the enum, while ObjectType holds the string from
                    // SetObjectType. The browser's level-2 type nodes and the name lookups are
                    // matched against that string.
                    model.ObjectType = model.SetObjectType(obj.ObjectType);
                    model.SchemaName = obj.SchemaName;
                    model.ObjectId = obj.ObjectId;

                    string script;
                    // The full create script is generated now and kept on the model for
                    // ShowScript.
                    obj.ScripterSqlObject.ScriptCreate(out script);
                    model.Script = script;

                    IList<DependencyModel> dependencies = new List<DependencyModel>();
                    // Dependencies are copied field by field into DependencyModels. Column-level
                    // detail is not copied here; LoadDependingColumns reads it from the original
                    // parsed list.
                    foreach (var dependency in obj.Dependencies.ToList())
                    {
                        DependencyModel tempDependency = new DependencyModel
                        {
                            ObjectName  = dependency.ObjectName,
                            DependencyType =  dependency.DependencyType,
                            SchemaName= dependency.SchemaName,
                            DatabaseName = dependency.DatabaseName,
                            ServerName = dependency.ServerName,

                        };
                        dependencies.Add(tempDependency);
                    }

                    // Columns come from SqlTable or SqlView. Foreign keys, uniques, checks and
                    // defaults are read only for tables and stay null for views, so view columns
                    // are never flagged as unique or foreign keys, and views get an empty
                    // constraint list.
                    if (obj.ObjectType.Equals(ItemClass.Table) || obj.ObjectType.Equals(ItemClass.View))
                    {
                        TableViewModel tabeleViewModel = model as TableViewModel;

                        ColumnsCollection columns;
                        SubObjectsCollection foreignKeys = null;
                        SubObjectsCollection uniques = null;
                        SubObjectsCollection checks = null;
                        SubObjectsCollection defaults = null;
                        if (obj.ObjectType.Equals(ItemClass.Table))
                        {
                            columns = (obj.ScripterSqlObject as SqlTable).Columns;
                            foreignKeys = (obj.ScripterSqlObject as SqlTable).ForeignKeys;
                            uniques = (obj.ScripterSqlObject as SqlTable).Uniques;
                            checks = (obj.ScripterSqlObject as SqlTable).Checks;
                            defaults = (obj.ScripterSqlObject as SqlTable).Defaults;
                        }
                        else
                        {
                            columns = (obj.ScripterSqlObject as SqlView).Columns;
                        }

                        IList<ColumnModel> columnModels = new List<ColumnModel>();
                        foreach (SqlColumn column in columns)
                        {
                            ColumnModel columnModel = new ColumnModel();
                            columnModel.Name = column.Name;
                            columnModel.NativeTypeName = column.TypeStatement;
                            columnModel.IsPrimaryKey = column.InPrimaryKey;
                            // A column is unique if any unique constraint lists it, and a foreign
                            // key if any foreign key lists it. One column can be both, and the
                            // browser then shows the foreign-key icon.
                            if (uniques != null)
                                if (uniques.Count > 0)
                                {
                                    foreach (SqlUnique unique in uniques)
                                    {
                                        if (unique.Columns.NamesList.Contains(column.Name))
                                        {
                                            columnModel.IsUniqueKey = true;
                                        }
                                    }
                                }

                            if (foreignKeys != null)
                                if (foreignKeys.Count > 0)
                                {
                                    foreach (SqlForeignKey fk in foreignKeys)
                                    {
                                        if (fk.FKColumns.Contains(column.Name))
                                            columnModel.IsForeignKey = true;
                                    }
                                }

                            columnModel.IsNull = column.IsNullable;
                            columnModels.Add(columnModel);
                        }
                        tabeleViewModel.Columns = columnModels;

                        // Default constraints are added before check constraints, so the browser's
                        // Constraints folder lists them in that order.
                        IList<ConstraintsModel> contraintModel = new List<ConstraintsModel>();
                        if (defaults != null)
                            if (defaults.Count > 0)
                            {
                                foreach (SqlDefaultConstraint constraint in defaults)
                                {
                                    ConstraintsModel constraintModel = new ConstraintsModel();
                                    constraintModel.Name = constraint.Name;
                                    constraintModel.BodyValue = constraint.Body;
                                    constraintModel.ColumReference = constraint.ColumnName;
                                    constraintModel.IsDefaultConstraint = true;
                                    contraintModel.Add(constraintModel);
                                }
                            }

                        if (checks != null)
                            if (checks.Count > 0)
                            {
                                foreach (SqlCheckConstraint constraint in checks)
                                {
                                    ConstraintsModel constraintModel = new ConstraintsModel();
                                    constraintModel.Name = constraint.Name;
                                    constraintModel.BodyValue = constraint.Body;
                                    constraintModel.ColumReference = constraint.ColumnName;
                                    constraintModel.IsDefaultConstraint = false;
                                    contraintModel.Add(constraintModel);
                                }
                            }
                        tabeleViewModel.Constraints = contraintModel;

                        // Unlike constraints, indexes and triggers are read for both tables and
                        // views.
                        SubObjectsCollection indecies;
                        if (obj.ObjectType.Equals(ItemClass.Table))
                        {
                            indecies = (obj.ScripterSqlObject as SqlTable).Indexes;
                        }
                        else
                        {
                            indecies = (obj.ScripterSqlObject as SqlView).Indexes;
                        }

                        IList<IndexModel> indexModel = new List<IndexModel>();
                        foreach (SqlIndex index in indecies)
                        {
                            IndexModel indexModel1 = new IndexModel();
                            indexModel1.Name = index.Name;
                            indexModel.Add(indexModel1);
                        }
                        tabeleViewModel.Indexes = indexModel;

                        ObjectsCollection triggers;
                        if (obj.ObjectType.Equals(ItemClass.Table))
                        {
                            triggers = (obj.ScripterSqlObject as SqlTable).Triggers;
                        }
                        else
                        {
                            triggers = (obj.ScripterSqlObject as SqlView).Triggers;
                        }

                        IList<TriggerModel> triggerModel = new List<TriggerModel>();
                        foreach (SqlTrigger trigger in triggers)
                        {
                            TriggerModel triggerModel1 = new TriggerModel();
                            triggerModel1.Name = trigger.Name;
                            triggerModel.Add(triggerModel1);
                        }
                        tabeleViewModel.Triggers = triggerModel;

                    }

                    model.Dependencies = dependencies;
                    objectModels.Add(model);
                }
                if (progress != null)
                {
                    temp++;
                    progress.SetProgress(Convert.ToInt32(temp * onePerc));
                }
                EnforceProgressBar.CheckForCanceledOperation();
            }
            // Replaces the previous objects list rather than merging into it.
            m_model.Objects = objectModels;
            // Depending-column data is not collected in console mode.
            if (!m_model.IsConsoleMode)
                LoadDependingColumns(list);

            EnforceProgressBar.CheckForCanceledOperation();
        }

        /// <summary>
        /// Removes selected node from Object Browser
        /// </summary>
        /// <param name="item">Node to remove</param>
        public void RemoveNodeFromObjectBrowserFromGraph(INode item)
        {
            // Finds the browser entry by full name and type, removes it, and then recomputes its
            // parent's tri-state.
            UpdateNodeFromObjectBrowserFromGraph(RemoveNodeFromObjectBrowserFromGraphDelegate, item);
        }

        /// <summary>
        /// Removes all the referenced objects to a selected object
        /// </summary>
        public void RemoveReferencedObjects()
        {
            // The current node is deselected first because RemoveSelected deletes every selected
            // node; it is reselected once the nodes in its ReferencedBy list are gone. Any nodes
            // that were selected before the call are removed as well.
            INode node = (INode)m_view.GraphControl.CurrentItem;
            m_view.GraphControl.Selection.SetSelected(node, false);
            SelectReferencedObjects();
            RemoveSelected();
            m_view.GraphControl.Selection.SetSelected(node, true);
        }

        /// <summary>
        /// Removes all the referencing objects from a selected object
        /// </summary>
        public void RemoveReferencingObjects()
        {
            // Same as RemoveReferencedObjects, but removes the nodes in the current node's
            // Referencing list.
            INode node = (INode)m_view.GraphControl.CurrentItem;
            m_view.GraphControl.Selection.SetSelected(node, false);
            SelectReferencingObjects();
            RemoveSelected();
            m_view.GraphControl.Selection.SetSelected(node, true);
        }

        /// <summary>
        /// Removes all the nodes of the same type
        /// </summary>
        public void RemoveSameType()
        {
            // SelectSameType selects the current node too, so it is removed along with every other
            // node of its class.
            SelectSameType();
            RemoveSelected();
        }

        /// <summary>
        /// Removes all selected objects from the graph
        /// </summary>
        public void RemoveSelected()
        {
            // Nodes are removed from the graph itself, which also drops their edges. Their
            // ObjectModels stay in m_model.Objects, and nothing is added to RemovedObjects here.
            List<INode> nodes = m_view.GraphControl.Selection.SelectedNodes.ToList();
            foreach (var node in nodes.ToList())
            {
                m_view.Graph.Remove(node);
            }
            m_view.IsDirty = true;
        }

        /// <summary>
        /// Saves analize project as file so in can be reopend
        /// </summary>
        public void SaveAsProject(string fileName)
        {
            // Hidden nodes are parked in a local list, HiddenNodes is emptied and the filter
            // refreshed, and the graph is written while the hidden list is empty. Afterwards the
            // list is restored and the filter refreshed again.
            List<INode> nodes = new List<INode>();
            foreach (var node in m_model.HiddenNodes.ToList())
            {
                nodes.Add(node);
            }
            m_model.HiddenNodes.Clear();
            try
            {
                (m_view.Graph as FilteredGraphWrapper)?.NodePredicateChanged();
                m_view.GraphControl.Selection.Clear();
                GraphMLIOHandler saveGraphMlFileFormat = new GraphMLIOHandler();
                string temp;
                StringBuilder sb = new StringBuilder();
                using (StringWriter writer = new StringWriter(sb))
                {
                    // The graph is written as GraphML into a string stored in
                    // AnalyzeProject.Graph, and the project object is then XML-serialized to the
                    // file. LoadProjectSecondVersion reads the same two layers back in reverse
                    // order.
                    saveGraphMlFileFormat.Write(m_view.Graph, writer);
                }
                temp = sb.ToString();

                AnalyzeProject project = m_model.CurrentProject;
                project.Graph = temp;

                XmlSerializer serialize = new XmlSerializer(project.GetType());
                var serializableObjectWriter = XmlWriter.Create(fileName);
                serialize.Serialize(serializableObjectWriter, project);
                serializableObjectWriter.Close();
                m_model.HiddenNodes.AddRange(nodes);
                (m_view.Graph as FilteredGraphWrapper)?.NodePredicateChanged();
                // A successful save marks the view clean and copies the display options into the
                // global settings.
                m_view.IsDirty = false;
                CopyProjectToAppOptions();
                Logger.Info($"Project sucessfully saved as {fileName}");
            }
            catch (Exception exception)
            {
                // Any failure is logged and reported as access denied, whatever its cause, and is
                // not rethrown.
                LoggException(exception);
                MetroMessage.Warning(m_view, GuiStrings.AccessDenied, MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Upper-cases the query, and ChangeVisability upper-cases each object entry's text, so
        /// matching is a case-insensitive substring test on level-3 entries. An empty query shows
        /// every entry.
        /// </summary>
        public void Search(string text)
        {
            string toLower = text.ToUpper();
            ChangeVisability(m_view.ObjectBrowserRootNode,toLower);
        }

        /// <summary>
        /// Selecs all objects in the graph
        /// </summary>
        public void SelectAll()
        {
            // Marks every graph node selected in its style flag, in the context list and in the
            // control's selection, then runs DimSelectedNodes. With everything selected, that
            // leaves every node and every edge touching one lit.
            m_model.SelectedNodes.Clear();
            m_model.SelectedNodes.Clear();
            foreach (var node in m_view.Graph.Nodes.ToList())
            {
                NodeStyle nodeStyle = node.Style as NodeStyle;
                nodeStyle.Selected = true;
                m_model.SelectedNodes.Add(node);
                m_view.GraphControl.Selection.SetSelected(node, true);
            }
            DimSelectedNodes();
            m_view.Graph.InvalidateDisplays();
        }

        /// <summary>
        /// Selects all nodes which were not selelcted before (from the selceted bunch) and
        /// deselects all theats nodes who were selected before
        /// </summary>
        public void SelectInvert()
        {
            // The previous selection is captured from the control before any change. Afterwards
            // the control's selection and the context's SelectedNodes hold exactly the nodes that
            // were not selected before.
            List<INode> selectedNodes = m_view.GraphControl.Selection.SelectedNodes.ToList();
            m_model.SelectedNodes.Clear();
            foreach (var node in m_view.Graph.Nodes.ToList())
            {
                if (selectedNodes.Contains(node))
                {
                    m_view.GraphControl.Selection.SetSelected(node, false);
                    NodeStyle nodeStyle = node.Style as NodeStyle;
                    nodeStyle.Selected = false;
                }
                else
                {
                    m_view.GraphControl.Selection.SetSelected(node, true);
                    NodeStyle nodeStyle = node.Style as NodeStyle;
                    nodeStyle.Selected = true;
                    m_model.SelectedNodes.Add(node);
                }
            }
            DimSelectedNodes();
            m_view.Graph.InvalidateDisplays();
        }

        /// <summary>
        /// Selects all referenced objects to the currently select object
        /// </summary>
        public void SelectReferencedObjects()
        {
            // Adds the current node's ReferencedBy nodes to the control's selection without
            // clearing it first, while the context's SelectedNodes is reset to just those nodes;
            // dimming is based on that list. The current item must be a node.
            INode node = (INode)m_view.GraphControl.CurrentItem;
            m_model.SelectedNodes.Clear();
            NodeStyle nodeStyle = node.Style as NodeStyle;
            foreach (var reference in nodeStyle.ReferencedBy)
            {
                NodeStyle styleRef = reference.Style as NodeStyle;
                styleRef.Selected = true;
                m_model.SelectedNodes.Add(reference);
                m_view.GraphControl.Selection.SetSelected(reference, true);
            }
            DimSelectedNodes();
            m_view.Graph.InvalidateDisplays();
        }

        /// <summary>
        /// Select all referencing objects to the currently selected object
        /// </summary>
        public void SelectReferencingObjects()
        {
            // Same as SelectReferencedObjects, but works from the current node's Referencing list.
            INode node = (INode)m_view.GraphControl.CurrentItem;
            m_model.SelectedNodes.Clear();
            NodeStyle nodeStyle = node.Style as NodeStyle;
            foreach (var reference in nodeStyle.Referencing)
            {
                NodeStyle styleRef = reference.Style as NodeStyle;
                styleRef.Selected = true;
                m_model.SelectedNodes.Add(reference);
                m_view.GraphControl.Selection.SetSelected(reference, true);
            }
            DimSelectedNodes();
            m_view.Graph.InvalidateDisplays();
        }

        /// <summary>
        /// Selects all objects of the same type (class) as the select one
        /// </summary>
        public void SelectSameType()
        {
            // Compares ObjectClass, so all tables match each other but a table and a view do not.
            // Unlike the two methods above, the control's selection is cleared first.
            INode node = (INode)m_view.GraphControl.CurrentItem;
            m_view.GraphControl.Selection.Clear();
            NodeStyle nodeStyle = node.Style as NodeStyle;
            m_model.SelectedNodes.Clear();
            foreach (var n in m_view.GraphControl.Graph.Nodes.ToList())
            {
                NodeStyle nodestyle = n.Style as NodeStyle;
                if (nodeStyle.Object.ObjectClass.Equals(nodestyle.Object.ObjectClass))
                {
                    m_view.GraphControl.Selection.SetSelected(n, true);
                    nodestyle.Selected = true;
                    m_model.SelectedNodes.Add(n);
                }
            }
            DimSelectedNodes();
            m_view.Graph.InvalidateDisplays();
        }

        /// <summary>
        /// Sets status informantions  in the status bar on state connected
        /// </summary>
        /// <param name="serverName">Name of the server</param>
        /// <param name="databaseName">Name of the database</param>
        /// <param name="objectNumber">Number of objects shown</param>
        public void SetStatusConnected(string serverName, string databaseName, string objectNumber)
        {
            // Shows all three status labels and sets their captions; SetStatusLoaded below
            // performs the same steps.
            m_view.ServerLabel.Visibility = BarItemVisibility.Always;
            m_view.DatabaseLabel.Visibility = BarItemVisibility.Always;
            m_view.ObjectNumberLabel.Visibility = BarItemVisibility.Always;

            m_view.ServerLabel.Caption = serverName;
            m_view.DatabaseLabel.Caption = databaseName;
            m_view.ObjectNumberLabel.Caption = objectNumber;
        }

        public void SetStatusLoaded(string serverName, string databaseName, string objectNumber)
        {
            m_view.ServerLabel.Visibility = BarItemVisibility.Always;
            m_view.DatabaseLabel.Visibility = BarItemVisibility.Always;
            m_view.ObjectNumberLabel.Visibility = BarItemVisibility.Always;

            m_view.ServerLabel.Caption = serverName;
            m_view.DatabaseLabel.Caption = databaseName;
            m_view.ObjectNumberLabel.Caption = objectNumber;
        }

        public void SetStatusNotConnected()
        {
            // Hides the three labels without clearing their captions.
            m_view.ServerLabel.Visibility = BarItemVisibility.Never;
            m_view.DatabaseLabel.Visibility = BarItemVisibility.Never;
            m_view.ObjectNumberLabel.Visibility = BarItemVisibility.Never;
        }

        public void SetStyle(bool forceUpdate = false)
        {
            // Does nothing when there are no nodes at all, visible or hidden.
            if ((m_view.Graph.Nodes.Concat(m_model.HiddenNodes)).ToList().Count != 0)
            {
                bool sqlDrawnImage;
                try
                {
                    // The drawing style in use is read from the first visible node. If there is
                    // none, the lookup throws and the style is treated as not drawn with icons.
                    sqlDrawnImage = (m_view.Graph.Nodes.ElementAt(0).Style as NodeStyle).DrawNodeStyle is DrawNodeStyleWithIcons;
                }
                catch
                {
                    sqlDrawnImage = false;
                }

                // Restyles when the setting and the drawing disagree, or when forced. Traced:
                // SelectedStyle 1 with sqlDrawnImage false gives !(false || false) = true;
                // SelectedStyle 0 with sqlDrawnImage true meets the second clause. Every other
                // pair is skipped unless forceUpdate is set.
                if (!(AppSettings.Instance.SelectedStyle != 1 || sqlDrawnImage) ||
                    (AppSettings.Instance.SelectedStyle == 0 && sqlDrawnImage) || forceUpdate)
                {
                    // Hidden nodes are restyled too, so they match when unhidden; theme colours
                    // and images are then reapplied.
                    m_view.Graph.Nodes.ToList().Concat(m_model.HiddenNodes).ToList().ForEach(x => ((NodeStyle)x.Style).ChangeStyle());
                    UpdateNodeTheme();
                    m_view.GraphControl.Invalidate();
                }
            }
        }

        /// <summary>
        /// Shows the container for the columns
        /// </summary>
        /// <param name="show">Enable of columns container</param>
        public void ShowColumns(bool show)
        {
            try
            {
                // Returns at once if the setting already matches, so toggling to the same value
                // does nothing.
                if (show == DeContext.Instance.ShowColumns)
                    return;
                string fix = "";
                // Both the context and the global settings are updated even when
                // m_enableShowColumn is false and no node gets resized.
                DeContext.Instance.ShowColumns = show;
                AppSettings.Instance.ShowColumns = show;
                // The dark theme picks the '_inv' variant of each object class image key.
                if (AppSettings.Instance.SelectedTheme == View.UI.Theme.Dark)
                {
                    fix = "_inv";
                }

                NodeStaticData nodeStaticData = new NodeStaticData();

                if (m_enableShowColumn)
                {
                    // Hidden nodes are included so they already have the right size when shown
                    // again.
                    List<INode> allNodes = m_view.Graph.Nodes.ToList();
                    allNodes.AddRange(m_model.HiddenNodes);
                    for (var i = 0; i < allNodes.Count; i++)
                    {
                        var node = allNodes[i];
                        NodeStyle nodeStyle = node.Style as NodeStyle;
                        // Colours and image are rebuilt for every node, but only tables and views
                        // are resized. Each node keeps its top-left corner, and only its size
                        // changes.
                        nodeStyle.Colors = new NodeColorCustomization(nodeStyle.Object, false);
                        nodeStyle.ObjectSvgImage = nodeStaticData.SvgDictionaryImages[nodeStyle.Object.ObjectClass + fix];

                        if (nodeStyle.Object.ObjectClass.Equals(ItemClass.Table) ||
                            nodeStyle.Object.ObjectClass.Equals(ItemClass.View))
                        {
                            SizeD newSize;
                            if (!show)
                            {
                                newSize = CalculateNodeSize(nodeStyle.Object, m_model);
                            }
                            else
                            {
                                newSize = CalculateNodeSizeWithColumns(nodeStyle.Object, m_model);
                            }
                            nodeStyle.ChangeShowColumns(!show);
                            m_view.Graph.SetBounds(node,
                                new RectD(node.Layout.X, node.Layout.Y, newSize.Width, newSize.Height));
                        }

                    }

                    // When constraints are shown, ShowConstraints then recomputes sizes with
                    // constraint rows, replacing the sizes just set for the view graph's nodes.
                    if (AppSettings.Instance.ShowConstrains)
                    {
                        ShowConstraints(AppSettings.Instance.ShowConstrains);
                    }

                    // RerouteEdges acts only when the layout name is 'Orthogonal'. Under other
                    // layouts, edges keep their old paths around the resized nodes.
                    RerouteEdges();
                    m_view.Graph.InvalidateDisplays();
                }
            }
            catch (Exception exception)
            {
                LoggException(exception);
                 throw exception;
            }


        }

        /// <summary>
        /// Hides or show contrain on every node
        /// </summary>
        /// <param name="show">Enable of constraint container</param>
        public void ShowConstraints(bool show)
        {
            // Records the setting globally and resizes every node of the view graph, using the
            // same precedence as CreateGraph: constraints first, then columns, then title only.
            // Unlike ShowColumns, HiddenNodes are not added to this list.
            bool showColumns = DeContext.Instance.ShowColumns;
            AppSettings.Instance.ShowConstrains = show;

            var allGraphNodes = m_view.Graph.Nodes.ToList();
            SizeD nodeSize;
            for (int i = 0; i < allGraphNodes.Count; i++)
            {
                var node = allGraphNodes[i];
                NodeStyle nodeStyle = node.Style as NodeStyle;
                // Colours are rebuilt for every node, not only for those whose size changes.
                nodeStyle.Colors = new NodeColorCustomization( nodeStyle.Object, false);

                if (show && (nodeStyle.Object as TableViewModel)?.Constraints != null &&
                    nodeStyle.Object is TableViewModel && (nodeStyle.Object as TableViewModel).Constraints.Count > 0)
                {
                    nodeSize = CalculateNodeSizeWithConstraints(nodeStyle.Object, m_model);
                }
                else
                {
                    if (showColumns)
                    {
                        nodeSize = CalculateNodeSizeWithColumns(nodeStyle.Object, m_model);
                    }
                    else
                    {

                        nodeSize = CalculateNodeSize(nodeStyle.Object, m_model);

                    }
                }
                // A computed size with a zero side is skipped, leaving that node's bounds
                // unchanged.
                if (!(nodeSize.Width == 0 || nodeSize.Height == 0))
                    m_view.Graph.SetBounds(node,
                    new RectD(node.Layout.X, node.Layout.Y, nodeSize.Width, nodeSize.Height));
            }

            RerouteEdges();
            m_view.Graph.InvalidateDisplays();
        }

        /// <summary>
        /// Show the dependencies in the graphic report
        /// </summary>
        /// <param name="v"></param>
        public void ShowDependencies(string v, bool load = false)
        {
            try
            {
                // The strings must match exactly. Any other value changes nothing but still marks
                // the view dirty, and load is passed on only in the 'All' case.
                switch (v)
                {
                    case "All": ShowAllDependencies(load); break;
                    case "Foreign key": ShowFKDependencies(); break;
                    case "Schema": ShowSchemaDependencies(); break;
                    case "Executable": ShowExecutableDependencies(); break;
                }
                m_view.IsDirty = true;
            }
            catch (Exception exception)
            {
                LoggException(exception);
                throw exception;
            }
        }

        public bool ShowDependenciesForObject(string schemaName, string objectName)
        {
            // Starts by hiding every node, so the lookup below searches HiddenNodes, which by then
            // holds the whole graph.
            HideAllObjects();


            // Finds the first hidden node whose object has exactly this schema and name; database
            // and server are not compared.
            INode obj = m_model.HiddenNodes.Select(graphNode => new
            {
                graphNode,
                style = graphNode.Style as NodeStyle
            }).Select(b => new
            {
                b,
                objectModel = b.style.Object
            }).Where(b => b.objectModel.SchemaName.Equals(schemaName) && b.objectModel.ObjectName.Equals(objectName)).Select(bb => bb.b.graphNode).FirstOrDefault();
            // temp is the found node's object, or null. When it is null the method returns false,
            // and every node stays hidden.
            ObjectModel temp = (obj as INode)?.Style is NodeStyle ? ((obj as INode).Style as NodeStyle).Object : null;


            if (temp != null)
            {

                // For the parent-including display types, each node in ReferencedBy is marked to
                // be shown. This goes one level only; there is no recursion upward.
                if (m_model.DependencyType == DependencyDisplayType.ParentsOnly || m_model.DependencyType == DependencyDisplayType.ParentsAndChildrenOnly ||
                    m_model.DependencyType == DependencyDisplayType.ParentsAndDescendents)
                {
                    NodeStyle nodeStyle = obj.Style as NodeStyle;
                    foreach (var referncing in nodeStyle.ReferencedBy)
                    {
                        if (!m_model.SelectedNodes.Contains(referncing))
                        {
                            m_model.SelectedNodes.Add(referncing);
                        }
                    }
                }

                // The child depth is SelectedDepth for the two types that include children or
                // descendants, and 1 otherwise.
                int depth;
                if (m_model.DependencyType == DependencyDisplayType.ParentsAndChildrenOnly ||
                    m_model.DependencyType == DependencyDisplayType.ParentsAndDescendents)
                {
					depth = AppSettings.Instance.SelectedDepth;
                }
                else
                {
                    depth = 1;
                }

                // Uses depth + 1 because the starting node itself takes one level. Example: depth
                // 1 calls with 2, adding the object and its direct Referencing nodes, whose own
                // children are called with 0 and skipped. A node already marked as a parent is not
                // expanded further.
                AddDependentObjects(obj, depth + 1);

                // Only the marked nodes are unhidden. The marker list is then cleared, and the
                // chosen layout is rerun on what is visible.
                foreach (var node in m_model.HiddenNodes.ToList())
                {
                    if (m_model.SelectedNodes.Contains(node))
                    {
                        UnhideNode(node);
                    }
                }
                m_model.SelectedNodes.Clear();
                (m_view.Graph as FilteredGraphWrapper)?.NodePredicateChanged();
                ApplyLayout(m_model.LayoutName);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Shows all hidden objects 
        /// </summary>
        public void ShowHiddenObjects()
        {
            try
            {
                // Unhides every node and restores edge dimming and labels, refreshes the filter,
                // and then empties both lists. UnhideNode and UnhideEdge already remove each item
                // they handle, so the final clears leave both lists empty in any case.
                foreach (var node in m_model.HiddenNodes.ToList())
                {
                    UnhideNode(node);
                }
                foreach (var edge in m_model.HiddenEdges.ToList())
                {
                    UnhideEdge(edge);
                }
                (m_view.Graph as FilteredGraphWrapper)?.NodePredicateChanged();
                Logger.Info($"Showing hidden objects successfully finished.");
                m_model.HiddenNodes.Clear();
                m_model.HiddenEdges.Clear();


            }
            catch (Exception exception)
            {
                LoggException(exception);
                throw exception;
            }
        }

        /// <summary>
        /// Show labels dependencies in a graphic report
        /// </summary>
        public void ShowLabels()
        {
            try
            {
                // Builds one label parameter: a rotated slider model 5 units away from the edge,
                // on the first segment and halfway along it counted from the source. Every label
                // added here shares it. Existing labels are not removed, which is why the
                // dependency filters call HideLabels first.
                m_model.ShowLabels = true;
                RotatedSliderEdgeLabelModel model = new RotatedSliderEdgeLabelModel();
                model.Distance = 5;
                ILabelModelParameter parameter = model.CreateParameterFromSource(0, 0.5);

                // With a selection, edges touching selected items get normal labels and every
                // other unlabelled, non-hidden edge gets a dimmed one. Without a selection, every
                // non-hidden edge gets a normal label. Each item in the selection is cast to
                // INode.
                if (m_view.GraphControl.Selection.Count > 0)
                {
                    foreach (INode item in m_view.GraphControl.Selection)
                    {
                        foreach (IEdge edge in m_view.Graph.InEdgesAt(item))
                        {
                            EdgeStyleDecorator dependency = edge.Style as EdgeStyleDecorator;
                            if (!dependency.Hidden)
                            {
                                LabelStyle labelStyle = new LabelStyle(dependency);
                                labelStyle.LabelText = writeDependencyType(dependency.Dependency);
                                m_view.Graph.AddLabel(edge, parameter, labelStyle, string.Empty);
                            }
                        }
                        foreach (IEdge edge in m_view.Graph.OutEdgesAt(item))
                        {
                            EdgeStyleDecorator dependency = edge.Style as EdgeStyleDecorator;
                            if (!dependency.Hidden)
                            {
                                LabelStyle labelStyle = new LabelStyle(dependency);
                                labelStyle.LabelText = writeDependencyType(dependency.Dependency);
                                m_view.Graph.AddLabel(edge, parameter, labelStyle, string.Empty);
                            }
                        }
                    }
                    // Edges that already carry a label are skipped by their label count, so edges
                    // labelled in the loop above get no second label in this pass.
                    foreach (var edge in m_view.Graph.Edges.ToList())
                    {
                        if (edge.Labels.Count == 0)
                        {
                            EdgeStyleDecorator dependency = edge.Style as EdgeStyleDecorator;
                            if (!dependency.Hidden)
                            {
                                LabelStyle labelStyle = new LabelStyle(dependency);
                                labelStyle.LabelText = writeDependencyType(dependency.Dependency);
                                labelStyle.IsDimmed = true;
                                m_view.Graph.AddLabel(edge, parameter, labelStyle, string.Empty);
                            }
                        }
                    }
                }
                else
                {
                    foreach (var edge in m_view.Graph.Edges.ToList())
                    {
                        EdgeStyleDecorator dependency = edge.Style as EdgeStyleDecorator;
                        if (!dependency.Hidden)
                        {
                            LabelStyle labelStyle = new LabelStyle(dependency);
                            labelStyle.LabelText = writeDependencyType(dependency.Dependency);
                            m_view.Graph.AddLabel(edge, parameter, labelStyle, string.Empty);
                        }
                    }
                }
                m_view.IsDirty = true;
            }
            catch (Exception exception)
            {
                LoggException(exception);
                throw;
            }
        }

        public void ShowScript(IModelItem currentItem)
        {
            // The item must be a node. It becomes the only selection, and its stored create script
            // opens in a modal SQL viewer titled with the object name.
            INode selectedNode = (INode)currentItem;
            m_view.GraphControl.Selection.Clear();
            m_view.GraphControl.Selection.SetSelected(currentItem, true);
            NodeStyle nodeStyle = selectedNode.Style as NodeStyle;
            ScriptShower scriptShower = new ScriptShower(nodeStyle.Object.Script, null, false, nodeStyle.Object.ObjectName, true, false, null, null, SyntaxHighlightLanguage.Sql, null);
            scriptShower.ShowDialog();
        }

        /// <summary>
        /// Undimmes edges
        /// </summary>
        /// <param name="edges">To list of edges to be undimmed</param>
        public void UnDimEdges(List<IEdge> edges)
        {
            // Every edge passed in is marked Selected, even one that was not dimmed. Its first
            // label is undimmed only when labels are on and the edge was dimmed.
            foreach (var edge in edges)
            {
                EdgeStyleDecorator edgeStyle = edge.Style as EdgeStyleDecorator;
                edgeStyle.Selected = true;
                if (edgeStyle.Dimmed)
                {
                    edgeStyle.Dimmed = false;
                    if (m_model.ShowLabels)
                    {
                        if (edge.Labels.Count > 0)
                        {
                            LabelStyle labelStyle = edge.Labels[0].Style as LabelStyle;
                            labelStyle.IsDimmed = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Undimmes nodes
        /// </summary>
        /// <param name="Nodes">To list of nodes to be undimmed</param>
        public void UnDimNodes(List<INode> Nodes)
        {
            // Only clears the style flag, and only on nodes that have it set.
            foreach (var node in Nodes)
            {
                NodeStyle nodeStyle = node.Style as NodeStyle;
                if (nodeStyle.Dimmed)
                    nodeStyle.Dimmed = false;
            }
        }
        /// <summary>
        /// Update dependencaies for every type of object loaded
        /// </summary>
        private void UpdateDependenciesForNodes()
        {
            // Rebuilds Referencing and ReferencedBy for every node from its object's dependency
            // list, matching only schema and object name; the first matching node wins. Entries
            // are appended to the existing lists without clearing them first.
            foreach (var node in m_view.Graph.Nodes.ToList())
            {
                NodeStyle nodeStyle = node.Style as NodeStyle;
                IList<DependencyModel> dependencies = nodeStyle.Object.Dependencies;
                foreach (var dependecy in dependencies.ToList())
                {
                    foreach (var n in m_view.Graph.Nodes.ToList())
                    {
                        NodeStyle tempNodeStyle = n.Style as NodeStyle;
                        if (dependecy.ObjectName.Equals(tempNodeStyle.Object.ObjectName) & dependecy.SchemaName.Equals(tempNodeStyle.Object.SchemaName))
                        {
                            nodeStyle.Referencing.Add(n);
                            tempNodeStyle.ReferencedBy.Add(node);
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds the node back to the references of the nodes it is related to
        /// </summary>
        /// <param name="node">The node</param>
        public void UpdateDependenciesForNode(INode node)
        {
            // Adds the node back into the reverse lists of its neighbours, the counterpart of
            // UpdateNumberOfDependencies. The node's own lists are the source and are not changed,
            // and focused edges are cleared.
            NodeStyle nodeStyle = node.Style as NodeStyle;
            m_model.FocusedEdges.Clear();
            foreach (var item in nodeStyle.Referencing.ToList())
            {
                var styleRef = item.Style as NodeStyle;
                styleRef.ReferencedBy.Add(node);
            }
            foreach (var item in nodeStyle.ReferencedBy.ToList())
            {
                var styleRef = item.Style as NodeStyle;
                styleRef.Referencing.Add(node);
            }
            m_view.Graph.InvalidateDisplays();
        }

        public void UpdateDependencyTreeList()
        {
            // Resets the Selected flags on previously tracked nodes and rebuilds the tree under a
            // fresh 'Selected objects' root from the control's current selection. It then dims
            // around that selection if there is one. The tree depth comes from SelectedDepth.
            foreach (var node in m_model.SelectedNodes.ToList())
            {
                NodeStyle nodeStyle = node.Style as NodeStyle;
                nodeStyle.Selected = false;
            }

            m_model.SelectedNodes.Clear();
            int depth = AppSettings.Instance.SelectedDepth;

            m_view.DependencyTreeList.ClearNodes();
            var rootNode = m_view.DependencyTreeList.Nodes.Add(new object[] { "Selected objects" });
            rootNode.ImageIndex = 17;
            rootNode.SelectImageIndex = rootNode.ImageIndex;

            List<INode> selectedNodes = m_view.GraphControl.Selection.SelectedNodes.ToList();
            foreach (var node in selectedNodes.ToList())
            {
                NodeStyle nodeStyle = node.Style as NodeStyle;
                nodeStyle.Selected = true;
                m_model.SelectedNodes.Add(node);
                var objectNode = rootNode.Nodes.Add(FullObjectName(nodeStyle.Object));
                objectNode.ImageIndex = GetIconIDForObject(nodeStyle.Object.ObjectClass);
                objectNode.SelectImageIndex = objectNode.ImageIndex;
                // Each selected object gets a subtree built recursively to SelectedDepth levels of
                // neighbours; see CreateDependencyTreeListNodesForGraphNode.
                CreateDependencyTreeListNodesForGraphNode(objectNode, node, depth);
            }

            if (m_model.SelectedNodes.Count > 0)
            {
                DimSelectedNodes();
            }

            rootNode.ExpandAll();

            // Auto width is turned off so that BestFitColumns can size the column to the longest
            // entry.
            m_view.DependencyTreeList.OptionsView.AutoWidth = false;
            m_view.DependencyTreeList.BestFitColumns();
        }

        /// <summary>
        /// Updates and the nummber of dependencies for an object
        /// </summary>
        /// <param name="evt">The object</param>
        public void UpdateNumberOfDependencies(ItemEventArgs<INode> evt)
        {
            // Removes every occurrence of the event's node from its neighbours' Referencing and
            // ReferencedBy lists. Each while loop repeats Remove until it returns false, which
            // also handles a node listed more than once.
            INode node = evt.Item;
            NodeStyle style = node.Style as NodeStyle;
            m_model.FocusedEdges.Clear();
            foreach (var item in style.Referencing.ToList())
            {
                var styleRef = item.Style as NodeStyle;
                while (styleRef.ReferencedBy.Remove(node))
                {
                }
            }
            foreach (var item in style.ReferencedBy.ToList())
            {
                var styleRef = item.Style as NodeStyle;
                while (styleRef.Referencing.Remove(node))
                {
                }
            }
            m_view.Graph.InvalidateDisplays();

        }

        internal void UpdateDependencyTreeListForColumn(string column)
        {
            // Lists, at the top level of the tree, the objects that depend on the named column of
            // each selected node. Selected nodes are expected to be tables or views, since their
            // DependingColumns are read directly.
            foreach (var node in m_model.SelectedNodes.ToList())
            {
                NodeStyle nodeStyle = node.Style as NodeStyle;
                nodeStyle.Selected = false;
            }

            m_model.SelectedNodes.Clear();

            m_view.DependencyTreeList.ClearNodes();

            List<INode> selectedNodes = m_view.GraphControl.Selection.SelectedNodes.ToList();
            TreeListNode childNode = null;
            foreach (var node in selectedNodes.ToList())
            {
                NodeStyle nodeStyle = node.Style as NodeStyle;
                TableViewModel tableViewModel = nodeStyle.Object as TableViewModel;
                nodeStyle.Selected = true;
                m_model.SelectedNodes.Add(node);

                DependingColumnModel column1 = null;
                // If the column name occurs more than once, the last match is used.
                foreach (var dependingColumn in tableViewModel.DependingColumns)
                {
                    if (dependingColumn.Name.Equals(column))
                    {
                        column1 = dependingColumn;
                    }
                }

                // A column with no referencing objects adds nothing. The image follows the same
                // index choices as the browser's column icons.
                if (column1 != null && column1.ReferencedObjects.Count > 0)
                {
                    childNode = m_view.DependencyTreeList.Nodes.Add(new object[] { column });
                    if (column1.Icon == Icons.PrimaryKey)
                    {
                        childNode.ImageIndex = 22;
                    }
                    else if (column1.Icon == Icons.ForeignKey)
                    {
                        childNode.ImageIndex = 18;
                    }
                    else if (column1.Icon == Icons.UniqueKey)
                    {
                        childNode.ImageIndex = 43;
                    }
                    else
                    {
                        childNode.ImageIndex = 6;
                    }
                    childNode.SelectImageIndex = childNode.ImageIndex;

                    if (column1?.ReferencedObjects.Count > 0)
                    {
                        foreach (ObjectColumnModel item in column1?.ReferencedObjects)
                        {
                            if (item != null)
                            {
                                TreeListNode objectNode;
                                if (!item.DatabaseName.Equals(m_model.CurrentProject.Database))
                                {
                                    objectNode = childNode.Nodes.Add(new object[] { item.DatabaseName + "." + item.SchemaName + "." + item.ObjectName });
                                }
                                else
                                {
                                    objectNode = childNode.Nodes.Add(new object[] { item.SchemaName + "." + item.ObjectName });
                                }
                                objectNode.ImageIndex = GetIconIDForObject(item.ObjectClass);
                                objectNode.SelectImageIndex = objectNode.ImageIndex;
                            }
                        }
                    }
                }
            }

            if (m_model.SelectedNodes.Count > 0)
            {
                DimSelectedNodes();
            }

            // Only the last column node created is expanded.
            childNode?.ExpandAll();
            m_view.DependencyTreeList.OptionsView.AutoWidth = false;
            m_view.DependencyTreeList.BestFitColumns();
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Addes all dependent objects to a prticulair object
        /// </summary>
        /// <param name="node">Parrent object</param>
        /// <param name="depth">Depth of search</param>
        private void AddDependentObjects(INode node, int depth)
        {
            // Depth-limited walk along Referencing that adds nodes to SelectedNodes. A node
            // already in the list ends the walk there, which also stops cycles. Example: depth 3
            // adds the start node, its children and its grandchildren.
            if (depth > 0)
            {
                NodeStyle nodeStyle = node.Style as NodeStyle;
                if (!m_model.SelectedNodes.Contains(node))
                {
                    m_model.SelectedNodes.Add(node);

                    foreach (var child in nodeStyle.Referencing)
                    {
                        AddDependentObjects(child, depth - 1);
                    }
                }
            }
        }

        /// <summary>
        /// Adds the root node to the dependency tree list
        /// </summary>
        /// <param name="treeList">The dependency tree list</param>
        private void AddRootNodeDependencyTreeList(TreeList treeList)
        {
            // Off the UI thread the call is posted with BeginInvoke and returns before the node
            // exists; on the UI thread the root is added directly. The node goes to
            // m_view.DependencyTreeList, not to the treeList argument.
            if (treeList.InvokeRequired)
            {
                DependencyTreeListDelegate depDel = AddRootNodeDependencyTreeList;
                treeList.BeginInvoke(depDel, treeList);
            }
            else
            {
                var rootNode = m_view.DependencyTreeList.Nodes.Add(new object[] { "Selected objects" });
                rootNode.ImageIndex = 17;
                rootNode.SelectImageIndex = rootNode.ImageIndex;
            }
        }

        /// <summary>
        /// Does circular layout on the graph
        /// </summary>
        private void ApplyCicrularLayout()
        {
            // Circular layout with a minimum distance of 45 units between nodes.
            SingleCycleLayouter circularLayout = new SingleCycleLayouter();
            circularLayout.MinimalNodeDistance = 45;

            m_model.Layout = circularLayout;
            m_model.LayoutName = "Circular";
        }

        /// <summary>
        /// Does tree layout on the graph
        /// </summary>
        private void ApplyHierarchicalLayout()
        {
            // Hierarchic layout with default settings. LayoutName is set to 'Orthogonal', so
            // RerouteEdges also runs the orthogonal router after column or constraint changes
            // under this layout.
            IncrementalHierarchicLayouter layout = new IncrementalHierarchicLayouter();
            m_model.Layout = layout;
            m_model.LayoutName = "Orthogonal";
        }

        /// <summary>
        /// Does organic layout on the graph
        /// </summary>
        private void ApplyOrganicLayout()
        {
            // Organic layout with nodes kept at least 299 units apart and low compactness (0.1);
            // node overlaps are not allowed, and node-edge overlaps are avoided.
            SmartOrganicLayouter organicLayout = new SmartOrganicLayouter();
            organicLayout.MinimalNodeDistance = 299;
            organicLayout.Compactness = 0.1;
            organicLayout.NodeOverlapsAllowed = false;
            organicLayout.NodeEdgeOverlapAvoided = true;
            m_model.Layout = organicLayout;
            m_model.LayoutName = "Organic";
        }

        /// <summary>
        /// Does orthogonal layout on the graph
        /// </summary>
        private void ApplyOrthogonalLayout()
        {
            // Orthogonal layout on a 40-unit grid with randomization, length reduction and
            // crossing postprocessing on, and sketch drawing and face maximization off. Every edge
            // segment is at least 25 units long, and edge labels are placed by the integrated
            // labeler while node labels are ignored.
            OrthogonalLayouter orthogonalLayout = new OrthogonalLayouter
            {
                LayoutStyle = LayoutStyle.Normal,
                Grid = 40,
                SubgraphLayouterEnabled = false, 
                UseLengthReduction = true, 
                OptimizePerceivedBends = true, 
                UseCrossingPostprocessing = true, 
                UseRandomization = true, 
                UseFaceMaximization = false, 
                UseSketchDrawing = false
            };
            orthogonalLayout.EdgeLayoutDescriptor.MinimumFirstSegmentLength = 25;
            orthogonalLayout.EdgeLayoutDescriptor.MinimumSegmentLength = 25;
            orthogonalLayout.EdgeLayoutDescriptor.MinimumLastSegmentLength = 25;
            orthogonalLayout.LabelLayouterEnabled = true;
            orthogonalLayout.ConsiderNodeLabels = false;
            orthogonalLayout.IntegratedEdgeLabeling = true;
            m_model.Layout = orthogonalLayout;
            m_model.LayoutName = "Orthogonal";
        }

        /// <summary>
        /// Does radial layout on the graph
        /// </summary>
        private void ApplyRadialLayout()
        {
            // Radial layout with default settings.
            RadialLayouter radialLayout = new RadialLayouter();

            m_model.Layout = radialLayout;
            m_model.LayoutName = "Radial";
        }

        /// <summary>
        /// Recurses down to the level-3 object entries and sets each entry and all its sub-entries
        /// visible or not. The type and group nodes above keep their own visibility.
        /// </summary>
        private void ChangeVisability(TreeListNode node, string text)
        {
            if (node.Level == 3)
            {

                bool visibility;

                if (string.IsNullOrEmpty(text) || node.GetValue(0).ToString().ToUpper().Contains(text))
                {
                    visibility = true;
                }
                else
                {
                    visibility = false;
                }

                SetChildsVisability(node, visibility);
            }
            else
            {
                foreach (var child in node.Nodes.ToList())
                {
                    ChangeVisability(child, text);
                }
            }
        }

        /// <summary>
        /// Checks or unchecks parrent nodes
        /// </summary>
        /// <param name="node">Child node </param>
        private void CheckUncheckParentNodes(TreeListNode node)
        {
            // Walks from the node's parent up to the root, setting each ancestor from its direct
            // children: all checked gives Checked, some gives Indeterminate, none gives Unchecked.
            // Example: a type with 3 objects, 2 of them checked, becomes Indeterminate.
            for (TreeListNode parent = node.ParentNode; parent != null; parent = parent.ParentNode)
            {
                if (parent.Nodes.All(x => x.Checked))
                {
                    parent.CheckState = CheckState.Checked;
                    parent.Checked = true;
                }
                else
                {
                    var check = parent.Nodes.Any(x => x.Checked);
                    if (check)
                    {
                        parent.CheckState = CheckState.Indeterminate;
                    }
                    else
                    {
                        parent.CheckState = CheckState.Unchecked;
                        parent.Checked = false;
                    }
                }
            }
        }

        /// <summary>
        /// Clears dependency tree list
        /// </summary>
        /// <param name="treeList">The dependency tree list</param>
        private void ClearDependencyTreeList(TreeList treeList)
        {
            // Same UI-thread handling as AddRootNodeDependencyTreeList: posted with BeginInvoke
            // when off-thread, cleared directly otherwise.
            if (treeList.InvokeRequired)
            {
                DependencyTreeListDelegate depDel = ClearDependencyTreeList;
                treeList.BeginInvoke(depDel, treeList);
            }
            else
            {
                m_view.DependencyTreeList.ClearNodes();
            }
        }

        /// <summary>
        /// Clears graph on the updating treads 
        /// </summary>
        private void ClearGraphNodes(GraphControl graphControl)
        {
            // Posts itself to the control's thread when needed, like the tree list helpers, and
            // then clears the nodes of the control's graph.
            if (graphControl.InvokeRequired)
            {
                GraphControlDelegate depDel = ClearGraphNodes;
                graphControl.BeginInvoke(depDel, graphControl);
            }
            else
            {
                graphControl.Graph.Nodes.Clear();
            }
        }

        /// <summary>
        /// Removes nodes form object browser
        /// </summary>
        private void ClearObjectBrowser(TreeListNode viewObjectBrowserRootNode)
        {
            // Removes every node deeper than level 2 by removing the level-3 entries together with
            // their subtrees. The recursion loops over a copy, because children are removed during
            // the loop.
            if (viewObjectBrowserRootNode.Level > 2)
            {
                viewObjectBrowserRootNode.Remove();
            }
            else
            {
                foreach (TreeListNode node in viewObjectBrowserRootNode.Nodes.ToList())
                {
                    ClearObjectBrowser(node);
                }
            }
        }

        /// <summary>
        /// Creates the dependency tree list nodes for the whole graph, for the nodes that depend on the selected nodes and 
        /// for the nodes that the selected nodes depend on.
        /// </summary>
        /// <param name="treeListNode">TreeList node holding the whole depency tree</param>
        /// <param name="dependencies">List of dependencies containing the nodes</param>
        private void CreateDependencyTreeListNodesForGraphDependencies(TreeListNode treeListNode, IList<DependencyModel> dependencies, IList<INode> nodes, int depth)
        {
            // Groups the given dependencies under 'Foreign key', 'Schema' and 'Executable'
            // headers, using the same split as writeDependencyType, and recurses into each target
            // node with the remaining depth. nodes is the neighbour list the dependencies came
            // from, and it is searched to find each target.
            treeListNode.ImageIndex = 17;
            treeListNode.SelectImageIndex = treeListNode.ImageIndex;
            IList<INode> temp = new List<INode>();

            var foreignKeyDependencies = dependencies.Where(d => d.DependencyType == DependencyType.ForeignKey)
                .ToList();

            if (foreignKeyDependencies.Count > 0)
            {
                TreeListNode foreignKeyNode = treeListNode.Nodes.Add(new object[] { "Foreign key" });
                foreignKeyNode.ImageIndex = 18;
                foreignKeyNode.SelectImageIndex = foreignKeyNode.ImageIndex;
                foreach (var dependency in foreignKeyDependencies)
                {
                    var schema = dependency.SchemaName;
                    string name;
                    // Names carry the database prefix only for objects outside the project
                    // database.
                    if (!dependency.DatabaseName.Equals(m_model.CurrentProject.Database))
                    {
                        name = dependency.DatabaseName + "." + schema + "." + dependency.ObjectName;
                    }
                    else
                    {
                        name = schema + "." + dependency.ObjectName;
                    }
                    TreeListNode objectNode = foreignKeyNode.Nodes.Add(new object[] { name });
                    // The icon comes from the first neighbour whose object name equals the
                    // dependency's name. Schema is not compared, and a name that is absent from
                    // the list makes First throw.
                    objectNode.ImageIndex = GetIconIDForObject(nodes.Select(x => x.Style as NodeStyle).Where(x => x.Object.ObjectName == dependency.ObjectName).First().Object.ObjectClass);
                    objectNode.SelectImageIndex = objectNode.ImageIndex;

                    // currentNode ends up as the last neighbour with that object name, or null
                    // when none matches, in which case the recursive call returns at once.
                    INode currentNode = null;

                    foreach (INode node in nodes)
                    {
                        NodeStyle nodeStyle = node.Style as NodeStyle;
                        if (nodeStyle.Object.ObjectName.Equals(dependency.ObjectName))
                        {
                            currentNode = node;
                        }
                    }

                    CreateDependencyTreeListNodesForGraphNode(objectNode, currentNode, depth);
                }
            }

            // ReferenceByOlder is grouped together with schema binding here.
            var schemaDependencies = dependencies.Where(d => d.DependencyType == DependencyType.SchemaBinding || d.DependencyType == DependencyType.ReferenceByOlder)
                .ToList();

            if (schemaDependencies.Count > 0)
            {
                TreeListNode schemaNode = treeListNode.Nodes.Add(new object[] { "Schema" });
                schemaNode.ImageIndex = 47;
                schemaNode.SelectImageIndex = schemaNode.ImageIndex;
                foreach (var dependency in schemaDependencies)
                {
                    var schema = dependency.SchemaName;
                    string name;
                    if (!dependency.DatabaseName.Equals(m_model.CurrentProject.Database))
                    {
                        name = dependency.DatabaseName + "." + schema + "." + dependency.ObjectName;
                    }
                    else
                    {
                        name = schema + "." + dependency.ObjectName;
                    }
                    TreeListNode objectNode = schemaNode.Nodes.Add(new object[] { name });
                    objectNode.ImageIndex = GetIconIDForObject(nodes.Select(x => x.Style as NodeStyle).Where(x => x.Object.ObjectName == dependency.ObjectName).First().Object.ObjectClass);
                    objectNode.SelectImageIndex = objectNode.ImageIndex;

                    INode currentNode = null;

                    foreach (var node in nodes)
                    {
                        NodeStyle nodeStyle = node.Style as NodeStyle;
                        if (nodeStyle.Object.ObjectName.Equals(dependency.ObjectName))
                        {
                            currentNode = node;
                        }
                    }
                    CreateDependencyTreeListNodesForGraphNode(objectNode, currentNode, depth);
                }
            }

            // Everything that is neither a foreign key nor a schema type, ReferenceByNewer
            // included, falls under Executable.
            var executableDependencies = dependencies.Where(d => d.DependencyType != DependencyType.SchemaBinding && d.DependencyType != DependencyType.ReferenceByOlder && d.DependencyType != DependencyType.ForeignKey).ToList();
            if (executableDependencies.Count > 0)
            {
                TreeListNode executableNode = treeListNode.Nodes.Add(new object[] { "Executable" });
                executableNode.ImageIndex = 49;
                executableNode.SelectImageIndex = executableNode.ImageIndex;
                foreach (var dependency in executableDependencies)
                {
                    var schema = dependency.SchemaName;
                    string name;
                    if (!dependency.DatabaseName.Equals(m_model.CurrentProject.Database))
                    {
                        name = dependency.DatabaseName + "." + schema + "." + dependency.ObjectName;
                    }
                    else
                    {
                        name = schema + "." + dependency.ObjectName;
                    }
                    TreeListNode objectNode = executableNode.Nodes.Add(new object[] { name });
                    objectNode.ImageIndex = GetIconIDForObject(nodes.Select(x => x.Style as NodeStyle).Where(x => x.Object.ObjectName == dependency.ObjectName).First().Object.ObjectClass);
                    objectNode.SelectImageIndex = objectNode.ImageIndex;

                    INode currentNode = null;

                    foreach (var node in nodes)
                    {
                        NodeStyle nodeStyle = node.Style as NodeStyle;
                        if (nodeStyle.Object.ObjectName.Equals(dependency.ObjectName))
                        {
                            currentNode = node;
                        }
                    }

                    CreateDependencyTreeListNodesForGraphNode(objectNode, currentNode, depth);
                }
            }
        }

        /// <summary>
        /// Creates the dependency tree list nodes for a particular graph node
        /// </summary>
        /// <param name="treeListNode">Tree list node holding the whole depency tree</param>
        /// <param name="node">The name of the node</param>
        private void CreateDependencyTreeListNodesForGraphNode(TreeListNode treeListNode, INode node, int depth)
        {
            // depth counts the remaining levels and is decremented before any children are built,
            // so a call with 0 adds nothing. Example: with depth 2 the tree shows the selected
            // object, its neighbours, and their neighbours as plain names.
            if (depth != 0)
            {
                depth--;
                if (node == null)
                {
                    return;
                }

                NodeStyle nodeStyle = node.Style as NodeStyle;

                List<DependencyModel> listOfReferncingObjects = new List<DependencyModel>();

                // The 'Referencing' group keeps only dependencies that resolve to a node in the
                // Referencing list, matched by object and schema name, so unresolved dependencies
                // are not shown.
                foreach (var dependency in nodeStyle.Object.Dependencies.ToList())
                {
                    if (nodeStyle.Referencing.Where(x => (x.Style as NodeStyle).Object.ObjectName.Equals(dependency.ObjectName) && (x.Style as NodeStyle).Object.SchemaName.Equals(dependency.SchemaName)).Count() != 0)
                    {
                        listOfReferncingObjects.Add(dependency);
                    }
                }

                if (listOfReferncingObjects.Count > 0)
                {
                    TreeListNode referencingNode = treeListNode.Nodes.Add(new object[] { "Referencing" });
                    referencingNode.SelectImageIndex = 17;
                    CreateDependencyTreeListNodesForGraphDependencies(referencingNode, listOfReferncingObjects, nodeStyle.Referencing, depth);
                }

                List<DependencyModel> listOfReferencedByObjects = new List<DependencyModel>();

                // For each node that references this one, its first dependency pointing here
                // (matched by name and schema) is turned around into a model that names the
                // referencing object and keeps the same dependency type. The grouped headers below
                // therefore describe the reverse direction.
                nodeStyle.ReferencedBy.ToList().ForEach(x =>
                {
                    listOfReferncingObjects = new List<DependencyModel>();
                    DependencyModel temp = (x.Style as NodeStyle).Object.Dependencies.ToList().Where(y => y.ObjectName.Equals(nodeStyle.Object.ObjectName) && y.SchemaName.Equals(nodeStyle.Object.SchemaName)).FirstOrDefault();

                    if (temp != null)
                    {
                        listOfReferncingObjects.Add(temp);
                    }

                    foreach (var dependency in listOfReferncingObjects.ToList())
                    {
                        NodeStyle tempNodeStyle = x.Style as NodeStyle;
                        DependencyModel reverseModel = new DependencyModel
                        {
                            DependencyType = dependency.DependencyType,
                            ObjectName = tempNodeStyle.Object.ObjectName,
                            SchemaName = tempNodeStyle.Object.SchemaName,
                            DatabaseName = tempNodeStyle.Object.DatabaseName,
                            ServerName = tempNodeStyle.Object.ServerName
                        };
                        listOfReferencedByObjects.Add(reverseModel);
                    }

                });

                if (listOfReferencedByObjects.Count > 0)
                {
                    TreeListNode referencedByNode = treeListNode.Nodes.Add(new object[] { "Referenced by" });
                    referencedByNode.SelectImageIndex = 17;
                    CreateDependencyTreeListNodesForGraphDependencies(referencedByNode, listOfReferencedByObjects, nodeStyle.ReferencedBy, depth);
                }

                // Depending columns are listed only when column dependencies are enabled. Each
                // column shows its key icon and the objects that use it.
                if (DeContext.Instance.ShowColumnDependencies)
                {
                    if (nodeStyle.Object.ObjectClass == ItemClass.Table ||
                        nodeStyle.Object.ObjectClass == ItemClass.View)
                    {
                        TableViewModel tableViewModel = nodeStyle.Object as TableViewModel;
                        if (tableViewModel.DependingColumns.Count > 0)
                        {
                            TreeListNode columnNode = treeListNode.Nodes.Add(new object[] { "Depending columns" });
                            columnNode.ImageIndex = 17;
                            columnNode.SelectImageIndex = columnNode.ImageIndex;

                            foreach (DependingColumnModel item in tableViewModel.DependingColumns)
                            {
                                var columnsNode = columnNode.Nodes.Add(new object[] { item.Name });
                                if (item.Icon == Icons.PrimaryKey)
                                {
                                    columnsNode.ImageIndex = 22;
                                }
                                else if (item.Icon == Icons.ForeignKey)
                                {
                                    columnsNode.ImageIndex = 18;
                                }
                                else if (item.Icon == Icons.UniqueKey)
                                {
                                    columnsNode.ImageIndex = 43;
                                }
                                else
                                {
                                    columnsNode.ImageIndex = 6;
                                }
                                columnsNode.SelectImageIndex = columnsNode.ImageIndex;

                                foreach (ObjectColumnModel objCM in item.ReferencedObjects)
                                {
                                    if (objCM != null)
                                    {
                                        TreeListNode objectNode;
                                        if (!objCM.DatabaseName.Equals(m_model.CurrentProject.Database))
                                        {
                                            objectNode = columnsNode.Nodes.Add(new object[] { objCM.DatabaseName + "." + objCM.SchemaName + "." + objCM.ObjectName });
                                        }
                                        else
                                        {
                                            objectNode = columnsNode.Nodes.Add(new object[] { objCM.SchemaName + "." + objCM.ObjectName });
                                        }
                                        objectNode.ImageIndex = GetIconIDForObject(objCM.ObjectClass);
                                        objectNode.SelectImageIndex = objectNode.ImageIndex;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Collects the nodes and edges that depend on the given nodes, one or two levels deep
        /// </summary>
        /// <param name="parentNodeLists">Lists of nodes to collect from</param>
        /// <param name="nodes">Collected nodes</param>
        /// <param name="edges">Collected edges</param>
        /// <param name="depthlvl">Whether to go one level deeper</param>
        private void DependencyDepthSelectedNodes(IList<INode>[] parentNodeLists, List<INode> nodes, List<IEdge> edges, bool depthlvl)
        {
            // Adds the neighbours of every node in the given lists, and collects each edge
            // touching those nodes once. With depthlvl true it recurses once more with depthlvl
            // false, so the reach is at most two levels beyond the lists passed in.
            foreach (var parentNodeList in parentNodeLists)
            {
                foreach (var childNode in parentNodeList)
                {
                    NodeStyle nodeStyle = childNode.Style as NodeStyle;
                    nodes.AddRange(nodeStyle.Referencing);
                    nodes.AddRange(nodeStyle.ReferencedBy);

                    foreach (var edge in m_view.Graph.InEdgesAt(childNode))
                    {
                        if (!edges.Contains(edge))
                            edges.Add(edge);
                    }

                    foreach (var edge in m_view.Graph.OutEdgesAt(childNode))
                    {
                        if (!edges.Contains(edge))
                            edges.Add(edge);
                    }

                    if (depthlvl)
                    {
                        DependencyDepthSelectedNodes(new[] { nodeStyle.Referencing, nodeStyle.ReferencedBy }, nodes, edges, false);
                    }
                }
            }
        }

        /// <summary>
        /// Dimms edges
        /// </summary>
        /// <param name="dimEdges">To list of edges to be dimmed</param>
        private void DimEdges(List<IEdge> dimEdges)
        {
            // Dims only edges that are not already dimmed, and dims their first label when labels
            // are shown. The Selected flag is left as it was.
            foreach (var edge in dimEdges)
            {
                EdgeStyleDecorator edgeStyle = edge.Style as EdgeStyleDecorator;
                if (!edgeStyle.Dimmed)
                {
                    edgeStyle.Dimmed = true;
                    if (m_model.ShowLabels)
                    {
                        if (edge.Labels.Count > 0)
                        {
                            LabelStyle labelStyle = edge.Labels[0].Style as LabelStyle;
                            labelStyle.IsDimmed = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Updates the graph visually according to the selected layout
        /// </summary>
        /// <param name="layout">The layout</param>
        private void DoLayout(string layout)
        {
            // Maps the layout name to a configured layouter on m_model.Layout without running it.
            // 'Orthogonal' switches to the hierarchic layouter above 350 nodes, so 351 nodes use
            // hierarchic. Unknown names leave m_model.Layout as it was.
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
            }
        }

        /// <summary>
        /// completes the export process, shows message with the export result, 
        /// opens the exported file if need
        /// </summary>
        /// <param name="fileLocation">Export file location</param>
        /// <param name="exportType">Export file format</param>
        private void ExportCompleted(string fileLocation, string exportType)
        {
            // Success is judged only by whether the file now exists. If it does, the user is asked
            // whether to open it; if not, an export-failed warning is shown instead.
            StringBuilder sb = new StringBuilder();
            if (File.Exists(fileLocation))
            {

                sb.AppendFormat(GuiStrings.ExportCompletedPartOne, exportType).AppendLine().AppendLine();
                sb.AppendLine(fileLocation).AppendLine();
                sb.AppendLine(GuiStrings.ExportCompletedPartTwo);

                DialogResult result = MetroMessage.Message(m_view, sb.ToString(), MessageBoxButtons.YesNo,
                    MessageBoxIcon.Asterisk);
                if (result == DialogResult.Yes)
                {
                    // Process.Start on a file path opens it with the program associated with its
                    // type. Only FileNotFoundException is caught and reported.
                    try
                    {
                        //open file with default viewer
                        Process.Start(fileLocation);
                    }
                    catch (FileNotFoundException ex)
                    {
                        MetroMessage.Warning(m_view, ExportFailed(exportType, ex.Message), MessageBoxButtons.OK);
                        Logger.Exception(ex);
                    }
                }
            }
            else
            {
                sb.AppendFormat(GuiStrings.ExportFailed, exportType);
                sb.Append(", file doesn't exist");

                MetroMessage.Warning(m_view, sb.ToString(), MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// shows information about failed export process
        /// </summary>
        /// <param name="exportType">Export file format</param>
        /// <param name="exportError">The message of exception occurred during export</param>
        
        private string ExportFailed(string exportType, string exportError)
        {
            // Formats the localized failure text with the export type and appends the error after
            // one space. It only builds the string; callers show it.
            StringBuilder sb = new StringBuilder();

            sb.AppendFormat(GuiStrings.ExportFailed, exportType);
            sb.Append(" ");
            sb.Append(exportError);
            return sb.ToString();
        }

        /// <summary>
        /// Exports the graph to image for pdf
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="exportRect"></param>
        private string ExportGrafForPdf(string filename, RectD exportRect)
        {
            // Returns the path of the image that ImageExporter writes for embedding;
            // ExportDependecyList opens that file as a Metafile and deletes it afterwards.
            ImageExporter exporter = new ImageExporter(m_view.GraphControl);
            return exporter.ExportImageForPdf(filename, exportRect);
        }

        /// <summary>
        /// With filter on, keeps only the objects whose 'schema.object' is in filterList, in their
        /// original order; filterList must then not be null. With filter off, the same list
        /// instance is returned.
        /// </summary>
        private IList<ParsedObject> FilterObjects(bool filter, List<string> filterList, IList<ParsedObject> list)
        {
            IList<ParsedObject> objects;
            if (filter)
            {
                objects = new List<ParsedObject>();
                foreach (ParsedObject item in list)
                {
                    if (IncludeObject(item, filterList))
                    {
                        objects.Add(item);
                    }
                }
            }
            else
            {
                objects = list;
            }

            return objects;
        }

        /// <summary>
        /// Focus at the selected node in the graphical report
        /// </summary>
        /// <param name="node">INode to focus on</param>
        private void FocusAndSelectNode(INode node)
        {
            // Makes the node the single selection, runs the click handling that dims unrelated
            // nodes, and then scrolls the same way as FocusNode.
            m_view.GraphControl.Selection.Clear();
            m_view.GraphControl.Selection.SetSelected(node, true);
            ItemClicked(node);
            System.Drawing.Size size = m_view.GraphControl.Size;
            PointD centerPointD = m_view.GraphControl.ToWorldCoordinates(new PointD(size.Width / 2, size.Height / 2));
            PointD upperLeftPointD = m_view.GraphControl.ToWorldCoordinates(new PointD(0, 0));
            SizeD sizeD = new SizeD(
                centerPointD.X - upperLeftPointD.X,
                centerPointD.Y - upperLeftPointD.Y);
            m_view.GraphControl.AnimateScrollTo(new PointD(
                node.Layout.X + node.Layout.Width / 2 - centerPointD.X + upperLeftPointD.X,
                node.Layout.Y + node.Layout.Height / 2 - centerPointD.Y + upperLeftPointD.Y), m_view.GraphControl.Zoom);
        }

        /// <summary>
        /// Focus at the selected node in the graphical report
        /// </summary>
        /// <param name="node">INode to focus on</param>
        private void FocusNode(INode node)
        {            
            // Converts the view centre and its top-left corner to world coordinates; their
            // difference is half the visible area in world units. The point passed to
            // AnimateScrollTo is the node centre minus that half, keeping the current zoom.
            // Example: a node at (100, 200) sized 40×20 has centre (120, 210); with a half-extent
            // of (300, 150) the target is (-180, 60).
            System.Drawing.Size size = m_view.GraphControl.Size;
            PointD centerPointD = m_view.GraphControl.ToWorldCoordinates(new PointD(size.Width / 2, size.Height / 2));
            PointD upperLeftPointD = m_view.GraphControl.ToWorldCoordinates(new PointD(0, 0));
            SizeD sizeD = new SizeD(
                centerPointD.X - upperLeftPointD.X,
                centerPointD.Y - upperLeftPointD.Y);
            m_view.GraphControl.AnimateScrollTo(new PointD(
                node.Layout.X + node.Layout.Width / 2 - centerPointD.X + upperLeftPointD.X,
                node.Layout.Y + node.Layout.Height / 2 - centerPointD.Y + upperLeftPointD.Y), m_view.GraphControl.Zoom);
        }

        /// <summary>
        /// Get the folder based of the object type
        /// </summary>
        /// <param name="objectType">Object type</param>
        /// <returns>Artifact identified by type to be used in export</returns>
        private string GetFolder(string objectType)
        {
            // Maps an object type to an export folder name: 'Type' gives 'Datatypes', any type
            // starting with 'Ddl' gives 'DDLTriggers', and anything else is pluralized by
            // appending 's', so 'View' gives 'Views'.
            if (objectType.Equals("Type"))
                return "Datatypes";
            else if (objectType.StartsWith("Ddl"))
                return "DDLTriggers";
            return objectType + "s";
        }


        /// <summary>
        /// Gets icon id for a specific object
        /// </summary>
        /// <param name="type">The object type</param>
        /// <returns>The icon identifier</returns>
        private int GetIconIDForObject(ItemClass type)
        {
            // Fixed mapping from object class to image index. Several classes share an index:
            // stored and extended stored procedures, synonyms and service queues, users and
            // application roles. Unlisted classes get 0, the same index as Schema.
            int imageIndex;
            switch (type)
            {
                case ItemClass.Database:
                    imageIndex = 44;
                    break;
                case ItemClass.Table:
                    imageIndex = 40;
                    break;
                case ItemClass.View:
                    imageIndex = 46;
                    break;
                case ItemClass.ScalarFunction:
                    imageIndex = 26;
                    break;
                case ItemClass.AssemblySqlFunction:
                    imageIndex = 41;
                    break;
                case ItemClass.StoredProcedure:
                    imageIndex = 36;
                    break;
                case ItemClass.FullTextCatalog:
                    imageIndex = 31;
                    break;
                case ItemClass.PartitionScheme:
                    imageIndex = 12;
                    break;
                case ItemClass.AssemblyFile:
                    imageIndex = 21;
                    break;
                case ItemClass.LogicalFileName:
                    imageIndex = 37;
                    break;
                case ItemClass.ExtendedStoredProcedure:
                    imageIndex = 36;
                    break;
                case ItemClass.Synonym:
                    imageIndex = 42;
                    break;
                case ItemClass.TableValuedFunction:
                    imageIndex = 28;
                    break;
                case ItemClass.Index:
                    imageIndex = 1;
                    break;
                case ItemClass.Key:
                    imageIndex = 32;
                    break;
                case ItemClass.FileTable:
                    imageIndex = 5;
                    break;
                case ItemClass.ServiceQueue:
                    imageIndex = 42;
                    break;
                case ItemClass.Schema:
                    imageIndex = 0;
                    break;
                case ItemClass.User:
                    imageIndex = 3;
                    break;
                case ItemClass.Role:
                    imageIndex = 33;
                    break;
                case ItemClass.Trigger:
                    imageIndex = 7;
                    break;
                case ItemClass.Certificate:
                    imageIndex = 23;
                    break;
                case ItemClass.Statistics:
                    imageIndex = 47;
                    break;
                case ItemClass.FullTextIndex:
                    imageIndex = 29;
                    break;
                case ItemClass.XmlSchemaCollection:
                    imageIndex = 30;
                    break;
                case ItemClass.AsymmetricKey:
                    imageIndex = 27;
                    break;
                case ItemClass.SymmetricKey:
                    imageIndex = 39;
                    break;
                case ItemClass.MessageType:
                    imageIndex = 24;
                    break;
                case ItemClass.Contract:
                    imageIndex = 25;
                    break;
                case ItemClass.PartitionFunction:
                    imageIndex = 13;
                    break;
                case ItemClass.AssemblyClass:
                    imageIndex = 19;
                    break;
                case ItemClass.Sequence:
                    imageIndex = 10;
                    break;
                case ItemClass.ApplicationRole:
                    imageIndex = 3;
                    break;
                case ItemClass.SecurityPolicy:
                    imageIndex = 45;
                    break;
                case ItemClass.UserDefinedAggregate:
                    imageIndex = 2;
                    break;
                case ItemClass.Type:
                    imageIndex = 8;
                    break;
                case ItemClass.SecurityPredicate:
                    imageIndex = 38;
                    break;
                case ItemClass.DdlTrigger:
                    imageIndex = 20;
                    break;
                case ItemClass.Service:
                    imageIndex = 34;
                    break;
                case ItemClass.Route:
                    imageIndex = 35;
                    break;
                case ItemClass.Rule:
                    imageIndex = 15;
                    break;
                case ItemClass.Default:
                    imageIndex = 16;
                    break;
                default:
                    imageIndex = 0;
                    break;

            }
            return imageIndex;
        }

        /// <summary>
        /// Gets a parsed object from a list of parsed objects
        /// </summary>
        /// <param name="objects">The list of parsed objects</param>
        /// <param name="dependency">The dependency to be tested</param>
        /// <returns></returns>
        private ParsedObject GetParsedObject(IList<ParsedObject> objects, Dependency dependency)
        {
            // Returns the first parsed object with the dependency's schema and object name, or
            // null; database and server are not compared.
            return objects.FirstOrDefault(x => IsParsedObjectEqual(x, dependency));
        }

        /// <summary>
        /// Shows the loaded project in the status bar and applies its settings to the graph
        /// </summary>
        private void HandleOpen(string fileName, string server, string database, string layoutName, string showDependencies, bool showLabels, bool hideUnreferrenced, bool showColumns = false)
        {
            // Finishes loading a saved graph: status bar, layout and dependency settings, the
            // hidden-node list, view fit, column button, theme and style, dependency filter and
            // reference lists, and finally marks the view clean.
            m_view.ServerLabel.Caption = server;
            m_view.DatabaseLabel.Caption = database;
            m_view.ObjectNumberLabel.Caption = m_view.Graph.Nodes.Count + " objects";
            SetStatusLoaded(m_view.ServerLabel.Caption, m_view.DatabaseLabel.Caption, m_view.ObjectNumberLabel.Caption);
            m_model.LayoutName = layoutName;
            m_model.ShowDependencies = showDependencies;
            // Nodes saved with Hidden set are put back into HiddenNodes, so the filter and the
            // unhide operations see them.
            foreach (var node in m_view.Graph.Nodes.ToList())
            {
                NodeStyle nodeStyle = node.Style as NodeStyle;
                if (nodeStyle.Hidden)
                {
                    m_model.HiddenNodes.Add(node);
                }
            }
            m_view.GraphControl.FitGraphBounds();
            (m_view.Graph as FilteredGraphWrapper)?.NodePredicateChanged();
            // With m_enableShowColumn cleared during the button assignment, any ShowColumns call
            // made meanwhile records the setting without resizing nodes.
            m_enableShowColumn = false;
            m_view.ShowColumnsButtonChecked = showColumns;
            m_enableShowColumn = true;
            UpdateNodeTheme();
            SetStyle();
            m_model.ShowLabels = showLabels;
            // load=true is passed through to ShowAllDependencies. The filter also rebuilds labels
            // according to the restored ShowLabels.
            ShowDependencies(m_model.ShowDependencies, true);
            // Reference lists are rebuilt here from the objects' dependencies, matched by schema
            // and name.
            UpdateDependenciesForNodes();
            m_view.Graph.InvalidateDisplays();
            m_view.IsDirty = false;
            Logger.Info($"Successfully loaded project {fileName}");
            // Copies the loaded project's settings into the global options.
            CopyProjectToAppOptions();
        }

        /// <summary>
        /// Hides specific node
        /// </summary>
        private void HideGraphNodeFromObjectBrowser(string name, string type)
        {
            // Searches the view graph's nodes by full name and type, hides the first match, and
            // then refreshes the filter.
            UpdateNodeFromObjectBrowser(HideNode, name, type, m_view.Graph.Nodes.ToList());
            (m_view.Graph as FilteredGraphWrapper)?.NodePredicateChanged();
        }

        /// <summary>
        /// Hides the node in the graph and unchecks it in object browser
        /// </summary>
        /// <param name="node">Node to hide</param>
        private void HideNode(INode node)
        {
            try
            {
                // Unchecks the node's browser entry (skipped in console mode), sets the style's
                // Hidden flag and adds the node to HiddenNodes. The list is appended without a
                // duplicate check, and the filter is not refreshed here; callers raise
                // NodePredicateChanged themselves.
                if (!m_model.IsConsoleMode)
                {
                    HideNodeFromObjectBrowserFromGraph(node);
                }
                NodeStyle nodeStyle = node.Style as NodeStyle;
                nodeStyle.Hidden = true;
                m_model.HiddenNodes.Add(node);
                m_view.IsDirty = true;
            }
            catch (Exception exception)
            {
                LoggException(exception);
                throw;
            }
        }

        /// <summary>
        /// Unchecks node in object browser
        /// </summary>
        /// <param name="item">Node to uncheck</param>
        private void HideNodeFromObjectBrowserFromGraph(INode item)
        {
            UpdateNodeFromObjectBrowserFromGraph(HideNodeFromObjectBrowserFromGraphDelegate, item);
        }

        /// <summary>
        /// Only unchecks the entry; the caller then fixes the parent states.
        /// </summary>
        private void HideNodeFromObjectBrowserFromGraphDelegate(TreeListNode node)
        {
            node.Checked = false;
        }

        /// <summary>
        /// Hides nodes whose edges are all hidden and unhides the others
        /// </summary>
        private void HideNodesWithHiddenEdges()
        {
            // A node is hidden when every edge at it has Hidden set, which includes nodes with no
            // edges at all; otherwise it is unhidden. The filter is not refreshed here.
            foreach (var node in m_view.Graph.Nodes.ToList())
            {
                bool hide = true;
                List<IEdge> edges = m_view.Graph.InEdgesAt(node).ToList();
                edges.AddRange(m_view.Graph.OutEdgesAt(node).ToList());
                foreach (var edge in edges)
                {
                    EdgeStyleDecorator edgeStyle = edge.Style as EdgeStyleDecorator;
                    if (!edgeStyle.Hidden)
                    {
                        hide = false;
                    }
                }

                if (hide)
                {
                    HideNode(node);
                }
                else
                {
                    UnhideNode(node);
                }
            }
        }

        /// <summary>
        /// Hides or unhides the graph nodes for the tree list node and all its sub nodes
        /// </summary>
        /// <param name="node">Tree list node</param>
        private void HideOrUnhideForAllSubNodes(TreeListNode node)
        {
            // Walks levels 0 to 3, passing each entry's text as name and its parent's text as
            // type. Only level-3 object entries under their type node can match a graph node, and
            // the folders at level 4 and below are skipped.
            if (node.Level < 4)
            {
                string type = string.Empty;
                if (node.ParentNode != null)
                {
                    type = node.ParentNode.GetValue(0).ToString();
                }
                HideOrUnhideGraphNodeFromObjectBrowser(node.GetValue(0).ToString(), type, node.Checked);
                foreach (TreeListNode child in node.Nodes.ToList())
                {
                    HideOrUnhideForAllSubNodes(child);
                }
            }
        }

        /// <summary>
        /// Exports the graph as an image to a file
        /// </summary>
        private void ImageExportToFile(string fileName, string format, RectD exportRect)
        {
            // Thin wrapper that hands file name, format string and area to ImageExporter for the
            // view's control.
            ImageExporter exporter = new ImageExporter(m_view.GraphControl);
            exporter.ExportImageToFile(fileName, format, exportRect);
        }

        /// <summary>
        /// Checks if the object is in the filter list
        /// </summary>
        /// <param name="@object">Object to check</param>
        /// <param name="filterList">List of filters</param>
        /// <returns>To include or not</returns>
        private bool IncludeObject(ParsedObject @object, List<string> filterList)
        {
            // An exact, case-sensitive match of 'schema.object' against the filter list; database
            // and server are not part of the key.
            string schema_object = @object.SchemaName + "." + @object.ObjectName;

            return filterList.Contains(schema_object);
        }

        /// <summary>
        /// Looks only at the type nodes under the root's first and last group. A type counts as
        /// hidden only when it is unchecked and not indeterminate; a type that is not found is
        /// treated as visible.
        /// </summary>
        private bool IsObjectTypeHidden(string type)
        {
            List<TreeListNode> nodes = new List<TreeListNode>();
            nodes.AddRange(m_view.ObjectBrowserRootNode.FirstNode.Nodes);
            nodes.AddRange(m_view.ObjectBrowserRootNode.LastNode.Nodes);
            foreach (TreeListNode node in nodes)
            {
                string nodeType = node.GetValue(0).ToString();
                if (nodeType.Equals(type))
                {
                    if (!node.Checked)
                    {
                        if (node.CheckState == CheckState.Indeterminate)
                            return false;
                        return true;
                    }
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// Determs if is the parset object is the same as dependency
        /// </summary>
        /// <param name="parsedObject">The parsed object</param>
        /// <param name="dependency">The dependency</param>
        /// <returns>True of false if they are or are not the same</returns>
        private bool IsParsedObjectEqual(ParsedObject parsedObject, Dependency dependency)
        {
            // Matches on schema and object name only, with case-sensitive comparison.
            return parsedObject.SchemaName.Equals(dependency.SchemaName) && parsedObject.ObjectName.Equals(dependency.ObjectName);
        }

        /// <summary>
        /// Returns the state of Show Columns button
        /// </summary>
        /// <returns></returns>
        private bool IsShowColumnChecked()
        {
            // Decides from the first table or view found, visible nodes before hidden ones: true
            // if it is drawn with one of the two column-showing styles. Without any table or view
            // the result is false.
            bool temp = false;
            var allGraphNodes = m_view.Graph.Nodes.ToList();
            allGraphNodes.AddRange(m_model.HiddenNodes);
            var allNodes = allGraphNodes.Select(x => x.Style as NodeStyle).ToList();

            foreach (var item in allNodes.ToList())
            {
                if (item.Object.ObjectClass == ItemClass.Table || item.Object.ObjectClass == ItemClass.View)
                {
                    if (item.DrawNodeStyle is DrawNodeStyleWithIconsShowColumnsTable || item.DrawNodeStyle is DrawNodeStyleShowColumnsTable)
                    {
                        temp = true;
                    }
                    else
                    {
                        temp = false;
                    }
                    break;
                }
            }
            return temp;
        }

        /// <summary>
        /// Loads depending columns from a given list of parsed objects into an object model for future use
        /// </summary>
        /// <param name="list">List of parsed objects</param>
        private void LoadDependingColumns(IList<ParsedObject> list)
        {
            // For each parsed object item1 and each of its dependencies that resolves, by all four
            // names, to a parsed object item2, every named column of that dependency is recorded
            // on item2's model as a DependingColumnModel pointing at item1's model. A table or
            // view thereby knows which objects use each of its columns. The loop covers all pairs,
            // so the cost grows with the square of the object count.
            foreach (ParsedObject item1 in list.ToList())
            {
                foreach (Dependency item in item1.Dependencies)
                {
                    foreach (ParsedObject item2 in list.ToList())
                    {
                        if (item.ObjectName.Equals(item2.ObjectName) & item.SchemaName.Equals(item2.SchemaName) & item.DatabaseName.Equals(item2.DatabaseName) & item.ServerName.Equals(item2.ServerName))
                        {
                            if (item.Columns.Count > 0)
                            {
                                foreach (ColumnDependency column in item.Columns)
                                {
                                    // Entries whose name is '*' are skipped.
                                    if (!column.Name.Equals("*"))
                                    {
                                        ObjectModel fileModel = m_model.GetObject(item2.DatabaseName, item2.ObjectName, item2.SchemaName);
                                        if (fileModel != null)
                                        {
                                            TableViewModel tvM = fileModel as TableViewModel;
                                            // The icon starts as a plain column and is upgraded by
                                            // the same priority as in the browser: foreign key,
                                            // then primary key, then unique.
                                            Icons icon = Icons.Column;
                                            foreach (ColumnModel columnModel in tvM.Columns)
                                            {
                                                if (column.Name.Equals(columnModel.Name))
                                                {
                                                    if (columnModel.IsForeignKey)
                                                    {
                                                        icon = Icons.ForeignKey;
                                                    }
                                                    else if (columnModel.IsPrimaryKey)
                                                    {
                                                        icon = Icons.PrimaryKey;
                                                    }
                                                    else if (columnModel.IsUniqueKey)
                                                    {
                                                        icon = Icons.UniqueKey;
                                                    }
                                                }
                                            }

                                            ObjectModel objectModel = m_model.GetObject(item1.DatabaseName, item1.ObjectName, item1.SchemaName);
                                            if (objectModel != null)
                                            {
                                                // A new DependingColumnModel is created for each use
                                                // and handed to AddDependingColumn on the table or
                                                // view that owns the column.
                                                DependingColumnModel dependingColumnModel = new DependingColumnModel(column.Name, objectModel, icon);
                                                tvM.AddDependingColumn(dependingColumnModel);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Loads project based on the informatian in file
        /// </summary>
        /// <param name="fileName">Path ot file</param>
        private void LoadProjectFirstVersion(string fileName)
        {
            // Reads the file as plain GraphML into the view graph, clearing it first, and picks up
            // a 'ServerAndDatabase' registry value attached to the graph.
            try
            {
                Logger.Info($"Loading first version started");
                GraphMLIOHandler ioHandler = new GraphMLIOHandler();
                ioHandler.ClearGraphBeforeRead = true;

                //Add a mapper to IGraph to hold the store id
                Future<IMapper<IGraph, string>> ioMapper = ioHandler.AddRegistryInputMapper<IGraph, string>("ServerAndDatabase");
                //Read the graphml
                ioHandler.Read(m_view.Graph, fileName);

                //Retrieve the store id from the graph
                string keyValue = ioMapper.Value.GetValue(m_view.Graph);
                // The value is split on ';' into server, database, layout, dependency filter,
                // show-labels and hide-unreferenced fields; the two flags are true only for the
                // exact text 'True'. Example: 's1;db1;Organic;All;True;False' shows labels.
                // Without the value, the graph is read but HandleOpen is not run.
                if (!string.IsNullOrEmpty(keyValue))
                {
                    string[] values = keyValue.Split(';');
                    string serverName = values[0];
                    string databaseName = values[1];
                    string layoutName = values[2];
                    string showDependencies = values[3];
                    bool showLabels = string.Equals(values[4], "True");
                    bool hideUnreferrenced = string.Equals(values[5], "True");
                    HandleOpen(fileName, serverName, databaseName, layoutName, showDependencies, showLabels, hideUnreferrenced);
                }
                Logger.Info($"Loading first version finished");
            }
            catch (Exception exception)
            {
                // Errors, including too few fields in the registry value, are logged and shown as
                // an incorrect-format warning; they are not rethrown.
                LoggException(exception);
                MetroMessage.Warning(m_view, GuiStrings.IncorrectFileFormat, MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Deserializes the AnalyzeProject, makes it the current project, reads its embedded
        /// GraphML string into the view graph, and hands the saved settings to HandleOpen. Any
        /// exception propagates to LoadProject, which then tries the first format.
        /// </summary>
        private void LoadProjectSecondVersion(string fileName)
        {
            Logger.Info($"Loading second version started");
            XmlSerializer deserialize = new XmlSerializer(typeof(AnalyzeProject));

            AnalyzeProject tempProject;
            using (XmlReader reader = XmlReader.Create(fileName))
            {
                tempProject = deserialize.Deserialize(reader) as AnalyzeProject;
            }

            m_model.CurrentProject = tempProject;
            GraphMLIOHandler ioHandler = new GraphMLIOHandler();
            using (var temp = new StringReader(tempProject.Graph))
            {
                ioHandler.Read(m_view.Graph, temp);
            }
            // The GraphML text is dropped once read; SaveAsProject regenerates it on every save.
            tempProject.Graph = null;

            HandleOpen(fileName,
                tempProject.Server,
                tempProject.Database,
                tempProject.LayoutName,
                tempProject.ShowDependencies,
                tempProject.ShowLabels, false,
                tempProject.ShowColumns);
            Logger.Info($"Loading second version finished");

        }

        /// <summary>
        /// Morphs the layout and does code afterwards
        /// </summary>
        /// <param name="action">Method that needs to be ran afterwards</param>
        private void MorphLayout(Action action = null)
        {
            // In the interactive path, UtilDrawGraph.BeginUpdate is called here and EndUpdate only
            // in the morph-completed callback, so the two calls stay paired across the morph.
            if (!m_model.IsConsoleMode)
            {
                Utils.UtilDrawGraph.BeginUpdate();
            }
            // Undo is disabled for every layout run and is not re-enabled here.
            DisableUndo();

            if (m_model.Layout == null)
            {
                ApplyOrganicLayout();
            }
            if (!m_model.IsConsoleMode)
            {
                // Invoke runs the morph on the control's thread. The zero duration applies the
                // layout without a visible animation before the callback ends the update and runs
                // the action.
                m_view.GraphControl.Invoke(new MethodInvoker(delegate
                {
                    m_view.GraphControl.MorphLayout(m_model.Layout, TimeSpan.Zero, (s, e) =>
                    {
                        Utils.UtilDrawGraph.EndUpdate();
                        action?.Invoke();
                    });
                }));
            }
            else
            {
                // Console mode applies the layout directly and fits the graph bounds; the optional
                // action is not called.
                m_view.Graph.ApplyLayout(m_model.Layout);
                m_view.GraphControl.FitGraphBounds();
            }
        }

        /// <summary>
        /// Removes the given browser entry together with all its sub-entries from the tree.
        /// </summary>
        private void RemoveNodeFromObjectBrowserFromGraphDelegate(TreeListNode node)
        {
            TreeListNode tempNode = new TreeListNode();
            tempNode = node;
            tempNode.Remove();
        }

        /// <summary>
        /// Performs an orthogonal layout with router algorithm for nodes with with four borders
        /// </summary>
        private void RerouteEdges()
        {
            // Runs only when LayoutName is 'Orthogonal', which ApplyHierarchicalLayout also sets.
            // Edges are rerouted on a grid with monotonic paths in both directions, through the
            // group and partition-grid router stages, and node positions stay as they are.
            if (m_model.LayoutName.Equals("Orthogonal"))
            {
                OrthogonalEdgeRouter orthogonalEdgeLayout = new OrthogonalEdgeRouter();
                orthogonalEdgeLayout.EnforceMonotonicPathRestrictions = true;
                orthogonalEdgeLayout.MonotonicPathRestriction = MonotonicPathRestriction.Both;
                orthogonalEdgeLayout.RoutingStyle = RoutingStyle.GridStyle;
                GroupNodeRouterStage routerStage = new GroupNodeRouterStage(
                        new PartitionGridRouterStage(orthogonalEdgeLayout));
                m_view.Graph.ApplyLayout(routerStage);

            }
        }

        /// <summary>
        /// Hides all childs in the TreeList childs nodes
        /// </summary>
        /// <param name="node">Childs node</param>
        /// <param name="visability">Visable or not</param>
        private void SetChildsVisability(TreeListNode node, bool visability)
        {
            // Applies the same visibility to the node and every descendant, depth first.
            node.Visible = visability;
            foreach (var child in node.Nodes.ToList())
            {
                SetChildsVisability(child, visability);
            }
        }

        /// <summary>
        /// Shows all dependencies in the graph
        /// </summary>
        private void ShowAllDependencies(bool load = false)
        {
            // Clears Hidden on every graph edge and on every edge in HiddenEdges, then rebuilds
            // labels. HideLabels always runs and sets ShowLabels false, which is why the flag is
            // read before it; ShowLabels then adds the labels back and sets the flag true again.
            foreach (var edge in m_view.Graph.Edges.ToList().Concat(m_model.HiddenEdges))
            {
                EdgeStyleDecorator dependency = edge.Style as EdgeStyleDecorator;

                dependency.Hidden = false;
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
        /// Shows the executable dependencies in the graph
        /// </summary>
        private void ShowExecutableDependencies()
        {
            // Hides foreign key, schema binding, ReferenceByOlder and ReferenceByNewer edges and
            // shows every other type, both in the graph and in HiddenEdges.
            foreach (var edge in m_view.Graph.Edges.ToList().Concat(m_model.HiddenEdges))
            {
                EdgeStyleDecorator dependency = edge.Style as EdgeStyleDecorator;

                if (!(dependency.Dependency.DependencyType != DependencyType.ForeignKey && dependency.Dependency.DependencyType != DependencyType.SchemaBinding && dependency.Dependency.DependencyType != DependencyType.ReferenceByOlder) || dependency.Dependency.DependencyType == DependencyType.ReferenceByNewer)
                {
                    dependency.Hidden = true;
                }
                else
                {
                    dependency.Hidden = false;
                }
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
        /// Shows Foreign key dependencies in the graph
        /// </summary>
        private void ShowFKDependencies()
        {
            // Shows only foreign key edges and hides the rest, then rebuilds labels the same way
            // as ShowAllDependencies.
            foreach (var edge in m_view.Graph.Edges.ToList().Concat(m_model.HiddenEdges))
            {
                EdgeStyleDecorator dependency = edge.Style as EdgeStyleDecorator;

                if (dependency.Dependency.DependencyType != DependencyType.ForeignKey)
                {
                    dependency.Hidden = true;
                }
                else
                {
                    dependency.Hidden = false;
                }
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
        /// Shows schema dependencies in the graph
        /// </summary>
        private void ShowSchemaDependencies()
        {
            // Shows schema binding, ReferenceByOlder and ReferenceByNewer edges and hides the
            // rest. ReferenceByNewer is therefore visible under this filter, while
            // writeDependencyType labels it 'Executable'.
            foreach (var edge in m_view.Graph.Edges.ToList().Concat(m_model.HiddenEdges))
            {
                EdgeStyleDecorator dependency = edge.Style as EdgeStyleDecorator;

                if (dependency.Dependency.DependencyType != DependencyType.SchemaBinding && dependency.Dependency.DependencyType != DependencyType.ReferenceByOlder && !(dependency.Dependency.DependencyType == DependencyType.ReferenceByNewer))
                {
                    dependency.Hidden = true;
                }
                else
                {
                    dependency.Hidden = false;
                }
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
        /// Unhides the edge
        /// </summary>
        /// <param name="edge">Edge to unhide</param>
        private void UnhideEdge(IEdge edge)
        {
            // With any selection present, the restored edge and its label are dimmed; otherwise
            // they are undimmed. When labels are on, an edge without one gets a new label whose
            // text is the enum name of its dependency type. When labels are off, every label on
            // the edge is removed.
            if (m_view.GraphControl.Selection.Count > 0)
            {
                EdgeStyleDecorator edgeStyle = edge.Style as EdgeStyleDecorator;
                edgeStyle.Dimmed = true;
                if (m_model.ShowLabels)
                {
                    if (edge.Labels.Count > 0)
                    {
                        LabelStyle labelStyle = edge.Labels[0].Style as LabelStyle;
                        labelStyle.IsDimmed = true;
                    }
                    else
                    {
                        LabelStyle labelStyle = new LabelStyle(edgeStyle);
                        labelStyle.IsDimmed = true;
                        RotatedSliderEdgeLabelModel model = new RotatedSliderEdgeLabelModel();
                        model.Distance = 5;
                        model.AutoRotationEnabled = true;
                        ILabelModelParameter parameter = model.CreateParameterFromSource(0, 0.5);
                        m_view.Graph.AddLabel(edge, parameter, labelStyle, edgeStyle.Dependency.DependencyType.ToString());
                    }
                }
                else
                {
                    if (edge.Labels.Count > 0)
                    {
                        foreach (var label in edge.Labels.ToList())
                        {
                            m_view.Graph.EdgeLabels.Remove(label);
                        }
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
                        LabelStyle labelStyle = edge.Labels[0].Style as LabelStyle;
                        labelStyle.IsDimmed = false;
                    }
                    else
                    {
                        LabelStyle labelStyle = new LabelStyle(edgeStyle);
                        labelStyle.IsDimmed = false;
                        RotatedSliderEdgeLabelModel model = new RotatedSliderEdgeLabelModel();
                        model.Distance = 5;
                        model.AutoRotationEnabled = true;
                        ILabelModelParameter parameter = model.CreateParameterFromSource(0, 0.5);
                        m_view.Graph.AddLabel(edge, parameter, labelStyle, edgeStyle.Dependency.DependencyType.ToString());
                    }
                }
                else
                {
                    if (edge.Labels.Count > 0)
                    {
                        foreach (var label in edge.Labels.ToList())
                        {
                            m_view.Graph.EdgeLabels.Remove(label);
                        }
                    }
                }
            }
            // The edge leaves HiddenEdges here, but its style's Hidden flag is not changed.
            m_model.HiddenEdges.Remove(edge);
            m_view.IsDirty = true;
        }

        /// <summary>
        /// Unhides specific node
        /// </summary>
        private void UnhideGraphNodeFromObjectBrowser(string name, string type)
        {
            // Searches HiddenNodes, so only a currently hidden object can be unhidden by name; the
            // filter is refreshed afterwards.
            UpdateNodeFromObjectBrowser(UnhideNode, name, type, m_model.HiddenNodes);
            (m_view.Graph as FilteredGraphWrapper)?.NodePredicateChanged();
        }

        /// <summary>
        /// Unhides the node in the graph and checks it in object browser
        /// </summary>
        /// <param name="node">Node to unhide</param>
        private void UnhideNode(INode node)
        {
            // Rechecks the browser entry, dims the node if anything is selected, clears Hidden,
            // and removes the node from HiddenNodes; refreshing the filter is left to callers.
            // With labels off, HideLabels runs on every call and removes all edge labels.
            if (!m_model.IsConsoleMode)
            {
                UnhideNodeFromObjectBrowserFromGraph(node);
            }
            NodeStyle nodeStyle = node.Style as NodeStyle;
            if (m_view.GraphControl.Selection.Count > 0)
            {
                nodeStyle.Dimmed = true;
            }
            else
            {
                nodeStyle.Dimmed = false;
            }
            nodeStyle.Hidden = false;

            if (!m_model.ShowLabels)
            {
                HideLabels();
            }
            m_model.HiddenNodes.Remove(node);
            m_view.IsDirty = true;
        }

        /// <summary>
        /// Checks node in object browser
        /// </summary>
        /// <param name="item">Node to check</param>
        private void UnhideNodeFromObjectBrowserFromGraph(INode item)
        {
            UpdateNodeFromObjectBrowserFromGraph(UnhideNodeFromObjectBrowserFromGraphDelegate, item);
        }

        /// <summary>
        /// Only checks the entry; the caller then fixes the parent states.
        /// </summary>
        private void UnhideNodeFromObjectBrowserFromGraphDelegate(TreeListNode node)
        {
            node.Checked = true;
        }

        /// <summary>
        /// Updates object browser with the graphical report
        /// </summary>
        /// <param name="Method">Update oobject browser method</param>
        /// <param name="name">Name of object</param>
        /// <param name="type">Type of object</param>
        private void UpdateNodeFromObjectBrowser(MethodForUpdateNodeFromObjectBrowser Method, string name, string type, List<INode> nodes)
        {
            // Applies Method to the first node whose type string equals type and whose
            // FullObjectName equals name; an empty type matches nothing. Looping over a copy lets
            // Method change the source list, as UnhideNode does with HiddenNodes.
            foreach (var node in nodes.ToList())
            {
                NodeStyle nodeStyle = node.Style as NodeStyle;
                string schemaObjectName = FullObjectName(nodeStyle.Object);

                if (!string.IsNullOrEmpty(type) && nodeStyle.Object.ObjectType.Equals(type))
                {
                    if (name.Equals(schemaObjectName))
                    {
                        Method(node);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Updates the node from the Object Browser
        /// </summary>
        /// <param name="Method"></param>
        /// <param name="item"></param>
        private void UpdateNodeFromObjectBrowserFromGraph(MethodForObjectBrowserUpdate Method, INode item)
        {
            // Looks up the browser entry by the node's full name and type; when it is found,
            // Method is applied and the ancestor check states are recomputed. The view is marked
            // dirty even when no entry is found.
            NodeStyle nodeStyle = item.Style as NodeStyle;
            string name = FullObjectName(nodeStyle.Object);
            string type = nodeStyle.Object.ObjectType;
            TreeListNode targetNode = FindNodeInObjectBrowser(m_view.ObjectBrowserRootNode, name, type);
            if (targetNode != null)
            {
                Method(targetNode);
                CheckUncheckParentNodes(targetNode);
            }
            m_view.IsDirty = true;
        }

        /// <summary>
        /// Updates the node theme
        /// </summary>
        private void UpdateNodeTheme()
        {
            // Rebuilds colours and SVG image for every visible and hidden node, using the '_inv'
            // image keys in the dark theme, then repaints. The key is the object class name plus
            // the suffix, and it must exist in the image dictionary.
            bool invertImages = AppSettings.Instance.SelectedTheme == View.UI.Theme.Dark;
            string fix = "";
            if (invertImages)
            {
                fix = "_inv";
            }

            NodeStyle nodeStyle;
            NodeStaticData nodeStaticData = new NodeStaticData();
            foreach (var node in m_view.Graph.Nodes.ToList().Concat(m_model.HiddenNodes))
            {
            
                nodeStyle = node.Style as NodeStyle;
                nodeStyle.Colors = new NodeColorCustomization(nodeStyle.Object, false);
                nodeStyle.ObjectSvgImage = nodeStaticData.SvgDictionaryImages[nodeStyle.Object.ObjectClass + fix];
            }
            m_view.GraphControl.Invalidate();
        }

        /// <summary>
        /// Writes the type of dependency in SQl 
        /// </summary>
        /// <param name="dependency">type of dependency</param>
        /// <returns>the type of dependency that is displayed</returns>
        private string writeDependencyType(DependencyModel dependency)
        {
            // Label wording: ForeignKey gives 'Foreign key', SchemaBinding and ReferenceByOlder
            // give 'Schema', and every other type gives 'Executable'. These strings match the
            // filter names ShowDependencies accepts.
            if (dependency.DependencyType == DependencyType.ForeignKey)
            {
                return "Foreign key";
            }
            else if (dependency.DependencyType == DependencyType.SchemaBinding || dependency.DependencyType == DependencyType.ReferenceByOlder)
            {
                return "Schema";
            }
            return "Executable";
        }
        #endregion

        #region Delegates
        /// <summary>
        /// Signature used to post the tree list helpers back to the UI thread with BeginInvoke.
        /// </summary>
        private delegate void DependencyTreeListDelegate(TreeList treeList);

        /// <summary>
        /// Signature used to post ClearGraphNodes back to the control's thread with BeginInvoke.
        /// </summary>
        private delegate void GraphControlDelegate(GraphControl treeList);

        #endregion

    }
}

/*
 * Draws and hit-tests graph nodes that stand for database objects, as a yWorks
 * SimpleAbstractNodeStyle attached to each node. The node's ObjectModel class and
 * AppSettings.Instance.SelectedStyle together pick an IDrawNodeStyleObject drawer, which Paint
 * calls while holding a shared lock. ChangeStyle and ChangeShowColumns replace that drawer when
 * the style setting or the column flag changes. GetOutline and IsInside build GDI+ GraphicsPath
 * shapes from the node's layout with the internal Draw methods. They sort object classes into the
 * same six groups, plus an octagon fallback, that CreateNodeStyleWithoutIcons uses. The static
 * PrintPreviewStyle walks a whole graph control and swaps colours, icons and edge styles between
 * the screen look and the black-and-white print look.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using SelsaRen.Common.Dependency;
using SelsaRen.Common.DependencyExplorer;
using SelsaRen.Common.DependencyExplorer.Compatibility;
using SelsaRen.Common.DependencyExplorer.UI;
using SelsaRen.Common.DependencyExplorer.Utils;
using SelsaRen.Common.DependencyExplorer.View.UI;
using DependencyExplorer.Model;
using DependencyExplorer.Model.Database_Model;
using DependencyExplorer.View.Styles.EdgeStyle;
using Svg;
using yWorks.Controls;
using yWorks.Geometry;

namespace DependencyExplorer.View.Styles.NodeStyle
{
    /// <summary>
    /// Holds the drawing state for one ObjectModel. Both constructors start with columns hidden and
    /// with empty Referencing and ReferencedBy lists. Object must be set before any shape, outline,
    /// hit test or style change, since all of them read its ObjectClass. The parameterless
    /// constructor leaves Object, the drawer and the colours null.
    /// </summary>
    [Serializable]
    public class NodeStyle : SimpleAbstractNodeStyle
    {
	    const int RADIUS = 10;

        bool m_dimmed;

	    /// <summary>
	    /// Drawer that Paint delegates to. Besides the DrawNodeStyle setter, it is set by the
	    /// ObjectModel constructor and replaced by ChangeStyle, ChangeShowColumns and
	    /// CreateNodeStyleWithoutIcons.
	    /// </summary>
	    IDrawNodeStyleObject m_drawNode;

        bool m_hidden;

	    /// <summary>
	    /// Inverted flag: true means table columns are hidden. CreateNodeStyleWithoutIcons and
	    /// ChangeStyle read it to decide whether a Table or ExternalTable gets a column drawer.
	    /// </summary>
	    bool m_isNotShowColumns;

        bool m_printPreviewBlackOrWhite;

        bool m_selected;

        bool m_small;
        /// <summary>
        /// PrintPreviewStyle replaces this with a print or screen set; the parameterless
        /// constructor leaves it null.
        /// </summary>
        private NodeColorCustomization m_colors;
	    private ObjectModel m_object;
	    /// <summary>
	    /// Icon for the object class; Paint draws nothing while ObjectSvgImage yields null.
	    /// </summary>
	    private Svg.SvgDocument m_objectImage;
	    #region Constructors

        public NodeStyle()
        {
            Referencing = new List<yWorks.Graph.INode>();
            ReferencedBy = new List<yWorks.Graph.INode>();
            m_hidden = false;
            m_small = false;
            m_dimmed = false;
            m_isNotShowColumns = true;
            m_selected = false;
	    }
        public NodeStyle(ObjectModel obj)
        {
            // Both fields must be set before CreateNodeStyleWithoutIcons runs. That method reads
            // m_object.ObjectClass, and with m_isNotShowColumns true a table gets the plain
            // rounded rectangle rather than a column drawer.
            m_isNotShowColumns = true;
            m_small = false;
            m_object = obj;
            // The shape drawer is chosen here whatever SelectedStyle is; the icon drawers only
            // arrive later through ChangeStyle or ChangeShowColumns.
            CreateNodeStyleWithoutIcons();

            // The lookup key is the class name, plus "_inv" under the dark theme. For example, a
            // Table node looks up "Table_inv" in the dark theme and "Table" in any other theme.
            string RA = string.Empty;
            if(AppSettings.Instance.SelectedTheme == Theme.Dark)
                RA = "_inv";
            m_objectImage = NodeStaticData.Instance.SvgDictionaryImages[m_object.ObjectClass.ToString() + RA];
	        m_dimmed = false;
            Referencing = new List<yWorks.Graph.INode>();
            ReferencedBy = new List<yWorks.Graph.INode>();
            m_hidden = false;
            m_colors = new NodeColorCustomization(obj, false);
            m_selected = false;

        }
        #endregion

        #region Properties

        public NodeColorCustomization Colors
        {
            get { return m_colors; }
            set { m_colors = value; }
        }

        public bool Dimmed
        {
            get { return m_dimmed; }
            set { m_dimmed = value; }
        }       

        public IDrawNodeStyleObject DrawNodeStyle
        {
            get { return m_drawNode; }
            set { m_drawNode = value; }
        }

        public bool Hidden
        {
            get { return m_hidden; }
            set { m_hidden = value; }
        }

        /// <summary>
        /// Setting this alone leaves the drawer as it was; ChangeShowColumns stores the flag and
        /// rebuilds the drawer in one step.
        /// </summary>
        public bool IsNotShowColumns
        {
            get
            {
                return m_isNotShowColumns;
            }
            set
            {
                m_isNotShowColumns = value;
            }
        }

        /// <summary>
        /// Replacing the object picks no new drawer or icon; call ChangeStyle afterwards so the
        /// shape follows the new class.
        /// </summary>
        public ObjectModel Object
        {
            get { return m_object; }
            set { m_object = value; }
        }

        [XmlIgnore]
        public System.Drawing.Bitmap ObjectDimmedImage
        {
            get
            {
                return null;
            }
            set {}
        }

        [XmlIgnore]
        public System.Drawing.Bitmap ObjectImage
        {
            get
            {
                return null;
            }
            set {}
        }

        [XmlIgnore]
        internal SvgDocument ObjectSvgImage
        {
            get
            {
                // Lazy fallback: when no icon was set, this loads the one keyed by the bare class
                // name, without the dark-theme suffix. It dereferences m_object, so Object must
                // already be set.
                if(m_objectImage == null)
                    m_objectImage = NodeStaticData.Instance.SvgDictionaryImages[m_object.ObjectClass.ToString()];
                return m_objectImage;
            }
            set
            {
                m_objectImage = value;
            }
        }
         
        public bool PrintPreviewBlackOrWhite
        {
            get { return m_printPreviewBlackOrWhite; }
            set { m_printPreviewBlackOrWhite = value; }
        }

        /// <summary>
        /// Get-only: each constructor creates the list once, and callers change its contents rather
        /// than replace it.
        /// </summary>
        public IList<yWorks.Graph.INode> ReferencedBy { get; }

        public IList<yWorks.Graph.INode> Referencing { get; }

        public bool Selected
        {
            get { return m_selected; }
            set { m_selected = value; }
        }

        public bool Small
        {
            get
            {
                return m_small;
            }
            set
            {
                m_small = value;
            }
        }

        #endregion
        #region Public and internal methods
        /// <summary>
        /// The parameter is the inverse flag. false means show the columns. Only Table and
        /// ExternalTable get the column drawers. Every other class, and tables with columns hidden,
        /// fall back to the class-specific shape from CreateNodeStyleWithoutIcons (style 0) or the
        /// icon drawer.
        /// </summary>
        public void ChangeShowColumns(bool isNotShowColumnsTable)
        {
            // Stored first because CreateNodeStyleWithoutIcons in the else branch reads
            // m_isNotShowColumns; a table with the flag true then falls through to the rounded
            // rectangle.
            m_isNotShowColumns = isNotShowColumnsTable;
            if (!isNotShowColumnsTable && (Object.ObjectClass.Equals(ItemClass.Table) || Object.ObjectClass.Equals(ItemClass.ExternalTable)))
            {
                if (AppSettings.Instance.SelectedStyle == 0)
                    m_drawNode = new DrawNodeStyleShowColumnsTable();
                else
                    m_drawNode = new DrawNodeStyleWithIconsShowColumnsTable();
            }
            else
            {
                if (AppSettings.Instance.SelectedStyle == 0)
                    CreateNodeStyleWithoutIcons();
                else
                    m_drawNode = new DrawNodeStyleWithIcons();
            }
            
        }

        /// <summary>
        /// Rebuilds the drawer from the current SelectedStyle and keeps the column flag. Style 0
        /// hands the whole job to CreateNodeStyleWithoutIcons, which handles column tables itself.
        /// Any other style starts from DrawNodeStyleWithIcons.
        /// </summary>
        public void ChangeStyle()
        {
	        if (AppSettings.Instance.SelectedStyle == 0)
	        {
		        CreateNodeStyleWithoutIcons();

	        }
	        else
	        {
				m_drawNode = new DrawNodeStyleWithIcons();
				// Table and ExternalTable are upgraded when columns are shown. Since SelectedStyle
				// is nonzero in this branch, such tables end up with
				// DrawNodeStyleWithIconsShowColumnsTable.
				if (!m_isNotShowColumns && (m_object.ObjectClass == ItemClass.Table || m_object.ObjectClass == ItemClass.ExternalTable))
				{
					if (AppSettings.Instance.SelectedStyle == 0)
						m_drawNode = new DrawNodeStyleShowColumnsTable();
					else
						m_drawNode = new DrawNodeStyleWithIconsShowColumnsTable();
				}
			}
        }

        /// <summary>
        /// Maps the object class to a shape drawer through six disjoint groups, with DrawOctagon
        /// for any class not listed. GetOutline and IsInside repeat the same groups with their own
        /// path builders. Moving a class between groups here leaves its outline and hit area
        /// unchanged until those lists are edited too.
        /// </summary>
        public void CreateNodeStyleWithoutIcons()
        {

            if (m_object.ObjectClass == ItemClass.Aggregate
                || m_object.ObjectClass == ItemClass.Function
                || m_object.ObjectClass == ItemClass.Column
                || m_object.ObjectClass == ItemClass.Index
                || m_object.ObjectClass == ItemClass.Statistics
                || m_object.ObjectClass == ItemClass.Trigger
                )
            {
                m_drawNode = new DrawTrapez();
            }
            else if (m_object.ObjectClass == ItemClass.Job
                || m_object.ObjectClass == ItemClass.Login
                || m_object.ObjectClass == ItemClass.Message
                || m_object.ObjectClass == ItemClass.Synonym
                || m_object.ObjectClass == ItemClass.User
                || m_object.ObjectClass == ItemClass.JobSchedule
                )
            {
                m_drawNode = new DrawRhombus();
            }
            else if (m_object.ObjectClass == ItemClass.PartitionFunction
                || m_object.ObjectClass == ItemClass.Role
                || m_object.ObjectClass == ItemClass.View
                || m_object.ObjectClass == ItemClass.PartitionScheme
                || m_object.ObjectClass == ItemClass.ExtendedProperty
                || m_object.ObjectClass == ItemClass.Default
                )
            {
                m_drawNode = new DrawElpise();
            }
            else if (m_object.ObjectClass == ItemClass.Schema
                || m_object.ObjectClass == ItemClass.DataType
                || m_object.ObjectClass == ItemClass.Database
                || m_object.ObjectClass == ItemClass.Server
                || m_object.ObjectClass == ItemClass.DataSourceView
                )
            {
                m_drawNode = new DrawDiamond();
            }
            else if (m_object.ObjectClass == ItemClass.Table
                || m_object.ObjectClass == ItemClass.StoredProcedure
                || m_object.ObjectClass == ItemClass.SystemTable
                || m_object.ObjectClass == ItemClass.File
                || m_object.ObjectClass == ItemClass.FileGroup
                || m_object.ObjectClass == ItemClass.ExternalTable
                )
            {
                m_drawNode = new DrawRoundedRect();
                // Tables and external tables with columns shown swap the rounded rectangle for a
                // column drawer. The SelectedStyle test picks the plain or the icon variant, so
                // this method can still return an icon drawer if it is called while a nonzero
                // style is selected.
                if (!m_isNotShowColumns && (m_object.ObjectClass == ItemClass.Table || m_object.ObjectClass == ItemClass.ExternalTable))
                {
                    if (AppSettings.Instance.SelectedStyle == 0)
                        m_drawNode = new DrawNodeStyleShowColumnsTable();
                    else
                        m_drawNode = new DrawNodeStyleWithIconsShowColumnsTable();
                }
            }
            else if (m_object.ObjectClass == ItemClass.CheckConstraint
                || m_object.ObjectClass == ItemClass.LinkedServer
                || m_object.ObjectClass == ItemClass.DatabaseDdlTrigger
                || m_object.ObjectClass == ItemClass.PrimaryKeyConstraint
                || m_object.ObjectClass == ItemClass.ForeignKeyConstraint
                || m_object.ObjectClass == ItemClass.UniqueKeyConstraint
                )
            {
                m_drawNode = new DrawHalfCircle();
            }
            else
            {
                m_drawNode = new DrawOctagon();
            }
        }

        /// <summary>
        /// Switches the whole graph between the print-preview look and the screen look. The column
        /// theme is set first; passing false restores the screen theme through
        /// SetCurrentColumnTheme. Each node then gets the flag, a new NodeColorCustomization and an
        /// icon from a freshly created NodeStaticData. Every edge gets a new EdgeStyleDecorator
        /// built from its Dependency.
        /// </summary>
        public static void PrintPreviewStyle(GraphControl control,bool printPreviewBlackOrWhite)
        {
            var currentTheme = AppSettings.Instance.SelectedTheme;
            if (printPreviewBlackOrWhite)
                ShowColumnsTheme.CurrentTheme = ShowColumnsTheme.PrintTheme;
            else
                AppSettings.Instance.SetCurrentColumnTheme();
            List<yWorks.Graph.INode> nodeList = control.Graph.Nodes.ToList<yWorks.Graph.INode>();            
            NodeStyle st;
            NodeStaticData data = new NodeStaticData();
            EdgeStaticData staticEdge = new EdgeStaticData();
            string RA = "";
            // The dark-theme icon suffix applies only on screen; print preview always uses the
            // plain icons. For example, Dark with printPreviewBlackOrWhite true still looks up
            // "View" for a view node.
            if (AppSettings.Instance.SelectedTheme == Theme.Dark && !printPreviewBlackOrWhite)
                RA = "_inv";
            foreach (var node in nodeList.ToList<yWorks.Graph.INode>())
            {
                // Every node is expected to carry a NodeStyle; with any other style the as-cast
                // gives null and the next line throws a NullReferenceException.
                st = node.Style as NodeStyle;
                st.PrintPreviewBlackOrWhite = printPreviewBlackOrWhite;
                st.Colors = new NodeColorCustomization(st.Object, printPreviewBlackOrWhite);
                st.ObjectSvgImage = data.SvgDictionaryImages[st.Object.ObjectClass.ToString()+RA];

                IList<DependencyModel> dependencyList = st.Object.Dependencies.ToList();
                // This loop sits inside the node loop, so with N nodes every edge is restyled N
                // times; with no nodes the edges keep their old styles.
                foreach (var edge in control.Graph.Edges)
                {
                    // Same expectation for edges: each edge style must be an EdgeStyleDecorator,
                    // or the Dependency read below throws.
                    EdgeStyleDecorator edgeStyleDecorator = edge.Style as EdgeStyleDecorator;
                    DependencyExplorer.View.Styles.EdgeStyle.EdgeStyle edgeStyle = new DependencyExplorer.View.Styles.EdgeStyle.EdgeStyle(edgeStyleDecorator.Dependency, staticEdge, printPreviewBlackOrWhite);
                    EdgeStyleDecorator topologyDecorator = new EdgeStyleDecorator(edgeStyle, edgeStyleDecorator.Dependency, staticEdge);
                    control.Graph.SetStyle(edge, topologyDecorator);
                }
            }
        }

        #endregion
        #region Protected methods

        /// <summary>
        /// Builds the outline reported to yWorks. When SelectedStyle is 0 it uses the same class
        /// groups as CreateNodeStyleWithoutIcons; for any other style every class gets the rounded
        /// rectangle. Each call rebuilds the GDI+ path from the current layout.
        /// </summary>
        protected override yWorks.Geometry.GeneralPath GetOutline(yWorks.Graph.INode node)
        {
            yWorks.Geometry.GeneralPath path = new yWorks.Geometry.GeneralPath(16);

            if (AppSettings.Instance.SelectedStyle == 0)
            {
                if (m_object.ObjectClass == ItemClass.Aggregate
                    || m_object.ObjectClass == ItemClass.Function
                    || m_object.ObjectClass == ItemClass.Column
                    || m_object.ObjectClass == ItemClass.Index
                    || m_object.ObjectClass == ItemClass.Statistics
                    || m_object.ObjectClass == ItemClass.Trigger
                    )
                {
                    path.Append(DrawTrapez(node), false);
                }
                else if (m_object.ObjectClass == ItemClass.Table
                    || m_object.ObjectClass == ItemClass.StoredProcedure
                    || m_object.ObjectClass == ItemClass.SystemTable
                    || m_object.ObjectClass == ItemClass.File
                    || m_object.ObjectClass == ItemClass.FileGroup
                    || m_object.ObjectClass == ItemClass.ExternalTable
                    )
                {
                    path.Append(DrawRoudedRectangle(node), false);
                }
                else if (m_object.ObjectClass == ItemClass.Job
                    || m_object.ObjectClass == ItemClass.Login
                    || m_object.ObjectClass == ItemClass.Message
                    || m_object.ObjectClass == ItemClass.Synonym
                    || m_object.ObjectClass == ItemClass.User
                    || m_object.ObjectClass == ItemClass.JobSchedule
                    )
                {
                    path.Append(DrawRoundedRhombus(node), false);
                }
                else if (m_object.ObjectClass == ItemClass.PartitionFunction
                    || m_object.ObjectClass == ItemClass.Role
                    || m_object.ObjectClass == ItemClass.View
                    || m_object.ObjectClass == ItemClass.PartitionScheme
                    || m_object.ObjectClass == ItemClass.ExtendedProperty
                    || m_object.ObjectClass == ItemClass.Default
                    )
                {
                    path.Append(DrawElipse(node), false);
                }
                else if (m_object.ObjectClass == ItemClass.Schema
                    || m_object.ObjectClass == ItemClass.DataType
                    || m_object.ObjectClass == ItemClass.Database
                    || m_object.ObjectClass == ItemClass.Server
                    || m_object.ObjectClass == ItemClass.DataSourceView
                    )
                {
                    path.Append(DrawDiamond(node), false);
                }
                else if (m_object.ObjectClass == ItemClass.CheckConstraint
                    || m_object.ObjectClass == ItemClass.LinkedServer
                    || m_object.ObjectClass == ItemClass.DatabaseDdlTrigger
                    || m_object.ObjectClass == ItemClass.PrimaryKeyConstraint
                    || m_object.ObjectClass == ItemClass.ForeignKeyConstraint
                    || m_object.ObjectClass == ItemClass.UniqueKeyConstraint
                    )
                {
                    path.Append(DrawHalfCircle(node), false);
                }
                else
                {
                    path.Append(DrawOctagon(node), false);
                }
            }
            else
            {
                path.Append(DrawRoudedRectangle(node), false);
            }

            return path;
        }

        /// <summary>
        /// Hit test against the class shape, rebuilt from the current layout on every call. It
        /// chooses the shape by ObjectClass alone, without reading SelectedStyle.
        /// </summary>
        protected override bool IsInside(yWorks.Graph.INode node, yWorks.Geometry.PointD point)
        {
            if (m_object.ObjectClass == ItemClass.Aggregate
                || m_object.ObjectClass == ItemClass.Function
                || m_object.ObjectClass == ItemClass.Column
                || m_object.ObjectClass == ItemClass.Index
                || m_object.ObjectClass == ItemClass.Statistics
                || m_object.ObjectClass == ItemClass.Trigger
                )
            {
                return DrawTrapez(node).IsVisible(point);
            }
            else if (m_object.ObjectClass == ItemClass.Table
                || m_object.ObjectClass == ItemClass.StoredProcedure
                || m_object.ObjectClass == ItemClass.SystemTable
                || m_object.ObjectClass == ItemClass.File
                || m_object.ObjectClass == ItemClass.FileGroup
                || m_object.ObjectClass == ItemClass.ExternalTable
                )
            {
                return DrawRoudedRectangle(node).IsVisible(point);
            }
            else if (m_object.ObjectClass == ItemClass.Job
                || m_object.ObjectClass == ItemClass.Login
                || m_object.ObjectClass == ItemClass.Message
                || m_object.ObjectClass == ItemClass.Synonym
                || m_object.ObjectClass == ItemClass.User
                || m_object.ObjectClass == ItemClass.JobSchedule
                )
            {
                return DrawRoundedRhombus(node).IsVisible(point);
            }
            else if (m_object.ObjectClass == ItemClass.PartitionFunction
                || m_object.ObjectClass == ItemClass.Role
                || m_object.ObjectClass == ItemClass.View
                || m_object.ObjectClass == ItemClass.PartitionScheme
                || m_object.ObjectClass == ItemClass.ExtendedProperty
                || m_object.ObjectClass == ItemClass.Default
                )
            {
                return DrawElipse(node).IsVisible(point);
            }
            else if (m_object.ObjectClass == ItemClass.Schema
                || m_object.ObjectClass == ItemClass.DataType
                || m_object.ObjectClass == ItemClass.Database
                || m_object.ObjectClass == ItemClass.Server
                || m_object.ObjectClass == ItemClass.DataSourceView
                )
            {
                return DrawDiamond(node).IsVisible(point);
            }
            else if (m_object.ObjectClass == ItemClass.CheckConstraint
                || m_object.ObjectClass == ItemClass.LinkedServer
                || m_object.ObjectClass == ItemClass.DatabaseDdlTrigger
                || m_object.ObjectClass == ItemClass.PrimaryKeyConstraint
                || m_object.ObjectClass == ItemClass.ForeignKeyConstraint
                || m_object.ObjectClass == ItemClass.UniqueKeyConstraint
                )
            {
                return DrawHalfCircle(node).IsVisible(point);
            }
            else
            {
                return DrawOctagon(node).IsVisible(point);
            }
        }

        protected override void Paint([yWorks.Annotations.NotNull] yWorks.Graph.INode node, [yWorks.Annotations.NotNull] System.Drawing.Graphics graphics, 
                                    [yWorks.Annotations.NotNull] IRenderContext renderContext)
        {
            // When drawing is globally disabled, the node is skipped without taking the lock.
            if (!UtilDrawGraph.DrawEnabled)
                return;
            // Painting holds DependencyExplorerControl.Semaphore, so it waits for any other code
            // holding the same object. Reading ObjectSvgImage inside the lock may lazily load the
            // icon.
            lock (DependencyExplorerControl.Semaphore)
            {
                // A node whose icon is still null after that lookup is not painted. m_drawNode
                // must already be set here, which the parameterless constructor does not do.
                if (ObjectSvgImage != null)
                    m_drawNode.Paint(node, graphics, renderContext);
            }
        }

        #endregion
        #region Internal methods

        /// <summary>
        /// Builds a diamond with rounded vertices by chaining four arcs in the order top, right,
        /// bottom, left. GraphicsPath joins consecutive arcs with straight lines, which form the
        /// diamond's edges, and CloseFigure adds the last edge. Top and bottom arcs are larger; the
        /// side arcs are a quarter of their size.
        /// </summary>
        internal System.Drawing.Drawing2D.GraphicsPath DrawDiamond(yWorks.Graph.INode node)
        {
            System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();

            System.Drawing.Point pointLeftTopToBackSquare = new System.Drawing.Point(
                    (int)node.Layout.GetTopLeft().X,
                    (int)(node.Layout.GetTopLeft().Y + node.Layout.Height / 2));
            System.Drawing.Point pointRightTopToBackSquare = new System.Drawing.Point(
                    (int)node.Layout.GetTopRight().X,
                    (int)(node.Layout.GetTopLeft().Y + node.Layout.Height / 2));
            System.Drawing.Point pointCenterTopToBackSquare = new System.Drawing.Point(
                    (int)(node.Layout.GetTopLeft().X + node.Layout.Width / 2),
                    (int)(node.Layout.GetTopLeft().Y));
            System.Drawing.Point pointCenterBottomToBackSquare = new System.Drawing.Point(
                    (int)(node.Layout.GetTopLeft().X + node.Layout.Width / 2),
                    (int)node.Layout.GetBottomLeft().Y);


            // The top and bottom arc size is (Width + Height) / 10 in integer division, at least
            // 1. For a 100 x 60 node, 160 / 10 = 16, so the arc square is 16 x 16 around the
            // vertex and rp = 8.
            float radius = ((int)node.Layout.Width + (int)node.Layout.Height) / 10;
            if(radius < 1)              
                radius =  1;

            float rp = radius / 2;
            // t / radius equals Width / Height, so asin(radius / l) is atan(Height / Width), the
            // edge's angle from horizontal; beta1 is twice that and serves as the sweep. For 100 x
            // 60: t = 26.67, l = 31.1, half-angle 30.96 degrees and beta1 = 61.9. The arc then
            // starts at 239.04 degrees, so it is centred on 270, straight up.
            double t = ((double)node.Layout.Width / 2 * radius / (((double)node.Layout.Height / 2)));
            double l = Math.Sqrt(t * t + radius * radius);
            double beta1 = Math.Asin(radius / l) * 180 / Math.PI * 2;

            System.Drawing.Rectangle rectBottom = new System.Drawing.Rectangle(pointCenterTopToBackSquare.X - (int)rp, pointCenterTopToBackSquare.Y - (int)rp, (int)radius, (int)radius);
            path.AddArc(rectBottom, 180 + (90 - (float)(beta1 / 2)), (float)beta1);

            // Side arcs are a quarter of the size, 16 / 4 = 4 in the example. Swapping Width and
            // Height in t gives the half-angle atan(Width / Height) = 59.04 degrees, so beta =
            // 118.1 and the right arc is centred on 0 degrees.
            radius = radius / 4;
            if (radius < 1)
                radius = 1;
            rp = radius / 2;
            t = ((double)node.Layout.Height / 2 * radius / (((double)node.Layout.Width / 2)));
            l = Math.Sqrt(t * t + radius * radius);
            double beta = Math.Asin(radius / l) * 180 / Math.PI * 2;

            rectBottom = new System.Drawing.Rectangle(pointRightTopToBackSquare.X - (int)rp, pointRightTopToBackSquare.Y - (int)rp, (int)radius, (int)radius);
            path.AddArc(rectBottom, 270 + (90 - (float)(beta / 2)), (float)beta);

            // Recomputed because radius was quartered above; the bottom arc reuses beta1 and is
            // centred on 90 degrees.
            radius = ((int)node.Layout.Width + (int)node.Layout.Height) / 10; if (radius < 1) radius = 1; rp = radius / 2;
            rectBottom = new System.Drawing.Rectangle(pointCenterBottomToBackSquare.X - (int)rp, pointCenterBottomToBackSquare.Y - (int)rp, (int)radius, (int)radius);
            path.AddArc(rectBottom, 90 - (float)(beta1 / 2), (float)beta1);

            // The left arc's square starts at the left edge rather than being centred on the
            // vertex like the others; the arc is centred on 180 degrees.
            radius = radius / 4; if (radius < 1) radius = 1; rp = radius / 2;
            rectBottom = new System.Drawing.Rectangle(pointLeftTopToBackSquare.X, pointLeftTopToBackSquare.Y - (int)rp, (int)radius, (int)radius);
            path.AddArc(rectBottom, 90 + (90 - (float)(beta / 2)), (float)beta);
            
            path.CloseFigure();

            return path;
        }

        /// <summary>
        /// Ellipse inscribed in the node's layout, with position and size truncated to whole
        /// pixels.
        /// </summary>
        internal System.Drawing.Drawing2D.GraphicsPath DrawElipse(yWorks.Graph.INode node)
        {
            System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();

            var bounds = new System.Drawing.Rectangle(
               (int)node.Layout.GetTopLeft().X,
               (int)node.Layout.GetTopLeft().Y,
               (int)node.Layout.Width, (int)node.Layout.Height);
            path.AddEllipse(bounds);

            path.CloseFigure();

            return path;
        }

        /// <summary>
        /// Dome over a flat base: the upper half of an ellipse spanning the full width, followed by
        /// small rounded corners at the bottom. The corner size is Height / 9, and the ellipse is
        /// (Height - Height / 9) * 2 tall, so the dome ends Height / 9 above the bottom. For Height
        /// 90 the corners are 10 x 10 and the dome is 80 high. Implicit straight lines join the
        /// arcs.
        /// </summary>
        internal System.Drawing.Drawing2D.GraphicsPath DrawHalfCircle(yWorks.Graph.INode node)
        {
            System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();

            var bounds = node.Layout;
            System.Drawing.RectangleF arcRect;
            arcRect = new System.Drawing.RectangleF
               (
                (float)bounds.GetTopLeft().X,
                (float)bounds.GetTopLeft().Y,
                (float)bounds.Width,
                ((float)bounds.Height - (float)(bounds.Height / 9)) * 2
               );

            path.AddArc(arcRect, 180, 180);

            arcRect = new System.Drawing.RectangleF(
                (float)(bounds.GetBottomRight().X - bounds.Height / 9),
                (float)(bounds.GetBottomRight().Y - bounds.Height / 9),
               (float)bounds.Height / 9,
               (float)bounds.Height / 9
               );
            path.AddArc(arcRect, 0, 90);

            arcRect = new System.Drawing.RectangleF(
               (float)(bounds.GetBottomLeft()).X,
               (float)(bounds.GetBottomLeft().Y - bounds.Height / 9),
               (float)bounds.Height / 9,
               (float)bounds.Height / 9
               );
            path.AddArc(arcRect, 90, 90);
            // Carries the outline up the left edge to the dome's starting point, Height / 9 above
            // the bottom, plus one pixel. The shape therefore meets itself without CloseFigure.
            path.AddLine(
                (float)bounds.GetBottomLeft().X, (float)(bounds.GetBottomLeft().Y - bounds.Height / 9),
                (float)bounds.GetBottomLeft().X, (int)(bounds.GetBottomLeft().Y - bounds.Height / 9 - 1)
                );

            return path;
        }

        /// <summary>
        /// Eight-sided shape with its vertices at the thirds of each side of the layout. Small arcs
        /// sit at the top and bottom vertices and squares of corner2 / 2 at the side vertices. For
        /// a 90 x 60 node, corner = 30 and corner2 = 20, so the top vertices are at x + 30 and x +
        /// 60 and the side vertices at y + 20 and y + 40.
        /// </summary>
        internal System.Drawing.Drawing2D.GraphicsPath DrawOctagon(yWorks.Graph.INode node)
        {
            //Draw square like octagon
            System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();

            int corner = (int)node.Layout.Width / 3;
            int corner2 = (int)node.Layout.Height / 3;

            System.Drawing.Point pLeftTopToBottomSquare = new System.Drawing.Point(
                       (int)node.Layout.GetTopLeft().X,
                       (int)(node.Layout.GetTopLeft().Y + corner2));
            System.Drawing.Point pLeftBottomToBottomSquare = new System.Drawing.Point(
                (int)node.Layout.GetTopLeft().X,
                (int)(node.Layout.GetTopLeft().Y + corner2 * 2));
            System.Drawing.Point pRightBottomToRightSquare = new System.Drawing.Point(
                (int)node.Layout.GetTopRight().X,
                (int)(node.Layout.GetTopLeft().Y + corner2));
            System.Drawing.Point pRightBottomRightSquare = new System.Drawing.Point(
                (int)node.Layout.GetTopRight().X,
                (int)(node.Layout.GetTopLeft().Y + corner2 * 2));
            System.Drawing.Point pCenterTopToTopSquare = new System.Drawing.Point(
                (int)node.Layout.GetTopLeft().X + corner,
                (int)node.Layout.GetTopLeft().Y);
            System.Drawing.Point pCenterRightToTopSquare = new System.Drawing.Point(
                (int)(node.Layout.GetTopLeft().X + corner * 2),
                (int)node.Layout.GetTopLeft().Y);
            System.Drawing.Point pCenterTopToBottomSquare = new System.Drawing.Point(
               (int)(node.Layout.GetTopLeft().X + corner),
               (int)node.Layout.GetBottomLeft().Y);
            System.Drawing.Point pCenterLeftToBottomLeftSquare = new System.Drawing.Point(
               (int)(node.Layout.GetTopLeft().X + corner * 2),
               (int)node.Layout.GetBottomLeft().Y);

            double l = Math.Sqrt((double)(corner * corner + corner2 * corner2));
            // Slope of the diagonal edges: asin(corner / l) equals atan(corner / corner2), which
            // is 56.3 degrees in the 90 x 60 example. Each arc's start angle and sweep is split
            // between beta and 90 - beta.
            double beta = Math.Asin((double)corner / l) * 180 / Math.PI;

            // Top and bottom arcs use d = 2 * ((corner + corner2) / 9), at least 1; in the example
            // (30 + 20) / 9 = 5, so d = 10. Side squares are corner2 / 2, which is also 10 there.
            int radius = (corner + corner2) / 9;
            int d = radius * 2;
            if(d < 1)
                d = 1;
            System.Drawing.Size cornerSize = new System.Drawing.Size(d,d);


            System.Drawing.Rectangle bounds = new System.Drawing.Rectangle(
               pLeftTopToBottomSquare.X, pLeftTopToBottomSquare.Y, corner2 / 2, corner2 / 2);

            //left-top -> 
            path.AddArc(bounds, 180, (float)beta);

            bounds = new System.Drawing.Rectangle(pCenterTopToTopSquare, cornerSize);
            path.AddArc(bounds, 180 + (float)beta, 90 - (float)beta);

            // Arcs on the right side subtract their own size so the square stays inside the
            // layout.
            bounds = new System.Drawing.Rectangle(pCenterRightToTopSquare.X - d, pCenterRightToTopSquare.Y, d, d);
            path.AddArc(bounds, 270, 90 - (float)beta);

            bounds = new System.Drawing.Rectangle(
                pRightBottomToRightSquare.X - corner2 / 2, pRightBottomToRightSquare.Y, corner2 / 2, corner2 / 2);
            path.AddArc(bounds, (float)360 - (float)beta, (float)beta);

            bounds = new System.Drawing.Rectangle(
                pRightBottomRightSquare.X - corner2 / 2, pRightBottomRightSquare.Y - corner2 / 2, corner2 / 2, corner2 / 2);

            //right-bottom ->
            path.AddArc(bounds, 0, (float)beta);


            bounds = new System.Drawing.Rectangle(pCenterLeftToBottomLeftSquare.X - d, pCenterLeftToBottomLeftSquare.Y - d, d, d);
            path.AddArc(bounds, (float)beta, 90 - (float)beta);

            bounds = new System.Drawing.Rectangle(pCenterTopToBottomSquare.X, pCenterTopToBottomSquare.Y - d, d, d);
            path.AddArc(bounds, 90, 90 - (float)beta);

            bounds = new System.Drawing.Rectangle(
                pLeftBottomToBottomSquare.X, pLeftBottomToBottomSquare.Y - corner2 / 2, corner2 / 2, corner2 / 2);
            //left-bottom <-
            path.AddArc(bounds, 180 - (float)beta, (float)beta);

            path.CloseFigure();

            return path;
        }

        /// <summary>
        /// Rounded rectangle over the layout. Unlike the other builders, which truncate, this one
        /// rounds coordinates with Convert.ToInt32, so its edges can sit one pixel away from
        /// theirs.
        /// </summary>
        internal System.Drawing.Drawing2D.GraphicsPath DrawRoudedRectangle(yWorks.Graph.INode node)
        {
            System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();

            System.Drawing.Rectangle bounds = new System.Drawing.Rectangle(
                Convert.ToInt32(node.Layout.X),
                Convert.ToInt32(node.Layout.Y),
                Convert.ToInt32(node.Layout.Width),
                Convert.ToInt32(node.Layout.Height));

            // RoundedRect uses this value as the arc diameter, so each corner is a 5 x 5 arc.
            int cornerRadius = 5;

           path = RoundedRect(bounds, cornerRadius);

            return path;
        }

	    /// <summary>
	    /// Slanted parallelogram with rounded corners: the top edge is shifted right by corner, and
	    /// the bottom edge ends corner short of the right side. For a 120 x 50 node, corner = 50 /
	    /// 5 + 120 / 40 = 13. Then beta = asin(13 / 51.66) = 14.6 degrees, the lean of the slanted
	    /// sides from vertical. cornerRound = 5 + 2.67 = 7.67, which truncates to 7-pixel arc
	    /// squares.
	    /// </summary>
	    internal System.Drawing.Drawing2D.GraphicsPath DrawRoundedRhombus(yWorks.Graph.INode node)
        {
            System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();

            int corner = (int)node.Layout.Height / 5 + (int)node.Layout.Width / 40;
            //Indent from the left
            double l = Math.Sqrt(corner * corner + node.Layout.Height * node.Layout.Height);
            double beta = Math.Asin(corner / l) * 180 / Math.PI;
            double cornerRound = node.Layout.Height / 10 + node.Layout.Width / 45;
            
            System.Drawing.Rectangle bounds = new System.Drawing.Rectangle(
                (int)node.Layout.GetTopLeft().X + corner, (int)node.Layout.GetTopLeft().Y,
                (int)cornerRound, (int)cornerRound);
            path.AddArc(bounds, 270 - (90 - (float)beta), 90 - (float)beta);

            bounds = new System.Drawing.Rectangle(
                (int)node.Layout.GetTopRight().X - (int)cornerRound, (int)node.Layout.GetTopRight().Y,
                (int)cornerRound, (int)cornerRound);
            path.AddArc(bounds, 270, 90 + (float)beta);

            bounds = new System.Drawing.Rectangle(
                (int)node.Layout.GetBottomRight().X - corner - (int)cornerRound, 
                (int)node.Layout.GetBottomRight().Y - (int)cornerRound,
                (int)cornerRound, (int)cornerRound);

            path.AddArc(bounds, (float)beta, 90 - (float)beta);
            
            bounds = new System.Drawing.Rectangle(
                (int)node.Layout.GetBottomLeft().X, (int)node.Layout.GetBottomLeft().Y - (int)cornerRound,
                (int)cornerRound, (int)cornerRound);

            path.AddArc(bounds, 90, 90 + (float)beta);

            bounds = new System.Drawing.Rectangle(
                (int)node.Layout.GetTopLeft().X + corner, (int)node.Layout.GetTopLeft().Y,
                (int)cornerRound, (int)cornerRound);
            // Repeats the first arc so the path returns to its start; the method adds no
            // CloseFigure.
            path.AddArc(bounds, 270 - (90 - (float)beta), 90 - (float)beta);

            return path;
        }

        /// <summary>
        /// Trapezoid whose top is 70 percent of the width, inset 15 percent of the width on each
        /// side, with fixed 10 x 10 arcs at the corners.
        /// </summary>
        internal System.Drawing.Drawing2D.GraphicsPath DrawTrapez(yWorks.Graph.INode node)
        {
	        //create the path for the shape
	        System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();

			var bounds = node.Layout;
			float ch, cw,h,beta,alpha;
			cw = (float)bounds.Width;
			ch = (float)(cw * 0.7);
			// h is the slanted side's length, beta its angle from horizontal and alpha its angle
			// from vertical. For 100 x 40: inset 15, h = sqrt(225 + 1600) = 42.7, beta = 69.4
			// degrees and alpha = 20.6 degrees.
			h = (float)(Math.Sqrt(Math.Pow((cw * 0.3) / 2, 2.0) + Math.Pow(bounds.Height, 2.0)));
			beta = (float)(Math.Asin(bounds.Height / h) * 180 / Math.PI);
			alpha = 90 - beta;

			path.AddArc((float)(bounds.GetBottomLeft().X), (float)(bounds.GetBottomLeft().Y - 10),
				10, 10, 90, 180 - beta);

			path.AddArc((float)(bounds.GetTopLeft().X + (cw - ch) / 2), (float)(bounds.GetTopLeft().Y),
					10, 10, 180 + alpha, 90 - alpha);

			path.AddArc((float)(bounds.GetTopRight().X - (cw - ch) / 2) - 10, (float)(bounds.GetTopRight().Y),
				10, 10, 270, 90 - alpha);

			path.AddArc((float)(bounds.GetBottomRight().X - 10), (float)(bounds.GetBottomRight().Y - 10),
							10, 10, beta - 90, 180 - beta);

			// The closing bottom edge is drawn explicitly; no CloseFigure follows.
			path.AddLine((float)bounds.GetBottomRight().X - 10f, (float)bounds.GetBottomRight().Y,
				(float)bounds.GetBottomLeft().X + 5f, (float)bounds.GetBottomLeft().Y);

			return path;
        }

        /// <summary>
        /// Walks one arc square clockwise around the corners, top-left, top-right, bottom-right,
        /// bottom-left, moving only the coordinate that changes at each step. GraphicsPath joins
        /// the arcs with the straight sides. The parameter is used as the diameter, not the radius.
        /// A value of 0 yields a plain rectangle before any arc is added, so no zero-size arc is
        /// ever added.
        /// </summary>
        static System.Drawing.Drawing2D.GraphicsPath RoundedRect(System.Drawing.Rectangle bounds, int radius)
        {
            int diameter = radius;
            System.Drawing.Size size = new System.Drawing.Size(diameter, diameter);
            System.Drawing.Rectangle arc = new System.Drawing.Rectangle(bounds.Location, size);
            System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();

            if (radius == 0)
            {
                path.AddRectangle(bounds);
                return path;
            }

            // top left arc  
            path.AddArc(arc, 180, 90);
            
            // top right arc  
            arc.X = bounds.Right - diameter;
            path.AddArc(arc, 270, 90);

            // bottom right arc  
            arc.Y = bounds.Bottom - diameter;
            path.AddArc(arc, 0, 90);

            // bottom left arc 
            arc.X = bounds.Left;
            path.AddArc(arc, 90, 90);

            path.CloseFigure();
            return path;
        }
        #endregion
    }
}

using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using DependencyExplorer.Model.Database_Model;
using DependencyExplorer.View.Styles.EdgeStyle;
using DependencyExplorer.View.Styles.NodeStyle;
using SelsaRen.Common.Dependency;
using SelsaRen.Common.DependencyExplorer;
using SelsaRen.Common.DependencyExplorer.Export;
using SelsaRen.Common.DependencyExplorer.Integration;
using SelsaRen.Common.DependencyExplorer.Model;
using SelsaRen.Common.DependencyExplorer.Model.Types;
using SelsaRen.Common.DependencyExplorer.Utils;
using SelsaRen.Common.UI.Classes;
using yWorks.Controls;
using yWorks.Geometry;
using yWorks.Graph;
using yWorks.Layout;
using yWorks.Layout.Circular;
using yWorks.Layout.Hierarchic;
using yWorks.Layout.Orthogonal;
using DatabaseInfo = SelsaRen.Common.DependencyExplorer.Integration.DatabaseInfo;
using OrganicLayout = yWorks.Layout.Organic.OrganicLayout;

namespace SelsaRen.Common.DependencyExplorerConsole
{
    /// <summary>
    /// Loads a database's objects the way the dependency explorer connects in console mode
    /// (UtilConnectionSettings, the data source's parse, the object models) or from a file of saved
    /// object models, and draws one object
    /// with the objects it is linked to as the display type and depth ask, with the explorer's node
    /// and edge styles, laid out as asked and exported through ImageExporter.
    /// </summary>
    internal class ImageRenderer
    {
        private readonly DeContext m_model = DeContext.Instance;
        private DatabaseInfo m_database;

        public void Load(DatabaseInfo database)
        {
            m_database = database;
            m_model.IsConsoleMode = true;
            if (m_model.CurrentProject == null)
            {
                m_model.CurrentProject = new AnalyzeProject();
                m_model.CurrentProject.SetDefaults();
            }

            // A file of saved object models (DeContext.SaveProject) is read as it is; a snapshot or a
            // connection is loaded and parsed by the data source.
            m_model.Objects = null;
            if (!string.IsNullOrEmpty(database.SnapshotFileName))
                m_model.LoadProject(database.SnapshotFileName);
            IList<ParsedObject> list = null;
            if (m_model.Objects == null)
            {
                UtilConnectionSettings.Connect(database.SqlConnection, database.SnapshotFileName);
                list = m_model.DataSource.LoadMetadata();
            }

            m_model.ShowLabels = true;
            m_model.DependencyType = database.DependencyType;
            AppSettings.Instance.SelectedDepth = database.MaxChildrenDepthLevel;
            AppSettings.Instance.UseShortName = database.UseShortNames;
            AppSettings.Instance.OptionsSettings.HeaderIncludeSchema = !database.UseShortNames;
            m_model.LayoutName = database.DependencyLayout.ToString();
            if (list != null)
                m_model.Objects = ParseObjects(list);
        }

        /// <summary>
        /// Writes the image of the object the request names to its temporary file: the file itself
        /// for a plain request, or the "_1.jpeg" file beside the page for a documentation request.
        /// </summary>
        public void CreateImage(ImageInfo image)
        {
            ObjectModel root = m_model.Objects?.FirstOrDefault(o => o.ObjectName.Equals(image.ObjectName) && o.SchemaName.Equals(image.SchemaName)
                && (string.IsNullOrEmpty(image.DatabaseName) || o.DatabaseName.Equals(image.DatabaseName)));
            if (root == null)
                return;

            IList<ObjectModel> objects = SelectObjects(root, m_model.DependencyType, Math.Max(1, m_database?.MaxChildrenDepthLevel ?? 1));
            var control = new GraphControl();
            control.Graph = CreateGraph(objects);
            control.Graph.ApplyLayout(CreateLayout(control.Graph));
            control.UpdateContentRect();

            string fileName = string.IsNullOrEmpty(image.ReferNotUrl)
                ? image.TempFile
                : Path.Combine(image.TempFile, image.ReferNotUrl + "_1.jpeg");
            new ImageExporter(control).ExportImageToFile(fileName, "image/jpeg", control.ContentRect);
        }

        private static IList<ObjectModel> ParseObjects(IList<ParsedObject> list)
        {
            var objects = new List<ObjectModel>();
            foreach (ParsedObject parsedObject in list.ToList())
            {
                if (parsedObject.ScripterSqlObject == null)
                    continue;
                ObjectModel model = parsedObject.ObjectType == ItemClass.Table || parsedObject.ObjectType == ItemClass.View
                    ? new TableViewModel()
                    : new ObjectModel();
                model.DatabaseName = parsedObject.DatabaseName;
                model.ServerName = parsedObject.ServerName;
                model.ObjectClassName = parsedObject.ScripterSqlObject.ObjectClassName;
                model.ObjectName = parsedObject.ObjectName;
                model.ObjectClass = parsedObject.ObjectType;
                model.ObjectType = model.SetObjectType(parsedObject.ObjectType);
                model.SchemaName = parsedObject.SchemaName;
                model.ObjectId = parsedObject.ObjectId;
                string script;
                parsedObject.ScripterSqlObject.ScriptCreate(out script);
                model.Script = script;
                model.Dependencies = parsedObject.Dependencies.ToList().Select(d => new DependencyModel
                {
                    ObjectName = d.ObjectName,
                    DependencyType = d.DependencyType,
                    SchemaName = d.SchemaName,
                    DatabaseName = d.DatabaseName,
                    ServerName = d.ServerName
                }).ToList();
                objects.Add(model);
            }
            return objects;
        }

        private static bool Refers(ObjectModel referer, ObjectModel referee)
        {
            return referer.Dependencies.Any(d => d.ObjectName.Equals(referee.ObjectName) && d.SchemaName.Equals(referee.SchemaName)
                && d.DatabaseName.Equals(referee.DatabaseName) && d.ServerName.Equals(referee.ServerName));
        }

        /// <summary>
        /// The object, the objects it depends on (children, down to depth levels, or one level for
        /// the "only" types) and the objects that depend on it (parents, one level), as the display
        /// type takes them; All takes both directions to depth levels.
        /// </summary>
        private IList<ObjectModel> SelectObjects(ObjectModel root, DependencyDisplayType type, int depth)
        {
            bool parents = type == DependencyDisplayType.All || type == DependencyDisplayType.ParentsAndDescendents || type == DependencyDisplayType.ParentsAndChildrenOnly;
            int childDepth = type == DependencyDisplayType.ChildrenOnly || type == DependencyDisplayType.ParentsAndChildrenOnly ? 1 : depth;
            int parentDepth = type == DependencyDisplayType.All ? depth : 1;

            var selected = new List<ObjectModel> { root };
            Walk(root, childDepth, selected, (a, b) => Refers(a, b));
            if (parents)
                Walk(root, parentDepth, selected, (a, b) => Refers(b, a));
            return selected;
        }

        private void Walk(ObjectModel start, int depth, List<ObjectModel> selected, Func<ObjectModel, ObjectModel, bool> linked)
        {
            var level = new List<ObjectModel> { start };
            for (int i = 0; i < depth && level.Count > 0; i++)
            {
                var next = m_model.Objects.Where(o => !selected.Contains(o) && level.Any(l => linked(l, o))).ToList();
                selected.AddRange(next);
                level = next;
            }
        }

        /// <summary>
        /// One node per object, sized to its schema and name as the explorer sizes them, and one
        /// edge per dependency between them.
        /// </summary>
        private IGraph CreateGraph(IList<ObjectModel> objects)
        {
            var graph = new DefaultGraph();
            foreach (ObjectModel model in objects)
                graph.CreateNode(new RectD(50, 50, 0, 0), new NodeStyle(model));

            foreach (INode node in graph.Nodes.ToList())
            {
                var style = (NodeStyle) node.Style;
                graph.SetNodeLayout(node, new RectD(50, 50, NodeWidth(style), HighDpi.GetSize(50, 50).Width));
            }

            foreach (INode refererNode in graph.Nodes.ToList())
            {
                var referer = (NodeStyle) refererNode.Style;
                foreach (DependencyModel dependency in referer.Object.Dependencies)
                {
                    INode refereeNode = graph.Nodes.FirstOrDefault(n => Matches(dependency, ((NodeStyle) n.Style).Object));
                    if (refereeNode == null)
                        continue;
                    var edgeStyle = new EdgeStyle(dependency, m_model.EdgeImages, false);
                    graph.CreateEdge(refererNode, refereeNode, new EdgeStyleDecorator(edgeStyle, dependency, m_model.EdgeImages));
                    referer.Referencing.Add(refereeNode);
                    ((NodeStyle) refereeNode.Style).ReferencedBy.Add(refererNode);
                }
                referer.ChangeShowColumns(true);
            }
            return graph;
        }

        private static bool Matches(DependencyModel dependency, ObjectModel model)
        {
            return dependency.ObjectName.Equals(model.ObjectName) && dependency.SchemaName.Equals(model.SchemaName)
                && dependency.DatabaseName.Equals(model.DatabaseName) && dependency.ServerName.Equals(model.ServerName);
        }

        private double NodeWidth(NodeStyle style)
        {
            var titleFont = new Font(new FontFamily(style.Colors.FontTitle.FontFamily.Name), style.Colors.FontTitle.Size, FontStyle.Bold);
            SizeF title = m_model.Graphics.MeasureString(UtilNames.GetTitle(style.Object), titleFont);
            SizeF schema = m_model.Graphics.MeasureString(UtilNames.GetSchemaTitle(style.Object), titleFont);
            return schema.Width + title.Width + HighDpi.GetSize(22, 22).Width;
        }

        /// <summary>
        /// The explorer's layouts by name, with its settings (orthogonal falls back to hierarchic
        /// above 350 nodes).
        /// </summary>
        private ILayoutAlgorithm CreateLayout(IGraph graph)
        {
            switch (m_database?.DependencyLayout ?? LayoutType.Organic)
            {
                case LayoutType.Circular:
                    return new SingleCycleLayout { MinimumNodeDistance = 45 };
                case LayoutType.Hierarchical:
                    return new HierarchicLayout();
                case LayoutType.Orthogonal:
                    if (graph.Nodes.Count > 350)
                        return new HierarchicLayout();
                    return new OrthogonalLayout { GridSpacing = 51, EdgeLengthReduction = true, CrossingReduction = true };
                default:
                    return new OrganicLayout { MinimumNodeDistance = 299, CompactnessFactor = 0.1, NodeOverlapsAllowed = false, NodeEdgeOverlapAvoided = true };
            }
        }
    }
}

/*
 * Holds the shared state of the explorer: the open project, the data source, the loaded object
 * models and the graph items that are hidden, focused, selected or removed. Instance creates one
 * shared context on first use. The three boolean display options read from CurrentProject and fall
 * back to AppSettings when no project is loaded, while LayoutName and ShowDependencies return null
 * in that case. LoadProject and SaveProject move the Objects list to and from a file with
 * BinaryFormatter, and loading is limited by the nested binder to a fixed set of model types.
 */
using SelsaRen.Common.Dependency;
using SelsaRen.Common.DependencyExplorer.DataSources;
using SelsaRen.Common.DependencyExplorer.Model.Types;
using DependencyExplorer.Model.Database_Model;
using DependencyExplorer.View.Styles.EdgeStyle;
using DependencyExplorer.View.Styles.TooltipStyle;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using yWorks.Graph;
using yWorks.Layout;

namespace SelsaRen.Common.DependencyExplorer.Model
{
    public class DeContext
    {
        /// <summary>
        /// Lazy&lt;T&gt; in its default mode builds the context once, on the first read of
        /// Instance, even when several threads ask at the same time.
        /// </summary>
        private static readonly Lazy<DeContext> m_instance = new Lazy<DeContext>(() => new DeContext());

        public DeContext()
        {
            EdgeImages = new EdgeStaticData();

            // The bitmap only backs the Graphics object that is used for measuring text, so a 1×1
            // size is enough.
            var bmp = new Bitmap(1, 1);
            Graphics = Graphics.FromImage(bmp);
          
            FontTitle = new Font(new FontFamily("Tahoma"), 14, FontStyle.Bold);
            FontSubTitle = new Font(new FontFamily("Tahoma"), 9);
            TooltipImages = new TooltipStaticData();

            // The lists start empty rather than null, so callers can add items without checking
            // first.
            HiddenNodes = new List<INode>();
            FocusedEdges = new List<IEdge>();
            HiddenEdges = new List<IEdge>();
            RemovedObjects = new List<RemovedObject>();
            SelectedNodes = new List<INode>();
        }

        /// <summary>
        /// Current project
        /// </summary>
        public AnalyzeProject CurrentProject { get; set; }

        public DataSource DataSource { get; set; }

        public DependencyDisplayType DependencyType { get; set; }

        /// <summary>
        /// Hold references of all Edge style images for use on view edges (containing arrows allot)
        /// </summary>
        public EdgeStaticData EdgeImages { get; set; }

        /// <summary>
        /// Gets/Sets focused Edges
        /// </summary>
        public List<IEdge> FocusedEdges { get; set; }

        /// <summary>
        /// Sub title font size
        /// </summary>	
        public Font FontSubTitle { get; set; }

        /// <summary>
        /// Title font size
        /// </summary>
        public Font FontTitle { get; set; }

        /// <summary>
        /// Auxilary graphics used in calculating string size when writitng text to node.
        /// </summary>
        public Graphics Graphics { get; set; }

        public List<IEdge> HiddenEdges { get; set; }
        public List<INode> HiddenNodes { get; set; }

        public static DeContext Instance => m_instance.Value;

        /// <summary>
        /// Gets/Sets a value indicating whether application is running in console mode
        /// </summary>
        public bool IsConsoleMode { get; set; }

        /// <summary>
        /// Gets/Sets the layout of graph
        /// </summary>
        public ILayoutAlgorithm Layout { get; set; }

        /// <summary>
        /// Without a project the getter returns null; this setter, like the other option setters
        /// here, needs CurrentProject to be set or it throws a NullReferenceException.
        /// </summary>
        public string LayoutName
        {
            get => CurrentProject?.LayoutName;
            set => CurrentProject.LayoutName = value;
        }

        public IList<ObjectModel> Objects { get; set; }

        /// <summary>
        /// Gets/Sets removed objects
        /// </summary>
        public List<RemovedObject> RemovedObjects { get; set; }

        /// <summary>
        /// Gets/Sets selected Nodes
        /// </summary>
        public List<INode> SelectedNodes { get; set; }

        /// <summary>
        /// Until a project is loaded, the application-wide value supplies the setting, so the view
        /// has a value even before any project exists.
        /// </summary>
        public bool ShowColumnDependencies
        {
            get
            {
                if (CurrentProject == null)
                    return AppSettings.Instance.ShowColumnDependencies;

                return CurrentProject.ShowColumnDependencies;
            }
            set => CurrentProject.ShowColumnDependencies = value;
        }

        public bool ShowColumns
        {
            get
            {
                if (CurrentProject == null)
                    return AppSettings.Instance.ShowColumns;

                return CurrentProject.ShowColumns;
            }
            set => CurrentProject.ShowColumns = value;
        }

        public string ShowDependencies
        {
            get => CurrentProject?.ShowDependencies;
            set => CurrentProject.ShowDependencies = value;
        }

        public bool ShowLabels
        {
            get
            {
                if (CurrentProject == null)
                    return AppSettings.Instance.ShowLabels;

                return CurrentProject.ShowLabels;
            }
            set => CurrentProject.ShowLabels = value;
        }

        /// <summary>
        /// Hold references of all Tooltip style images for use on view nodes (containing header and show allot)
        /// </summary>
        public TooltipStaticData TooltipImages { get; set; }

        /// <summary>
        /// Scans Objects in order and returns the first object whose database, name and schema all
        /// match under ordinal, case-sensitive comparison, or null if none match. Objects must
        /// already be loaded.
        /// </summary>
        public ObjectModel GetObject(string databaseName, string name, string schema)
        {
            foreach (var obj in Objects)
                if (obj.DatabaseName.Equals(databaseName) && obj.ObjectName.Equals(name) && obj.SchemaName.Equals(schema))
                    return obj;

            return null;
        }

        /// <summary>
        /// Replaces Objects with the list read from the file. If opening, deserializing or casting
        /// fails, for example on a type the binder refuses, the exception is discarded and Objects
        /// keeps its previous value.
        /// </summary>
        public void LoadProject(string file)
        {
            try
            {
                // Loading from file
                using (var input = new FileStream(file, FileMode.Open, FileAccess.Read))
                {
                    // The binder decides which types the stream is allowed to create while it is
                    // being read.
                    var formatter = new BinaryFormatter { Binder = new ProjectBinder() };
                    Objects =
                        (IList<ObjectModel>) formatter.Deserialize(input);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// FileMode.Create overwrites an existing file. Exceptions are not caught here, unlike in
        /// LoadProject, so they reach the caller.
        /// </summary>
        public void SaveProject(string file)
        {
            // Saving to file
            using (var output = new FileStream(file, FileMode.Create))
            {
                var formatter = new BinaryFormatter();
                formatter.Serialize(output, Objects);
            }
        }

        /// <summary>
        /// Admits only the types of the object models SaveProject writes; any other type refuses the file
        /// </summary>
        private class ProjectBinder : SerializationBinder
        {
            /// <summary>
            /// Names are matched against the FullName of these entries, so each generic list needs
            /// its own entry next to its element type.
            /// </summary>
            private static readonly Type[] m_types =
            {
                typeof(List<ObjectModel>), typeof(ObjectModel), typeof(TableViewModel), typeof(ItemClass),
                typeof(List<DependencyModel>), typeof(DependencyModel), typeof(DependencyType), typeof(List<string>),
                typeof(List<ColumnModel>), typeof(ColumnModel), typeof(List<ConstraintsModel>), typeof(ConstraintsModel),
                typeof(List<IndexModel>), typeof(IndexModel), typeof(List<TriggerModel>), typeof(TriggerModel),
                typeof(List<DependingColumnModel>), typeof(DependingColumnModel), typeof(SelsaRen.Common.UI.Icons),
                typeof(List<ObjectColumnModel>), typeof(ObjectColumnModel)
            };

            /// <summary>
            /// The assembly name is ignored and only the full type name decides. An unlisted name
            /// throws, which stops the whole deserialization.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                foreach (var type in m_types)
                    if (type.FullName == typeName)
                        return type;

                throw new SerializationException(typeName);
            }
        }
    }
}

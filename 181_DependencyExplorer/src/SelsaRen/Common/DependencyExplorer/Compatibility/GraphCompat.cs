// Used by the explorer's controller and the option dialog: the graph helpers of the Compatibility
// folder beside GeometryCompat.
using yWorks.Geometry;
using yWorks.Graph;
using yWorks.Graph.Styles;

namespace SelsaRen.Common.DependencyExplorer.Compatibility
{
    public static class GraphCompat
    {
        /// <summary>
        /// The graph as T, or the graph a filtered view wraps as T; null when neither is.
        /// </summary>
        public static T Get<T>(IGraph graph) where T : class, IGraph
        {
            for (IGraph current = graph; current != null; current = (current as FilteredGraphWrapper)?.FullGraph)
                if (current is T found)
                    return found;
            return null;
        }

        public static void SetBounds(IGraph graph, INode node, RectD bounds)
        {
            graph.SetNodeLayout(node, bounds);
        }

        public static ILabel AddLabel(IGraph graph, ILabelOwner owner, ILabelModelParameter parameter, ILabelStyle style, string text, object tag)
        {
            return graph.AddLabel(owner, text, style, SizeD.Empty, tag);
        }

        public static string GetValue(IMapper<IGraph, string> mapper, IGraph graph)
        {
            return mapper[graph];
        }
    }
}

using System.Drawing;
using yWorks.Annotations;
using yWorks.Controls;
using yWorks.Graph;
using yWorks.Geometry;

namespace DependencyExplorer.View.Styles.NodeStyle
{
    /// <summary>
    /// Defines custom rendering code for a node.
    /// </summary>
    public interface IDrawNodeStyleObject
    {
        /// <summary>
        /// Paints this graph object using the supplied graphics context.
        /// </summary>
        /// <param name="node">The node that should be painted.</param>
        /// <param name="graphics">The graphics context to paint to.</param>
        /// <param name="renderContext">The context of the current rendering operation.</param>
        void Paint([NotNull] INode node, [NotNull] Graphics graphics, [NotNull] IRenderContext renderContext);
    }
}

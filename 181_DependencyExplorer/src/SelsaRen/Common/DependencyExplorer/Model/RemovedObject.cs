/*
 * Records a removed edge together with its source and target nodes.
 */
using yWorks.Graph;

namespace SelsaRen.Common.DependencyExplorer.Model
{
    public class RemovedObject
    {
        public IEdge Edge { get; set; }
        public INode SourceNode { get; set; }
        public INode TargetNode { get; set; }
    }
}

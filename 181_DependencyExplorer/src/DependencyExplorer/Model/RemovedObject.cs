using yWorks.yFiles.UI.Model;

namespace DependencyExplorer.Model
{
    /// <summary>
    ///   Edge removed from the diagram together with its source and target nodes
    /// </summary>
    public class RemovedObject
    {

        #region Fields

        #endregion


        #region Properties

        /// <summary>
        /// The three references are stored together so the edge can later be put back with the same
        /// source and target nodes.
        /// </summary>
        private IEdge m_edge;
        public IEdge Edge { get => m_edge; set => m_edge = value; }

        private INode m_sourceNode;
        public INode SourceNode { get => m_sourceNode; set => m_sourceNode = value; }

        private INode m_targetNode;
        public INode TargetNode { get => m_targetNode; set => m_targetNode = value; } 

        #endregion

    }
}

namespace SelsaRen.Deadlocks
{
    /// <summary>
    /// Nodes that inherit from this interface can be collapsed or expanded
    /// </summary>
    public interface ICollabsable
    {
        /// <summary>
        /// Collapse all the child nodes
        /// </summary>
        void CollapseSubNodes();

        /// <summary>
        /// Expand all the child nodes
        /// </summary>
        void ExpandSubNodes();
        
        /// <summary>
        /// Gets whether the current node has enough sub nodes so it can be collapsed
        /// </summary>
        bool CanCollapse { get; }

        /// <summary>
        /// Gets whether the current node has nested nodes so it can be expanded
        /// </summary>
        bool CanExpand { get; }
        
        /// <summary>
        /// Sets whether the node will apply a gradient color based on operator violations or rely on color settings for special operators
        /// </summary>
        bool ColorScaleEnabled { get; set; }

        /// <summary>
        /// Gets or sets whether this node is expanded
        /// </summary>
        bool IsExpanded { get; set; }

        /// <summary>
        /// Read-only here, so any setting is left to the implementing node.
        /// </summary>
        string Name { get; }
        /// <summary>
        /// Implementers must supply both Name and Description, even when a node has nothing more to
        /// describe.
        /// </summary>
        string Description { get; }
    }
}

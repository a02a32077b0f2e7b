namespace DependencyExplorer.Model.Types
{
    /// <summary>
    /// Defines layout types.
    /// </summary>
    public enum LayoutType
    {
        /// <summary>
        /// Organic layout.
        /// </summary>
        Organic,

        /// <summary>
        /// Circular layout.
        /// </summary>
        Circular,

        /// <summary>
        /// Orthogonal layout.
        /// </summary>
        Orthogonal,

        /// <summary>
        /// Hierarchical layout.
        /// </summary>
        Hierarchical
    }
}

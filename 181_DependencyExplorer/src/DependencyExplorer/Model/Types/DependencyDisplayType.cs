namespace DependencyExplorer.Model.Types
{
    /// <summary>
    /// Defines dependency types.
    /// </summary>
    public enum DependencyDisplayType
    {
        /// <summary>
        /// All dependencies.
        /// </summary>
        All,

        /// <summary>
        /// Parents and Decendants dependencies.
        /// </summary>
        ParentsAndDescendents,

        /// <summary>
        /// Parents and Children.
        /// </summary>
        ParentsAndChildrenOnly,

        /// <summary>
        /// Decendants dependencies.
        /// </summary>
        Descendents,

        /// <summary>
        /// Children dependencies only.
        /// </summary>
        ChildrenOnly
    }
}

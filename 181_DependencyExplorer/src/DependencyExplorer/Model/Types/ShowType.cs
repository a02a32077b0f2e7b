namespace DependencyExplorer.Model.Types
{
    /// <summary>
    /// Defines show filtering types.
    /// </summary>
    public enum ShowType
    {
        /// <summary>
        /// All objects.
        /// </summary>
        All,

        /// <summary>
        /// Foreign key relationship.
        /// </summary>
        ForeignKey,

        /// <summary>
        /// Schemabound dependency.
        /// </summary>
        Schema,

        /// <summary>
        /// Executable dependency.
        /// </summary>
        Executable
    }
}

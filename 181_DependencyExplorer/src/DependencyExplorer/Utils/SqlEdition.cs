namespace DependencyExplorer.Utils
{
    /// <summary>
    /// Defines SQL edition types options.
    /// </summary>
    public enum SqlEdition
    {
        /// <summary>
        /// Enterprise edition.
        /// </summary>
        Enterprise,

        /// <summary>
        /// Bussines Inteligence edition
        /// </summary>
        BusinessInteligence,

        /// <summary>
        /// Developer edition.
        /// </summary>
        Developer,

        /// <summary>
        /// Standard edition.
        /// </summary>
        Standard,

        /// <summary>
        /// Workgroup edition.
        /// </summary>
        Workgroup,

        /// <summary>
        /// Express edition.
        /// </summary>
        Express,

        /// <summary>
        /// Azure edition.
        /// </summary>
        Azure
    }
}

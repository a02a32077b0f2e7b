namespace SelsaRen.Common.Documenter.Classes.Objects.Ssas
{
    /// <summary>
    /// Numbering starts at 1, so a default value of 0 matches no kind.
    /// </summary>
    public enum SsasObjectType
    {
        /// <summary>
        /// Represents SSAS cube object
        /// </summary>
        Cube = 1,

        /// <summary>
        /// Represents SSAS dimension object
        /// </summary>
        Dimension = 2,

        /// <summary>
        /// Represents SSAS mining structure object
        /// </summary>
        MiningStructure = 3,

        /// <summary>
        /// Represents SSAS role object
        /// </summary>
        Role = 4,

        /// <summary>
        /// Represents SSAS data source object
        /// </summary>
        DataSource = 5,

        /// <summary>
        /// Represents SSAS data source view object
        /// </summary>
        DataSourceView = 6,

        /// <summary>
        /// Represents SSAS database object
        /// </summary>
        Database = 7,

        /// <summary>
        /// Represents SSAS data source data connection object
        /// </summary>
        Connection = 8,

        /// <summary>
        /// Represents SSAS cube perspective object
        /// </summary>
        Perspective = 9,

        /// <summary>
        /// Represents SSAS data source view table object
        /// </summary>
        Table = 10
    }
}

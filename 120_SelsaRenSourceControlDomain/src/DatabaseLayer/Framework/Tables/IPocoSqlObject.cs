namespace SelsaRen.SourceControl.Domain.DatabaseLayer.Framework.Tables
{
    /// <summary>
    /// Hold poco sql object data
    /// </summary>
    public interface IPocoSqlObject
    {
        /// <summary>
        /// Gets or sets object schema name
        /// </summary>
        string SchemaName { get; set; }

        /// <summary>
        /// Gets or sets object name
        /// </summary>
        string ObjectName { get; set; }

        /// <summary>
        /// Gets or sets object type
        /// </summary>
        string ObjectType { get; set; }
    }
}

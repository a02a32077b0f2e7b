namespace SelsaRen.Common.SyncScriptBuilder.Sql.ObjectName
{
    /// <summary>
    /// Represents a schema lavel name of the database object
    /// </summary>
    public interface ISchemaLevelName : IDatabaseLevelName
    {
        /// <summary>
        /// Gets current object`s Schema name
        /// </summary>
        string Schema { get; }

        /// <summary>
        /// Gets object number (for partitioned objects)
        /// </summary>
        int? Number { get; }

        /// <summary>
        /// Returns true if Schema is specified explicitly, false if default schema was implied.
        /// </summary>
        bool IsSchemaSpecifiedExplicitly { get; }
    }
}

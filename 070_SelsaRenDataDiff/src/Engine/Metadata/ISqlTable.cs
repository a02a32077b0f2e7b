namespace SelsaRen.DataDiff.Engine.Metadata
{
    using SelsaRen.Common.Scripting;
        

    /// <summary>
    /// Table metadata. The identity, row guid and timestamp columns and the primary key can affect
    /// how rows are matched and which columns are written in a script.
    /// </summary>
    interface ISqlTable : ITabledObject
    {
        /// <summary>
        /// Gets the identity column.
        /// </summary>
        /// <value>The identity column.</value>
        ISqlTabledObjectColumn IdentityColumn { get; }

        /// <summary>
        /// Gets the indexes.
        /// </summary>
        /// <value>The indexes.</value>
        IObjectsCollection Indexes { get; }

        /// <summary>
        /// Gets the primary key.
        /// </summary>
        /// <value>The primary key.</value>
        ISqlIndexedConstraint PrimaryKey { get; }

        /// <summary>
        /// Gets the number of rows in the table.
        /// </summary>
        /// <value>The number of rows in the table.</value>
        long RowCount { get; }

        /// <summary>
        /// Gets the row guid column.
        /// </summary>
        /// <value>The row guid column.</value>
        ISqlTabledObjectColumn RowGuidColumn { get; }

        /// <summary>
        /// Gets the timestamp column.
        /// </summary>
        /// <value>The timestamp column.</value>
        ISqlTabledObjectColumn TimestampColumn { get; }

        /// <summary>
        /// Gets the uniques.
        /// </summary>
        /// <value>The uniques.</value>
        IObjectsCollection Uniques { get; }
    }
}

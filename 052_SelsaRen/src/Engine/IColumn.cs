namespace SelsaRen.Engine
{
    /// <summary>
    /// The class that represents database column
    /// </summary>
    public interface IColumn
    {
        /// <summary>
        /// Collation id of the column
        /// </summary>
        int CollationId { get; }

        /// <summary>
        /// Name of column collation
        /// </summary>
        string CollationName { get; }

        /// <summary>
        /// Full type declaration of the column, including length, precision, scale, collation name
        /// </summary>
        string FullTypeDeclaration { get; }

        /// <summary>
        /// Column id
        /// </summary>
        int Id { get; }

        /// <summary>
        /// Determines whether column value is computed
        /// </summary>
        bool IsComputed { get; }

        /// <summary>
        /// Determines whether column is a filestream column
        /// </summary>
        bool IsFileStream { get; }

        /// <summary>
        /// Determines whether column is a part of clustered index
        /// </summary>
        bool IsPartOfClusteredIndex { get; }

        /// <summary>
        /// Determines whether column is a part of primary key index
        /// </summary>
        bool IsPartOfPrimaryKey { get; }
        
        /// <summary>
        /// Maximum length of the data in the column - in bytes for character or unicode strings; in bytes for binary data
        /// </summary>
        int Length { get; }

        /// <summary>
        /// Minimum length of the data in the column - in bytes for character or unicode strings; in bytes for binary data
        /// </summary>
        int MinLength { get; }

        /// <summary>
        /// Name of the column
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Maximum precision of the column. -1 if the column has no defined precision
        /// </summary>
        int Precision { get; }

        /// <summary>
        /// Maximum scale of the column. -1 if the column has no defined scale
        /// </summary>
        int Scale { get; }

        /// <summary>
        /// Id of the table this column is associated with
        /// </summary>
        int TableOwnerId { get; }

        /// <summary>
        /// Type of the column
        /// </summary>
        DatabaseFieldType Type { get; }

        /// <summary>
        /// Type id of the column
        /// </summary>
        int TypeId { get; }

        /// <summary>
        /// If column type is UserDefinedType or AliasDataType returns user type id, else type id
        /// </summary>
        int UserTypeId { get; }
    }
}

namespace SelsaRen.Common.ScriptMetadata.Internal.Objects.Interfaces
{
    /// <summary>
    /// Contract for an object carrying a detected SQL data type.
    /// </summary>
    internal interface ITypeObject
    {
        /// <summary>
        /// The detected SQL data type
        /// </summary>
        SqlDataType SqlDataType { get; set; }

        /// <summary>
        /// Sets the type information from both the SqlType and SqlDataType values together.
        /// </summary>
        void SetSqlType(SqlType sqlType, SqlDataType sqlDataType);
    }
}

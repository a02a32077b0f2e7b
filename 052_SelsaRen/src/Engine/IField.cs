using System;
using SelsaRen.Common;

namespace SelsaRen.Engine
{
    /// <summary>
    /// The class that represents database field
    /// </summary>
    public interface IField : IVisitable<IFieldVisitor, object>, IEquatable<IField>, IComparable<IField>, IComparable
    {
        /// <summary>
        /// Database column
        /// </summary>
        IColumn Column { get; }

        /// <summary>
        /// Database column id
        /// </summary>
        int ColumnId { get; }

        /// <summary>
        /// Type declaration containing length, precision and scale
        /// </summary>
        string FullTypeDeclaration { get; }

        /// <summary>
        /// Determines wheather LOB field is a ntext, text, image or xml
        /// </summary>
        bool IsBlob { get; }

        /// <summary>
        /// Determines wheater the field is null
        /// </summary>
        bool IsNull { get; }

        /// <summary>
        /// Determines whether field is a part of clustered index
        /// </summary>
        bool IsPartOfClusteredIndex { get; }

        /// <summary>
        /// Determines whether field is a part of primary key index
        /// </summary>
        bool IsPartOfPrimaryKey { get; }

        /// <summary>
        /// Indicates whether field is valid (i.e. it represents a real field in db, as opposed to filler fields)
        /// </summary>
        bool IsValid { get; }

        /// <summary>
        /// Column name of the field
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Size of the field in bytes
        /// </summary>
        uint SizeInBytes { get; }

        /// <summary>
        /// Sql type declaration containing SQL type name, length, precision and scale
        /// </summary>
        string SqlServerTypeDeclaration { get; }

        /// <summary>
        /// Database field type
        /// </summary>
        DatabaseFieldType Type { get; }
        
        /// <summary>
        /// Gets binary stream of LOB field
        /// </summary>
        BinaryStream GetBinaryStream();

        /// <summary>
        /// Sets binary stream of LOB field
        /// </summary>
        /// <param name="stream">Binary stream</param>
        void SetBinaryStream(BinaryStream stream);

        /// <summary>
        /// Gets the value stored in the field
        /// </summary>
        object GetValue();

        /// <summary>
        /// Gets the value stored in the field as a sql string
        /// </summary>
        string GetValueAsSqlString();

        /// <summary>
        /// Asynchronously gets binary stream of LOB field
        /// </summary>
        /// <returns>Asynchronous call result needed to end the process</returns>
        IAsyncResult BeginGetBinaryStream();

        /// <summary>
        /// Ends asynchronous process of getting binary stream of LOB field
        /// </summary>
        /// <param name="asyncResult">Asynchronous call result returned by BeginGetBinaryStream</param>
        /// <returns>LOB field binary stream</returns>
        BinaryStream EndGetBinaryStream(IAsyncResult asyncResult);
    }
}

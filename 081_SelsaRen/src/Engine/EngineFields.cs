using System;
using System.Collections.ObjectModel;
using System.Reflection;
using SelsaRen.Common;

namespace SelsaRen.Engine
{
  /// <summary>
  /// A single column value within a row, which can be compared and visited. Accept returns the
  /// visitor's object result.
  /// </summary>
  [Obfuscation(Exclude = true, ApplyToMembers = true)]
  public interface IField : 
    IComparable,
    IComparable<IField>,
    IEquatable<IField>,
    IVisitable<IFieldVisitor, object>
  {
    /// <summary>
    /// Specifies whether if the type of data in the field is of a "blob" type.
    /// Blob (or "binary large object") types are Text, NText, and Image.
    /// </summary>
    Boolean IsBlob { get; }

    Boolean IsNull { get; }

    Boolean IsPartOfClusteredIndex { get; }

    Boolean IsPartOfPrimaryKey  { get; }

    Boolean IsValid { get; }

    /// <summary>
    /// Gets the uniform string representation of the field type for all engines (DatabaseFieldType).
    /// </summary>
    DatabaseFieldType Type { get; }

    /// <summary>
    /// Gets the associated column of the field.    
    /// </summary>
    IColumn Column { get; }

    Int32 ColumnId { get; }

    /// <summary>
    /// Gets the data type of the field well enough to recreate the full declaration of the field's data type.
    /// </summary>
    String FullTypeDeclaration { get; }

    String Name { get; }

    /// <summary>
    /// Gets the data type of the field as reported by SQL server, including suffix such
    /// as "(max)" for "xml(max)" and "varchar(max)". Most of the time this returns
    /// the same as <see cref="FullTypeDeclaration"/>, but for "xml" data type they may
    /// differ.
    /// </summary>
    String SqlServerTypeDeclaration { get; }

    /// <summary>
    /// Gets the size of the field data in memory in bytes.
    /// </summary>
    UInt32 SizeInBytes { get; }

    /// <summary>
    /// Asynchronous pair: the IAsyncResult returned here must be passed to EndGetBinaryStream to
    /// obtain the stream.
    /// </summary>
    IAsyncResult BeginGetBinaryStream();
    BinaryStream EndGetBinaryStream(IAsyncResult asyncResult);

    BinaryStream GetBinaryStream();

    object GetValue();
    /// <summary>
    /// Returns the value as an SQL literal for embedding in generated statements.
    /// </summary>
    String GetValueAsSqlString();

    void SetBinaryStream(BinaryStream stream);
  }

  [Obfuscation(Exclude = true, ApplyToMembers = true)]
  public interface IFieldFilter
  {
    Boolean Passes(IField table);
  }

  /// <summary>
  /// A data source that also provides a reader and a row count for each table.
  /// </summary>
  public interface IOfflineDataSource : IDataSource
  {
    ITableDataReader GetTableReader(ITable table);

    UInt64 GetTableRowCount(ITable table);
  }

  /// <summary>
  /// Members carry fixed numeric codes that are declared out of numeric order. Persist and compare
  /// them by value, never by declaration position. SysName is 256, which does not fit in a byte.
  /// </summary>
  [Obfuscation(Exclude = true, ApplyToMembers = true)]
  public enum DatabaseFieldType
  {
    Null             = 0,
    BigInt           = 127,
    Binary           = 173,
    Bit              = 104,
    Char             = 175,
    Date             = 40,
    DateTime         = 61,
    DateTime2        = 42,
    DateTimeOffset   = 43,
    Decimal          = 106,
    Geography        = 130,
    Geometry         = 129,
    HierarchyId      = 128,
    Float            = 62,
    Image            = 34,
    Int              = 56,
    Money            = 60,
    NChar            = 239,
    NText            = 99,
    Numeric          = 108,
    NVarChar         = 231,
    Real             = 59,
    SmallDateTime    = 58,
    SmallInt         = 52,
    SmallMoney       = 122,
    SqlVariant       = 98,
    SysName          = 256,
    Text             = 35,
    Time             = 41,
    Timestamp        = 189,
    TinyInt          = 48,
    UniqueIdentifier = 36,
    VarBinary        = 165,
    VarChar          = 167,
    UserDefined      = 240,
    Xml              = 0xF1
  }

  /// <summary>
  /// Schema description of one table column.
  /// </summary>
  public interface IColumn
  {
    Int32           TableOwnerId { get; }

    Int32           Id { get; }

    String          Name { get; }

    String          FullTypeDeclaration { get; }

    DatabaseFieldType Type { get; }

    Int32           TypeId { get; }

    Int32           UserTypeId { get; }

    Int32           Length { get; }

    /// <summary>
    /// Gets the minimal length that the column takes when it is updated in the database. The reason why this isn't
    /// always equal to Length (even though all records are identical) is because the length of some column types
    /// (like varchar, nvarcrh, nvarcharmax) is allocated in stages: eg. varchar(10) takes 5 bytes when there is
    /// enough room to fit the data in the 5 bytes and takes 12 bytes when the data takes more than 5 bytes and 
    /// there is less than 10 bytes of data. This could affect whether the row can fit on a page, because
    /// its data will grow during an update. This property gets the maximum amount of bytes in which the data needs to
    /// fit in the first data stage (eg "N" in varchar(N)). That means that there will be no need for page split
    /// in this column's data if there is no more than MinLength bytes of data.
    /// 
    /// However, this same length has to be reserved regardless of the actual data length at UPDATE time simply because of the data
    /// storage format - once the data is stored in the data stage 2, it cannot move to stage 1, and it takes up
    /// the full "minimum length" alocation. 
    /// 
    /// It's important to note that this is not the MAXIMUM amount of column space that the data can take (which in the case of nvarchar(max) is 2GB)
    /// for all columns except for those columns which are updated with the ".WRITE" clause. Those columns are treated differently
    /// by the server and allow for "in-page" and "out-of-page" allocation and on-demand updates.
    /// 
    /// At the time of writing of this function only the value "0" is reachable, meaning that the page does not need any room
    /// to be updated without the need for splits, but the routine that takes this value will still assume that this value
    /// is simply the minimum possible size to accommodate data change in this column that won't result in a page split.
    /// In other words, UPDATE will always run as if there was nvarchar(n) byte length, but will actually have the length
    /// of 0.
    /// 
    /// </summary>
    Int32 MinLength { get; }

    Int32 Precision { get; }

    Int32 Scale { get; }

    Int32 CollationId { get; }

    String CollationName { get; }

    Boolean IsPartOfPrimaryKey { get; }

    Boolean IsPartOfClusteredIndex { get; }

    Boolean IsFileStream { get; }

    Boolean IsComputed { get; }
  }

  /// <summary>
  /// Disposable, so callers should dispose it once they finish reading. Its tables are exposed as a
  /// read-only collection.
  /// </summary>
  public interface IDataSource : IDisposable
  {
    Int32 Collation { get; }

    DateTime DateCreated { get; }

    Guid FamilyGuid { get; }

    Int16 Id { get; }

    String Name { get; }

    ISystemProperties SystemProperties { get; }

    ReadOnlyCollection<ITable> TablesCollection { get; }

    SqlServerVersion Version { get; }
  }

}

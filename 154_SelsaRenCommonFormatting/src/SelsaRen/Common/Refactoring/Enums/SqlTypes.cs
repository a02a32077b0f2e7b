/*
 * SQL object kinds as 64-bit flags, where most members are single bits and a few group members are
 * unions of them, so membership is tested with a bitwise AND against a group.
 */
using System;

namespace SelsaRen.Common.Refactoring.Enums
{
  [Flags]
  public enum SqlTypes : long
  {
    /// <summary>
    /// Zero, so HasFlag(None) is true for every value.
    /// </summary>
    None = 0x00L,

    SchemedObject = 9570149210346223L,
    Object = 9575028293189871L,
    /// <summary>
    /// Equals Aggregate | Synonym | FunctionObject | View | Table | Procedure, since
    /// 9007199254740992 + 16384 + 15 = 9007199254757391.
    /// </summary>
    ObjectWithColumns = 9007199254757391L,
    /// <summary>
    /// Equals User | AppRole | Role: 1024 + 256 + 16 = 1296.
    /// </summary>
    Principal = 1296L,
    /// <summary>
    /// Equals Filegroup | PartitionScheme: 33554432 + 262144 = 33816576.
    /// </summary>
    DataSpace = 33816576L,

    /// <summary>
    /// Equals CheckConstraint | DefaultConstraint | ForeignKey | Index, which sum to 5360119185408.
    /// </summary>
    Constraint = 5360119185408L,
    /// <summary>
    /// Equals Aggregate plus the four lowest bits, FunctionObject, View, Table and Procedure
    /// (9007199254740992 + 15).
    /// </summary>
    SynonymObjects = 9007199254741007L,

    /// <summary>
    /// Equals Aggregate | FunctionObject, that is 9007199254740992 + 1.
    /// </summary>
    Function = 9007199254740993L,
    FunctionObject = 1L,
    View = 2L,
    Table = 4L,
    Procedure = 8L,
    Role = 16L,
    Default = 32L,
    Rule = 64L,
    Trigger = 128L,
    AppRole = 256L,
    DataType = 512L,
    User = 1024L,
    Schema = 2048L,
    XmlSchemaCollection = 4096L,
    FulltextCatalog = 8192L,
    Synonym = 16384L,
    Credential = 32768L,
    DdlTrigger = 65536L,
    PartitionFunction = 131072L,
    PartitionScheme = 262144L,
    Service = 524288L,
    Route = 1048576L,
    Queue = 2097152L,
    MessageType = 4194304L,
    Contract = 8388608L,
    Assembly = 16777216L,
    Filegroup = 33554432L,
    Certificate = 67108864L,
    EventNotification = 134217728L,
    RemoteServiceBinding = 268435456L,
    SymmetricKey = 536870912L,
    AsymmetricKey = 1073741824L,
    Endpoint = 2147483648L,
    FulltextStoplist = 4294967296L,
    TableType = 68719476736L,
    Partition = 17179869184L,
    CheckConstraint = 137438953472L,
    DefaultConstraint = 274877906944L,
    Index = 549755813888L,
    XmlIndex = 2199023255552L,
    ForeignKey = 4398046511104L,
    Statistics = 17592186044416L,
    FulltextIndex = 281474976710656L,
    Sequence = 562949953421312L,
    SearchPropertyList = 1125899906842624L,
    TableVariable = 2251799813685248L,
    Database = 4503599627370496L,
    Aggregate = 9007199254740992L,
    ExternalResourcePool = 18014398509481984L,
    ExternalFileFormat = 36028797018963968L,
    ExternalDataSource = 72057594037927936L,
    SecurityPolicy = 144115188075855872L,
    DatabaseScopedCredential = 288230376151711744L
  }
}

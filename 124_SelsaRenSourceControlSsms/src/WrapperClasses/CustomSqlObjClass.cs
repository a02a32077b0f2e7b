// The object kinds the object mapping casts to SqlObjClass (a table, with or without inserts, filed under the "Table" map entry: 049's SqlObjClass.Table value).
namespace SelsaRen.SourceControl.Ssms.WrapperClasses
{
    internal enum CustomSqlObjClass : ulong
    {
        Table = 0x000000000008L
    }
}

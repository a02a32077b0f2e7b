// The object kinds the commit page casts to SqlObjClass; a table's static data is 049's SqlObjClass.StaticData value.
namespace SelsaRen.SourceControl.Ssms
{
    internal enum ObjectClassType : ulong
    {
        UserTableStatic = 0x4000000000000000L
    }
}

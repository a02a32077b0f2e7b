/*
 * Tags the 2014 message type as a 2016 server-scoped object.
 */
namespace SelsaRen.Common.Scripting
{
    public class Sql2016MessageType : Sql2014MessageType, ISql2016ServerScopedObject
    {
    }
}

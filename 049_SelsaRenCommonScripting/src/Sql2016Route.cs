/*
 * Tags the 2014 route as a 2016 server-scoped object.
 */
namespace SelsaRen.Common.Scripting
{
    public class Sql2016Route : Sql2014Route, ISql2016ServerScopedObject
    {
    }
}

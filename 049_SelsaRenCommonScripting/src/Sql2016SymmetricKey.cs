/*
 * Tags the 2014 symmetric key as a 2016 server-scoped object.
 */
namespace SelsaRen.Common.Scripting
{
    public class Sql2016SymmetricKey : Sql2014SymmetricKey, ISql2016ServerScopedObject
    {

    }
}

/*
 * Tags the 2014 full-text catalog as a 2016 server-scoped object.
 */
namespace SelsaRen.Common.Scripting
{
    public class Sql2016FulltextCatalog : Sql2014FulltextCatalog, ISql2016ServerScopedObject
    {
    }
}

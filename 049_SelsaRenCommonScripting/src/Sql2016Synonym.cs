/*
 * Tags the 2014 synonym as a 2016 schema-scoped object.
 */
namespace SelsaRen.Common.Scripting
{
    public class Sql2016Synonym : Sql2014Synonym, ISql2016SchemaScopedObject
    {
    }
}

/*
 * Tags the 2014 sequence as a 2016 schema-scoped object with no added members.
 */
namespace SelsaRen.Common.Scripting
{
    public class Sql2016Sequence : Sql2014Sequence, ISql2016SchemaScopedObject
    {
    }
}

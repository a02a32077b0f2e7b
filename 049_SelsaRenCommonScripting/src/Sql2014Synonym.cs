/*
 * A synonym type that adds only the 2014 object interfaces to its base.
 */
using System.Xml.Serialization;

namespace SelsaRen.Common.Scripting
{
    public class Sql2014Synonym : Sql2012Synonym, ISql2014SchemaScopedObject, ISql2014Object
    {
    }
}

/*
 * A certificate type that adds only the 2014 object interfaces to its base.
 */
using System.Xml.Serialization;

namespace SelsaRen.Common.Scripting
{
    public class Sql2014Certificate : Sql2012Certificate, ISql2014ServerScopedObject, ISql2014Object
    {
    }
}

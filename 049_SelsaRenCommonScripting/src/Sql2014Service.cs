/*
 * A service type that adds only the 2014 object interfaces to its base.
 */
using System.Xml.Serialization;

namespace SelsaRen.Common.Scripting
{
    public class Sql2014Service : Sql2012Service, ISql2014ServerScopedObject, ISql2014Object
    {
    }
}

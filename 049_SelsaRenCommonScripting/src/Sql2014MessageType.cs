/*
 * A message type that adds only the 2014 object interfaces to its base.
 */
using System.Xml.Serialization;

namespace SelsaRen.Common.Scripting
{
    public class Sql2014MessageType : Sql2012MessageType, ISql2014ServerScopedObject, ISql2014Object
    {
        
    }
}

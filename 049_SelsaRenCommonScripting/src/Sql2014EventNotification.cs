/*
 * An event notification that carries the 2014 object interfaces and whose event-type factory
 * returns Sql2014EventType objects.
 */
using System.Xml.Serialization;

namespace SelsaRen.Common.Scripting
{
    public class Sql2014EventNotification : Sql2012EventNotification, ISql2014ServerScopedObject, ISql2014Object
    {
        internal override Sql2005EventType CreateEventType()
        {
            return new Sql2014EventType();
        }
    }
}

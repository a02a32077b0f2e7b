/*
 * A CLR trigger for the 2014 model whose event-type factory override returns Sql2014EventType
 * instances.
 */
using System.Xml.Serialization;

namespace SelsaRen.Common.Scripting
{
    public class Sql2014ClrTrigger : Sql2012ClrTrigger, ISql2014AssemblyModule, ISql2014ClrTrigger
    {
        internal override Sql2005EventType CreateEventType()
        {
            return new Sql2014EventType();
        }
    }
}

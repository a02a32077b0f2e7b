/*
 * An event type for the 2014 model that only code within this assembly can create.
 */
using System.Xml.Serialization;

namespace SelsaRen.Common.Scripting
{
    public class Sql2014EventType :  Sql2012EventType
    {
        internal Sql2014EventType():base()
        {
        }
    }
}

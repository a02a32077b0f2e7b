/*
 * A parameter type for the 2014 model, with no members of its own.
 */
using System.Xml.Serialization;

namespace SelsaRen.Common.Scripting
{
    public class Sql2014Parameter : Sql2012Parameter
    {
        public Sql2014Parameter():base()
        {
            
        }
    }
}

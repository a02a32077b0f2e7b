/*
 * An XML index type for the 2014 model, with no members of its own.
 */
using System.Xml.Serialization;

namespace SelsaRen.Common.Scripting
{
    public class Sql2014XmlIndex : Sql2012XmlIndex
    {
        public Sql2014XmlIndex():base()
        {
            
        }
    }
}

/*
 * A search property list type for the 2014 model, with no members of its own.
 */
using System.Xml.Serialization;

namespace SelsaRen.Common.Scripting
{
    public class Sql2014SearchPropertyList : Sql2012SearchPropertyList
    {
        public Sql2014SearchPropertyList():base()
        {
            
        }
    }
}

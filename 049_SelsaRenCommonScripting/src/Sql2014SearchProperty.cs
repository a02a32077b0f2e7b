/*
 * A search property type for the 2014 model, with no members of its own.
 */
using System.Xml.Serialization;

namespace SelsaRen.Common.Scripting
{
    public class Sql2014SearchProperty : Sql2012SearchProperty
    {
        public Sql2014SearchProperty() : base()
        {
            
        }
    }
}

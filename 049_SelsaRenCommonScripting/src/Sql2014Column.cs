/*
 * A column type for the 2014 model, with no members of its own.
 */
using System.Xml.Serialization;

namespace SelsaRen.Common.Scripting
{
    public class Sql2014Column : Sql2012Column
    {
        public Sql2014Column():base()
        {
            
        }
    }
}

/*
 * An order column type for the 2014 model, with no members of its own.
 */
using System.Xml.Serialization;

namespace SelsaRen.Common.Scripting
{
    public class Sql2014OrderColumn : Sql2012OrderColumn
    {
        public Sql2014OrderColumn():base()
        {
            
        }
    }
}

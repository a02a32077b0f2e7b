/*
 * An index column type for the 2014 model, with no members of its own.
 */
using System.Xml.Serialization;

namespace SelsaRen.Common.Scripting
{
    public class Sql2014IndexColumn : Sql2012IndexColumn
    {
        public Sql2014IndexColumn() : base()
        {
            
        }

    }
}

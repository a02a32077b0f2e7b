/*
 * A full-text index column type for the 2014 model, with no members of its own.
 */
using System.Xml.Serialization;

namespace SelsaRen.Common.Scripting
{
    public class Sql2014FulltextIndexColumn : Sql2012FulltextIndexColumn
    {
        public Sql2014FulltextIndexColumn() : base()
        {

        }
       
    }
}

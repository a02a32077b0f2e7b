/*
 * A full-text index whose column factory override returns Sql2014FulltextIndexColumn objects for
 * the 2014 model.
 */
using System.Xml.Serialization;

namespace SelsaRen.Common.Scripting
{
    public class Sql2014FulltextIndex : Sql2012FulltextIndex
    {
        protected internal override SqlFulltextIndexColumn CreateColumn()
        {
            return new Sql2014FulltextIndexColumn();
        }
    }
}

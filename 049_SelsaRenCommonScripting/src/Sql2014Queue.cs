/*
 * A queue for the 2014 model whose file-group factory override returns Sql2014FileGroup objects.
 */
using System.Xml.Serialization;

namespace SelsaRen.Common.Scripting
{
    public class Sql2014Queue : Sql2012Queue, ISql2014SchemaScopedObject, ISql2014Object
    {
        internal override Sql2005FileGroup CreateFileGroup()
        {
            return new Sql2014FileGroup();
        }
    }
}

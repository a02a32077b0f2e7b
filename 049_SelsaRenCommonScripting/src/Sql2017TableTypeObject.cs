/*
 * Makes the 2016 table type create 2017 XML index objects.
 */
namespace SelsaRen.Common.Scripting
{
    public class Sql2017TableTypeObject : Sql2016TableTypeObject
    {
        internal override Sql2005XmlIndex CreateXmlIndex()
        {
            return new Sql2017XmlIndex();
        }
    }
}

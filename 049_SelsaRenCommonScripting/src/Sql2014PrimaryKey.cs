/*
 * A primary key for the 2014 model whose partition factory returns Sql2014Partition objects and
 * whose index-column factory returns Sql2014IndexColumn objects.
 */
using System.Xml.Serialization;

namespace SelsaRen.Common.Scripting
{
    public class Sql2014PrimaryKey : Sql2012PrimaryKey, ISql2014IndexedConstraint
    {
        
        internal override Sql2008Partition CreatePartition()
        {
            return new Sql2014Partition();
        }
        internal override SqlIndexColumn CreateIndexColumn()
        {
            return new Sql2014IndexColumn();
        }
    }
}

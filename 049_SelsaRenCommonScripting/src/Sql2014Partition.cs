/*
 * A partition type for the 2014 model, with no members of its own.
 */
using System.Xml.Serialization;

namespace SelsaRen.Common.Scripting
{
    public class Sql2014Partition : Sql2012Partition
    {
        public Sql2014Partition() : base()
        {
           
        }
    }
}

/*
 * A partition function value type for the 2014 model, with no members of its own.
 */
using System.Xml.Serialization;

namespace SelsaRen.Common.Scripting
{
    public class Sql2014PartitionFunctionValue : Sql2012PartitionFunctionValue
    {
        public Sql2014PartitionFunctionValue():base()
        {
            
        }
    }
}

/*
 * A partition function for the 2014 model whose value factory override returns
 * Sql2014PartitionFunctionValue objects.
 */
using System.Xml.Serialization;

namespace SelsaRen.Common.Scripting
{
    public class Sql2014PartitionFunction : Sql2012PartitionFunction, ISql2014Object
    {
        internal override Sql2005PartitionFunctionValue CreatePartitionFunctionValue()
        {
            return new Sql2014PartitionFunctionValue();
        }
    }
}

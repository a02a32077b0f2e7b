/*
 * Reuses the 2014 partition function but has its factory produce 2016 partition function values.
 */
namespace SelsaRen.Common.Scripting
{
    public class Sql2016PartitionFunction : Sql2014PartitionFunction, ISql2016Object
    {
        internal override Sql2005PartitionFunctionValue CreatePartitionFunctionValue()
        {
            return new Sql2016PartitionFunctionValue();
        }
    }
}

/*
 * Tags the 2014 partition scheme as a 2016 object, adding nothing.
 */
namespace SelsaRen.Common.Scripting
{
    public class Sql2016PartitionScheme : Sql2014PartitionScheme, ISql2016Object
    {
    }
}

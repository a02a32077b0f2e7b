/*
 * Tags the 2014 filegroup as a 2016 object without adding members.
 */
namespace SelsaRen.Common.Scripting
{
    public class Sql2016FileGroup : Sql2014FileGroup, ISql2016Object
    {
    }
}

/*
 * Tags the 2014 rule as a 2016 module object.
 */
namespace SelsaRen.Common.Scripting
{
	public class Sql2016Rule : Sql2014Rule, ISql2016ModuleObject
	{
	}
}

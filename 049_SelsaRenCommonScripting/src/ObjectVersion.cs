/*
 * Internal server version levels, numbered 0 to 3 in ascending order.
 */
namespace SelsaRen.Common.Scripting {
	internal enum ObjectVersion
	{
		Sql2000=0,
		Sql2005=1,
		Sql2008=2,
		Sql2012=3
	}
}

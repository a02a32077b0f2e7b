namespace SelsaRen.Common.Scripting
{
	/// <summary>
	/// Sql 2016 object that represent a schema within a database.
	/// </summary>
	public class Sql2016Schema : Sql2014Schema, ISql2016Object
	{
	}
}

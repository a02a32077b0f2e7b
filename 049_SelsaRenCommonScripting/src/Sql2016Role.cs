namespace SelsaRen.Common.Scripting
{
	/// <summary>
	/// Sql 2016 object that represent a role within a database.
	/// </summary>
	public class Sql2016Role : Sql2014Role, ISql2016Role
	{

	}
}

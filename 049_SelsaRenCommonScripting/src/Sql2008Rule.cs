namespace SelsaRen.Common.Scripting
{
	/// <summary>
	/// SQL Server 2008 rule.
	/// </summary>
	public class Sql2008Rule : Sql2005Rule, ISql2008ModuleObject
	{
		#region construction: internal constructor
		internal Sql2008Rule() {}
		#endregion
	}
}

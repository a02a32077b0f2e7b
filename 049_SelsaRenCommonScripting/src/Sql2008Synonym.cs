namespace SelsaRen.Common.Scripting
{
	/// <summary>
	/// SQL Server 2008 synonym.
	/// </summary>
	public class Sql2008Synonym : Sql2005Synonym, ISql2008Object
	{
		#region construction: internal constructor
		internal Sql2008Synonym() {}
		#endregion
	}
}

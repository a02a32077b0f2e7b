namespace SelsaRen.Common.Scripting
{
	/// <summary>
	/// SQL Server 2008 view.
	/// </summary>
	public class Sql2008View : Sql2005View, ISql2008ModuleObject
	{
		#region construction: internal constructor
		internal Sql2008View() {}
		#endregion
	}
}

namespace SelsaRen.Common.Scripting
{
	/// <summary>
	/// SQL Server 2008 procedure.
	/// </summary>
	public class Sql2008Procedure : Sql2005Procedure, ISql2008ModuleObject
	{
		#region construction: internal constructor
		internal Sql2008Procedure() {}
		#endregion
	}
}

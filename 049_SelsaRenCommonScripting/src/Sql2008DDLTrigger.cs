namespace SelsaRen.Common.Scripting
{
	/// <summary>
	/// Summary description for Sql2008DDLTrigger.
	/// </summary>
	public class Sql2008DDLTrigger : Sql2005DDLTrigger, ISql2008ServerScopedObject
	{
		#region construction: internal constructor
		/// <summary>
		/// Holds no extra members of its own.
		/// </summary>
		internal Sql2008DDLTrigger() {}
		#endregion

	}
}

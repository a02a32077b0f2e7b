namespace SelsaRen.Common.Scripting
{
	/// <summary>
	/// Summary description for Sql2008Contract.
	/// </summary>
	public class Sql2008Contract : Sql2005Contract, ISql2008ServerScopedObject
	{

		#region construction: internal constructor
		/// <summary>
		/// Holds no extra members of its own.
		/// </summary>
		internal Sql2008Contract() {}
		#endregion

	}
}

namespace SelsaRen.Common.Scripting
{
	/// <summary>
	/// Summary description for Sql2008FulltextCatalog.
	/// </summary>
	public class Sql2008FulltextCatalog : Sql2005FulltextCatalog, ISql2008ServerScopedObject
	{

		#region construction

		/// <summary>
		/// Holds no extra members of its own.
		/// </summary>
		internal Sql2008FulltextCatalog() {}

		#endregion

	}
}

namespace SelsaRen.Common.Scripting
{
	/// <summary>
	/// Summary description for Sql2008Default.
	/// </summary>
	public class Sql2008Default : Sql2005Default, ISql2008ModuleObject
	{
		#region construction
		/// <summary>
		/// Holds no extra members of its own.
		/// </summary>
		internal Sql2008Default() {}
		#endregion
	}
}

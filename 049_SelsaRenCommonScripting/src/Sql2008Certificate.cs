namespace SelsaRen.Common.Scripting
{
	/// <summary>
	/// Summary description for Sql2008Certificate.
	/// </summary>
	public class Sql2008Certificate : Sql2005Certificate, ISql2008ServerScopedObject
	{

		#region construction

		/// <summary>
		/// Holds no extra members of its own.
		/// </summary>
		public Sql2008Certificate() {}

		#endregion

	}
}

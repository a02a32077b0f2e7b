namespace SelsaRen.Common.Scripting
{
	/// <summary>
	/// Summary description for Sql2008User.
	/// </summary>
	public class Sql2008User : Sql2005User, ISql2008User
	{
		#region construction
		/// <summary>
		/// Holds no extra members of its own.
		/// </summary>
		internal Sql2008User()
		{
		}
		#endregion
	}
}

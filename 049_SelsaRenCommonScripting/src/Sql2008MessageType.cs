using SelsaRen.Common;

namespace SelsaRen.Common.Scripting
{
	/// <summary>
	/// Summary description for Sql2008MessageType.
	/// </summary>
	public class Sql2008MessageType : Sql2005MessageType, ISql2008ServerScopedObject
	{

		#region construction: internal constructor

		/// <summary>
		/// Holds no extra members of its own.
		/// </summary>
		internal Sql2008MessageType() {}

		#endregion

	}
}

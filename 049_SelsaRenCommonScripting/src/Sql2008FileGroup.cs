/*
 * SQL Server 2008 filegroup that adds a single XML-serialized boolean, IsFileStream, to the 2005
 * filegroup and has no other behavior of its own.
 */
using SelsaRen.Common;


namespace SelsaRen.Common.Scripting
{
	/// <summary>
	/// Summary description for Sql2008FileGroup.
	/// </summary>
	public class Sql2008FileGroup : Sql2005FileGroup, ISql2008Object
	{

		#region fields

		private bool isFileStream;

		#endregion
		
		#region construction

		internal Sql2008FileGroup() {}
		#endregion

		#region properties and methods
		#region behavoiral		

		[XmlSerializable]
		public bool IsFileStream
		{
			get { return this.isFileStream; }
			set { this.isFileStream = value; }
		}

		#endregion
		#endregion
	}
}

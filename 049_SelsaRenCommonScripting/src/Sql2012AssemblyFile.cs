using System.Xml.Serialization;

namespace SelsaRen.Common.Scripting
{
	/// <summary>
	/// Encapsulates .NET assembly file in Microsoft SQL Server database
	/// </summary>
    public class Sql2012AssemblyFile : Sql2008AssemblyFile
	{
		/// <summary>
		/// Prevent constructing this instance outside the assembly
		/// </summary>
		internal Sql2012AssemblyFile() : base()
		{
		}
	}
}

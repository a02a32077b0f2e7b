/*
 * SQL Server 2008 assembly that only changes the factory, so its files are created as
 * Sql2008AssemblyFile objects.
 */
namespace SelsaRen.Common.Scripting
{
	/// <summary>
	/// Summary description for Sql2008Assembly.
	/// </summary>
	public class Sql2008Assembly : Sql2005Assembly, ISql2008ServerScopedObject
	{

		#region construction
		internal Sql2008Assembly()
		{
		}
		#endregion
		
		#region properties and methods

		internal override Sql2005AssemblyFile CreateAssemblyFile()
		{
			return new Sql2008AssemblyFile();
		}

		#endregion

	}
}

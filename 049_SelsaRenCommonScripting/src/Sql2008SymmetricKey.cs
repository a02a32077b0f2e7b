namespace SelsaRen.Common.Scripting
{
	/// <summary>
	/// SQL Server 2008 symmetric key; a key from an extensible key management provider names it.
	/// </summary>
	public class Sql2008SymmetricKey : Sql2005SymmetricKey, ISql2008ServerScopedObject
	{
		#region construction: internal constructor
		internal Sql2008SymmetricKey() {}
		#endregion

		[XmlSerializableAttribute]
		public string ProviderName { get; set; }
	}
}

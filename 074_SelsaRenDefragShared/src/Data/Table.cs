namespace SelsaRen.Defrag.Shared.Data
{
	/// <summary>
	/// Repository entity: a table of a monitored database.
	/// </summary>
	public class Table : IEntityBase
	{
		public int Id { get; set; }

		public string Name { get; set; }

		public string SchemaName { get; set; }

		public int SqlId { get; set; }

		public int DatabaseId { get; set; }

		public virtual Database Database { get; set; }

		public virtual System.Collections.Generic.ICollection<Index> Indices { get; set; }
	}
}

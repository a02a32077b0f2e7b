namespace SelsaRen.Defrag.Shared.Data
{
	/// <summary>
	/// Repository entity: a database of a monitored server.
	/// </summary>
	public class Database : IEntityBase
	{
		public int Id { get; set; }

		public string Name { get; set; }
	}
}

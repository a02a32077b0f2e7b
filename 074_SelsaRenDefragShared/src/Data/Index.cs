namespace SelsaRen.Defrag.Shared.Data
{
	/// <summary>
	/// Repository entity: an index of a monitored table.
	/// </summary>
	public class Index : IEntityBase
	{
		public int Id { get; set; }

		public string Name { get; set; }
	}
}

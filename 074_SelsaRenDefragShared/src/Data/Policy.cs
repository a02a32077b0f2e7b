namespace SelsaRen.Defrag.Shared.Data
{
	/// <summary>
	/// Repository entity: a maintenance policy the agent runs.
	/// </summary>
	public class Policy : IEntityBase
	{
		public int Id { get; set; }

		public string Name { get; set; }
	}
}

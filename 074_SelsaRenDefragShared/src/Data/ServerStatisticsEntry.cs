namespace SelsaRen.Defrag.Shared.Data
{
	/// <summary>
	/// Repository entity: a server statistics sample.
	/// </summary>
	public class ServerStatisticsEntry : IEntityBase
	{
		public int Id { get; set; }
	}
}

namespace SelsaRen.Defrag.Shared.Data
{
	/// <summary>
	/// Repository entity: an index statistics sample.
	/// </summary>
	public class IndexStatisticsEntry : IEntityBase
	{
		public int Id { get; set; }
	}
}

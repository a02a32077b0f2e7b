namespace SelsaRen.Defrag.Shared.Data
{
	/// <summary>
	/// Repository entity: one manual or policy-run action on indexes and its outcome.
	/// </summary>
	public class Activity : IEntityBase
	{
		public int Id { get; set; }
	}
}

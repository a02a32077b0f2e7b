namespace SelsaRen.Defrag.Shared.Data
{
	/// <summary>
	/// Repository entity: when a policy runs.
	/// </summary>
	public class PolicySchedule : IEntityBase
	{
		public int Id { get; set; }
	}
}

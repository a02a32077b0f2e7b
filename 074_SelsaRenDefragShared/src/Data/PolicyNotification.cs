namespace SelsaRen.Defrag.Shared.Data
{
	/// <summary>
	/// Repository entity: who is told about a policy run.
	/// </summary>
	public class PolicyNotification : IEntityBase
	{
		public int Id { get; set; }
	}
}

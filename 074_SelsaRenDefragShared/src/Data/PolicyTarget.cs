namespace SelsaRen.Defrag.Shared.Data
{
	/// <summary>
	/// Repository entity: an object a policy applies to.
	/// </summary>
	public class PolicyTarget : IEntityBase
	{
		public int Id { get; set; }
	}
}

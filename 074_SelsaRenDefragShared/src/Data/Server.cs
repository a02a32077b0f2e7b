namespace SelsaRen.Defrag.Shared.Data
{
	/// <summary>
	/// Repository entity: a monitored SQL Server instance.
	/// </summary>
	public class Server : IEntityBase
	{
		public int Id { get; set; }

		public string Name { get; set; }
	}
}

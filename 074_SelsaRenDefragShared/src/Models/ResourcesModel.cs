namespace SelsaRen.Defrag.Shared.Models
{
	/// <summary>
	/// Resource usage of a server, as returned by the management service.
	/// </summary>
	public class ResourcesModel
	{
		public int HddUsage { get; set; }

		public int MemoryUsage { get; set; }

		public int ActiveJob { get; set; }

		public int ActiveTransactions { get; set; }

		public int CpuUsage { get; set; }

		public int TransLog { get; set; }
	}
}

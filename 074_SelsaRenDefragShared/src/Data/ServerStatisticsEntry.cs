using System;

namespace SelsaRen.Defrag.Shared.Data
{
	/// <summary>
	/// Repository entity: a server statistics sample.
	/// </summary>
	public class ServerStatisticsEntry : IEntityBase
	{
		public int Id { get; set; }

		public int ServerId { get; set; }

		public DateTimeOffset DateTime { get; set; }

		public int ProcessorLoad { get; set; }

		public int MemoryUsage { get; set; }

		public int HardDiskUsage { get; set; }
	}
}

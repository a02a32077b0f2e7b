using System.ComponentModel.DataAnnotations.Schema;

namespace SelsaRen.Defrag.Shared.Data
{
	/// <summary>
	/// Repository entity: a monitored SQL Server instance.
	/// </summary>
	public class Server : IEntityBase
	{
		public int Id { get; set; }

		public string Name { get; set; }

		public string ConnectionString { get; set; }

		/// <summary>
		/// Command timeout in seconds for the queries the agent runs on this server.
		/// </summary>
		public int ExecutionTimeout { get; set; }

		public bool RememberPassword { get; set; }

		public string Version { get; set; }

		/// <summary>
		/// The server's master database, through which server-wide queries connect.
		/// </summary>
		[NotMapped]
		public Database MasterDatabase => new Database { Name = "master", SqlId = 1, Server = this, ServerId = Id };
	}
}

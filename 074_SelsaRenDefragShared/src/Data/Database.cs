using System.ComponentModel.DataAnnotations.Schema;

namespace SelsaRen.Defrag.Shared.Data
{
	/// <summary>
	/// Repository entity: a database of a monitored server.
	/// </summary>
	public class Database : IEntityBase
	{
		public int Id { get; set; }

		public string Name { get; set; }

		public int SqlId { get; set; }

		public int ServerId { get; set; }

		public virtual Server Server { get; set; }

		public DatabaseState DatabaseState { get; set; }

		/// <summary>
		/// master, tempdb, model and msdb hold the database ids 1 to 4.
		/// </summary>
		[NotMapped]
		public bool IsSystem => SqlId > 0 && SqlId <= 4;
	}
}

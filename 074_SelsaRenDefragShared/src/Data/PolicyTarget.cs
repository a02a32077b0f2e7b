namespace SelsaRen.Defrag.Shared.Data
{
	/// <summary>
	/// Repository entity: an object a policy applies to.
	/// </summary>
	public class PolicyTarget : IEntityBase
	{
		public int Id { get; set; }

		public int PolicyId { get; set; }

		public virtual Policy Policy { get; set; }

		public string ServerName { get; set; }

		public int? DatabaseSqlId { get; set; }

		public int? TableSqlId { get; set; }

		public int? IndexSqlId { get; set; }

		public double? Fragment { get; set; }

		public int? Pages { get; set; }

		public double? IndexSize { get; set; }
	}
}

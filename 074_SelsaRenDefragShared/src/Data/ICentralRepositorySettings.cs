namespace SelsaRen.Defrag.Shared.Data
{
	/// <summary>
	/// Settings for central repository
	/// </summary>
	public interface ICentralRepositorySettings
	{
		/// <summary>
		/// Connection string of the shared repository database.
		/// </summary>
		string ConnectionString { get; set; }
	}
}

namespace SelsaRen.Defrag.Shared.Data
{
	/// <summary>
	/// Opens the repository named by the settings' connection string, or by the one given.
	/// </summary>
	public class DataContextFactory : IDataContextFactory
	{
		private readonly ICentralRepositorySettings m_settings;

		public DataContextFactory(ICentralRepositorySettings settings)
		{
			m_settings = settings;
		}

		public IDataContext Create()
		{
			return new DataContext(m_settings.ConnectionString);
		}

		public IDataContext Create(string connectionString)
		{
			return new DataContext(connectionString);
		}
	}
}

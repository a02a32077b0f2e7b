namespace SelsaRen.Defrag.Shared.Data
{
	/// <summary>
	/// Factory interface for creating database context
	/// </summary>
	public interface IDataContextFactory : IFactory<IDataContext>
	{
		/// <summary>
		/// Overload targeting a given connection string, where the inherited Create() takes none.
		/// </summary>
		IDataContext Create(string connectionString);
	}
}

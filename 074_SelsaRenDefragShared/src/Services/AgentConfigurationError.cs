/*
 * Agent configuration error codes; several names share values, so ConnectionError, RepositoryError
 * and Repository are all 1 and can't be told apart.
 */
namespace SelsaRen.Defrag.Shared.Services
{
	public enum AgentConfigurationError
	{
		None,
		Repository,
		RepositoryAssociation = 3,
		RepositoryCompatibility = 5,
		ConnectionError = Repository,
		RepositoryAssociatedWithAnotherAgent = RepositoryAssociation,
		InvalidRepository = RepositoryCompatibility,
		RepositoryError = Repository,
		ConnectionStringNotSet = 6
	}
}

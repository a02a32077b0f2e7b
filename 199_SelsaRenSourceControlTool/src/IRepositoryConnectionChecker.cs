/*
 * Holds a settable flag for whether the repository connection is available.
 */
namespace SelsaRen.SourceControlTool
{
    public interface IRepositoryConnectionChecker
    {
        bool RepositoryConnectionAvailable { get; set; }
    }
}

/*
 * Resolves a given server name to its full server name.
 */
namespace SelsaRen.UnitTest.Interfaces.ObjectsExplorer
{
    public interface IObjectExplorerProvider
    {
        string ResolveFullServerName(string name);
    }
}

// The contracts the add-in registers for the search screens: the host's explorer navigation and its refactor manager,
// one of each.
using SelsaRen.Common.Db;

namespace SelsaRen.Search.Contracts
{
    public interface IObjectExplorerManager
    {
        void InvokeNavigateToNode(CurrentSession cs, string objectType, string objectSchema, string objectName, string parentName);
    }

    public interface IRefactorManager
    {
    }

    public static class ContractsManager
    {
        public static IObjectExplorerManager ObjectExplorerManager { get; private set; }

        public static IRefactorManager RefactorManager { get; private set; }

        /// <summary>
        /// Keeps the contract under each contract interface it implements; the last one registered wins.
        /// </summary>
        public static void RegisterContract(object contract)
        {
            if (contract is IObjectExplorerManager objectExplorerManager)
                ObjectExplorerManager = objectExplorerManager;
            if (contract is IRefactorManager refactorManager)
                RefactorManager = refactorManager;
        }
    }
}

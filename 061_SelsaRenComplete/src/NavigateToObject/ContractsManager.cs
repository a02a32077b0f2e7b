/*
 * Static holder for two process-wide references: an untyped DTE object and an
 * IObjectExplorerManager.
 */
namespace SelsaRen.Complete.NavigateToObject
{
    public static class ContractsManager
    {
        private static IObjectExplorerManager s_objectExplorerManager;

        public static object DTE { get; set; }
        public static IObjectExplorerManager ObjectExplorerManager
        {
            get
            {
                return s_objectExplorerManager;
            }
            set
            {
                s_objectExplorerManager = value;
            }
        }

        public static void RegisterContract(object contract)
        {
            // Any other kind of object is ignored and leaves the current manager unchanged.
            if (contract is IObjectExplorerManager)
            {
                s_objectExplorerManager = contract as IObjectExplorerManager;
                return;
            }
        }
    }
}

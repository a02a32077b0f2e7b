/*
 * Gives each product-specific manager class one lazily created shared instance for the local
 * machine. Because s_instance is a static field of a generic type, every concrete subclass gets
 * its own copy, kept apart from the base class's per-product-and-server dictionary.
 */
namespace SelsaRen.Activation
{
    public abstract class DllActivationManager<ConcreteDllActivationManager> : ActivationManager
        where ConcreteDllActivationManager : DllActivationManager<ConcreteDllActivationManager>, new()
    {
        protected static ConcreteDllActivationManager s_instance;

        internal DllActivationManager(SelsaRenProducts activationProduct) : base(activationProduct) { }
        internal DllActivationManager(SelsaRenProducts activationProduct, bool disableRefresh, string serverName) : base(activationProduct, disableRefresh, serverName) {}

        public static ConcreteDllActivationManager Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new ConcreteDllActivationManager();
                }
                return s_instance;
            }
        }
    }
}

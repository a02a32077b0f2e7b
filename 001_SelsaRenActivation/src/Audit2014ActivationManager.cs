/*
 * Binds the Audit2014 product to its own lazily created shared manager.
 */
namespace SelsaRen.Activation
{
    public sealed class Audit2014ActivationManager : DllActivationManager<Audit2014ActivationManager>
    {
        public Audit2014ActivationManager() : base(SelsaRenProducts.Audit2014) { }
    }
}

/*
 * Binds the Restore2014 product to its own lazily created shared manager instance.
 */
namespace SelsaRen.Activation
{
    public sealed class Restore2014ActivationManager : DllActivationManager<Restore2014ActivationManager>
    {
        public Restore2014ActivationManager() : base(SelsaRenProducts.Restore2014){}
    }
}

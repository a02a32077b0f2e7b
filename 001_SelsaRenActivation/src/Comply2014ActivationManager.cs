/*
 * Binds the Comply2014 product to its own lazily created shared manager instance.
 */
namespace SelsaRen.Activation
{
    public sealed class Comply2014ActivationManager : DllActivationManager<Comply2014ActivationManager>
    {
        public Comply2014ActivationManager() : base(SelsaRenProducts.Comply2014) { }
    }
}

/*
 * Binds the Diff2014 product to its own lazily created shared manager.
 */
namespace SelsaRen.Activation
{
    public sealed class Diff2014ActivationManager : DllActivationManager<Diff2014ActivationManager>
    {
        public Diff2014ActivationManager() : base(SelsaRenProducts.Diff2014){}
    }

}

/*
 * Binds the Build2014 product to its own lazily created shared manager.
 */
namespace SelsaRen.Activation
{
    public sealed class Build2014ActivationManager : DllActivationManager<Build2014ActivationManager>
    {
        public Build2014ActivationManager() : base(SelsaRenProducts.Build2014){}
    }
}

/*
 * Binds the Script2014 product to its own lazily created shared manager instance.
 */
namespace SelsaRen.Activation
{
    public sealed class Script2014ActivationManager : DllActivationManager<Script2014ActivationManager>
    {
        public Script2014ActivationManager() : base(SelsaRenProducts.Script2014){}
    }
}

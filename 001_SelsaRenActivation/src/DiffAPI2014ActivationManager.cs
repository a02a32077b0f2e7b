/*
 * Binds the DiffAPI2014 product to its own lazily created shared manager instance.
 */
namespace SelsaRen.Activation
{
    public sealed class DiffAPI2014ActivationManager : DllActivationManager<DiffAPI2014ActivationManager>
    {
        public DiffAPI2014ActivationManager() : base(SelsaRenProducts.DiffAPI2014){}
    }
}

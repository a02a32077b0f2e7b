/*
 * Binds the Clean2014 product to its own lazily created shared manager.
 */
namespace SelsaRen.Activation
{
    public sealed class Clean2014ActivationManager : DllActivationManager<Clean2014ActivationManager>
    {
        public Clean2014ActivationManager() : base(SelsaRenProducts.Clean2014){}
    }
}

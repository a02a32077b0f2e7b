/*
 * Binds the Doc2014 product to its own lazily created shared manager.
 */
namespace SelsaRen.Activation
{
    public sealed class Doc2014ActivationManager : DllActivationManager<Doc2014ActivationManager>
    {
        public Doc2014ActivationManager() : base(SelsaRenProducts.Doc2014){}
    }


}

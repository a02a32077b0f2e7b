/*
 * Binds the Monitor2014 product to its own lazily created shared manager instance.
 */
namespace SelsaRen.Activation
{
   public sealed class Monitor2014ActivationManager : DllActivationManager<Monitor2014ActivationManager>
    {
       public Monitor2014ActivationManager() : base(SelsaRenProducts.Monitor2014) { }
    }
}

/*
 * Binds the SourceControl2014 product to its own lazily created, shared manager instance.
 */
namespace SelsaRen.Activation
{
   public sealed class SourceControl2014ActivationManager : DllActivationManager<SourceControl2014ActivationManager>
    {
       public SourceControl2014ActivationManager() : base(SelsaRenProducts.SourceControl2014) { }
    }
}

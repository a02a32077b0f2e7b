/*
 * Binds the DataDiff2014 product to its own lazily created shared manager instance.
 */
namespace SelsaRen.Activation
{
   public sealed class DataDiff2014ActivationManager :DllActivationManager<DataDiff2014ActivationManager>
    {
       public DataDiff2014ActivationManager() : base(SelsaRenProducts.DataDiff2014) { }
   }
}

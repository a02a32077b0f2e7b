namespace SelsaRen.Activation
{
   public sealed class Monitor2018ActivationManager : DllActivationManager<Monitor2018ActivationManager>
    {
       public Monitor2018ActivationManager() : base(SelsaRenProducts.Monitor2014) { }
    }
}
